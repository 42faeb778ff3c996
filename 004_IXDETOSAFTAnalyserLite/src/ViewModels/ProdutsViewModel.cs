/*
 * Feeds the products pane from the master files of the open audit file. On SAFT_FILE_OPENED the
 * whole product array is shown. Setting Filter replaces Products with the products of the
 * analyser's current file whose code, description, group or number code contains the text. The
 * filter always starts from SaftAnalyser.Instance.SaftFile rather than from the list on screen, so
 * widening a filter brings products back.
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
    /// <summary>
    /// Document pane that lists the products of the opened audit file and filters them by text.
    /// </summary>
    public class ProdutsViewModel : DocumentPartViewModel
    {
        public ProdutsViewModel()
            : base("Produtos")
        {
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
            }
        }
        internal override void ResetSaftFile()
        {
            this.Products = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        void LoadProducts(AuditFile saft)
        {
            // A file without master files leaves Products at the null that ResetSaftFile set.
            if (saft != null && saft.MasterFiles != null)
            {
                this.Products = saft.MasterFiles.Product;
            }
        }

        Product[] products;
        public Product[] Products
        {
            get { return products; }
            set
            {
                products = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<ProdutsViewModel>(x => x.Products));
            }
        }

        Product product;
        public Product Product
        {
            get { return product; }
            set
            {
                product = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<ProdutsViewModel>(x => x.Product));
            }
        }

        string filter;
        /// <summary>
        /// Filters the full product list of the open file; an empty filter restores it.
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set
            {
                // The text is stored before the checks, so with no file open it is kept but
                // nothing is filtered.
                filter = value;
                if (SaftAnalyser.Instance.SaftFile == null || SaftAnalyser.Instance.SaftFile.MasterFiles == null ||
                    SaftAnalyser.Instance.SaftFile.MasterFiles.Product == null)
                {
                    return;
                }
                // A null or empty text restores the full array. A text made only of spaces is not
                // empty, so it filters on spaces.
                if (string.IsNullOrEmpty(filter))
                {
                    this.Products = SaftAnalyser.Instance.SaftFile.MasterFiles.Product;
                }
                else
                {
                    // Each of the four fields is matched as a case-insensitive substring, and null
                    // or empty fields are skipped. For example, "cab" keeps a product whose
                    // description is "Cabo USB" or whose code is "XCAB1".
                    this.Products = SaftAnalyser.Instance.SaftFile.MasterFiles.Product
                        .Where(c => (!string.IsNullOrEmpty(c.ProductCode) && c.ProductCode.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                            || (!string.IsNullOrEmpty(c.ProductDescription) && c.ProductDescription.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                            || (!string.IsNullOrEmpty(c.ProductGroup) && c.ProductGroup.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                            || (!string.IsNullOrEmpty(c.ProductNumberCode) && c.ProductNumberCode.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                           ).ToArray();
                }
            }
        }
    }
}
