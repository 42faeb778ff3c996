/*
 * Backs the SAF-T pane: it holds the paths of the SAF-T file, the public key and the private key,
 * and exposes commands that validate schemas and validate or generate hashes through
 * SaftAnalyser.Instance. Paths arrive in three ways: the open-file commands, mediator messages,
 * and, while RememberLastOpenFiles is on, the saved names in Workspace.Workspace.Instance.Config,
 * which each property getter adopts when read. Setters hand a new path to the workspace or the
 * analyser only when it differs from the one already loaded. Each command's CanExecute predicate
 * re-reads these properties and checks that the needed section of the loaded file is present, so
 * refreshing a button's state can itself trigger a getter's loading.
 */
using System;
using System.IO;
using Cinch;
using MEFedMVVM.Common;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.Services;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;
using System.Windows;
using System.Runtime.Remoting.Messaging;


namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class SaftViewModel : DocumentPartViewModel
    {
        /// <summary>
        /// Dialog service shared by the three open commands; when it is null those commands do
        /// nothing.
        /// </summary>
        private IOpenFileService openFileService;
        /// <summary>
        /// The SaftFileName getter calls Equals on this field, so it must be non-null before the
        /// getter first runs; Init's placeholder assignment ensures that.
        /// </summary>
        private string saftFileName;
        private string publicKeyFileName;
        private string privateKeyFileName;

        /// <summary>
        /// Resolves the shared dialog service, then lets Init set the placeholder prompts and build
        /// the commands.
        /// </summary>
        public SaftViewModel()
            : base("SAF-T")
        {
            this.openFileService = ServiceResolver.Instance.OpenFileService;
            Init();
        }

        private void Init()
        {            
            // The placeholder prompts pass through the setters like real paths. Each one is
            // non-empty, so the field is set and a notification raised. The key setters skip
            // opening because no file by that name exists. The SAF-T setter hands the prompt to
            // Workspace.OpenSaftFile unless it contains the currently loaded FicheiroSAFT.
            SaftFileName = "Por favor, coloque aqui o ficheiro SAFT.";
            PublicKeyFileName = "Por favor, coloque aqui o ficheiro com a chave pública.";
            PrivateKeyFileName = "Por favor, coloque aqui o ficheiro com a chave privada.";

            NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftViewModel>(x => x.SaftFileName));
            NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftViewModel>(x => x.PublicKeyFileName));


            // In the designer, mediator registration and command creation are skipped, so every
            // command property stays null there.
            if (!Designer.IsInDesignMode)
            {
                // Registration is what routes OPEN_SAFT_FILE, OPEN_PUBLIC_KEY_FILE and
                // OPEN_PRIVATE_KEY_FILE messages to the MediatorMessageSink methods below.
                Mediator.Instance.Register(this);     
                DoValidateHashCommand = new SimpleCommand<object, object>(CanValidateHash, ValidateHash);
                DoValidateHashMGCommand = new SimpleCommand<object, object>(CanValidateHashMG, ValidateHashMG);
                DoValidateHashWDCommand = new SimpleCommand<object, object>(CanValidateHashWD, ValidateHashWD);
                DoValidateSchemaCommand = new SimpleCommand<object, object>(CanValidateSchema, ValidateSchema);
                // The three versioned schema commands share CanValidateSchema with the plain one,
                // so all four become enabled together once the SAF-T path names an existing file.
                DoValidateSchemaV1Command = new SimpleCommand <object, object>(CanValidateSchema, ValidateV1Schema);
                DoValidateSchemaV2Command = new SimpleCommand <object, object>(CanValidateSchema, ValidateV2Schema);
                DoValidateSchemaV3Command = new SimpleCommand <object, object>(CanValidateSchema, ValidateV3Schema);
                OpenSaftFileCommand = new SimpleCommand<object, object>(CanOpenSaftFile, OpenSaftFile);
                OpenPublicKeyFileCommand = new SimpleCommand<object, object>(CanOpenPublicKeyFile, OpenPublicKeyFile);
                OpenPrivateKeyFileCommand = new SimpleCommand<object, object>(CanOpenPrivateKeyFile, OpenPrivateKeyFile);
                GenerateHashCommand = new SimpleCommand<object, object>(CanGenerateHash, GenerateHash);
                GenerateHashMGCommand = new SimpleCommand<object, object>(CanGenerateHashMG, GenerateHashMG);
                GenerateHashWDCommand = new SimpleCommand<object, object>(CanGenerateHashWD, GenerateHashWD);
            }
        }

        /// <summary>
        /// Mediator entry point for a SAF-T path sent from elsewhere. A path that names no existing
        /// file, null included, is ignored; any other path goes through the SaftFileName setter and
        /// its loading rule. It overloads the command handler OpenSaftFile(object) and is told
        /// apart by parameter type.
        /// </summary>
        [MediatorMessageSink("OPEN_SAFT_FILE")]
        private void OpenSaftFile(string filename)
        {
            if (File.Exists(filename))
            {
                SaftFileName = filename;
            }
        }

        /// <summary>
        /// Same rule as the SAF-T message sink, applied to the public key path.
        /// </summary>
        [MediatorMessageSink("OPEN_PUBLIC_KEY_FILE")]
        private void OpenPublicKeyFile(string filename)
        {
            if (File.Exists(filename))
            {
                PublicKeyFileName = filename;
            }
        }

        /// <summary>
        /// Same rule as the SAF-T message sink, applied to the private key path.
        /// </summary>
        [MediatorMessageSink("OPEN_PRIVATE_KEY_FILE")]
        private void OpenPrivateKeyFile(string filename)
        {
            if (File.Exists(filename))
            {
                PrivateKeyFileName = filename;
            }
        }

        public string SaftFileName
        {
            // Reading can load a file. If RememberLastOpenFiles is on and the saved
            // Config.SAFTFileName exists and differs from the field, ignoring case, the field
            // adopts the saved name and the workspace opens it. The comparison stops a repeated
            // read from reopening the file. With remembering off, the field is returned unchanged.
            get
            {
                if (Workspace.Workspace.Instance.Config.RememberLastOpenFiles && File.Exists(Workspace.Workspace.Instance.Config.SAFTFileName))
                {
                    if (!this.saftFileName.Equals(Workspace.Workspace.Instance.Config.SAFTFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        this.saftFileName = Workspace.Workspace.Instance.Config.SAFTFileName;
                        Workspace.Workspace.Instance.OpenSaftFile(this.saftFileName);
                    }
                }
                return this.saftFileName;
            }
            set
            {
                // Null or empty values are dropped without a notification, so the previous path
                // stays.
                if (!string.IsNullOrEmpty(value))
                {
                    this.saftFileName = value;
                    // The workspace opens the file only when the new path does not contain the
                    // currently loaded FicheiroSAFT, compared ignoring case. For example, with
                    // FicheiroSAFT "C:\Data\saft.xml", setting "c:\data\SAFT.XML" finds it at
                    // index 0 and skips the reload. Unlike the key setters, no File.Exists check
                    // comes first.
                    if (this.saftFileName.IndexOf(Workspace.Workspace.Instance.FicheiroSAFT, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        Workspace.Workspace.Instance.OpenSaftFile(this.saftFileName);
                    }

                    NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftViewModel>(x => x.SaftFileName));
                }
            }
        }

        public string PublicKeyFileName
        {
            get
            {
                // Same remembering rule as SaftFileName, using Config.PublicKeyFileName. The
                // static String.Equals lets the field still be null here.
                if (Workspace.Workspace.Instance.Config.RememberLastOpenFiles && File.Exists(Workspace.Workspace.Instance.Config.PublicKeyFileName))
                {
                    if (!String.Equals(Workspace.Workspace.Instance.Config.PublicKeyFileName, this.publicKeyFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        this.publicKeyFileName = Workspace.Workspace.Instance.Config.PublicKeyFileName;
                        Workspace.Workspace.Instance.OpenPublicKeyFile(this.publicKeyFileName);
                    }
                }

                return this.publicKeyFileName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.publicKeyFileName = value;
                    // The file is opened only if it exists and the analyser has no public key yet
                    // or its current key path is not contained in the new one. The name is stored
                    // and announced either way.
                    if (File.Exists(this.publicKeyFileName))
                    {
                        if (string.IsNullOrEmpty(SaftAnalyser.Instance.PublicKeyFileName) ||
                            this.publicKeyFileName.IndexOf(SaftAnalyser.Instance.PublicKeyFileName, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            Workspace.Workspace.Instance.OpenPublicKeyFile(this.publicKeyFileName);
                        }
                    }

                    NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftViewModel>(x => x.PublicKeyFileName));
                }
            }
        }

        public string PrivateKeyFileName
        {
            get
            {
                // Same remembering rule, except that the saved private key path is assigned
                // straight to SaftAnalyser.Instance.PrivateKeyFileName instead of going through
                // the workspace.
                if (Workspace.Workspace.Instance.Config.RememberLastOpenFiles && File.Exists(Workspace.Workspace.Instance.Config.PrivateKeyFileName))
                {
                    if (!String.Equals(Workspace.Workspace.Instance.Config.PrivateKeyFileName, this.privateKeyFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        this.privateKeyFileName = Workspace.Workspace.Instance.Config.PrivateKeyFileName;
                        SaftAnalyser.Instance.PrivateKeyFileName = this.privateKeyFileName;
                    }
                }
                return this.privateKeyFileName;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.privateKeyFileName = value;
                    // Mirrors the public key setter: it compares against
                    // SaftAnalyser.Instance.PrivateKeyFileName and opens the file through the
                    // workspace.
                    if (File.Exists(this.privateKeyFileName))
                    {
                        if (string.IsNullOrEmpty(SaftAnalyser.Instance.PrivateKeyFileName) ||
                            this.privateKeyFileName.IndexOf(SaftAnalyser.Instance.PrivateKeyFileName, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            Workspace.Workspace.Instance.OpenPrivateKeyFile(this.privateKeyFileName);
                        }
                    }

                    NotifyPropertyChanged(ObservableHelper.CreateArgs<SaftViewModel>(x => x.PrivateKeyFileName));
                }
            }
        }

        
        /// <summary>
        /// Each hash validation command runs the matching SaftAnalyser check. The MG variant needs
        /// the MovementOfGoods section and the WD variant needs WorkingDocuments.
        /// </summary>
        public SimpleCommand<object, object> DoValidateHashCommand { get; private set; }
        public SimpleCommand<object, object> DoValidateHashWDCommand { get; set; }
        public SimpleCommand<object, object> DoValidateHashMGCommand { get; set; }

        private void ValidateHash(object args)
        {
            SaftAnalyser.Instance.ValidateHash();
        }
        private Boolean CanValidateHash(object args)
        {
            // Enabled only when both the SAF-T and public key paths name existing files and the
            // loaded file has SalesInvoices. Reading the two properties can trigger their
            // remembered-file loading. The && chain stops at the first null, so each section is
            // read only after its parent was found.
            return File.Exists(this.SaftFileName) &&
                   File.Exists(this.PublicKeyFileName) &&
                   SaftAnalyser.Instance.SaftFile != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments.SalesInvoices != null;
        }

        private void ValidateHashWD(Object obj)
        {
            SaftAnalyser.Instance.ValidateHashWD();
        }

        private Boolean CanValidateHashWD(Object arg)
        {
            // Same conditions as CanValidateHash, but it requires the WorkingDocuments section.
            return File.Exists(this.SaftFileName) &&
                   File.Exists(this.PublicKeyFileName) &&
                   SaftAnalyser.Instance.SaftFile != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments.WorkingDocuments != null;
        }

        private void ValidateHashMG(Object obj)
        {
            SaftAnalyser.Instance.ValidateHashMG();
        }

        private Boolean CanValidateHashMG(Object arg)
        {
            // Same conditions as CanValidateHash, but it requires the MovementOfGoods section.
            return File.Exists(this.SaftFileName) &&
                   File.Exists(this.PublicKeyFileName) &&
                   SaftAnalyser.Instance.SaftFile != null &&
            SaftAnalyser.Instance.SaftFile.SourceDocuments != null &&
            SaftAnalyser.Instance.SaftFile.SourceDocuments.MovementOfGoods != null;
        }

        public SimpleCommand<object, object> DoValidateSchemaCommand { get; private set; }

        public SimpleCommand<object, object> DoValidateSchemaV1Command { get; set; }

        public SimpleCommand<object, object> DoValidateSchemaV2Command { get; set; }

        public SimpleCommand<object, object> DoValidateSchemaV3Command { get; set; }

        /// <summary>
        /// Each versioned handler passes a fixed version string to ValidateSchema, while
        /// ValidateSchema(object) calls the overload without one.
        /// </summary>
        private void ValidateV3Schema(Object obj)
        {
            SaftAnalyser.Instance.ValidateSchema("1.03_01");
        }

        private void ValidateV2Schema(Object obj)
        {
            SaftAnalyser.Instance.ValidateSchema("1.02_01");
        }

        private void ValidateV1Schema(Object obj)
        {
            SaftAnalyser.Instance.ValidateSchema("1.01_01");
        }

        private void ValidateSchema(object args)
        {
            SaftAnalyser.Instance.ValidateSchema();
        }

        /// <summary>
        /// Only the SAF-T path is checked; the file need not yet be parsed into
        /// SaftAnalyser.Instance.SaftFile.
        /// </summary>
        private bool CanValidateSchema(object args)
        {
            return File.Exists(this.SaftFileName);
        }



        public SimpleCommand<object, object> OpenSaftFileCommand { get; private set; }

        private void OpenSaftFile(object args)
        {
            // The shared service's FileName is cleared before the dialog opens. The result then
            // goes through the SaftFileName setter, which ignores a null or empty result.
            if (this.openFileService != null)
            {
                this.openFileService.FileName = "";
                SaftFileName = OpenFileServiceHelpers.OpenFile(this.openFileService, "SAFT Files (*.xml)|*.xml");
            }
        }

        private bool CanOpenSaftFile(object args)
        {
            // Always enabled; with a null dialog service the command runs but changes nothing.
            return true;
        }

        public SimpleCommand<object, object> OpenPublicKeyFileCommand { get; private set; }

        private void OpenPublicKeyFile(object args)
        {
            if (this.openFileService != null)
            {
                this.openFileService.FileName = "";
                // Both key dialogs accept .txt and .pem files, while the settings pane accepts
                // only .txt for the public key.
                PublicKeyFileName = OpenFileServiceHelpers.OpenFile(this.openFileService, "Public Key files (.txt, .pem) | *.txt;*.pem");
            }
        }

        private bool CanOpenPublicKeyFile(object args)
        {
            return true;
        }

        public SimpleCommand<object, object> OpenPrivateKeyFileCommand { get; private set; }

        private void OpenPrivateKeyFile(object args)
        {
            if (this.openFileService != null)
            {
                this.openFileService.FileName = "";
                // Same flow as the public key command; the result goes through the
                // PrivateKeyFileName setter.
                PrivateKeyFileName = OpenFileServiceHelpers.OpenFile(this.openFileService, "Private Key files (.txt, .pem) | *.txt;*.pem");
            }
        }

        private Boolean CanOpenPrivateKeyFile(object args)
        {
            return true;
        }

        public SimpleCommand<object, object> GenerateHashCommand { get; private set; }
        public SimpleCommand<object, object> GenerateHashWDCommand { get; set; }
        public SimpleCommand<object, object> GenerateHashMGCommand { get; set; }


        private void GenerateHash(object args)
        {
            SaftAnalyser.Instance.GenerateInvoiceHash();
        }

        private Boolean CanGenerateHash(object args)
        {
            // Generating sales invoice hashes needs the private key file and a loaded file with
            // SalesInvoices. Unlike the WD and MG variants, this check does not also test the
            // SAF-T path.
            return File.Exists(this.PrivateKeyFileName) &&
                   SaftAnalyser.Instance.SaftFile != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments.SalesInvoices != null;
        }

        private void GenerateHashWD(Object obj)
        {
            SaftAnalyser.Instance.GenerateHashWD();
        }

        private Boolean CanGenerateHashWD(Object arg)
        {
            // Needs both the SAF-T and private key paths to name existing files and the loaded
            // file to have WorkingDocuments.
            return File.Exists(this.SaftFileName) &&
                  File.Exists(this.PrivateKeyFileName) &&
                  SaftAnalyser.Instance.SaftFile != null &&
                  SaftAnalyser.Instance.SaftFile.SourceDocuments != null &&
                  SaftAnalyser.Instance.SaftFile.SourceDocuments.WorkingDocuments != null;
        }

        private void GenerateHashMG(Object obj)
        {
            SaftAnalyser.Instance.GenerateHashMG();
        }

        private Boolean CanGenerateHashMG(Object arg)
        {
            // Needs both the SAF-T and private key paths to name existing files and the loaded
            // file to have MovementOfGoods.
            return File.Exists(this.SaftFileName) &&
                   File.Exists(this.PrivateKeyFileName) &&
                   SaftAnalyser.Instance.SaftFile != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments != null &&
                   SaftAnalyser.Instance.SaftFile.SourceDocuments.MovementOfGoods != null;
        }
    }
}
