namespace IXDETO.SAFTAnalyserLite.ViewModels.Pane
{
    /// <summary>
    /// A document pane showing a part of the open audit file.
    /// </summary>
    public class DocumentPartViewModel : DocumentViewModel
    {
        public DocumentPartViewModel(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Called on the open panes before another file is loaded: drops what the pane shows of the
        /// previous one.
        /// </summary>
        internal virtual void ResetSaftFile()
        {
        }
    }
}
