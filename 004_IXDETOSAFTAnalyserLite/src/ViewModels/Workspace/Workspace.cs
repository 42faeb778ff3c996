using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cinch;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Workspace
{
    /// <summary>
    /// What the main window shows (documents and tools), the settings, and opening the files.
    /// </summary>
    public class Workspace : ViewModelBase
    {
        private static volatile Workspace instance;
        private static object syncRoot = new object();

        /// <summary>
        /// Beside the program, so each installation (and each test run) has its own.
        /// </summary>
        internal static readonly string ConfigFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXDETO.SAFTAnalyserLite.Config.xml");

        // The UI thread's, in the program: a file opened from a worker thread (a dropped file is)
        // is loaded there, where the views' collections may change.
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private DocumentViewModel activeDocument;
        private ToolViewModel activeTool;

        private Workspace()
        {
            Documents = new ObservableCollection<DocumentViewModel>();
            Tools = new ObservableCollection<ToolViewModel>();
            Config = (File.Exists(ConfigFileName) ? XmlSerializer.Deserialize<Config>(ConfigFileName) : null) ?? new Config();
        }

        public static Workspace Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null) instance = new Workspace();
                    }
                }

                return instance;
            }
        }

        public Config Config { get; private set; }

        internal void SaveConfig()
        {
            XmlSerializer.Serializa(Config, ConfigFileName);
        }

        public ObservableCollection<DocumentViewModel> Documents { get; private set; }

        public ObservableCollection<ToolViewModel> Tools { get; private set; }

        public DocumentViewModel ActiveDocument
        {
            get { return activeDocument; }
            set
            {
                activeDocument = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<Workspace>(x => x.ActiveDocument));
            }
        }

        public ToolViewModel ActiveTool
        {
            get { return activeTool; }
            set
            {
                activeTool = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<Workspace>(x => x.ActiveTool));
            }
        }

        #region Files

        /// <summary>
        /// The open SAF-T file; with none, a NUL that no path holds (IndexOf("") would be 0), so
        /// any name opens.
        /// </summary>
        public string FicheiroSAFT
        {
            get { return SaftAnalyser.Instance.SaftFile != null ? SaftAnalyser.Instance.SaftFileName : "\0"; }
        }

        /// <summary>
        /// Loads the file into the analyser, clears the open panes and sends them the file
        /// (SAFT_FILE_OPENED). A name that is not a file, such as the SAF-T pane's prompt, is ignored.
        /// </summary>
        public void OpenSaftFile(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            if (context != null && SynchronizationContext.Current == null)
                context.Send(_ => LoadSaftFile(fileName), null);
            else
                LoadSaftFile(fileName);
        }

        private void LoadSaftFile(string fileName)
        {
            SaftAnalyser.Instance.LoadSaftFile(fileName);
            foreach (var pane in Documents.OfType<DocumentPartViewModel>())
                pane.ResetSaftFile();
            if (SaftAnalyser.Instance.SaftFile == null)
                return;

            if (Config.RememberLastOpenFiles)
                Config.SAFTFileName = fileName;
            Mediator.Instance.NotifyColleagues("SAFT_FILE_OPENED", SaftAnalyser.Instance.SaftFile);
        }

        public void OpenPublicKeyFile(string fileName)
        {
            SaftAnalyser.Instance.PublicKeyFileName = fileName;
            if (Config.RememberLastOpenFiles)
                Config.PublicKeyFileName = fileName;
        }

        public void OpenPrivateKeyFile(string fileName)
        {
            SaftAnalyser.Instance.PrivateKeyFileName = fileName;
            if (Config.RememberLastOpenFiles)
                Config.PrivateKeyFileName = fileName;
        }

        #endregion

        #region Panes

        /// <summary>
        /// Adds the document if it is not shown yet and makes it the active one.
        /// </summary>
        internal void ShowDocument(DocumentViewModel document)
        {
            if (!Documents.Contains(document))
                Documents.Add(document);
            ActiveDocument = document;
        }

        /// <summary>
        /// Brings forward the pane of that part of the file, creating it when none is open.
        /// </summary>
        public void ShowSaftPart(SaftPart part)
        {
            switch (part)
            {
                case SaftPart.Invoices: ShowPane<InvoicesViewModel>(); break;
                case SaftPart.MovementOfGoods: ShowPane<MovementOfGoodsViewModel>(); break;
                case SaftPart.Payments: ShowPane<PaymentsViewModel>(); break;
                case SaftPart.WorkingDocuments: ShowPane<WorkingDocumentsViewModel>(); break;
                case SaftPart.InvoicesSummary: ShowPane<InvoicesSummaryViewModel>(); break;
                case SaftPart.GeneralLedgerEntries: ShowPane<GeneralLedgerEntriesViewModel>(); break;
                case SaftPart.GeneralLedger: ShowPane<GeneralLedgerViewModel>(); break;
                case SaftPart.Customers: ShowPane<CustomersViewModel>(); break;
                case SaftPart.Supplier: ShowPane<SupplierViewModel>(); break;
                case SaftPart.Products: ShowPane<ProdutsViewModel>(); break;
                case SaftPart.Tax: ShowPane<TaxViewModel>(); break;
                case SaftPart.ConvertPemKey: ShowTool<ConvertPemKeyViewModel>(); break;
            }
        }

        private void ShowPane<T>() where T : DocumentViewModel, new()
        {
            var pane = Documents.OfType<T>().FirstOrDefault();
            if (pane == null)
            {
                pane = new T();
                if (SaftAnalyser.Instance.SaftFile != null)
                    SendOpenFile(pane);
            }
            ShowDocument(pane);
        }

        /// <summary>
        /// A pane created after the file opened gets it through its own SAFT_FILE_OPENED sinks.
        /// </summary>
        private static void SendOpenFile(object pane)
        {
            foreach (var sink in pane.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (sink.GetCustomAttributes(typeof(MediatorMessageSinkAttribute), true).Cast<MediatorMessageSinkAttribute>().Any(a => a.MessageKey == "SAFT_FILE_OPENED"))
                    sink.Invoke(pane, new object[] { SaftAnalyser.Instance.SaftFile });
            }
        }

        private void ShowTool<T>() where T : ToolViewModel, new()
        {
            var tool = Tools.OfType<T>().FirstOrDefault();
            if (tool == null)
                Tools.Add(tool = new T());
            tool.IsVisible = true;
            ActiveTool = tool;
        }

        #endregion
    }
}
