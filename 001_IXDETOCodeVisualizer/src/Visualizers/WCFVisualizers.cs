/*
 * Declares an empty internal WCFVisualizers class with no members.
 */
namespace IXDETO.CodeVisualizer.Visualizers
{
    using Microsoft.VisualStudio.DebuggerVisualizers;

    internal class WCFVisualizers
    {
    }
}
