/*
 * WPF code-behind whose only work is loading the control's XAML layout when constructed.
 */
using System.Windows.Controls;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for WorkingDocumentsView.xaml
    /// </summary>
    public partial class WorkingDocumentsView : UserControl
    {
        public WorkingDocumentsView()
        {
            InitializeComponent();
        }
    }
}
