using Microsoft.VisualStudio.DebuggerVisualizers;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using IXDETO.CodeVisualizer.Views;
using IXDETO.CodeVisualizer.Visualizers;

[assembly: System.Diagnostics.DebuggerVisualizer(
    typeof(IXDETO.CodeVisualizer.Visualizers.CodeVisualizer),
    typeof(Microsoft.VisualStudio.DebuggerVisualizers.VisualizerObjectSource),
    Target = typeof(System.String),
    Description = "Code Visualizer")]

namespace IXDETO.CodeVisualizer.Visualizers
{
	/// <summary>
	/// Registered by the assembly attribute above as the debugger visualizer for System.String
	/// values, described as Code Visualizer.
	/// </summary>
	public class CodeVisualizer : DialogDebuggerVisualizer
	{
		protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
		{
		}
	}
}
