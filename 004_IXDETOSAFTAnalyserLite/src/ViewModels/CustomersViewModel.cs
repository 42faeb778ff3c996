/*
 * Shows the customer master records of an opened SAF-T file and lets the user narrow the list or
 * pick one customer from it. The view model listens on the mediator. An opened-file message fills
 * Customers, and a focus message selects one Customer by key. Filter rebuilds Customers from the
 * master list held by SaftAnalyser, not from the list this class holds, so it only works after a
 * file has loaded.
 */
using System;
using System.Linq;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using MEFedMVVM.Common;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class CustomersViewModel : DocumentPartViewModel
    {
        public CustomersViewModel()
            : base("Clientes")
        {
            // Registering with the mediator is what connects the MediatorMessageSink methods
            // below, so no messages reach this view model in the designer.
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
            }
        }
        /// <summary>
        /// With Customers cleared, Filter does nothing until the next file opens, because it only
        /// acts on a non-null list.
        /// </summary>
        internal override void ResetSaftFile()
        {
            this.Customers = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        void LoadCustomers(AuditFile saft)
        {
            // A file with no MasterFiles leaves the previous list in place.
            if (saft != null && saft.MasterFiles != null)
            {
                this.Customers = saft.MasterFiles.Customer;
            }
        }

        [MediatorMessageSink("FOCUS_CUSTOMER")]
        internal void FocusCustomer(string pk)
        {
            // The key is matched ignoring case, and the first match becomes Customer. When nothing
            // matches, Customer becomes null. An empty key or a null list leaves Customer
            // unchanged.
            if (!string.IsNullOrEmpty(pk) && this.Customers != null)
            {
                var selected = (from i in Customers
                                where i.Pk.AreEqualIgnoreCase(pk)
                                select i);
                if (selected != null)
                {
                    this.Customer = selected.FirstOrDefault();
                }
            }
        }
        Customer[] customers;
        public Customer[] Customers
        {
            get { return customers; }
            set
            {
                customers = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CustomersViewModel>(x => x.Customers));
            }
        }


        Customer customer;
        public Customer Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<CustomersViewModel>(x => x.Customer));
            }
        }
        string filter;

        /// <summary>
        /// Each change filters the full master list again, so filters do not stack. Typing "c1"
        /// keeps every customer whose ID, name, email, phone, website or contact contains c1 in any
        /// case, such as ID C100. Clearing the text restores every customer.
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                if (this.Customers != null)
                {
                    if (string.IsNullOrEmpty(filter))
                    {
                        this.Customers = SaftAnalyser.Instance.SaftFile.MasterFiles.Customer;
                    }
                    else
                    {
                        this.Customers = SaftAnalyser.Instance.SaftFile.MasterFiles.Customer
                            .Where(c => (!string.IsNullOrEmpty(c.CompanyName) && c.CompanyName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                                || (!string.IsNullOrEmpty(c.CustomerID) && c.CustomerID.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                                || (!string.IsNullOrEmpty(c.Email) && c.Email.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                                || (!string.IsNullOrEmpty(c.Telephone) && c.Telephone.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                                || (!string.IsNullOrEmpty(c.Website) && c.Website.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                                || (!string.IsNullOrEmpty(c.Contact) && c.Contact.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                               ).ToArray();
                    }
                }
            }
        }
    }

}
