namespace IXDETO.CodeVisualizer.Views
{
    /// <summary>
    /// Languages a visualizer can select for the edit form through SetLanguage.
    /// </summary>
    public enum SupportedLanguage
    {
        Text,
        XML,
        HTML,
        SQL
    }
}
