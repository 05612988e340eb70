using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents HTML code in XML format.
    /// </summary>
    public sealed partial class HtmlFragment : FormattedFragment
    {
        private bool _hasMargin;
        private bool _isBreakWords;
        private TextState _state;
        private HtmlLoadOptions _loadOptions;

        /// <summary>
        /// Gets dimensions and location of the fragment.
        /// </summary>
        public RectangleF Rectangle
        {
            get { return rectangle; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the paragraph has a margin.
        /// </summary>
        public bool IsParagraphHasMargin
        {
            get { return _hasMargin; }
            set { _hasMargin = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether words may be broken.
        /// </summary>
        public bool IsBreakWords
        {
            get { return _isBreakWords; }
            set { _isBreakWords = value; }
        }

        /// <summary>
        /// Gets or sets the current text state of the paragraph.
        /// </summary>
        public TextState TextState
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Gets or sets the HTML form options used when the Form Object is Loaded from Html Source 
        /// </summary>
        public HtmlLoadOptions HtmlLoadOptions
        {
            get { return _loadOptions; }
            set { _loadOptions = value; }
        }

        /// <summary>
        /// Converts the coordinates to pixels, wraps the text in its font style and parses it as
        /// UTF-8 with zero base margin and padding.
        /// </summary>
        internal override void Render(Page page, double xLeft, double yTop, double yBottom, IList<DrawInfo> paths, Matrix matrix, Matrix parentMatrix)
        {
            var loadOptions = this.HtmlLoadOptions;
            if (loadOptions == null)
            {
                // Options assigned through HtmlLoadOptions are changed in place; otherwise new
                // options are created on every call.
                loadOptions = new HtmlLoadOptions();
            }

            loadOptions.PageLeftTop = new LayoutPoint(UnitConverter.ToPixels(xLeft), UnitConverter.ToPixels((float)yTop));
            loadOptions.PageSize = new LayoutPoint(UnitConverter.ToPixels(xLeft), UnitConverter.ToPixels((float)yBottom));
            loadOptions.ContainingPageRect = loadOptions.PageSize;
            loadOptions.PageForImages = page;

            string htmlSource = GetSourceWithStyle();
            var stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(GetSourceWithPagePadding(htmlSource)));
            
            HtmlLoadProcessor.ParseHtml(stream, page.Document,
                loadOptions,  paths, "margin: 0pt;padding: 0pt;" + (IsParagraphHasMargin ? "" : "") + (IsBreakWords ? "" : string.Empty), matrix, parentMatrix);
        }

        /// <summary>
        /// Saves the internal structure of the document to the specified XmlTextWriter.
        /// </summary>
        /// <param name="writer">An XmlTextWriter to which the structure of the document will be saved.</param>
        internal override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement("HtmlFragment");
            base.WriteXml(writer);
        }

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        public override object Clone()
        {
            HtmlFragment result = new HtmlFragment(this.text);
            CopyFields(result);
            return result;
        }

        /// <summary>
        /// Returns the raw text when there is no TextState or effective font. The font size falls
        /// back to PluginDescription.DefaultTextFragmentFontSize.
        /// </summary>
        private string GetSourceWithStyle()
        {
            if (TextState == null || TextState.FontEffective == null)
            {
                return text;
            }

            string source;
            float fontsize = (float)(TextState.NullableFontSize == null ? PluginDescription.DefaultTextFragmentFontSize : TextState.NullableFontSize);

            var fontEntry = TextState.FontEffective.GetEffectiveSource() as FontEntry;
            // Only the first name-table record is checked for a file location.
            var fileLocation = fontEntry != null ? fontEntry.OpenTypeFont.GetRecords()[0].Content as FileLocationNameTableRecordContent : null;
            if (fileLocation == null)
            {
                // The font size is left out only when the text holds a tab placeholder and no size
                // is set.
                if (!text.Contains("@#$%") || TextState.NullableFontSize != null)
                {
                    return string.Format("<H5CSharpStyle=\"font-size:{0}pt; font-family:'{1}'\">{2}</H5>", fontsize, TextState.FontEffective.FontName, text);
                }
                
                return string.Format("<H5CSharpStyle=\"font-family:'{0}'\">{1}</H5>", TextState.FontEffective.FontName, text);
            }
            
            // Backslashes become forward slashes for the file URI.
            source = fileLocation.Source.Replace('\\', '/');
            source = string.Format("<HtmlStyle=\"\"hh:file://{0}stemCSharpStyle=\"\">{1}</Html>", source, text);

            return source;
        }

        private string GetSourceWithPagePadding(string htmlSource)
        {
            // Guarantees that the source passed to the parser starts with the Html tag prefix.
            if (!htmlSource.StartsWith("<Html"))
            {
                return "<Html>" + htmlSource + "</Html>";
            }
            return htmlSource;
        }
    }
}
