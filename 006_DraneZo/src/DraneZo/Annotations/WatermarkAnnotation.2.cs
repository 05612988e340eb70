/*
 * Draws a watermark annotation's appearance from a list of text lines and one TextState, with
 * optional opacity. The text and text state are kept only in memory; SetText and SetTextAndState
 * replace them and refresh the appearance. CreateAppearanceOperators then turns them into one text
 * object, adding a graphics state for transparency when opacity is below 1. Both constructors
 * start from Helvetica, 10 pt, black.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// <para>A watermark annotation that will be used to place a watermark on pdf page</para>
    /// </summary>
    public class WatermarkAnnotation : Annotation
    {
        /// <summary>
        /// Created on first use by the FixedPrint property.
        /// </summary>
        private FixedPrint fixedPrint;
        private TextState textState;
        /// <summary>
        /// One entry per drawn line, listed from top to bottom.
        /// </summary>
        private List<string> textStrings = new List<string>();
        /// <summary>
        /// Ranges from 0 to 1; at 1, no graphics state is written.
        /// </summary>
        private double opacity = 1;

        /// <summary>
        /// Only this constructor adds the Watermark subtype to the dictionary.
        /// </summary>
        public WatermarkAnnotation(Page page, Rectangle rect)
            : base(page, rect)
        {
            GetDictionary().Add("Subtype", new PdfName("Watermark"));
            this.Init();
        }
        internal WatermarkAnnotation(IFlowNode dictionary, Document documentInternal) : base(dictionary, documentInternal)
        {
            this.Init();
        }

        private void Init()
        {
            this.textState = new TextState();
            this.textState.Font = FontRepository.FindFont("Helvetica", true);
            this.textState.FontSize = 10;
            this.textState.ForegroundColor = Color.Black;
        }
        private TextState GetTextStateFromFormattedText(DraneZo.Facades.FormattedText formattedText)
        {
            var state = new TextState();
            state.BackgroundColor = Color.FromRgb(formattedText.GetBackgroundColor());
            state.ForegroundColor = Color.FromRgb(formattedText.GetForegroundColor());
            state.Font = formattedText.GetFont();
            state.FontSize = formattedText.GetFontSize();
            return state;
        }

        public void SetText(DraneZo.Facades.FormattedText text)
        {
            // Uses the lines and colours of the formatted text and drops any earlier state.
            this.textStrings = text.Lines;
            this.textState = this.GetTextStateFromFormattedText(text);

            //forces redrawing
            this.RefreshAppearance();
        }

        public void SetTextAndState(string[] text, TextState textState)
        {
            // Copies the array into a new list, so later changes to the caller's array do not
            // affect the drawing.
            this.textStrings = new List<string>();
            foreach (var str in text)
            {
                this.textStrings.Add(str);
            }

            this.textState = textState;

            //forces redrawing
            this.RefreshAppearance();
        }
        //Properties
        /// <summary>
        /// The print options of watermark
        /// </summary>
        public FixedPrint FixedPrint
        {
            get
            {
                if (fixedPrint == null)
                {
                    fixedPrint = new FixedPrint(this);
                }
                return fixedPrint;
            }
        }
        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return DraneZo.Annotations.AnnotationType.Watermark; }
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        //methods
        internal override bool Fractional()
        {
            return true;
        }

        /// <summary>
        /// Replaces the resources' ExtGState entry with a dictionary holding only "GS0". That state
        /// sets both the stroking (CA) and non-stroking (ca) alpha to the current opacity.
        /// </summary>
        private string CreateTransparency(Resources res)
        {
            INamedNodeCollection extGStateDictionary = new PdfDictionary((INodeContainer)res.GetDictionary());
            INamedNodeCollection desName = new PdfDictionary((INodeContainer)res.GetDictionary());

            var gsName = "GS0";

            extGStateDictionary.Set(gsName, (PdfObject)desName);

            desName.Set("CA", new PdfNumber(this.Opacity));
            desName.Set("ca", new PdfNumber(this.Opacity));

            res.GetDictionary().Set("ExtGState", (PdfObject)extGStateDictionary);

            return gsName;
        }
        internal override List<Operator> CreateAppearanceOperators(Annotation.AppearanceContext context, Annotation originalAnnotation)
        {
            List<Operator> contentStream = new List<Operator>();
            var form = base.GetAppearanceOfState(context.Document, originalAnnotation);
            string gsName;
            // The graphics state is set before BT because it applies to all the text that follows.
            if (this.opacity < 1)
            {
                gsName = this.CreateTransparency(form.GetResources());
                contentStream.Add(new GS(gsName));
            }

            contentStream.Add(new BT());

            IFontDescriptor fontDescriptor = this.textState.Font.GetFontDescriptor();
            FontResourceFactory fontEncoder = FontResourceFactory.GetFactory(form.GetResources().Container);

            string fontName;
            ITextRenderingState font;
            // Standard Type 1 fonts are referenced by their standard resource name. Any other font
            // is encoded as TrueType, using the font's embedding and subsetting flags.
            if (FontFileHelper.IsStandardFont(fontDescriptor.GetDescription()) && fontDescriptor.GetKind() == FontFormat2.Type1)
            {
                FontObjectRef type1Name;
                FontFileHelper.GetStandardFont(fontDescriptor.GetDescription(), out type1Name);
                font = fontEncoder.RetrieveEncoding(form.GetResources().Container, type1Name, out fontName);
            }
            else
            {
                font = fontEncoder.GetTrueTypeEncoding(form.GetResources().Container,
                    fontDescriptor,
                    this.textState.Font.IsEmbedded, this.textState.Font.IsSubset, out fontName);
            }
            var descent = font.GetScaledHeight(this.textState.FontSize);

            // The first move lifts the pen by the line height times the line count, minus the
            // scaled value. Each line then moves down one line height before it is shown. With 3
            // lines, a line height of 12 and a scaled value of d, the baselines fall at 24−d, 12−d
            // and −d.
            contentStream.Add(new MoveTextPosition(0, this.textState.GetLineHeight() * this.textStrings.Count - descent));
            contentStream.Add(new SetRGBColor(this.textState.ForegroundColor.ToRgb()));

            foreach (var str in this.textStrings)
            {
                ITextRange renderedText;
                // Generating a line can change font and fontName, so the font operator is emitted
                // after generation and repeated for each line.
                FontLookup2.GenerateOperators(PdfUtilities.RemoveControlChars(str), form.GetResources().Container, out renderedText, ref font, ref fontName);
                contentStream.Add(new SelectFont(fontName, this.textState.FontSize));
                contentStream.Add(new MoveTextPosition(0, -this.textState.GetLineHeight()));
                int? depth = renderedText.GetNode() == null ? (int?)null : renderedText.GetNode().GetDepth();
                int? index = renderedText.GetNode() == null ? (int?)null : renderedText.GetNode().GetIndex();
                contentStream.Add(new ShowText(-1, new TextOperand(new TextRunInfo(renderedText.GetText(), renderedText.IsEmpty(), renderedText.GetBorder(), depth, index))));
            }

            contentStream.Add(new ET());

            return contentStream;
        }

        /// <summary>
        /// The Opacity of the annotation. 0 is transparent, 1 is opaque.
        /// </summary>
        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                // Both 0 and 1 are accepted. Setting the value does not refresh the appearance.
                if (value < 0.0 || value > 1)
                {
                    throw new ArgumentException("Opacity value must be between 0 and 1");
                }
                else
                {
                    this.opacity = value;
                }
            }
        }

        /// <summary>
        /// Resizing leaves the watermark's stored state unchanged.
        /// </summary>
        public override void ChangeAfterResize(Matrix transform) { }
    }
}
