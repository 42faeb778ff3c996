using System.Windows;
using System.Windows.Controls;

namespace IXDETO.SAFTAnalyserLite.Views.Tools
{
    /// <summary>
    /// Interaction logic for SaftPartsView.xaml
    /// </summary>
    public partial class SaftPartsView : UserControl
    {
        /// <summary>
        /// This view only loads its XAML and has no code-behind logic.
        /// </summary>
        public SaftPartsView()
        {
            InitializeComponent();
        }
    }
}
