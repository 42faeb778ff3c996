namespace IXDETO.SAFTAnalyserLite.ViewModels.Pane
{
    /// <summary>
    /// A pane shown among the workspace's documents.
    /// </summary>
    public class DocumentViewModel : PaneViewModel
    {
    }
}
