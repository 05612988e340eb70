/*
 * Turns a TeX fragment into page content. When the page is drawn, RenderToPage prepares load
 * options, wraps the fragment text in a TeX body that carries the size, encodes it as ASCII and
 * passes it to TexParser, which adds the resulting elements to the caller's collection. The two
 * matrix methods move the output by the given width and by height minus the page height. Clone and
 * WriteXml plug the fragment into the base class's copy and XML paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents the TeX (LaTeX) fragment.
    /// </summary>
    public partial class TeXFragment : FormattedFragment
    {
        private TeXLoadOptions texLoadOptions = null;
        private Text.TextState textState = null;
        /// <summary>
        /// When true, GetTexBody adds an extra string-table fragment right after the size setup.
        /// </summary>
        private bool removeIndents;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TeXFragment"/> class by the specified text.
        /// </summary>
        /// <param name="text">The TeX fragment text.</param>
        /// <param name="removeIndents"> Specifies whether to remove indents from source <paramref name="text"/> and remove empty lines. </param>
        public TeXFragment(string text, bool removeIndents) 
            : base(text)
        {
            this.removeIndents = removeIndents;
        }

        /// <summary>
        /// Gets or setsthe <see cref="TeXLoadOptions"/> of the instance.
        /// Default is <b>null</b>.
        /// </summary>
        public TeXLoadOptions TeXLoadOptionsOfInstance
        {
            get
            {
                return this.texLoadOptions;
            }
            set
            {
                this.texLoadOptions = value;
            }
        }

        /// <summary>
        /// Gets or setsthe <see cref="TeXLoadOptions"/> of the instance.
        /// Default is <b>null</b>.
        /// </summary>
        [Obsolete("Please us TeXLoadOptionsOfInstance instead.")]
        public TeXLoadOptions LatexLoadOptionsOfInstance
        {
            get
            {
                return this.texLoadOptions;
            }
            set
            {
                this.texLoadOptions = value;
            }
        }

        internal override void RenderToPage(
                                Page page,
                                double x,
                                double y,
                                double height,
                                IList<PageElement> opCollection,
                                Matrix ctm,
                                Matrix textMatrix)
        {
            // y, ctm and textMatrix are not passed on; x and height become the size used by the
            // private overload.
            RenderToPage(page, x, height, opCollection);
        }

        private void RenderToPage(Page page,
            double x,
            double y,
            IList<PageElement> opCollection)
        {
            // With no options set, a default instance is made for this call only and is not kept,
            // so its load result can't be read afterwards.
            var texLoadOpt = this.texLoadOptions ?? new TeXLoadOptions();

            // When the instance has options, each render overwrites their Page and page size.
            texLoadOpt.Page = page;
            texLoadOpt.SetPageSize(new SizeF((float)x, (float)y));

            // Encoding.ASCII turns every non-ASCII character in the body into '?' before TexParser
            // reads it.
            TexParser.CreateInstruction(new MemoryStream(Encoding.ASCII.GetBytes(this.GetTexBody(x, y))), page.PageInfo, texLoadOpt, opCollection);
        }

        internal override ConcatenateMatrix GetConcatenateMatrix(
            double width, double height, PageInfo pageInfo)
        {
            double a = 1d;
            double b = 0d;
            double c = 0d;
            double d = 1d;
            double e = width;
            // A pure translation: for width 10, height 700 and page height 842 the offset is (10,
            // -142).
            double f = height - pageInfo.Height;

            return new ConcatenateMatrix(a, b, c, d, e, f);
        }

        internal override Matrix GetEtPostAppendTransform(
            double width, double height, PageInfo pageInfo)
        {
            double a = 1d;
            double b = 0d;
            double c = 0d;
            double d = 1d;
            double e = width;
            // Same offsets as GetConcatenateMatrix, returned as a plain Matrix.
            double f = height - pageInfo.Height;

            return new Matrix(a, b, c, d, e, f);
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            // Base content is written inside this element, so base.WriteXml must come after it.
            writer.WriteStartElement(StringTable.GetString(-292982185));
            base.WriteXml(writer);
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override Object Clone()
        {
            TeXFragment frag = new TeXFragment(this.text);
            this.CopyFields(frag);
            return frag;
        }

        /// <summary>
        /// Puts a line break before the last occurrence of the terminator string; with a match at
        /// index 20 the result is text[0..20], a newline, then text[20..]. Text without the
        /// terminator is returned unchanged.
        /// </summary>
        private static String AppendTerminateCommand(String texCommand)
        {
            int index = texCommand.LastIndexOf(StringTable.GetString(-293210977), StringComparison.InvariantCulture);

            if (index < 0)
            {
                return texCommand;
            }

            return texCommand.Substring(0, index) + Environment.NewLine + texCommand.Substring(index);
        }

        private string GetTexBody(double x, double y)
        {
            String tmp = AppendTerminateCommand(this.text);
            // The first occurrence of this marker decides between inserting the setup into the
            // existing text and wrapping the whole text.
            int length = tmp.IndexOf(StringTable.GetString(-293211024), StringComparison.InvariantCulture);
            StringBuilder sb = new StringBuilder();
            StringBuilder result = new StringBuilder();
            sb.Append(StringTable.GetString(-293221396));
            if (length >= 0)
            {
                // Adds the size setup only if the text before the marker lacks the string checked
                // here, so the setup is not repeated.
                if (!tmp.Substring(0, length).Contains(StringTable.GetString(-293009477)))
                {
                    sb.Append(
                               string.Format(StringTable.GetString(-293009468), x, y) + StringTable.GetString(-293009477));
                }

                // The text up to the marker goes first, then the setup; SequenceHelpers.AppendFrom
                // gets the builder, the text and the marker index.
                SequenceHelpers.AppendFrom(result.Append(tmp, 0, length)
                      .Append(sb.ToString())
                      .Append(this.removeIndents ? StringTable.GetString(-293011449) : string.Empty), tmp, length);
                return result.ToString();
            }

            sb.Append(
                       string.Format(StringTable.GetString(-293009468), x, y) + StringTable.GetString(-293009477));

            // No marker was found, so a fixed head, the setup, the marker, the text, a newline and
            // the terminator are built around the text.
            result.Append(StringTable.GetString(-293221727))
                  .Append(sb.ToString())
                  .Append(this.removeIndents ? StringTable.GetString(-293011449) : string.Empty)
                  .Append(StringTable.GetString(-293211024)).Append(tmp)
                  .Append(Environment.NewLine)
                  .Append(StringTable.GetString(-293210977));
            return result.ToString();
        }
    }
}
