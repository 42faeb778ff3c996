/*
 * Pane view model for a named tool window: the name also becomes its title, and it exposes a
 * visibility flag that raises a change notification only when the value actually changes.
 */
using Cinch;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Pane
{
    public class ToolViewModel : PaneViewModel
    {
        private bool _isVisible = true;

        public ToolViewModel(string name)
        {
            Name = name;
            Title = name;
        }

        public string Name { get;
            private set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Skipping equal values avoids redundant binding updates.
                if (_isVisible != value)
                {
                    _isVisible = value;
                    NotifyPropertyChanged("IsVisible");
                }
            }
        }
    }
}
