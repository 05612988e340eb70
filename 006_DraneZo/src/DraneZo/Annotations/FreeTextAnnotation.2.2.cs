/*
 * Supplies four annotation types that share the same namespace. TextStyle reads font, color and
 * alignment from a FreeTextAnnotation's default-style string when it is built. Afterwards, each
 * property set rewrites that annotation's /DS entry through ToString. TrimMarkAnnotation fixes its
 * mark geometry and writes a TrimBox entry, and UnderlineAnnotation writes itself as an XFDF
 * "underline" element. WatermarkAnnotation keeps text lines, a text state and an opacity, and
 * turns them into a text-drawing operator list. That list includes an ExtGState entry only when
 * opacity is below 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;
using System.Globalization;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    /// <summary>
    ///  Represents the text style in the <see cref="FreeTextAnnotation"/>.
    /// </summary>
    public class TextStyle
    {
        /// <summary>
        /// Stays null while the constructor parses, so the setters it calls do not write back; it
        /// is assigned in the finally block.
        /// </summary>
        private Annotation _annotation;
        private string _fontName;
        /// <summary>
        /// Every style value has a flag like this one. Getters return the stored value only when
        /// the flag is set, and ToString emits only flagged values.
        /// </summary>
        private bool _isFontNameSet;
        private bool _isFontSizeSet;
        /// <summary>
        /// The -1 is never returned, because the getter yields 12 until the flag is set.
        /// </summary>
        private double _fontSize = -1;
        private bool _isHorizontalAlignmentSet;
        private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Left;
        private bool _isColorSet;
        private System.Drawing.Color _color = System.Drawing.Color.Black;

        internal TextStyle(FreeTextAnnotation annotation)
        {
            // Each pattern comes from a resource string, and each runs against the whole
            // default-style string independently.
            var fontRegex = RegexManager.CreateRegex(ResourceStrings.GetString(937202905));
            try
            {
                Regex colorRegex = RegexManager.CreateRegex(ResourceStrings.GetString(937202877));
                Regex textAlign = RegexManager.CreateRegex(ResourceStrings.GetString(937202804));
                // With no default style, parsing is skipped. The finally block still attaches the
                // annotation, so later property sets write a new /DS entry.
                var ds = annotation.DefaultStyle;
                if (ds == null)
                    return;
                // Captures.Count > 0 is how each match is tested for success below.
                Match combined = fontRegex.Match(ds);
                Match color = colorRegex.Match(ds);
                Match alignment = textAlign.Match(ds);
                if (combined.Captures.Count > 0)
                {
                    string fontName;
                    // The font pattern has two group layouts. When group 1 matched, the name is in
                    // group 1 and the size in group 2; otherwise the size is in group 3 and the
                    // name in group 4.
                    if (combined.Groups[1].Success)
                    {
                        fontName = combined.Groups[1].Value;
                        // The invariant culture makes "12.5" parse the same way whatever the
                        // thread culture is.
                        FontSize = Convert.ToDouble(combined.Groups[2].Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        fontName = combined.Groups[4].Value;
                        FontSize = Convert.ToDouble(combined.Groups[3].Value, CultureInfo.InvariantCulture);
                    }
                    // Only text before the first comma is kept, so "Helvetica,Bold" becomes
                    // "Helvetica".
                    var pos = fontName.IndexOf(',');
                    if (pos != -1)
                    {
                        fontName = fontName.Substring(0, pos);
                    }

                    // Setting the property marks the name as set, but the write-back does nothing
                    // yet because _annotation is still null.
                    FontName = fontName;
                }
                if (color.Captures.Count > 0)
                {
                    // Each channel is parsed as base 16, so "ff" gives 255 and "0a" gives 10.
                    var red = Convert.ToInt16(color.Groups[2].Value, 16);
                    var green = Convert.ToInt16(color.Groups[3].Value, 16);
                    var blue = Convert.ToInt16(color.Groups[4].Value, 16);
                    this.Color = System.Drawing.Color.FromArgb(red, green, blue);
                }
                // Alignment words that GetHorizontalAlignment does not know become Left.
                if (alignment.Captures.Count > 0)
                    HorizontalAlignment = GetHorizontalAlignment(alignment.Groups[1].Value);
            }
            finally
            {
                _annotation = annotation;
            }
        }
        /// <summary>
        /// Serializes the current style with ToString, then stores it under DS without moving the
        /// entry's place in the dictionary. It then hands the annotation to
        /// SerializeInReplaceAppearances. Nothing happens while _annotation is null.
        /// </summary>
        private void UpdateDSInFreeTextAnnotation()
        {
            if (_annotation != null)
            {
                String style = this.ToString();
                _annotation.Store.ReplaceKeepPosition(PdfName.DS, new PdfString((INodeBase)_annotation.Store, style));
                _annotation.SerializeInReplaceAppearances(_annotation);
            }
        }

        /// <summary>
        /// Font name which may be among the standard 14 fonts.
        /// </summary>
        public string FontName
        {
            get
            {
                if (_isFontNameSet)
                {
                    return _fontName;
                }
                // Used when no name was set. ToString can still print this default when only the
                // size was set.
                return "Helvetica";
            }
            set
            {
                this._fontName = value;
                this._isFontNameSet = true;
                UpdateDSInFreeTextAnnotation();
            }
        }

        /// <summary>
        /// Font size.
        /// </summary>
        public double FontSize
        {
            get
            {
                if (_isFontSizeSet)
                {
                    return _fontSize;
                }
                // Default size when none was set; ToString prints it when only the name was set.
                return 12;
            }
            set
            {
                this._fontSize = value;
                this._isFontSizeSet = true;
                UpdateDSInFreeTextAnnotation();
            }
        }

        /// <summary>
        /// Horizontal alignment.
        /// </summary>
        [Obsolete("Use HorizontalAlignment property")]
        public TextAlignment Alignment
        {
            // Maps the current HorizontalAlignment onto the older enum. Any value other than
            // Center, Left or Right throws PdfException.
            get
            {
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Center:
                        return TextAlignment.Center;
                    case HorizontalAlignment.Left:
                        return TextAlignment.Left;
                    case HorizontalAlignment.Right:
                        return TextAlignment.Right;
                }
                throw new PdfException("Subject contains undefined value: " + PdfName.Q);
            }
            set
            {
                HorizontalAlignment textAlignment;
                // Any TextAlignment other than the three mapped ones throws NotSupportedException.
                // The mapped value goes through the HorizontalAlignment setter, which also
                // rewrites /DS.
                switch (value)
                {
                    case TextAlignment.Center:
                        textAlignment = HorizontalAlignment.Center;
                        break;
                    case TextAlignment.Left:
                        textAlignment = HorizontalAlignment.Left;
                        break;
                    case TextAlignment.Right:
                        textAlignment = HorizontalAlignment.Right;
                        break;
                    default:
                        throw new NotSupportedException("Undefined value");
                }
                this.HorizontalAlignment = textAlignment;
            }
        }
        /// <summary>
        /// Horizontal alignment.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                if (_isHorizontalAlignmentSet)
                {
                    return _horizontalAlignment;
                }
                return HorizontalAlignment.Left;
            }
            set
            {
                // Setting any value, even Left, marks alignment as set, so ToString then emits a
                // text-align part.
                this._isHorizontalAlignmentSet = true;
                this._horizontalAlignment = value;
                UpdateDSInFreeTextAnnotation();
            }
        }

        /// <summary>
        /// Font color
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                if (_isColorSet)
                {
                    return _color;
                }
                return System.Drawing.Color.Black;
            }
            set
            {
                this._isColorSet = true;
                this._color = value;
                UpdateDSInFreeTextAnnotation();
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so "Center" or an unknown word falls through
        /// to Left.
        /// </summary>
        private static HorizontalAlignment GetHorizontalAlignment(string s)
        {
            switch (s)
            {
                case "left": return HorizontalAlignment.Left;
                case "center": return HorizontalAlignment.Center;
                case "right": return HorizontalAlignment.Right;
            }
            return HorizontalAlignment.Left;
        }
        /// <summary>
        /// Inverse of GetHorizontalAlignment, producing the lowercase words that the parser
        /// accepts; unlisted values give "left".
        /// </summary>
        private static string GetString(HorizontalAlignment s)
        {
            switch (s)
            {
                case HorizontalAlignment.Center:
                    return "center";
                case HorizontalAlignment.Left:
                    return "left";
                case HorizontalAlignment.Right:
                    return "right";
            }
            return "left";
        } 

        /// <summary>
        /// Text state as a string with special syntax
        /// for the /DS entry required for creating appearance of the Free Text annotation
        /// </summary>
        public override string ToString()
        {
            // Builds "; "-separated parts in a fixed order: font, color, alignment. For example,
            // name Helvetica, size 12 and red set give "font: Helvetica 12px; color: #ff0000".
            string result = string.Empty;
            if ((_isFontNameSet) || (_isFontSizeSet))
            {
                if (result != string.Empty)
                    result += "; ";
                result += "font: " + this.FontName + ' ' + this.FontSize.ToString(CultureInfo.InvariantCulture) + "px";
            }
            if (_isColorSet)
            {
                if (result != string.Empty)
                    result += "; ";
                // Convert.ToString with base 16 gives lowercase hex without padding. The checks
                // below pad to two digits, so R=10 becomes "0a".
                string temp = Convert.ToString(this.Color.R, 16);
                string temp2 = Convert.ToString(this.Color.G, 16);
                string temp3 = Convert.ToString(this.Color.B, 16);

                if (temp.Length < 2)
                    temp = "0" + temp;
                if (temp2.Length < 2)
                    temp2 = "0" + temp2;
                if (temp3.Length < 2)
                    temp3 = "0" + temp3;
                result += "color: #" + temp + temp2 + temp3;
            }
            if (_isHorizontalAlignmentSet)
            {
                if (result != string.Empty)
                    result += "; ";
                result += "text-align: " + GetString(this.HorizontalAlignment);
            }
            return result;
        }
    }

    /// <summary>
    /// Implements methods and properties of the trim mark annotation.
    /// Annotation based on <see cref="CornerPrinterMarkAnnotation"/>.
    /// </summary>
    public sealed class TrimMarkAnnotation : CornerPrinterMarkAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the TrimMarkAnnotation class.
        /// </summary>
        /// <param name="page">Page that holds the annotation.</param>
        /// <param name="position">Corner position of the mark.</param>
        public TrimMarkAnnotation(Page page, PrinterMarkCornerPosition position)
            : base(page, position, 24, page.TrimBox)
        {
            // Parses an object from a resource string to store as this annotation's TrimBox entry.
            ITextBlock box = PdfObjectFactory.Parse(ResourceStrings.GetString(937203180));
            // An existing TrimBox entry is replaced in place, and otherwise one is added, so the
            // key never appears twice.
            if (this.Store.ContainsKey(PdfName.TrimBox))
            {
                this.Store.ReplaceKeepPosition(PdfName.TrimBox, (IDocumentObject)box);
            }
            else
            {
                this.Store.Add(PdfName.TrimBox, (IDocumentObject)box);
            }
        }

        /// <inheritdoc/>
        public override AnnotationType AnnotationType => AnnotationType.TrimMark;

        /// <inheritdoc/>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: the visitor picks its TrimMarkAnnotation overload.
            visitor.Visit(this);
        }

        /// <summary>
        /// Maximum length of each mark line (in points)
        /// </summary>
        protected override double MarkLineLength => 15;

        /// <summary>
        /// Horizontal distance from the appropriate corner of line box
        /// </summary>
        protected override double MarkOffset => 9;

        /// <summary>
        /// Default size of the annotation (in points)
        /// </summary>
        protected override double DefaultMarkSize => 24;

        /// <summary>
        /// Rectangle, designated for annotation placement
        /// </summary>
        protected override Rectangle DesignatedPageBox => Page.TrimBox;
    }

    /// <summary>
    ///  This Class represents the under line Annotation Class.
    /// </summary>
    public sealed class UnderlineAnnotation : TextMarkupAnnotation
    {
        #region XFDF Methods

        /// <summary>
        /// Attributes must follow WriteStartElement directly, before any child content, so
        /// WriteXfdfAttributes runs before WriteXfdfElements.
        /// </summary>
        internal override void WriteXfdfElement(XmlWriter writer)
        {
            writer.WriteStartElement("underline");
            this.WriteXfdfAttributes(writer);
            this.WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        #endregion

        /// <inheritdoc/>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <inheritdoc/>
        public override AnnotationType AnnotationType => AnnotationType.Underline;
    }

    /// <summary>
    ///  This Class wraps the watermark specification Dictionary class.
    /// </summary>
    public class WatermarkAnnotation : Annotation
    {
        /// <summary>
        /// Created on the first FixedPrint get and reused after that.
        /// </summary>
        private FixedPrint fixedPrint;
        private Text.TextState textState;
        /// <summary>
        /// Each entry is drawn as one line by CreateOperators; the list starts empty.
        /// </summary>
        private List<string> lines = new List<string>();
        /// <summary>
        /// At the default of 1.0, CreateOperators adds no graphics state.
        /// </summary>
        private double opacity = 1.0;
        /// <summary>
        /// Sets the defaults: Helvetica at 10 points in black.
        /// </summary>
        private void InitTextState()
        {
            this.textState = new Text.TextState();
            this.textState.Font = Text.FontRepository.FindFont("Helvetica", true);
            this.textState.FontSize = 10;
            this.textState.ForegroundColor = Color.Black;
        }


        /// <summary>
        /// Initializes a new instance of the WatermarkAnnotation class.
        /// </summary>
        /// <param name="page">Instance of <see cref="Page">Page</see> that holds this <see cref="Annotation">annotation</see>.</param>
        /// <param name="rect">The <see cref="Rectangle"/> of the annotation.</param>
        public WatermarkAnnotation(Page page, Rectangle rect)
            : base(page, rect)
        {
            // Only the page-and-rectangle constructor adds this FT entry.
            this.Store.Add(PdfName.FT, new PdfName(PdfName.Tx));

            InitTextState();
        }

        /// <summary>
        /// Loading from an existing object also resets the text state to the defaults, and lines
        /// start empty.
        /// </summary>
        internal WatermarkAnnotation(IContentStream2 pdfObject, Document doc)
            : base(pdfObject, doc)
        {
            InitTextState();
        }
        /// <summary>
        /// Copies only background color, foreground color, font and size from the formatted text;
        /// other TextState fields keep their defaults.
        /// </summary>
        private Text.TextState FromTextState(Facades.FormattedText textState)
        {
            Text.TextState result = new Text.TextState();
            result.BackgroundColor = DraneZo.Color.FromRgb(textState.GetBackgroundColor());
            result.ForegroundColor = DraneZo.Color.FromRgb(textState.GetForegroundColor());
            result.Font = textState.GetFont();
            result.FontSize = textState.GetFontSize();
            return result;
        }
        /// <summary>
        /// Set Text of watermark.
        /// </summary>
        /// <param name="text">Formatted text</param>
        public void SetText(Facades.FormattedText text)
        {
            // Lines and text state are both replaced before CreateAppearance, so the appearance is
            // built from the new pair.
            lines = text.Lines;
            textState = FromTextState(text);
            CreateAppearance();
        }

        /// <summary>
        /// Set Text and TextState of watermark.
        /// </summary>
        /// <param name="text">Array of text lines</param>
        /// <param name="textState">Class of basic graphics state parameters used by text.</param>
        public void SetTextAndState(string[] text, DraneZo.Text.TextState textState)
        {
            // The array is copied into a new list, so later changes to the caller's array do not
            // reach the stored lines.
            this.lines = new List<string>();
            foreach (var str in text)
                this.lines.Add(str);
            this.textState = textState;
            CreateAppearance();
        }


        /// <summary>
        /// Gets fixed printing properties.
        /// </summary>
        /// <remarks>When the watermark is fixed on the printed page.</remarks>
        public FixedPrint FixedPrint
        {
            // Lazily creates the FixedPrint wrapper bound to this annotation and caches it in
            // fixedPrint.
            get
            {
                if (this.fixedPrint == null)
                {
                    this.fixedPrint = new FixedPrint(this);
                }
                return this.fixedPrint;
            }
        }

        /// <inheritdoc/>
        public override AnnotationType AnnotationType => AnnotationType.Watermark;

        /// <inheritdoc/>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Always true for watermarks.
        /// </summary>
        internal override bool ShowsAppearance()
        {
            return true;
        }
        /// <summary>
        /// Builds a new ExtGState dictionary with one graphics state whose CA and ca both equal
        /// Opacity; at 0.5 both become 0.5. It replaces the resources' whole ExtGState entry and
        /// returns the state's name for the gs operator.
        /// </summary>
        private string AddOpacityToResources(Resources res)
        {
            INamedObjectCollection extGStateDict = new PdfDictionary((INodeBase)res.Store);
            INamedObjectCollection gsDict = new PdfDictionary((INodeBase)res.Store);
            string gsName = ResourceStrings.GetString(937203197);
            extGStateDict.ReplaceKeepPosition(gsName, (IDocumentObject)gsDict);
            gsDict.ReplaceKeepPosition(PdfName.CA, new PdfNumber(this.Opacity)); // stroking opacity
            gsDict.ReplaceKeepPosition("ca", new PdfNumber(this.Opacity)); // non-stroking opacity
            res.Store.ReplaceKeepPosition(PdfName.ExtGState, (IDocumentObject)extGStateDict);
            return gsName;

        }

        /// <summary>
        /// Builds a form via AddXForm and adds an optional gs operator. It then emits one BT/ET
        /// block: a start position, the fill color, and a font select, a line step and a show-text
        /// operator for each line.
        /// </summary>
        internal override List<Operator> CreateOperators(AppearanceContext info, Annotation irtAnnot)
        {
            List<Operator> ops = new List<Operator>();
            string gsName = null;
            var af = AddXForm(info.Page, irtAnnot);
            // Below 1.0 the graphics state is placed before BT, so it applies to all text.
            if (this.Opacity < 1.0)
            {
                gsName = AddOpacityToResources(af.GetResources());
                ops.Add(new GS(gsName));
            }
            ops.Add(new BT());
            var font = this.textState.Font.FontBase;

            DocumentOptimizer tt = DocumentOptimizer.TryGetInstance(af.GetResources().ResourceDictionary);
            FontMetrics2 fb;
            double lineHeight;
            string fontIDAppearanceStream;

            // Standard-encoded Type1 fonts get their builder by encoding name. Every other font
            // gets it from the font with its embedded and subset flags. Each path also returns the
            // font's resource name in the form.
            if (FontRegistry.IsStandardEncoding(font.FontEncodingName()))
            {
                if (font.GetFontType() == FontFileFormat.Type1)
                {
                    FontRegistry.FindFontEncodingByName(font.FontEncodingName(), out FontDescriptorRef fontEncoding);
                    fb = tt.FindOrCreateBuilder(af.GetResources().ResourceDictionary, fontEncoding, out fontIDAppearanceStream);
                }
                else
                {
                    fb = tt.FindOrCreateBuilder(af.GetResources().ResourceDictionary, font, this.textState.Font.IsEmbedded, this.textState.Font.IsSubset, out fontIDAppearanceStream);
                }
            }
            else
            {
                fb = tt.FindOrCreateBuilder(af.GetResources().ResourceDictionary, font, this.textState.Font.IsEmbedded, this.textState.Font.IsSubset, out fontIDAppearanceStream);
            }
            lineHeight = fb.Translate(this.textState.FontSize);
            // The start offset is GetLineHeight() times the line count, minus the value Translate
            // gave. With line height 12, three lines and a value of 10, text starts 26 up, and
            // each line then steps down 12.
            ops.Add(new MoveTextPosition(0, ((this.textState.GetLineHeight() * lines.Count) - lineHeight)));
            // Set once before the loop, so all lines share the foreground color.
            ops.Add(new SetRGBColor(this.textState.ForegroundColor.ToRgb()));
            
            foreach (string s in lines)
            {
                // Encode takes the builder and font name by ref and may change them. That is why
                // SelectFont is emitted per line, after encoding.
                FontResolver.Encode(DictionaryHelper.CreateUnicodeString(s), af.GetResources().ResourceDictionary, out IDocumentNode str, ref fb, ref fontIDAppearanceStream);
                ops.Add(new SelectFont(fontIDAppearanceStream, this.textState.FontSize));
                ops.Add(new MoveTextPosition(0, -this.textState.GetLineHeight()));
                // Both values stay null when the encoded string has no owner.
                int? length = str.GetOwner()?.GetLength();
                int? position = str.GetOwner()?.GetPosition();
                ops.Add(new ShowText(-1, new TextOperand(new GlyphSequence(str.GetText(), str.IsEmpty(), str.GetEncodingInfo(), length, position))));
            }
     
            ops.Add(new ET());
            return ops;
        }

        /// <summary>
        /// Gets or sets opacity for annotation drawing
        /// </summary>
        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            // Accepts 0.0 through 1.0 inclusive and throws ArgumentException outside that range.
            // It does not rebuild the appearance, so the new value is used the next time operators
            // are created.
            set
            {
                if ((value < 0.0) || (value > 1.0))
                {
                    throw new System.ArgumentException("Value should be from 0.0 to 1.0.");
                }
                this.opacity = value;
            }
        }

        /// <inheritdoc/>
        public override void ChangeAfterResize(Matrix transform)
        {
        }
    }
}
