/*
 * Code-behind that accepts files dragged onto three drop targets. Each handler reads the dropped
 * paths and checks only the first path with ValidateFileDrop, which needs an existing file with
 * one of the allowed extensions. A valid .xml file is not opened here: its path is broadcast
 * through the Cinch mediator. A valid .txt or .pem file is written straight into the public or
 * private key file name on the SaftViewModel data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.IO;
using System.Xml.XPath;
using System.Xml.Schema;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels;

namespace IXDETO.SAFTAnalyserLite.Views
{
    /// <summary>
    /// Interaction logic for SaftView.xaml
    /// </summary>
    public partial class SaftView : UserControl
    {
        public SaftView()
        {
            InitializeComponent();
        }

        #region validateDrops

        /// <summary>
        /// Drops that carry no file list, such as dragged text, fail the FileDrop check and are
        /// ignored without any message.
        /// </summary>
        private void SaftFile_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (ValidateFileDrop(filenames, ".xml"))
                {
                    // Sends the path asynchronously under the key "OPEN_SAFT_FILE", so any
                    // colleague registered for that key does the opening. When several files are
                    // dropped, only the first one is sent.
                    Mediator.Instance.NotifyColleaguesAsync<string>("OPEN_SAFT_FILE", filenames[0]);
                }
            }
        }
        private void PublicKeyFile_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Public and private key drops share the same extension list, so a .pem file can
                // be dropped on either target.
                if (ValidateFileDrop(filenames, ".txt", ".pem"))
                {
                    (this.DataContext as SaftViewModel).PublicKeyFileName = filenames[0];
                }
            }
        }

        private void PrivateKeyFile_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (ValidateFileDrop(filenames, ".txt", ".pem"))
                {
                    (this.DataContext as SaftViewModel).PrivateKeyFileName = filenames[0];
                }
            }
        }

        /// <summary>
        /// Returns true only when the first path is an existing file whose extension matches one of
        /// fileFormats, ignoring case. For example "C:\d\Saft.XML" checked against ".xml" gives
        /// true. Any further paths are never checked, and an empty fileFormats always gives false.
        /// </summary>
        private bool ValidateFileDrop(string[] filenames, params string[] fileFormats)
        {
            if (filenames == null || filenames.Length == 0)
                return false;

            // Only this first path is validated, which matches the handlers using only
            // filenames[0].
            string filename = filenames[0];

            //user has dropped something that isn't a filename
            if (!System.IO.File.Exists(filename))
            {
                // File.Exists also returns false for a directory, so dropped folders are rejected
                // here.
                return false;
            }
            // FileInfo.Extension includes the leading dot, which is why the allowed formats are
            // written as ".xml", ".txt" and ".pem". A name with no extension yields an empty
            // string and matches none of them.
            FileInfo fileInfo = new FileInfo(filename);

            foreach (var format in fileFormats )
            {
                if (fileInfo.Extension.Equals(format, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            // No allowed extension matched, so the drop is rejected.
            return false;
        }


        #endregion
    }
}
