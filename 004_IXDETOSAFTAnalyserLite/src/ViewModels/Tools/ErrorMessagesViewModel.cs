using System.Linq;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.Services;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Tools
{
    /// <summary>
    /// Tool pane listing the analyser's error messages; it also shows the exceptions broadcast as
    /// EXCEPTION_FOUND in a message box.
    /// </summary>
    public class ErrorMessagesViewModel : ToolViewModel, ITool
    {
        #region Construtor

        public ErrorMessagesViewModel()
            : base("Mensagens")
        {
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
                SaftAnalyser.Instance.MensagensErro.CollectionChanged += (s, e) => RefreshMensagens();
            }
        }

        #endregion

        #region Mensagens

        /// <summary>
        /// A copy of the analyser's list, replaced on each change, so the grid never sees the list
        /// change under it when the analysis runs off the UI thread.
        /// </summary>
        Error[] mensagens = new Error[0];
        public Error[] Mensagens
        {
            get { return mensagens; }
            set
            {
                mensagens = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<ErrorMessagesViewModel>(x => x.Mensagens));
            }
        }

        void RefreshMensagens()
        {
            Mensagens = SaftAnalyser.Instance.MensagensErro.ToArray();
        }

        [MediatorMessageSink("EXCEPTION_FOUND")]
        void ShowException(string message)
        {
            ServiceResolver.Instance.MessageBoxService.ShowError(message);
        }

        #endregion

        #region ITool

        PaneLocation preferredLocation = new PaneLocation() { Location = PaneLocation.BOTTOM };
        public PaneLocation PreferredLocation
        {
            get { return preferredLocation; }
            set { preferredLocation = value; }
        }

        bool isAutoHidden = false;
        public bool IsAutoHidden
        {
            get { return isAutoHidden; }
            set { isAutoHidden = value; }
        }

        #endregion
    }
}
