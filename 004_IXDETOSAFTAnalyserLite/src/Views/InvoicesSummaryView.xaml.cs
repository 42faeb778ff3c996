/*
 * Code-behind for a user control that does nothing beyond loading its paired markup in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for InvoicesSummaryView.xaml
    /// </summary>
    public partial class InvoicesSummaryView : UserControl
    {
        public InvoicesSummaryView()
        {
            InitializeComponent();
        }
    }
}
