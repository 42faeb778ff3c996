/*
 * Registers a debugger visualizer for StringBuilder values and shows the builder's text in the
 * editor form as a modal dialog. Show checks both services, reads the target object, and opens the
 * form only when that object is a StringBuilder. When the target is replaceable and the dialog
 * ends with OK, the builder is handed back to the debuggee. TestShowVisualizer hosts the same
 * visualizer outside a debugging session.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using IXDETO.CodeVisualizer.Views;
using Microsoft.VisualStudio.DebuggerVisualizers;


[assembly: DebuggerVisualizer(
			   typeof(IXDETO.CodeVisualizer.SBVisualizer.StringBuilderVisualizer),
			   typeof(VisualizerObjectSource),
			   Target = typeof(StringBuilder),
			   Description = "IXDETO.StringBuilder.Code Visualizer")]
namespace IXDETO.CodeVisualizer.SBVisualizer
{
	public class StringBuilderVisualizer : DialogDebuggerVisualizer
	{
		public static void TestShowVisualizer(object objectToVisualize)
		{
			var visualizerHost = new VisualizerDevelopmentHost(objectToVisualize, typeof(StringBuilderVisualizer));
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

			// A null object, or an object of any other type, opens no window.
			var sb = objectProvider.GetObject() as StringBuilder;
			if (sb != null)
			{
				using (var form = new FormMainTextEdit())
				{
					form.Init(sb, " - StringBuilder Visualizer");
					var result = windowService.ShowDialog(form);
					if (objectProvider.IsObjectReplaceable && result == DialogResult.OK)
					{
						// Modify the string content in the not executing target  
						objectProvider.ReplaceObject(sb);
					}
				}
			}
		}		
	}
}
