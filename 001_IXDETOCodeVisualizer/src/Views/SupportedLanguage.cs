namespace IXDETO.CodeVisualizer.Views
{
    /// <summary>
    /// Languages the text editor can highlight.
    /// </summary>
    public enum SupportedLanguage
    {
        /// <summary>
        /// Text is zero, so it is the default value of this enum.
        /// </summary>
        Text = 0,

        XML = 1,

        HTML = 2,

        SQL = 3
    }
}
