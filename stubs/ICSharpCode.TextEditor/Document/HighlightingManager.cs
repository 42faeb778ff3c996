// Stand-in for ICSharpCode.TextEditor.Document's syntax modes and highlighting: modes listed by an
// ISyntaxModeFileProvider, each read from its .xshd file (KeyWords and Span rules with a color).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace ICSharpCode.TextEditor.Document
{
    public interface ISyntaxModeFileProvider
    {
        ICollection<SyntaxMode> SyntaxModes { get; }

        XmlTextReader GetSyntaxModeFile(SyntaxMode syntaxMode);

        void UpdateSyntaxModeList();
    }

    /// <summary>
    /// One Mode entry of a syntax modes list: its .xshd file, name and file extensions.
    /// </summary>
    public class SyntaxMode
    {
        public SyntaxMode(string fileName, string name, string[] extensions)
        {
            FileName = fileName;
            Name = name;
            Extensions = extensions;
        }

        public string FileName { get; private set; }

        public string Name { get; private set; }

        public string[] Extensions { get; private set; }

        /// <summary>
        /// Reads &lt;Mode file="..." name="..." extensions=".a;.b"/&gt; entries.
        /// </summary>
        public static List<SyntaxMode> GetSyntaxModes(Stream xmlSyntaxModeStream)
        {
            var modes = new List<SyntaxMode>();
            var document = new XmlDocument();
            document.Load(xmlSyntaxModeStream);
            foreach (XmlElement mode in document.GetElementsByTagName("Mode"))
            {
                modes.Add(new SyntaxMode(mode.GetAttribute("file"), mode.GetAttribute("name"),
                    mode.GetAttribute("extensions").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
            }
            return modes;
        }
    }

    public class HighlightingManager
    {
        private static readonly HighlightingManager _manager = new HighlightingManager();
        private readonly List<ISyntaxModeFileProvider> _providers = new List<ISyntaxModeFileProvider>();

        public static HighlightingManager Manager
        {
            get { return _manager; }
        }

        public void AddSyntaxModeFileProvider(ISyntaxModeFileProvider syntaxModeFileProvider)
        {
            _providers.Add(syntaxModeFileProvider);
        }

        /// <summary>
        /// The first mode a provider lists that fits; no fitting mode gives plain text.
        /// </summary>
        internal IHighlightingStrategy Find(Predicate<SyntaxMode> fits)
        {
            foreach (ISyntaxModeFileProvider provider in _providers)
            {
                foreach (SyntaxMode mode in provider.SyntaxModes)
                {
                    if (fits(mode))
                    {
                        using (XmlTextReader reader = provider.GetSyntaxModeFile(mode))
                        {
                            return new DefaultHighlightingStrategy(reader);
                        }
                    }
                }
            }
            return new DefaultHighlightingStrategy();
        }
    }

    public static class HighlightingStrategyFactory
    {
        public static IHighlightingStrategy CreateHighlightingStrategy(string name)
        {
            return HighlightingManager.Manager.Find(mode => string.Equals(mode.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static IHighlightingStrategy CreateHighlightingStrategyForFile(string fileName)
        {
            string extension = Path.GetExtension(fileName ?? "");
            return HighlightingManager.Manager.Find(mode => Array.Exists(mode.Extensions, e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public interface IHighlightingStrategy
    {
        /// <summary>
        /// The ranges of the text to colour, in order; a later range paints over an earlier one.
        /// </summary>
        IEnumerable<KeyValuePair<Capture, Color>> Colour(string text);
    }

    /// <summary>
    /// Colours the words of each KeyWords list, then the text of each Span (Begin to End, at most
    /// to the end of the line when stopateol is set or End is missing) over them; spans are matched
    /// from left to right, so a span inside another is not coloured.
    /// </summary>
    public class DefaultHighlightingStrategy : IHighlightingStrategy
    {
        private readonly List<KeyValuePair<Regex, Color>> _keyWords = new List<KeyValuePair<Regex, Color>>();
        private readonly List<Color> _spanColours = new List<Color>();
        private readonly Regex _spans;

        public DefaultHighlightingStrategy()
        {
        }

        public DefaultHighlightingStrategy(XmlReader syntaxModeFile)
        {
            var document = new XmlDocument();
            document.Load(syntaxModeFile);
            var spans = new List<string>();
            RegexOptions options = RegexOptions.None;
            foreach (XmlElement ruleSet in document.GetElementsByTagName("RuleSet"))
            {
                options = ruleSet.GetAttribute("ignorecase") == "true" ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.None;
                foreach (XmlElement keyWords in ruleSet.GetElementsByTagName("KeyWords"))
                {
                    var words = new List<string>();
                    foreach (XmlElement key in keyWords.GetElementsByTagName("Key"))
                    {
                        words.Add(Regex.Escape(key.GetAttribute("word")));
                    }
                    _keyWords.Add(new KeyValuePair<Regex, Color>(new Regex(@"\b(?:" + string.Join("|", words) + @")\b", options), ColourOf(keyWords)));
                }
                foreach (XmlElement span in ruleSet.GetElementsByTagName("Span"))
                {
                    XmlElement end = span["End"];
                    bool toEndOfLine = end == null || span.GetAttribute("stopateol") == "true";
                    spans.Add("(" + Regex.Escape(span["Begin"].InnerText) + (toEndOfLine ? "[^\n]*?" : ".*?")
                        + "(?:" + (end == null ? "" : Regex.Escape(end.InnerText) + "|") + (toEndOfLine ? "(?=\n)|$))" : "$))"));
                    _spanColours.Add(ColourOf(span));
                }
            }
            _spans = new Regex(string.Join("|", spans), options | RegexOptions.Singleline);
        }

        public IEnumerable<KeyValuePair<Capture, Color>> Colour(string text)
        {
            foreach (KeyValuePair<Regex, Color> rule in _keyWords)
            {
                foreach (Match match in rule.Key.Matches(text))
                {
                    yield return new KeyValuePair<Capture, Color>(match, rule.Value);
                }
            }
            if (_spanColours.Count == 0)
            {
                yield break;
            }
            foreach (Match match in _spans.Matches(text))
            {
                int span = 0;
                while (!match.Groups[span + 1].Success)
                {
                    span++;
                }
                yield return new KeyValuePair<Capture, Color>(match, _spanColours[span]);
            }
        }

        private static Color ColourOf(XmlElement element)
        {
            return ColorTranslator.FromHtml(element.GetAttribute("color"));
        }
    }
}
