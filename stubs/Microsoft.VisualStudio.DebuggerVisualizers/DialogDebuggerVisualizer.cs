// Stand-in for Microsoft.VisualStudio.DebuggerVisualizers.DialogDebuggerVisualizer (Visual Studio debugger API).
namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Base of a visualizer that shows its data in a modal dialog.
    /// </summary>
    public abstract class DialogDebuggerVisualizer
    {
        protected abstract void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider);

        internal void ShowFromHost(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
        {
            Show(windowService, objectProvider);
        }
    }
}
