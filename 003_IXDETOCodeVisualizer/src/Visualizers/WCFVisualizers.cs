/*
 * Declares an internal class WCFVisualizers with no members.
 */
namespace IXDETO.CodeVisualizer.Visualizers
{
    class WCFVisualizers
    {
    }
}
