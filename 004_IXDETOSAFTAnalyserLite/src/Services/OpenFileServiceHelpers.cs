/*
 * Extension method that shows an open-file dialog using the given filter and returns the chosen
 * path, or an empty string when the dialog is not confirmed.
 */
using System.IO;
using System.Windows;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;

namespace IXDETO.SAFTAnalyserLite.Services {
    public static class OpenFileServiceHelpers {
        public static string OpenFile(this IOpenFileService openFileService, string filter) {

            // The dialog starts in the folder of the workspace's configured SAF-T file, or C:\
            // when that file does not exist.
            if (File.Exists(Workspace.Instance.Config.SAFTFileName)) {
                openFileService.InitialDirectory = new FileInfo(Workspace.Instance.Config.SAFTFileName).DirectoryName;
            }
            else {
                openFileService.InitialDirectory = "C:\\";
            }
            openFileService.Filter = filter;

            bool? result = openFileService.ShowDialog(null);

            // A null dialog result is treated like false.
            if ((result.HasValue) && (result.Value))
                return openFileService.FileName;
            else
                return string.Empty;
        }
    }
}
