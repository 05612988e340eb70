/*
 * Draws a watermark as lines of text in the annotation's appearance stream. The text lines, a
 * TextState and an opacity are held in fields. SetText and SetTextAndState replace the lines and
 * state and re-render through UpdateAppearance, while CreateOperators turns them into text
 * operators when the appearance is built. An opacity below 1 adds a graphics state to the
 * appearance form's resources before any text is drawn. Both constructors start from a default
 * text state of size 10 in black.
 */
using System;
using DraneZo.Text;
using DraneZo.Operators;
using DraneZo.Facades;

namespace DraneZo.Annotations
{
    /// <summary>
    /// This class describes watermark annotation
    /// </summary>
    public class WatermarkAnnotation : Annotation
    {
        /// <summary>
        /// Created on the first read of FixedPrint and reused afterwards.
        /// </summary>
        private FixedPrint fixedPrint;
        private TextState textState;
        /// <summary>
        /// Starts empty, so an appearance built before any text is set draws no lines.
        /// </summary>
        private System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        /// <summary>
        /// The Opacity setter keeps this between 0 and 1; at 1 no graphics state is emitted.
        /// </summary>
        private double opacity = 1;

        /// <summary>
        /// Construct Watermark Annotation
        /// </summary>
        /// <param name="page">Page to which annotation must be added.</param>
        /// <param name="rect">Rectangle which bounds the annotation.</param>
        public WatermarkAnnotation(Page page, Rectangle rect)
            : base(page, rect)
        {
            // Only the public constructor stores this fixed entry; the internal one, which wraps
            // an existing annotation, leaves the dictionary as it is.
            GetEngineDict().SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1581219273)));
            InitTextState();
        }
        internal WatermarkAnnotation(IChannelState pdfAnnotation, Document doc)
            : base(pdfAnnotation, doc)
        {
            InitTextState();
        }
        /// <summary>
        /// Default state: a font found through FontRepository, size 10, black foreground.
        /// </summary>
        private void InitTextState()
        {
            this.textState = new DraneZo.Text.TextState();

            textState.Font = DraneZo.Text.FontRepository.FindFont(StringDecoder2.GetString(1580463081), true);
            textState.FontSize = 10;
            textState.ForegroundColor = DraneZo.Color.Black;
        }

        /// <summary>
        /// Copies the background and text colors, font and size from the formatted text into a new
        /// TextState.
        /// </summary>
        private DraneZo.Text.TextState ToTextState(DraneZo.Facades.FormattedText formattedText)
        {
            DraneZo.Text.TextState aspoTextState = new DraneZo.Text.TextState();

            aspoTextState.BackgroundColor = DraneZo.Color.FromRgb(formattedText.GetBackColor());
            aspoTextState.ForegroundColor = DraneZo.Color.FromRgb(formattedText.GetTextColor());
            aspoTextState.Font = formattedText.GetFont();
            aspoTextState.FontSize = formattedText.GetFontSize();

            return aspoTextState;
        }

        /// <summary>
        /// Set the text with the formatted text
        /// </summary>
        /// <param name="text">The formatted text</param>
        public void SetText(FormattedText text)
        {
            this.lines = text.Lines;
            this.textState = ToTextState(text);
            this.UpdateAppearance();
        }

        /// <summary>
        /// Set the text and state directly
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="textState">TextState</param>
        public void SetTextAndState(string[] text, TextState textState)
        {
            // The array is copied into a new list, so later element changes in the caller's array
            // do not alter the lines.
            this.lines = new System.Collections.Generic.List<string>();
            foreach (string t in text)
            {
                this.lines.Add(t);
            }
            this.textState = textState;

            this.UpdateAppearance();
        }

        /// <summary>
        /// Gets the fixed print.
        /// </summary>
        public FixedPrint FixedPrint
        {
            get
            {
                if (this.fixedPrint == null)
                {
                    this.fixedPrint = new FixedPrint(this);
                }
                return this.fixedPrint;
            }
        }

        /// <summary>
        /// Returns Watermark for this type of annotation
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.Watermark; }
        }

        /// <summary>
        /// Accept annotation selector.
        /// </summary>
        /// <param name="visitor">Annotation selector visitor.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override bool CanBeFlattened() { return true; }

        /// <summary>
        /// Builds a resources entry holding one named graphics state whose only value is the
        /// opacity, and returns that name for the GS operator.
        /// </summary>
        private string AddOpacityState(Resources resources)
        {
            var dictionary = new DictionaryNode(resources.GetEngineDict());
            var gsDictionary = new DictionaryNode(resources.GetEngineDict());
            var gsName = StringDecoder2.GetString(1581166310);
            dictionary.AddChild(gsName, gsDictionary);
            gsDictionary.AddChild(StringDecoder2.GetString(1580644808), new NumericValue4(this.Opacity));
            resources.GetEngineDict().AddChild(StringDecoder2.GetString(1580250524), dictionary);
            return gsName;
        }

        internal override System.Collections.Generic.List<Operator> CreateOperators(
            Annotation.AppearanceStateKey renderingArgs, Annotation annot)
        {
            var operators = new System.Collections.Generic.List<Operator>();
            XForm apStreamXForm = base.GetAppearanceXForm(renderingArgs.StateName, annot);
            // An opacity of exactly 1 skips the graphics state. Any lower value sets it before BT,
            // so the whole text block uses it.
            if (opacity < 1)
            {
                var gs = AddOpacityState(apStreamXForm.GetResources());
                operators.Add(new DraneZo.Operators.GS(gs));
            }
            operators.Add(new DraneZo.Operators.BT());

            var font = this.textState.Font.GetEngineFont();
            var repo = ResourceCache5.GetInstance(apStreamXForm.GetResources().EngineResources);
            FontDescriptor4 ftDescriptor; string fontName;
            IFontHost fontBase;
            // When the font's author is a keyword and the font is Type1, it is loaded from a
            // parsed descriptor. Every other font goes through Resolve with the state's embedding
            // and subset flags.
            if (KeywordTable2.IsKeyword(font.Author()))
            {
                if (font.Id() == FontFormat.Type1)
                {
                    KeywordTable2.TryParseUnit(font.Author(), out ftDescriptor);
                    fontBase = repo.LoadFont(apStreamXForm.GetResources().EngineResources, ftDescriptor, out fontName);
                }
                else
                {
                    fontBase = repo.Resolve
                    (
                        apStreamXForm.GetResources().EngineResources,
                        font,
                        this.textState.Font.IsEmbedded,
                        this.textState.Font.IsSubset,
                        out fontName
                    );
                }
            }
            else
            {
                fontBase = repo.Resolve
                (
                    apStreamXForm.GetResources().EngineResources,
                    font,
                    this.textState.Font.IsEmbedded,
                    this.textState.Font.IsSubset,
                    out fontName
                );
            }
            // The first move lifts the text origin to the top: line height times line count, less
            // the value fontBase.ToUnits gives for the font size. With height 12, three lines and
            // a value of 2 it moves up 34; each line then moves down 12, giving baselines at 22,
            // 10 and -2.
            double fontDescent = fontBase.ToUnits(this.textState.FontSize);
            operators.Add(new DraneZo.Operators.MoveTextPosition(
                0, this.textState.GetLineHeight() * this.lines.Count - fontDescent));
            operators.Add(new DraneZo.Operators.SetRGBColor(this.textState.ForegroundColor.ToRgb()));

            foreach (var s in this.lines)
            {
                ITextCursor enc;
                // Control characters are stripped, and the resolver may replace fontBase and
                // fontName by reference. SelectFont is therefore emitted again for every line,
                // with the name in effect for that line.
                FontResolver8.ResolveWithDefaults(CommonHelpers.RemoveControlChars(s), apStreamXForm.GetResources().EngineResources, out enc, ref fontBase, ref fontName);
                operators.Add(new DraneZo.Operators.SelectFont(fontName, (double)(this.textState.FontSize)));
                operators.Add(new DraneZo.Operators.MoveTextPosition(0, (double)(-1 * this.textState.GetLineHeight())));
                // The cursor's encoded text is wrapped together with the object and generation
                // numbers of its PDF value, or with nulls when it has none.
                operators.Add(new DraneZo.Operators.ShowText(-1,
                new TextPainter2(
                new SignatureKey(enc.ReadLine(), enc.IsAtEnd(), enc.GetState(),
                    enc.GetPdfValue() == null ? default(int?) : enc.GetPdfValue().ObjectNumber(),
                    enc.GetPdfValue() == null ? default(int?) : enc.GetPdfValue().Generation()))));
            }
            operators.Add(new DraneZo.Operators.ET());
            return operators;
        }

        /// <summary>
        /// Opacity for the watermak.
        /// </summary>
        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                // Values outside 0 to 1 throw ArgumentException. The setter only stores the value
                // and does not rebuild the appearance itself.
                if (value < 0 || value > 1)
                {
                    throw new System.ArgumentException(StringDecoder2.GetString(1581166328));
                }
                else
                {
                    this.opacity = value;
                }
            }
        }

        /// <summary>
        /// Left empty, so resizing the parent leaves the watermark unchanged.
        /// </summary>
        public override void ChangeAfterResize(Matrix transform)
        {
        }
    }
}
