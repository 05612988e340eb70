using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// TeXFragment is a fragment of Tex code.
    /// </summary>
    public partial class TeXFragment : FormattedFragment
    {
        /// <summary>
        /// When this is null, Format builds a fresh default TeXLoadOptions on every call.
        /// </summary>
        private TeXLoadOptions _loadOptions;

        private TextState _textState;

        /// <summary>
        /// When true, "\parindent=0pt" is written into the generated preamble.
        /// </summary>
        private bool _removeIndents;

        /// <summary>
        /// Create new instance of <see cref="TeXFragment"/>
        /// </summary>
        /// <param name="text">Fragment of Tex code to process by Tex engine and insert resultant ProcessedContent object(s) on the page.</param>
        /// <param name="removeIndents">Flag that indicates whether indent of paragraphes in the document should be removed</param>
        public TeXFragment(string text, bool removeIndents)
            : base(text)
        {
            _removeIndents = removeIndents;
        }

        /// <summary>
        /// The settings object that will be used on TeX processing of the fragment.
        /// </summary>
        public TeXLoadOptions TeXLoadOptionsOfInstance
        {
            get { return _loadOptions; }
            set { _loadOptions = value; }
        }

        /// <summary>
        /// The settings object that will be used on TeX processing of the fragment.
        /// </summary>
        [Obsolete("Please us TeXLoadOptionsOfInstance instead.")]
        public TeXLoadOptions LatexLoadOptionsOfInstance
        {
            get { return _loadOptions; }
            set { _loadOptions = value; }
        }

        internal override void Format(Page page, double pageWidth, double offset, double pageHeight, IList<PageLayout6> paragraphAttributes, Matrix contentMatrix, Matrix invContentMatrix)
        {
            // Only the page and the page size are used; offset and both matrices are ignored.
            Format(page, pageWidth, pageHeight, paragraphAttributes);
        }

        private void Format(Page page, double pageWidth, double pageHeight, IList<PageLayout6> paragraphAttributes)
        {
            // A user-supplied options object is changed in place: its page and size are
            // overwritten by each Format call, so it ends up holding the last page formatted.
            var loadOptions = _loadOptions ?? new TeXLoadOptions();
            loadOptions._pageOfInstance = page;
            loadOptions.SetPageSize(new System.Drawing.SizeF((float) pageWidth, (float) pageHeight));

            // The generated code is encoded as ASCII, so any non-ASCII character in the fragment
            // reaches TeX as '?'.
            TeXLoader.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(FormatCode(pageWidth, pageHeight))), page.hide, loadOptions,
                paragraphAttributes);
        }

        internal override Matrix GetContentMatrix(double pageWidth, double pageHeight, PageInfo pageInfo)
        {
            // This is a pure translation. For example, pageHeight 700 and a page info height of
            // 842 shift the content by -142 vertically.
            return new Matrix(1, 0, 0, 1,
                              pageWidth,
                              pageHeight - pageInfo.Height);
        }

        internal override ConcatenateMatrix CreateConcatenateMatrix(double pageWidth, double pageHeight, PageInfo pageInfo)
        {
            return new ConcatenateMatrix(1, 0, 0, 1,
                                         pageWidth,
                                         pageHeight - pageInfo.Height);
        }

        internal override void ToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("TeX");
            base.ToXml(writer);
        }

        /// <summary>
        /// Creates a copy of the current TeXFragment.
        /// </summary>
        /// <returns>New TeXFragment object, identical to the current one.</returns>
        public override object Clone()
        {
            TeXFragment newObject = new TeXFragment(text);
            CopyFields(newObject);
            return newObject;
        }

        /// <summary>
        /// Puts the last "\end" on its own line. For example, "x\end" becomes "x", a newline, then
        /// "\end". Text without "\end" is returned unchanged.
        /// </summary>
        private static string AppendNewLine(string text)
        {
            var pos = text.LastIndexOf("\\end", StringComparison.InvariantCulture);
            if (pos < 0) return text;
            return text.Substring(0, pos) + Environment.NewLine + text.Substring(pos);
        }

        /// <summary>
        /// With a "\begin", the settings go right before the first one and the text keeps its own
        /// structure. Without one, the whole text is wrapped in a plain TeX page setup between
        /// "\begin" and "\end".
        /// </summary>
        private string FormatCode(double width, double height)
        {
            var s = AppendNewLine(text);
            var chBegin = s.IndexOf(@"\begin", StringComparison.InvariantCulture);
            var sbLoadOptions = new StringBuilder();
            var sb = new StringBuilder();
            sbLoadOptions.Append(@"\newoutputstream{o_form}\openoutputfile{\jobname.form}{o_form}");

            if (chBegin >= 0)
            {
                // Page dimensions are added only when no newline comes before the first "\begin".
                if (!s.Substring(0, chBegin).Contains(Environment.NewLine))
                {
                    sbLoadOptions.Append(string.Format("\\pdfpageheight={0}pt \\pdfpagewidth={1}pt ", height, width) +
                                         Environment.NewLine);
                }

                // Text before the first "\begin" stays in front of the inserted settings.
                CollectionExtensions3.AppendFrom(sb.Append(s, 0, chBegin).Append(sbLoadOptions.ToString()).Append(_removeIndents ? @"\parindent=0pt" + Environment.NewLine : string.Empty), s, chBegin);
                return sb.ToString();
            }

            sbLoadOptions.Append(string.Format("\\pdfpageheight={0}pt \\pdfpagewidth={1}pt ", height, width) + Environment.NewLine);


            sb.Append(@"\nopagenumbers\vsize=" + height + @"pt \hsize=" + width + @"pt\vskip-\topskip").Append(sbLoadOptions.ToString()).Append(_removeIndents ? @"\parindent=0pt" + Environment.NewLine : string.Empty).Append(@"\begin").Append(s).Append(Environment.NewLine).Append(@"\end");
            return sb.ToString();

        }
    }
}
