/*
 * Renders its TeX text onto a PDF page by turning it into a complete TeX source and passing that
 * to TeXLoader, which adds the resulting elements to the caller's list. The RenderFragment
 * override hands off to the private RenderFragment, which sets up load options and calls
 * BuildTeXSource, which in turn uses InsertNewLineBeforeEnd. The loadOptions and removeIndents
 * fields are the only state this fragment's own code adds to the render.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents a TeX content fragment.
    /// </summary>
    public class TeXFragment : FormattedFragment
    {
        /// <summary>
        /// When null, each render builds a fresh default TeXLoadOptions; when set, the same
        /// instance is reused and its target page and page size are overwritten on every render.
        /// </summary>
        private TeXLoadOptions loadOptions;
        private TextState textState;
        private bool removeIndents;

        /// <summary>
        /// Creates a new TeXFragment with the specified text.
        /// </summary>
        /// <param name="text">This fragment's contents.</param>
        /// <param name="removeIndents">Specifies whether indents are removed.</param>
        public TeXFragment(string text, bool removeIndents)
            : base(text)
        {
            this.removeIndents = removeIndents;
        }

        /// <summary>
        /// Gets or sets the TeXLoadOptions instance used for the TeXFragment instance loading.
        /// </summary>
        public TeXLoadOptions TeXLoadOptionsOfInstance
        {
            get { return this.loadOptions; }
            set { this.loadOptions = value; }
        }

        /// <summary>
        /// Gets or sets the TeXLoadOptions instance used for the TeXFragment instance loading.
        /// </summary>
        [Obsolete("Please us TeXLoadOptionsOfInstance instead.")]
        public TeXLoadOptions LatexLoadOptionsOfInstance
        {
            get { return this.loadOptions; }
            set { this.loadOptions = value; }
        }

        /// <summary>
        /// Only the page, width, height and element list are used; offset, height-independent
        /// matrices and transform are dropped here.
        /// </summary>
        internal override void RenderFragment(Page page, double width, double offset, double height, IList<PageElement> elements, Matrix matrix, Matrix transform)
        {
            RenderFragment(page, width, height, elements);
        }

        private void RenderFragment(Page page, double width, double height, IList<PageElement> elements)
        {
            // The options are changed before loading, so a shared TeXLoadOptions keeps the last
            // rendered page and size afterwards.
            TeXLoadOptions texLoadOptions = this.loadOptions ?? new TeXLoadOptions();
            texLoadOptions.targetPage = page;
            texLoadOptions.SetPageSize(new System.Drawing.SizeF((float)width, (float)height));
            // The source is encoded with Encoding.ASCII, so any non-ASCII character in the text
            // reaches the loader as a question mark.
            TeXLoader.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(BuildTeXSource(width, height))), page.OwnerDocument, texLoadOptions, elements);
        }

        internal override Matrix CreateOffsetMatrix(double x, double y, PageInfo pageInfo)
        {
            // Pure translation shifted down by the page height; for example x = 50, y = 700 on an
            // 842-high page gives offsets (50, -142).
            return new Matrix(1, 0, 0, 1, x, y - pageInfo.Height);
        }

        internal override Operators.ConcatenateMatrix CreateOffsetConcatenateMatrix(double x, double y, PageInfo pageInfo)
        {
            return new Operators.ConcatenateMatrix(1, 0, 0, 1, x, y - pageInfo.Height);
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement(StringTable3.GetString(-1480134104));
            base.WriteXml(writer);
        }

        /// <summary>
        /// Clones the fragment.
        /// </summary>
        /// <returns>The cloned fragment.</returns>
        public override object Clone()
        {
            // The constructor carries the text and removeIndents; every other inherited field is
            // copied by CopyFields.
            TeXFragment texFragment = new TeXFragment(text, this.removeIndents);
            CopyFields(texFragment);
            return texFragment;
        }

        private static string InsertNewLineBeforeEnd(string source)
        {
            // Only the last occurrence of the marker gets the newline before it; if the marker is
            // absent the text is returned unchanged.
            int lastIndexOf = source.LastIndexOf(StringTable3.GetString(-1479908891), StringComparison.InvariantCulture);
            return lastIndexOf < 0 ? source : source.Substring(0, lastIndexOf) + Environment.NewLine + source.Substring(lastIndexOf);
        }

        private string BuildTeXSource(double width, double height)
        {
            string source = InsertNewLineBeforeEnd(this.text);
            // A found marker means the text already has its own leading part, so the generated
            // preamble is inserted just before that marker instead of wrapping the whole text.
            int indexOf = source.IndexOf(StringTable3.GetString(-1479908916), StringComparison.InvariantCulture);
            StringBuilder preamble = new StringBuilder();
            StringBuilder result = new StringBuilder();
            preamble.Append(StringTable3.GetString(-1479909040));
            if (indexOf >= 0)
            {
                // The size line, formatted with width and height, is added only when the text
                // before the marker does not already contain the checked string, so it is not set
                // twice.
                if (!source.Substring(0, indexOf).Contains(StringTable3.GetString(-1480154953)))
                {
                    preamble.Append(string.Format(StringTable3.GetString(-1480154970), width, height) + StringTable3.GetString(-1480154953));
                }
                CollectionHelpers.AppendTail(result.Append(source, 0, indexOf).Append(preamble.ToString()).Append(this.removeIndents ? StringTable3.GetString(-1480154261) : string.Empty), source, indexOf);
                return result.ToString();
            }
            // Without the marker the text is wrapped completely: opening string, preamble with the
            // size line, optional indent string, the marker, the text, a newline, then the closing
            // string.
            preamble.Append(string.Format(StringTable3.GetString(-1480154970), width, height) + StringTable3.GetString(-1480154953));
            result.Append(StringTable3.GetString(-1479909473));
            result.Append(preamble.ToString());
            result.Append(this.removeIndents ? StringTable3.GetString(-1480154261) : string.Empty);
            result.Append(StringTable3.GetString(-1479908916));
            result.Append(source);
            result.Append(Environment.NewLine);
            result.Append(StringTable3.GetString(-1479908891));
            return result.ToString();
        }
    }
}
