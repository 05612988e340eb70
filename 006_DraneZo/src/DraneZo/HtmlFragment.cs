using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents an HTML fragment that can be added on a page.
    /// </summary>
    public sealed partial class HtmlFragment : FormattedFragment
    {
        private bool isParagraphHasMargin;
        private bool isBreakWords;
        private DraneZo.Text.TextState _textState;
        private HtmlLoadOptions loadOptions;

        /// <summary>
        /// Gets a rectangle, describing the fragment bounds.
        /// </summary>
        public RectangleF Rectangle
        {
            get { return this.rectangle; }
        }

        /// <summary>Gets or sets a value indicating whether paragraph has margin or not.</summary>
        /// <value><c>true</c> if paragraph has margin value; otherwise, <c>false</c>.</value>
        public bool IsParagraphHasMargin
        {
            get { return this.isParagraphHasMargin; }
            set { this.isParagraphHasMargin = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsBreakWords. If IsBreakWords is true,
        /// the break will occur between words even if the whole sentence does not fit the page width.
        /// If IsBreakWords is false, the break will be done between lines.
        /// </summary>
        public bool IsBreakWords
        {
            get { return this.isBreakWords; }
            set { this.isBreakWords = value; }
        }

        /// <summary>
        /// Gets or sets the text state.
        /// </summary>
        /// <value>The text state.</value>
        public DraneZo.Text.TextState TextState
        {
            get { return this._textState; }
            set { this._textState = value; }
        }

        /// <summary>
        /// Gets or sets html load options
        /// </summary>
        public HtmlLoadOptions HtmlLoadOptions
        {
            get { return this.loadOptions; }
            set { this.loadOptions = value; }
        }

        /// <summary>
        /// Lays the fragment out on the page. The caller's HtmlLoadOptions instance is changed in
        /// place: origin, bounds, margins and Parent are overwritten on every render, so one
        /// options object shared by several fragments keeps the values of the last render.
        /// </summary>
        internal override void RenderHtml(Page page, double left, double top, double pageWidth, IList<PageAnnotationContext> headersFooters, Matrix containerMatrix, Matrix matrix)
        {
            HtmlLoadOptions localLoadOptions = this.HtmlLoadOptions;
            if (localLoadOptions == null)
                localLoadOptions = new HtmlLoadOptions();

            // Both segments start at left. The origin's second value is top, and the bounds'
            // second value is the page width.
            LineSegment2 origin = new LineSegment2(Measurement.CreateHzmSixth(left), Measurement.CreateHzmSixth((float)top));
            LineSegment2 bounds = new LineSegment2(Measurement.CreateHzmSixth(left), Measurement.CreateHzmSixth((float)pageWidth));
            localLoadOptions.SetOrigin(origin);
            localLoadOptions.SetBounds(bounds);
            localLoadOptions.SetMargins(bounds);
            localLoadOptions.Parent = page;

            string str = GetTemplateDataHtml();
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(RemoveFontTags(str)));

            Document document = page.Document;
            HtmlLoadOptions htmlLoadOptions = localLoadOptions;
            IList<PageAnnotationContext> contexts = headersFooters;
            // In CSS the later declaration wins. With IsParagraphHasMargin set, the appended
            // "margin: 0" overrides the leading 20px; without it, the 20px margin stays.
            string format = "margin : 20px; display:flex;flex-direction:column";
            if (IsParagraphHasMargin)
                format += "; margin: 0;width: 100%; display: -ms-flexbox;";
            else
                format += "; width: 100%;display: -ms-flexbox;";

            // word-break:break-all goes last and only when IsBreakWords is set, which allows
            // breaks inside words.
            HtmlLayoutHelper.Format(memoryStream, document, htmlLoadOptions, contexts, format + ( IsBreakWords ? "; word-break:break-all;" : string.Empty ), containerMatrix, matrix);

        }

        /// <summary>
        /// Create all data inside a "html", tag for the insertion procedure.
        /// </summary>
        /// <returns>The modified data.</returns>
        private string GetTemplateDataHtml()
        {
            // Without a font in TextState, the raw text is passed through unwrapped, and any font
            // size set there is ignored.
            if (TextState == null || TextState.GetFontIfSet() == null)
                return text;

            System.Nullable<float> fontSize = !TextState.GetFontSizeIfSet().HasValue ? new System.Nullable<float>(FontDefaults2.GetFontSize()) : TextState.GetFontSizeIfSet();
            OpenTypeFont openTypeFont = TextState.GetFontIfSet().GetInternalFont() as OpenTypeFont;
            // Only an OpenTypeFont whose first stream source is a FileStreamSource yields a file
            // path. Any other font falls back to name-based markup.
            FileStreamSource source = openTypeFont != null ? openTypeFont.Context().GetStreamSources()[0].GetStreamSource() as FileStreamSource : null;

            if (source != null)
            {
                // For example, C:\Fonts\a.ttc becomes C:/Fonts/a.ttc.
                string fontPath = source.GetPath().Replace('\\', '/');
                // Doubled braces are string.Format escapes for literal CSS braces. {0} is the font
                // path used as the family name, and {1} is the text.
                return string.Format("<!DOCTYPE html><html><head><style>@font-face" +
                                "{{font-family:'{0}';src:url('{0}');" +
                                "}} p{{font-Family:'{0}' }}" +
                                "</style></head><body><p>{1}</p></body></html>", fontPath, text);
            }
            else
            {
                // The match is ordinal and exact, so "<BR>" or "<br/>" does not count. In that
                // case only the family is applied, which leaves the size unset.
                if (text.Contains("<br>") && !TextState.GetFontSizeIfSet().HasValue)
                    return string.Format("<!DOCTYPE html><html><head></head><body><p style=\"font-Family:'{0}'\">{1}</p></body></html>", TextState.GetFontIfSet().FontName, text);
                else
                    return string.Format("<!DOCTYPE html><html><head></head><body><p style=\"font-size:{0}pt;font-Family:'{1}'\">{2}</p></body></html>", fontSize, TextState.GetFontIfSet().FontName, text);
            }
        }

        private string RemoveFontTags(string rawData)
        {
            const string pattern = "^<html";

            return rawData;
        }

        /// <summary>
        /// Writes the fragment under an "html" element, and the base writes the content.
        /// </summary>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("html");
            base.WriteXml(writer);
        }

        /// <summary>
        /// Create a copy of the fragment.
        /// </summary>
        /// <returns>Returns a copy.</returns>
        public override object Clone()
        {
            // The copy is built from the same text, and CopyFields carries over the remaining
            // fields.
            HtmlFragment fragment = new HtmlFragment(this.text);
            CopyFields(fragment);
            return fragment;
        }
    }
}
