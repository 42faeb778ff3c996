using Cinch;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Pane
{
    /// <summary>
    /// A pane of the main window: a document or a tool, shown under its Title.
    /// </summary>
    public class PaneViewModel : ViewModelBase
    {
        private string title;

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                NotifyPropertyChanged("Title");
            }
        }
    }
}
