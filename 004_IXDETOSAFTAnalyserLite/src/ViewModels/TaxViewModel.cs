/*
 * Holds the tax table shown in the taxes pane, a selected entry and a text filter. As in the
 * supplier pane, the table is filled from MasterFiles.TaxTable on SAFT_FILE_OPENED, cleared by
 * ResetSaftFile, and rebuilt from the full table of SaftAnalyser.Instance.SaftFile on each Filter
 * change. FocusTax lets other code select an entry by its Pk, searching whichever table is
 * currently shown.
 */
using System;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;
using System.Linq;
using System.Collections.Generic;
using Cinch;
using IXDETO.SAFTAnalyserLite.SAFT;

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class TaxViewModel : DocumentPartViewModel
    {

        private TaxTableEntry[] taxTable;
        private TaxTableEntry tax;
        private String filter = null;

        public TaxViewModel()
            : base("Impostos")
        {
            if (!Designer.IsInDesignMode)
            {
                // Registration is what routes SAFT_FILE_OPENED to LoadTax.
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            this.TaxTable = null;
        }


        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadTax(AuditFile saft)
        {
            // A file without MasterFiles leaves the previous table in place.
            if (saft != null && saft.MasterFiles != null)
            {
                this.TaxTable = saft.MasterFiles.TaxTable;
            }
        }


        /// <summary>
        /// Selects the first entry whose Pk matches pk under AreEqualIgnoreCase; if none matches,
        /// Tax becomes null. It searches TaxTable as currently shown, so an entry hidden by the
        /// active filter cannot be selected. A null or empty pk, or a missing table, leaves Tax
        /// unchanged.
        /// </summary>
        internal void FocusTax(string pk)
        {
            if (!string.IsNullOrEmpty(pk) && this.TaxTable != null)
            {
                IEnumerable<TaxTableEntry> matches = this.TaxTable.Where(t => t.Pk.AreEqualIgnoreCase( pk));
                if (matches != null)
                {
                    this.Tax = matches.FirstOrDefault();
                }
            }
        }

        public TaxTableEntry[] TaxTable
        {
            get { return this.taxTable; }
            set
            {
                this.taxTable = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<TaxViewModel>(x => x.TaxTable));
            }
        }

        /// <summary>
        /// The selected entry, set by FocusTax. It is null after a search that found nothing.
        /// </summary>
        public TaxTableEntry Tax
        {
            get { return this.tax; }
            set
            {
                this.tax = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<TaxViewModel>(x => x.Tax));
            }
        }

        public string Filter
        {
            get { return filter; }
            set
            {
                filter = value;

                // With no tax table loaded, the filter is only stored.
                if (SaftAnalyser.Instance.SaftFile != null && SaftAnalyser.Instance.SaftFile.MasterFiles != null &&
                    SaftAnalyser.Instance.SaftFile.MasterFiles.TaxTable != null)
                {
                    // An empty or null filter shows the whole table again.
                    if (string.IsNullOrEmpty(filter))
                    {
                        this.TaxTable = SaftAnalyser.Instance.SaftFile.MasterFiles.TaxTable;
                    }
                    else
                    {
                        // An entry is kept if Description, TaxCode or TaxCountryRegion contains
                        // the filter, ignoring case, or if TaxType's text form does. For example,
                        // "pt" matches a TaxCountryRegion of "PT". Tax is not cleared here, so it
                        // can still point to an entry the filter has removed.
                        this.TaxTable = SaftAnalyser.Instance.SaftFile.MasterFiles.TaxTable
                                           .Where(c => (string.IsNullOrEmpty(c.Description) ? false : (c.Description.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                       (string.IsNullOrEmpty(c.TaxCode) ? false : (c.TaxCode.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                       (string.IsNullOrEmpty(c.TaxCountryRegion) ? false : (c.TaxCountryRegion.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                       (c.TaxType.ToString().IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0))
                                           .ToArray();
                    }
                }
            }
        }





    }
}
