/*
 * Code-behind for a user control that only loads its paired markup; it has no handlers or fields
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Xml.Schema;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for PaymentsView.xaml
    /// </summary>
    public partial class PaymentsView : UserControl
    {
        public PaymentsView()
        {
            InitializeComponent();
        }
    }
}
