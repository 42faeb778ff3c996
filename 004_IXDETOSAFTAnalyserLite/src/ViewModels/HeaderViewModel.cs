/*
 * Backs the pane that shows the audit file's header: a file-opened message sets it, ResetSaftFile
 * clears it, and a read with nothing set falls back to the currently loaded file's header.
 */
#region using...
using System.ComponentModel;
using System.Windows;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;
#endregion

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class HeaderViewModel : DocumentPartViewModel
    {
        private Header cabecalho;

        public HeaderViewModel()
            : base("Cabeçalho")
        {
            if (!MEFedMVVM.Common.Designer.IsInDesignMode)
            {                
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            Cabecalho = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadHeader(AuditFile saft)
        {
            // Replaces the header wholesale and notifies the view through the Cabecalho setter.
            Cabecalho = saft.Header;
        }

        public Header Cabecalho
        {
            get
            {
                // The fallback writes the field without a notification. After ResetSaftFile, a
                // later read reloads the header whenever SaftAnalyser still holds a file.
                if(cabecalho == null && 
                   SaftAnalyser.Instance.SaftFile != null)
                {
                    cabecalho = SaftAnalyser.Instance.SaftFile.Header;
                }
                return cabecalho;
            }
            set
            {
                cabecalho = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<HeaderViewModel>(x => x.Cabecalho));                
            }
        }
    }
}
