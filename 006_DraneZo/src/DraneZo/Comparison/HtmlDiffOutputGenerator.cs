/*
 * Turns lists of DiffOperation entries into an HTML document, returned as a string or written to a
 * file. Every GenerateOutput overload builds a header with an embedded stylesheet made from the
 * current Insert, Delete and Equal styles, then one body block per diff list from BuildBody, then
 * a footer. BuildBody HTML-encodes each entry's text and, except for unstyled equal text and
 * multi-line insertions, places it between fixed markup fragments that carry the CSS class for its
 * operation. The style properties are read each time output is generated, so a change between
 * calls affects the next output.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Generates output in HTML format
    /// </summary>
    public class HtmlDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// Each style string becomes the body of a CSS rule in BuildStyleSheet, written exactly as
        /// given.
        /// </summary>
        private string equalStyle; // css style for Equal operation's text
        private string insertStyle; // css style for Insert operation's text
        private string deleteStyle; // css style for Delete operation's text
        private bool strikethroughDeleted; // whether deleted text is struck through

        /// <summary>
        /// The replacement begins with Environment.NewLine itself, so the original line break is
        /// kept and a fixed fragment follows it.
        /// </summary>
        private readonly string newLineReplacement = Environment.NewLine + StringTable5.Lookup(-844171499);
        /// <summary>
        /// newLineRegex decides whether inserted or deleted text spans lines. Each match of
        /// spacesRegex is rewritten by ReplaceSpaces.
        /// </summary>
        private readonly Regex newLineRegex = RegexManager.CreateRegex(StringTable5.Lookup(-844171495), RegexOptions.Compiled);
        private readonly Regex spacesRegex = RegexManager.CreateRegex(StringTable5.Lookup(-844171479), RegexOptions.Compiled);

        public HtmlDiffOutputGenerator()
        {
            ResetStyles();
        }

        /// <summary>
        /// Starts from the defaults and overrides only the styles textStyle supplies, so a null
        /// style keeps its default. StrikethroughDeleted is copied every time. textStyle itself
        /// must not be null.
        /// </summary>
        public HtmlDiffOutputGenerator(OutputTextStyle textStyle)
        {
            ResetStyles();
            StrikethroughDeleted = textStyle.StrikethroughDeleted;
            if (textStyle.DeletedStyle != null)
            {
                DeleteStyle = textStyle.DeletedStyle.hdkk();
            }

            if (textStyle.InsertedStyle != null)
            {
                InsertStyle = textStyle.InsertedStyle.hdkk();
            }

            if (textStyle.EqualStyle != null)
            {
                EqualStyle = textStyle.EqualStyle.hdkk();
            }
        }

        public string EqualStyle
        {
            get { return equalStyle; }
            set { equalStyle = value; }
        }

        public string InsertStyle
        {
            get { return insertStyle; }
            set { insertStyle = value; }
        }

        public string DeleteStyle
        {
            get { return deleteStyle; }
            set { deleteStyle = value; }
        }

        public bool StrikethroughDeleted
        {
            get { return strikethroughDeleted; }
            set { strikethroughDeleted = value; }
        }

        private void ResetStyles()
        {
            InsertStyle = StringTable5.Lookup(-844171461);
            DeleteStyle = StringTable5.Lookup(-844171286);
            // An empty EqualStyle makes BuildBody write equal text as plain encoded text, with no
            // class markup.
            EqualStyle = string.Empty;
            StrikethroughDeleted = false;
        }

        /// <summary>
        /// Returns an empty string for any other operation. These class names are the ones
        /// BuildStyleSheet writes rules for.
        /// </summary>
        private string GetCssClass(DiffOperation diff)
        {
            switch (diff.Operation)
            {
                case Operation.Insert:
                    return StringTable5.Lookup(-844171366);
                case Operation.Delete:
                    return StringTable5.Lookup(-844171349);
                case Operation.Equal:
                    return StringTable5.Lookup(-844881969);
            }

            return string.Empty;
        }

        private string BuildBody(List<DiffOperation> diffs)
        {
            var beautyHtml = new StringBuilder();
            foreach (var d in diffs)
            {
                if (d.Operation == Operation.Equal && string.IsNullOrEmpty(EqualStyle))
                {
                    beautyHtml.Append(WebUtility.HtmlEncode(d.Text));
                    continue;
                }

                var text = WebUtility.HtmlEncode(d.Text);
                // The test runs on the encoded text. A deletion that spans lines is replaced
                // entirely by one fixed fragment, so none of its characters reach the output.
                if (d.Operation == Operation.Delete && newLineRegex.IsMatch(text))
                {
                    text = StringTable5.Lookup(-844684339);
                }
                else if (d.Operation == Operation.Insert && newLineRegex.IsMatch(text))
                {
                    // Only Environment.NewLine sequences are replaced, so "a" + NewLine + "b"
                    // becomes "a", NewLine, the fragment, then "b". This branch skips both the
                    // class wrapper and the space rewriting.
                    text = text.Replace(Environment.NewLine, newLineReplacement);
                    beautyHtml.Append(text);
                    continue;
                }

                text = spacesRegex.Replace(text, ReplaceSpaces);
                beautyHtml.Append(StringTable5.Lookup(-844171331)).Append(GetCssClass(d));
                if (d.Operation == Operation.Delete && this.StrikethroughDeleted)
                {
                    // The space puts a second class on the same element. Its rule is the fixed one
                    // that BuildStyleSheet adds last.
                    beautyHtml.Append(' ').Append(StringTable5.Lookup(-844173225));
                }

                beautyHtml.Append(StringTable5.Lookup(-844754352)).Append(text).Append(StringTable5.Lookup(-844177722));
            }

            return beautyHtml.ToString();
        }

        /// <summary>
        /// Replaces every occurrence of one fixed substring inside the matched run with another
        /// fixed string.
        /// </summary>
        private string ReplaceSpaces(Match regexMatch)
        {
            var match = regexMatch.Value.Replace(StringTable5.Lookup(-844756260), StringTable5.Lookup(-844737982));
            return match;
        }

        private string BuildHeader()
        {
            // Three fixed fragments, then the stylesheet, then a closing fragment, each followed
            // by '\n'.
            var culStyle = new StringBuilder(StringTable5.Lookup(-844173213))
                .Append('\n').Append(StringTable5.Lookup(-844173187)).Append('\n').Append(StringTable5.Lookup(-844173312)).Append('\n')
                .Append(this.BuildStyleSheet()).Append('\n').Append(StringTable5.Lookup(-844173293)).Append('\n').ToString();

            return culStyle;
        }

        private string BuildFooter()
        {
            var culScript = new StringBuilder()
                .Append('\n').Append(StringTable5.Lookup(-845092357)).Append('\n').Append(StringTable5.Lookup(-844173275)).ToString();

            return culScript;
        }

        /// <summary>
        /// Output order is header, opening fragment, body, closing fragment, footer. An empty list
        /// still gives a complete document with an empty body.
        /// </summary>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            var outputBuilder = new StringBuilder();
            outputBuilder.Append(this.BuildHeader())
                .Append(StringTable5.Lookup(-844173257)).Append('\n')
                .Append(this.BuildBody(diffrences)).Append('\n')
                .Append(StringTable5.Lookup(-844705154))
                .Append(this.BuildFooter());

            return outputBuilder.ToString();
        }

        private string BuildStyleSheet()
        {
            // Writes four rules: one each for the insert, delete and equal classes with their
            // current styles, and one for the strike class with a fixed style. An empty style
            // still produces an empty rule.
            var culBuilder = new StringBuilder(StringTable5.Lookup(-845070306));
            culBuilder.Append('\n');
            AppendCssRule(culBuilder, StringTable5.Lookup(-844171366), InsertStyle);
            AppendCssRule(culBuilder, StringTable5.Lookup(-844171349), DeleteStyle);
            AppendCssRule(culBuilder, StringTable5.Lookup(-844881969), EqualStyle);
            AppendCssRule(culBuilder, StringTable5.Lookup(-844173225), StringTable5.Lookup(-844173090));
            culBuilder.Append('\n').Append(StringTable5.Lookup(-845070288));

            return culBuilder.ToString();
        }

        private void AppendCssRule(StringBuilder builder, string className, string style)
        {
            builder.Append('\n').Append('.').Append(className).Append('\n').Append('{').Append('\n');
            builder.Append(style).Append('\n').Append('}').Append('\n');
        }

        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            var html = this.GenerateOutput(diffrences);

            // File.WriteAllText overwrites any existing file and, by default, writes UTF-8 without
            // a byte order mark.
            File.WriteAllText(targetFilePath, html);
        }

        /// <summary>
        /// All inner lists share one header and stylesheet, and each gets its own opening and
        /// closing fragments. An empty outer list gives only the header and footer.
        /// </summary>
        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            var outputBuilder = new StringBuilder();
            outputBuilder.Append(this.BuildHeader());
            foreach (var d in diffrences)
            {
                outputBuilder.Append(StringTable5.Lookup(-844173257)).Append('\n')
                    .Append(this.BuildBody(d)).Append(StringTable5.Lookup(-844705154)).Append('\n');
            }

            outputBuilder.Append(this.BuildFooter());

            return outputBuilder.ToString();
        }

        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            var html = this.GenerateOutput(diffrences);

            File.WriteAllText(targetFilePath, html);
        }
    }
}
