// Stand-in for the Cinch MVVM library's UI service interfaces (IOpenFileService, ISaveFileService,
// IMessageBoxService, IUIVisualizerService).
namespace Cinch
{
    /// <summary>
    /// File dialog settings: FileName is the chosen file once ShowDialog returns true.
    /// </summary>
    public interface IOpenFileService
    {
        string FileName { get; set; }
        string InitialDirectory { get; set; }
        string Filter { get; set; }
        bool? ShowDialog(object owner);
    }

    public interface ISaveFileService
    {
    }

    public interface IMessageBoxService
    {
        void ShowError(string message);
    }

    /// <summary>
    /// Shows a window registered with PopupNameToViewLookupKeyMetadata under the given name, with
    /// state as its DataContext.
    /// </summary>
    public interface IUIVisualizerService
    {
        bool? ShowDialog(string key, object state);
    }
}
