/*
 * Holds the supplier list shown in the suppliers pane and filters it by free text. The list is
 * filled from MasterFiles.Supplier when the mediator delivers SAFT_FILE_OPENED, and ResetSaftFile
 * clears it. Each Filter change replaces it, always starting from the full supplier array of
 * SaftAnalyser.Instance.SaftFile rather than from the list currently shown, so both narrowing and
 * widening the text work.
 */
using System;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;
using System.Linq;
using Cinch;

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class SupplierViewModel : DocumentPartViewModel
    {
        private Supplier[] suppliers;
        private String filter = null;

        public SupplierViewModel()
            : base("Fornecedores")
        {
            if (!Designer.IsInDesignMode)
            {
                // Registration is what routes SAFT_FILE_OPENED to LoadSuppliers. In the designer,
                // nothing is loaded.
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            this.Suppliers = null;
        }


        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadSuppliers(AuditFile saft)
        {
            // A file without MasterFiles leaves the previous list in place. The full list is shown
            // even if a filter text is still set.
            if (saft != null && saft.MasterFiles != null)
            {
                this.Suppliers = saft.MasterFiles.Supplier;
            }
        }

        public Supplier[] Suppliers
        {
            get { return this.suppliers; }
            set
            {
                // Loading, resetting and filtering all go through this setter, so each of them
                // refreshes the view through this notification.
                this.suppliers = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<SupplierViewModel>(x => x.Suppliers));
            }
        }

        /// <summary>
        /// The filter text is stored even with no suppliers loaded, but the list is only recomputed
        /// once a file with suppliers exists.
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                if (SaftAnalyser.Instance.SaftFile == null || SaftAnalyser.Instance.SaftFile.MasterFiles == null ||
                    SaftAnalyser.Instance.SaftFile.MasterFiles.Supplier == null)
                {
                    return;
                }
                // An empty or null filter restores the complete master array.
                if (string.IsNullOrEmpty(filter))
                {
                    this.Suppliers = SaftAnalyser.Instance.SaftFile.MasterFiles.Supplier;
                }
                else
                {
                    // A supplier is kept if any of nine text fields contains the filter, ignoring
                    // case; null or empty fields never match. For example, the filter "2345" keeps
                    // a supplier whose Telephone is "212345678". ToArray builds a new array, so
                    // the master data is not altered.
                    this.Suppliers = SaftAnalyser.Instance.SaftFile.MasterFiles.Supplier
                                       .Where(c => (string.IsNullOrEmpty(c.AccountID) ? false : (c.AccountID.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.CompanyName) ? false : (c.CompanyName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.Contact) ? false : (c.Contact.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.Email) ? false : (c.Email.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.Fax) ? false : (c.Fax.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.SupplierID) ? false : (c.SupplierID.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.SupplierTaxID) ? false : (c.SupplierTaxID.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.Telephone) ? false : (c.Telephone.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)) ||
                                                   (string.IsNullOrEmpty(c.Website) ? false : (c.Website.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)))
                                       .ToArray();
                }
            }
        }
    }
}
