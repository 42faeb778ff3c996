/*
 * Code-behind for a WPF window that Cinch can look up as a popup under the key "AboutView"; it
 * only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    [PopupNameToViewLookupKeyMetadata("AboutView", typeof(AboutView))]
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}
