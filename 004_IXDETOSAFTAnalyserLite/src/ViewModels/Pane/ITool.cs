/*
 * Tool panes expose a settable preferred docking location and auto-hide flag.
 */
namespace IXDETO.SAFTAnalyserLite.ViewModels.Pane
{
    internal interface ITool
    {
        PaneLocation PreferredLocation { get; set; }
        bool IsAutoHidden { get; set;  }
    }
}
