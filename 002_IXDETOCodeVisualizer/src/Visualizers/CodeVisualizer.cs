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
		/// <summary>
		/// Hosts this visualizer on the given object outside a debugging session; the final true lets
		/// the host take the edited string back.
		/// </summary>
		public static void TestShowVisualizer(object objectToVisualize)
		{
			var visualizerHost = new VisualizerDevelopmentHost(objectToVisualize, typeof(CodeVisualizer), typeof(VisualizerObjectSource), true);
			visualizerHost.ShowVisualizer();
		}

		protected override void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
		{
			if (windowService == null)
			{
				throw new ArgumentNullException("windowService");
			}
			if (objectProvider == null)
			{
				throw new ArgumentNullException("objectProvider");
			}

			// Anything that is not a string, including null, opens no window.
			var text = objectProvider.GetObject() as string;
			if (text != null)
			{
				using (var form = new FormMainTextEdit())
				{
					form.Init(text, " - Code Visualizer", "", objectProvider.IsObjectReplaceable, false);
					var result = windowService.ShowDialog(form);
					// A string cannot change in place, so an accepted edit replaces the target.
					if (objectProvider.IsObjectReplaceable && result == DialogResult.OK)
					{
						objectProvider.ReplaceObject(form.SourceCodeText);
					}
				}
			}
		}
	}
}
