/*
 * Backs the options pane. Its properties read and write Workspace.Workspace.Instance.Config
 * directly, keep no local copy, and raise a change notification after each write. The saved paths
 * and the RememberLastOpenFiles flag set here are the values SaftViewModel's getters adopt on
 * their next read. It is exported to MEF under the name SettingsViewModel and created anew for
 * each import.
 */
using System;
using Cinch;
using MEFedMVVM.ViewModelLocator;
using System.ComponentModel.Composition;
using IXDETO.SAFTAnalyserLite.Services;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    [ExportViewModel("SettingsViewModel")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SettingsViewModel : DocumentPartViewModel
    {
        private IOpenFileService openFileService;

        public SettingsViewModel()
            : base("Opções")
        {
            // The dialog service may be null, and then the browse commands leave the stored paths
            // unchanged.
            this.openFileService = ServiceResolver.Instance.OpenFileService;
            DoOpenSaftFileCommand = new SimpleCommand<object, object>(CanOpenSaftFile, OpenSaftFile);
            DoOpenPublicKeyFileCommand = new SimpleCommand<object, object>(CanOpenPublicKeyFile, OpenPublicKeyFile);
        }

        public string SAFTFileName
        {
            get { return Workspace.Workspace.Instance.Config.SAFTFileName; }
            // The value is not checked: null or a missing file is stored in Config as given, and
            // SaftViewModel adopts it only once File.Exists is true.
            set
            {
                Workspace.Workspace.Instance.Config.SAFTFileName = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.SAFTFileName));
            }
        }

        public string PublicKeyFileName
        {
            get { return Workspace.Workspace.Instance.Config.PublicKeyFileName; }
            set
            {
                // Same pass-through as SAFTFileName, writing Config.PublicKeyFileName.
                Workspace.Workspace.Instance.Config.PublicKeyFileName = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.PublicKeyFileName));
            }
        }

        public string PrivateKeyFileName
        {
            get { return Workspace.Workspace.Instance.Config.PrivateKeyFileName; }
            set
            {
                Workspace.Workspace.Instance.Config.PrivateKeyFileName = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.PrivateKeyFileName));
            }
        }

        public Boolean RememberLastOpenFiles
        {
            get { return Workspace.Workspace.Instance.Config.RememberLastOpenFiles; }
            set
            {
                // Turning this off makes SaftViewModel stop adopting the saved paths and disables
                // both browse commands.
                Workspace.Workspace.Instance.Config.RememberLastOpenFiles = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.RememberLastOpenFiles));
            }
        }

        public DateTime DataMinima
        {
            // Exposed as DataMinima but stored as Config.MinDate.
            get { return Workspace.Workspace.Instance.Config.MinDate; }
            set
            {
                Workspace.Workspace.Instance.Config.MinDate = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.DataMinima));
            }
        }

        public Int32 FontSize
        {
            get { return Workspace.Workspace.Instance.Config.FontSize; }
            set
            {
                Workspace.Workspace.Instance.Config.FontSize = value;
                // Also applies the size to the main window at once, which requires
                // Application.Current.MainWindow to be set.
                System.Windows.Application.Current.MainWindow.FontSize = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.FontSize));
            }
        }

        public SaftTablesDescription[] AllSaftTables
        {
            // Maps to Config.OpenedTables.
            get { return Workspace.Workspace.Instance.Config.OpenedTables; }
            set
            {
                Workspace.Workspace.Instance.Config.OpenedTables = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SettingsViewModel>(x => x.AllSaftTables));
            }
        }


        public SimpleCommand<object, object> DoOpenSaftFileCommand { get; private set; }
        public void OpenSaftFile(object args)
        {
            if (this.openFileService != null)
            {
                // Unlike the SAF-T pane, this command does not clear the service's FileName first,
                // and a null or empty dialog result is stored as is.
                SAFTFileName = OpenFileServiceHelpers.OpenFile(this.openFileService, "SAFT Files (*.xml)|*.xml");
            }
        }

        public bool CanOpenSaftFile(object args)
        {
            // Both browse commands are enabled exactly when RememberLastOpenFiles is true.
            return RememberLastOpenFiles;
        }

        public SimpleCommand<object, object> DoOpenPublicKeyFileCommand { get; private set; }
        public void OpenPublicKeyFile(object args)
        {
            if (this.openFileService != null)
            {
                // The filter here offers only .txt files, while the SAF-T pane also accepts .pem.
                PublicKeyFileName = OpenFileServiceHelpers.OpenFile(this.openFileService, "Public Key files (.txt) | *.txt");
            }
        }

        public bool CanOpenPublicKeyFile(object args)
        {
            return RememberLastOpenFiles;
        }
    }
}
