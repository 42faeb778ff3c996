/*
 * Loads a PEM key file chosen by the user, shows its raw text and turns the decoded key into
 * indented XML for display. The command calls OpenPemFile, which sets PemFileName through the file
 * service and then runs ConvertPemFile on whatever name is current. RSAKeys does the decoding, and
 * its result is parsed with XDocument. Any failure, including text that is not well-formed XML,
 * goes to the mediator's EXCEPTION_FOUND message rather than into RsaSetings.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Cinch;
using IXDETO.SAFTAnalyserLite.Services;
using MEFedMVVM.ViewModelLocator;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Tools
{
    public class ConvertPemKeyViewModel : ToolViewModel, ITool
    {
        private IOpenFileService openFileService;
        private string pemFileName;

        /// <summary>
        /// The tool pane starts docked on the left and auto-hidden, and PreferredLocation and
        /// IsAutoHidden expose these defaults.
        /// </summary>
        private PaneLocation preferredLocation = new PaneLocation(){Location = PaneLocation.LEFT};
        private bool isAutoHidden = true;
        private string pemText;
        private string rsaSetings;

        public ConvertPemKeyViewModel()
            : base("Ferramentas")
        {
            openFileService = ServiceResolver.Instance.OpenFileService;
            if (!Designer.IsInDesignMode)
            {
                // The command is only created at run time, so in the designer DoOpenPemFileCommand
                // stays null.
                DoOpenPemFileCommand = new SimpleCommand<object, object>(CanOpenPemFile, OpenPemFile);
            }
        }

        public string PemFileName
        {
            get { return pemFileName; }
            set
            {
                // Names of files that do not exist, including null or empty names, are dropped and
                // the earlier name stays.
                if (File.Exists(value))
                {
                    pemFileName = value;
                    NotifyPropertyChanged(ObservableHelper.CreateArgs<ConvertPemKeyViewModel>(p => p.PemFileName));
                }
            }
        }

        public string PemText
        {
            get { return pemText; }
            set
            {
                pemText = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<ConvertPemKeyViewModel>(p => p.PemText));
            }
        }

        public string RsaSetings
        {
            get { return rsaSetings; }
            set
            {
                rsaSetings = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<ConvertPemKeyViewModel>(p => p.RsaSetings));
            }
        }

        public SimpleCommand<object, object> DoOpenPemFileCommand { get; private set; }
        private void OpenPemFile(object args)
        {
            if (openFileService != null)
            {
                this.PemFileName = openFileService.OpenFile("Pem Files (*.pem *.txt)|*.pem;*.txt");
            }
            // Conversion runs even when no new name was accepted. It then repeats on the previous
            // file, or does nothing if there is none.
            ConvertPemFile();
        }
        private bool CanOpenPemFile(object args)
        {
            return true;
        }
        #region File

        private void ConvertPemFile()
        {
            if (File.Exists(PemFileName))
            {
                // PemText is set before decoding, so the raw file text still shows when decoding
                // fails. In that case RsaSetings keeps its previous value.
                PemText = File.ReadAllText(PemFileName);
                try
                {
                    var rsa = new RSAKeys();
                    rsa.DecodePEMKey(PemText);
                    // The public key wins, and the private key is used only when no public key was
                    // decoded.
                    var val= string.IsNullOrEmpty(rsa.PublicKey) ? rsa.PrivateKey : rsa.PublicKey;
                    var xdoc = XDocument.Parse(val);
                    // XDocument.ToString writes the parsed XML back out with indentation for
                    // display.
                    RsaSetings = xdoc.ToString();
                }
                catch (Exception ex)
                {
                    // A file that holds no key reaches the user as a message, as a file that does
                    // not read does.
                    Mediator.Instance.NotifyColleaguesAsync<string>("EXCEPTION_FOUND", ex.Message);
                }
            }
        }
        #endregion


        #region ToolViewModel Overrides
        public PaneLocation PreferredLocation
        {
            get { return preferredLocation; }
            set { preferredLocation = value; }
        }

        public bool IsAutoHidden
        {
            get { return isAutoHidden; }
            set { isAutoHidden = value; }
        }
        #endregion
    }
}
