// Stand-in for Microsoft.VisualStudio.DebuggerVisualizers.IDialogVisualizerService (Visual Studio debugger API).
using System.Windows.Forms;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Lets a visualizer show its form as a modal dialog of the debugger.
    /// </summary>
    public interface IDialogVisualizerService
    {
        DialogResult ShowDialog(Form form);
    }
}
