using System.Linq;
using System.Windows;
using IXDETO.SAFTAnalyserLite.Services;
using IXDETO.SAFTAnalyserLite.ViewModels;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;

namespace IXDETO.SAFTAnalyserLite
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: the tools on the left, the documents on the right.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the tools, the header, the parts chosen in the settings and, in front, the SAF-T
        /// pane (which opens the remembered file once its view reads the name).
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            var workspace = Workspace.Instance;
            FontSize = workspace.Config.FontSize;
            workspace.Tools.Add(new SaftPartsViewModel());
            workspace.Tools.Add(new ErrorMessagesViewModel());
            workspace.Tools.Add(new CreateHashFromUserInputViewModel());
            workspace.Tools.Add(new ConvertPemKeyViewModel());
            workspace.ActiveTool = workspace.Tools[0];
            workspace.ShowDocument(new HeaderViewModel());
            foreach (var table in workspace.Config.OpenedTables.Where(t => t.IsOpened))
                workspace.ShowSaftPart(table.Name);
            workspace.ShowDocument(new SaftViewModel());
            DataContext = workspace;
        }

        private void Opcoes_Click(object sender, RoutedEventArgs e)
        {
            var workspace = Workspace.Instance;
            workspace.ShowDocument(workspace.Documents.OfType<SettingsViewModel>().FirstOrDefault() ?? new SettingsViewModel());
        }

        private void Acerca_Click(object sender, RoutedEventArgs e)
        {
            ServiceResolver.Instance.UIVisualizerService.ShowDialog("AboutView", null);
        }

        private void CloseDocument_Click(object sender, RoutedEventArgs e)
        {
            Workspace.Instance.Documents.Remove(((FrameworkElement)sender).DataContext as DocumentViewModel);
        }
    }
}
