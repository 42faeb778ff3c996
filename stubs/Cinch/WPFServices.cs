// Stand-in for the Cinch MVVM library's WPF services (exported to MEF) and
// Cinch.PopupNameToViewLookupKeyMetadataAttribute.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace Cinch
{
    /// <summary>
    /// Exports the window it marks under a popup name, so IUIVisualizerService.ShowDialog(name, ...)
    /// finds it. The window itself is created anew on each show.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PopupNameToViewLookupKeyMetadataAttribute : ExportAttribute
    {
        internal const string PopupContract = "Cinch.PopupView";

        public PopupNameToViewLookupKeyMetadataAttribute(string popupName, Type viewLookupKey)
            : base(PopupContract)
        {
            PopupName = popupName;
            ViewLookupKey = viewLookupKey;
        }

        public string PopupName { get; private set; }
        public Type ViewLookupKey { get; private set; }
    }

    /// <summary>
    /// The dialog starts from the settings, and a confirmed choice is kept in FileName.
    /// </summary>
    [Export(typeof(IOpenFileService))]
    public class WPFOpenFileService : IOpenFileService
    {
        public string FileName { get; set; }
        public string InitialDirectory { get; set; }
        public string Filter { get; set; }

        public bool? ShowDialog(object owner)
        {
            var dialog = new OpenFileDialog();
            dialog.FileName = FileName;
            dialog.InitialDirectory = InitialDirectory;
            dialog.Filter = Filter;
            Window window = owner as Window;
            bool? result = window != null ? dialog.ShowDialog(window) : dialog.ShowDialog();
            if (result == true)
                FileName = dialog.FileName;
            return result;
        }
    }

    [Export(typeof(ISaveFileService))]
    public class WPFSaveFileService : ISaveFileService
    {
    }

    [Export(typeof(IMessageBoxService))]
    public class WPFMessageBoxService : IMessageBoxService
    {
        public void ShowError(string message)
        {
            MessageBox.Show(message, "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    [Export(typeof(IUIVisualizerService))]
    public class WPFUIVisualizerService : IUIVisualizerService
    {
        [ImportMany(PopupNameToViewLookupKeyMetadataAttribute.PopupContract)]
        private IEnumerable<Lazy<object, IDictionary<string, object>>> popups = null;

        /// <summary>
        /// Modal, owned by the application's main window when there is one. An unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        public bool? ShowDialog(string key, object state)
        {
            var popup = popups.FirstOrDefault(p => key.Equals(p.Metadata["PopupName"]));
            if (popup == null)
                throw new KeyNotFoundException("No popup window is registered as '" + key + "'.");

            Window window = (Window)Activator.CreateInstance((Type)popup.Metadata["ViewLookupKey"]);
            window.DataContext = state;
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded)
                window.Owner = Application.Current.MainWindow;
            return window.ShowDialog();
        }
    }
}
