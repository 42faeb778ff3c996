/*
 * Backs a pane listing the accounts from the audit file's master files. The list is filled when
 * the mediator delivers SAFT_FILE_OPENED and cleared by ResetSaftFile. Filter rebuilds the shown
 * list from the file's full account array each time it changes.
 */
#region using...
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;
#endregion

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class GeneralLedgerViewModel : DocumentPartViewModel
    {
        private GeneralLedger[] generalLedger;

        internal override void ResetSaftFile()
        {
            GeneralLedger = null;
        }

        public GeneralLedgerViewModel()
            : base("Planos contas")
        {
            // Registration is skipped in the designer, so no file is ever loaded there.
            if (!MEFedMVVM.Common.Designer.IsInDesignMode)
            {                
                Mediator.Instance.Register(this);
            }
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadGeneralLedger(AuditFile saft)
        {
            // A file without master files leaves the previously shown list in place.
            if (saft != null && saft.MasterFiles != null)
            {
                GeneralLedger = saft.MasterFiles.GeneralLedger;
            }
        }

        public GeneralLedger[] GeneralLedger
        {
            get { return generalLedger; }
            set
            {
                generalLedger = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerViewModel>(x => x.GeneralLedger));
            }
        }

        private string filter;
        /// <summary>
        /// Each change filters the full account list from the file; an empty filter restores it.
        /// Without accounts there is nothing to filter.
        /// </summary>
        public String Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                if (SaftAnalyser.Instance.SaftFile == null || SaftAnalyser.Instance.SaftFile.MasterFiles == null ||
                    SaftAnalyser.Instance.SaftFile.MasterFiles.GeneralLedger == null)
                {
                    return;
                }
                if (String.IsNullOrEmpty(filter))
                {
                    GeneralLedger = SaftAnalyser.Instance.SaftFile.MasterFiles.GeneralLedger;
                    return;
                }

                // Text fields match as case-insensitive substrings. Opening balances are matched
                // through their default ToString, which uses the current culture, so a balance of
                // 1500.5 matches the text "500".
                GeneralLedger = SaftAnalyser.Instance.SaftFile.MasterFiles.GeneralLedger.Where(c =>
                            (!String.IsNullOrEmpty(c.AccountDescription) && c.AccountDescription.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0) ||
                            (!String.IsNullOrEmpty(c.AccountID) && c.AccountID.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0) ||
                            (c.OpeningCreditBalance.ToString().IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0) ||
                            (c.OpeningDebitBalance.ToString().IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                            ).ToArray();
            }
        }
    }
}
