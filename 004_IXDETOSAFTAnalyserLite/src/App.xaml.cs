using System.Windows;
using IXDETO.SAFTAnalyserLite.Services;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;
using MEFedMVVM.ViewModelLocator;

namespace IXDETO.SAFTAnalyserLite
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The services (and the popup windows of this assembly) come from the MEF container, which
        /// must exist before anything reaches ServiceResolver.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ViewModelRepository.Instance.Resolver.Initialize(typeof(App).Assembly);
            var window = new MainWindow();
            ServiceResolver.Instance.MainWindow = window;
            window.Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Workspace.Instance.SaveConfig();
        }
    }
}
