using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;

namespace IXDETO.SAFTAnalyserLite.Views.Tools
{
    /// <summary>
    /// Interaction logic for SaftPartsView.xaml
    /// </summary>
    public partial class SaftPartsView : UserControl
    {
        /// <summary>
        /// Loads the XAML; a double click on a part opens it.
        /// </summary>
        public SaftPartsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the chosen part the way the command expects it: wrapped in EventToCommandArgs.
        /// </summary>
        private void SaftParts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = (ListBox)sender;
            var command = ((SaftPartsViewModel)DataContext).DoOpenSaftPartCommand;
            var args = new EventToCommandArgs(list.SelectedItem);
            if (list.SelectedItem != null && command.CanExecute(args))
                command.Execute(args);
        }
    }
}
