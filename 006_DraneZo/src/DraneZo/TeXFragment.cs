/*
 * Turns the fragment's TeX source into page content. Draw builds a TeX text with page-size and
 * font settings placed before the source, encodes it as ASCII in a memory stream, and hands it to
 * TeXLoader together with load options aimed at the target page. The two matrix methods give the
 * same pure translation, and WriteXml opens a TeXFragment element before the base class writes its
 * content.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Collections.Generic;

using DraneZo.Operators;


namespace DraneZo
{
    /// <summary>
    /// Represents TeX fragment.
    /// When this fragment is added to paragraph, it is rendered in such a way so some characters in text create node,
    /// which will be formatted as TeX fragment when paragraph is rendered.
    /// </summary>
    public partial class TeXFragment : FormattedFragment
    {
        /// <summary>
        /// Null unless set; Draw then builds fresh default options on each call.
        /// </summary>
        private TeXLoadOptions texLoadOptions;


        /// <summary>
        /// When true, BuildTeXText appends \makeline right after the injected size settings.
        /// </summary>
        private bool removeIndents;


        /// <summary>
        /// Constructor
        /// </summary>
        public TeXFragment(string text, bool removeIndents)
            : base(text)
        {
            this.removeIndents = removeIndents;
        }


        /// <summary>
        /// Gets TeX load options of this instance. Default value is this.
        /// </summary>
        public TeXLoadOptions TeXLoadOptionsOfInstance
        {
            get { return texLoadOptions; }
            set { texLoadOptions = value; }
        }


        /// <summary>
        /// Gets TeX load options of this instance. Default value is this.
        /// </summary>
        [System.Obsolete("Please us TeXLoadOptionsOfInstance instead.")] 
        public TeXLoadOptions LatexLoadOptionsOfInstance
        {
            get { return texLoadOptions; }
            set { texLoadOptions = value; }
        }
        /// <summary>
        /// Forwards to the private overload with the page, width, offset and operator set; the two
        /// matrices are not used here.
        /// </summary>
        internal override void Draw(Page page, double maximumWidth, double clipHeight, double offsetX, IList<PageAnnotationContext> operatorSet, Matrix concatenateMatrix, Matrix drawMatrix)
        {
            Draw(page, maximumWidth, offsetX, operatorSet);
        }
        private void Draw(Page page, double maximumWidth, double clipHeight, IList<PageAnnotationContext> operatorSet)
        {
            // When options were supplied, this same shared instance gets its TargetPage and page
            // size overwritten on every draw.
            var loadOptions = texLoadOptions ?? new TeXLoadOptions();
            loadOptions.TargetPage = page;
            loadOptions.SetPageSize(new SizeF((float)maximumWidth, (float)clipHeight));

            TeXLoader.LoadStreamWithResources(new MemoryStream(Encoding.ASCII.GetBytes(BuildTeXText(maximumWidth, clipHeight))), page.Document, loadOptions, operatorSet);
        }


        internal override Matrix GetTransformMatrix(double positionX, double positionY, PageInfo pageInfo)
        {
            // Identity scale with a translation only; the Y offset is shifted down by the page
            // height, e.g. positionY 700 on an 842-high page gives -142.
            return new Matrix(1.0, 0, 0, 1.0, positionX, positionY - pageInfo.Height);
        }


        internal override ConcatenateMatrix GetConcatenateMatrix(double positionX, double positionY, PageInfo pageInfo)
        {
            return new ConcatenateMatrix(1.0, 0, 0, 1.0, positionX, positionY - pageInfo.Height);
        }


        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("TeXFragment");
            base.WriteXml(writer);
        }


        /// <summary>
        /// Copy TeX fragment
        /// </summary>
        /// <returns>TeX fragment object</returns>
        public override object Clone()
        {
            var fragment = new TeXFragment(text);
            CopyFields(fragment);
            return fragment;
        }


        /// <summary>
        /// Puts a line break before the last \bye, e.g. "x\bye" becomes "x", newline, "\bye"; text
        /// without \bye is returned unchanged.
        /// </summary>
        private static string PreparePattern(string pattern)
        {
            // Prepare new pattern with "\\bye" preprocessing
            int pos = pattern.LastIndexOf(@"\bye", StringComparison.InvariantCulture);
            if (pos < 0)
                return pattern;
            return pattern.Substring(0, pos) + Environment.NewLine + pattern.Substring(pos);
        }


        private string BuildTeXText(double width, double height)
        {
            var pattern = PreparePattern(text);
            // Where the first \hsize= is found decides which branch splices in the settings.
            int setsizePos = pattern.IndexOf(@"\hsize=", StringComparison.InvariantCulture);

            // Add our font settings
            StringBuilder preText = new StringBuilder();
            StringBuilder patchedText = new StringBuilder();


            preText.Append(@"\font\bigline=aspose10");


            if (setsizePos >= 0)
            {
                // Add common settings
                if (!pattern.Substring(0, setsizePos).Contains("\\nopagenumbers"))
                    preText.Append(string.Format("\\hsize={0}sp\\vsize={1}sp", width, height) + "\\nopagenumbers");


                // Writes the text up to \hsize=, then the settings, then the rest from \hsize=
                // onward, so the text's own assignment comes after the injected one. Sizes are
                // written as raw doubles in sp, e.g. width 200 gives \hsize=200sp.
                ArrayHelper.AppendTail(patchedText.Append(pattern, 0, setsizePos).Append(preText).Append(removeIndents ? "\\makeline" : string.Empty), pattern, setsizePos); 
                return patchedText.ToString();
            }
            
            // Add common settings
            preText.Append(string.Format("\\hsize={0}sp\\vsize={1}sp", width, height) + "\\nopagenumbers");


            // Without \hsize= in the text, the settings come first, followed by the whole text, a
            // line break and a closing \bye.
            patchedText.Append("\\hsize=")
                .Append(preText)
                .Append(removeIndents ? "\\makeline" : string.Empty)
                .Append(@"\hsize=")
                .Append(pattern)
                .Append(Environment.NewLine)
                .Append(@"\bye");
            return patchedText.ToString();
        }
    }
}
