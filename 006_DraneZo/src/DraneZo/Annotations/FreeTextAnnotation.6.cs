/*
 * Models a PDF free text annotation on top of its annotation dictionary. Typed properties read and
 * write entries such as DA, DS, Q, IT, CL, RD, LE and Rotate, and the XFDF reader and writer map
 * those same entries to attributes and child elements. Appearance generation starts in
 * BuildAppearanceOperators. It prepares the normal appearance form and a graphics state, then asks
 * BuildBorderOperators for fill, border, callout line and a clipping rectangle. Last, it appends
 * text operators from processRichText for XML rich text or from processText for plain text, which
 * wraps lines to the inner rectangle. Cached DefaultAppearance and TextStyle objects are dropped
 * when DA or DS change, and several setters invalidate or refresh the appearance so it is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// A free text annotation (PDF 1.3) displays text directly on the page. Unlike an ordinary text annotation,
    /// a free text annotation has no open or closed state; instead of being displayed in a popup window, the text
    /// is always visible. See Section 8.4.5, “Annotation Types". (Section 12.5 in PDF 1.7 standard)
    /// </summary>
    public sealed class FreeTextAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Fallback default-appearance object, returned by DefaultAppearanceObject only while the
        /// dictionary has no DA entry; the DefaultAppearance setter sets it to null.
        /// </summary>
        private DefaultAppearance _storedDA;
        /// <summary>
        /// Lazily created TextStyle cache; set to null by the DefaultStyle setter so the next
        /// TextStyle read builds a new object for this annotation.
        /// </summary>
        private TextStyle _textStyle;
        /// <summary>
        /// Rotation kept for the case where no engine dictionary exists; otherwise Rotate reads and
        /// writes the dictionary's Rotate entry.
        /// </summary>
        private Rotation _storedRotate;

        /// <summary>
        /// Creates an instance of <see cref="FreeTextAnnotation"/>.
        /// </summary>
        /// <param name="document">The document containing this annotation.</param>
        /// <param name="appearance">The annotation appearance (as XObject).</param>
        public FreeTextAnnotation(Document document, DefaultAppearance appearance)
            : base(document)
        {
            // Marks the dictionary as a FreeText annotation, as it is created here rather than
            // read from a file.
            GetEngineDict().AddByName("Subtype", new NameObject2("FreeText"));
            // A null appearance falls back to Helvetica, size 10, black text.
            var appearance2 = appearance ?? new DefaultAppearance("Helvetica", 10d, System.Drawing.Color.Black);
            // Kept only as an object: this constructor writes no DA string, so
            // DefaultAppearanceObject returns this instance until a DA entry exists.
            _storedDA = appearance2;
            Border = new Border(this);
        }

        /// <summary>
        /// Creates an instance of <see cref="FreeTextAnnotation"/>.
        /// </summary>        
        /// <param name="page">The page containing this annotation. Must be attached to the <see cref="Document"/>.</param>  
        /// <param name="rect">The location of the annotation on the page in default user space units. Must not be <c>null</c>.</param>
        /// <param name="appearance">The annotation appearance (as XObject).</param>
        public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance)
            : base(page, rect)
        {
            GetEngineDict().AddByName("Subtype", new NameObject2("FreeText"));
            var appearance2 = appearance ?? new DefaultAppearance("Helvetica", 10d, System.Drawing.Color.Black);
            _storedDA = appearance2;
            // An attached font object's name takes precedence over the plain FontName of the
            // appearance.
            if (appearance2.Font != null)
            {
                TextStyle.FontName = appearance2.Font.FontName;
            }
            else
            {
                TextStyle.FontName = appearance2.FontName;
            }

            TextStyle.FontSize = appearance2.FontSize;
            TextStyle.Color = appearance2.TextColor;
            // Writing the DA string also clears _storedDA, so later reads of
            // DefaultAppearanceObject parse this string back from the dictionary.
            DefaultAppearance = appearance2.Text;
            Border = new Border(this);
        }

        /// <summary>
        /// Joins each item's ToString form with commas, giving "a,b,c" for three items and an empty
        /// string for an empty list; used for the XFDF callout and fringe attributes.
        /// </summary>
        private string ConvertArray(IObjectList values)
        {
            IPdfObject item;
            var result = string.Empty;
            using (var enumerator = values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;
                    if (result != string.Empty)
                    {
                        result += ",";
                    }

                    result += item.ToString();
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a number array owned by the given node from a comma-separated attribute value,
        /// parsed with the invariant culture so "1.5" means one and a half regardless of locale.
        /// </summary>
        private IObjectList ConvertArrayList(INodeInfo owner, string value)
        {
            IObjectList result = new AnnotationChangeRecord(owner);
            if (value != null || value != string.Empty)
            {
                // Example: " 1,2,,x,3 " is trimmed and split into "1","2","","x","3"; the empty
                // piece is skipped and "x" fails parsing, so the result holds 1, 2 and 3.
                var valuesArray = value.Trim().Split(',');
                foreach (var v in valuesArray)
                {
                    // A piece that cannot be parsed is dropped silently rather than failing the
                    // whole import.
                    try
                    {
                        if (v != string.Empty)
                            result.Add(new NumberValue(double.Parse(v, CultureInfo.InvariantCulture)));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the Starting Line ending style ( Fiure 167 in PDF 1.7 standard ).
        /// </summary>
        public LineEnding StartingStyle
        {
            get
            {
                // Delegates to EndingStyle, so both properties share the single LE entry.
                LineEnding lineEnding = EndingStyle;
                return lineEnding;
            }

            set
            {
                EndingStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the Ending line ending style ( Fiure 167 in PDF 1.7 standard ).
        /// </summary>
        public LineEnding EndingStyle
        {
            get
            {
                // Reads LE in two shapes. If GetItems on the entry yields a value, its raw value
                // is parsed. Otherwise, if LE is a non-empty array, its first element is parsed. A
                // missing or unreadable LE gives None.
                var lineEnding = LineEnding.None;
                if (GetEngineDict().ContainsKey("LE"))
                {
                    if (GetEngineDict()["LE"].GetItems() != null)
                    {
                        lineEnding = LineEndingCodec.Parse(GetEngineDict()["LE"].GetItems().RawValue());
                    }
                    else if (GetEngineDict()["LE"].GetRect() != null && GetEngineDict()["LE"].GetRect().GetCount() > 0 && GetEngineDict()["LE"].GetRect()[0].GetItems() != null)
                    {
                        lineEnding = LineEndingCodec.Parse(GetEngineDict()["LE"].GetRect()[0].GetItems().RawValue());
                    }
                }

                return lineEnding;
            }

            set
            {
                // Writes LE as a single name, replacing any array form, and invalidates the
                // appearance because line endings are drawn on the callout.
                GetEngineDict().SetItem("LE", new NameObject2(LineEndingCodec.ToName(value)));
                InvalidateAppearance();
            }
        }

        internal override void WriteXfdf(XmlWriter writer)
        {
            var xmlWriter = writer;
            // Every attribute must be written before the first child element, because XmlWriter
            // only accepts attributes while the start tag is still open. That is why border,
            // justification, intent, callout, fringe and line-ending attributes all come before
            // defaultstyle.
            xmlWriter.WriteStartElement("freetext");
            // Writes the shared annotation attributes and then the rotation attribute from the
            // override below.
            WriteXfdfAttributes(writer);
            if (GetEngineDict().ContainsKey("BS"))
            {
                Border.PreWrite(writer);
            }

            if (GetEngineDict().ContainsKey("Q"))
            {
                writer.WriteAttributeString("justification", JustificationCodec.ToName(Justification));
            }

            if (GetEngineDict().ContainsKey("IT"))
            {
                writer.WriteAttributeString("IT", IntentCodec.ToXfdfName(Intent));
            }

            if (GetEngineDict().ContainsKey("CL"))
            {
                // Example: a CL array of six numbers becomes a single attribute such as
                // "10,20,30,40,50,60".
                writer.WriteAttributeString("callout", ConvertArray(GetEngineDict()["CL"].GetRect()));
            }

            if (GetEngineDict().ContainsKey("RD"))
            {
                writer.WriteAttributeString("fringe", ConvertArray(GetEngineDict()["RD"].GetRect()));
            }

            if (GetEngineDict().ContainsKey("LE"))
            {
                // Both attributes are written whenever LE exists, and both read the same LE entry.
                writer.WriteAttributeString("start", LineEndingCodec.ToName(StartingStyle));
                writer.WriteAttributeString("end", LineEndingCodec.ToName(EndingStyle));
            }

            if (GetEngineDict().ContainsKey("DS"))
            {
                // DS is written as a child element with its raw text, ahead of the shared child
                // elements.
                writer.WriteStartElement("defaultstyle");
                writer.WriteString(DefaultStyle);
                writer.WriteEndElement();
            }

            WriteXfdfElements(writer);
            // DA is written last, after the shared elements, and only when the entry exists.
            if (GetEngineDict().ContainsKey("DA"))
            {
                writer.WriteStartElement("defaultappearance");
                writer.WriteString(DefaultAppearance);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes annotation attributes.
        /// Only for XFDF format.
        /// </summary>
        /// <param name="writer"> XML document fragment.</param>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            // Rotate is exported as an integer, using 0 if the entry cannot be read as a number.
            base.WriteXfdfAttributes(writer);
            if (GetEngineDict().ContainsKey("Rotate"))
            {
                var attrValue = AnnotationFactory.GetInt(GetEngineDict(), "Rotate", 0);
                writer.WriteAttributeString("rotation", attrValue.ToString());
            }
        }

        internal override void ReadXfdf(XmlReader reader)
        {
            // Attributes are read first, covering rotation, callout, fringe, line endings and IT.
            // Only after that are child elements collected.
            ReadXfdfAttributes(reader);
            // A new Border reads its own attributes from the current element, replacing any border
            // set up by a constructor.
            Border = new Border(this);
            Border.ReadXfdf(reader);
            if (reader.MoveToAttribute("justification"))
            {
                Justification = JustificationCodec.Parse(reader.GetAttribute("justification"));
            }

            if (reader.MoveToAttribute("intent"))
            {
                Intent = IntentCodec.Parse(reader.GetAttribute("intent"));
            }

            if (reader.MoveToAttribute("CA"))
            {
                // The CA attribute is parsed as a colour and stored as the background in RGB form.
                Characteristics.Background = DraneZo.Color.Parse(reader.GetAttribute("CA")).ToRgb();
            }

            // Collects child element texts by element name, so each element below is looked up in
            // this dictionary rather than read from the reader.
            Dictionary<string, string> elements = XfdfReader.GetElements(reader);
            if (elements.ContainsKey("defaultstyle"))
            {
                DefaultStyle = elements["defaultstyle"];
            }

            // Moves back from the last attribute visited to the element itself, so IsEmptyElement
            // describes the element.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                ReadXfdfElements(elements);
            }

            // The default appearance element is required. Without it, the method throws after the
            // attributes and other elements have already been applied.
            if (elements.ContainsKey("defaultappearance"))
            {
                DefaultAppearance = elements["defaultappearance"];
                if (!elements.ContainsKey("defaultstyle"))
                {
                    // With no defaultstyle element, the text style is derived from the
                    // just-written DA string: its font name, size and text colour, plus its
                    // stroking colour as the border colour.
                    DefaultAppearance app = new DefaultAppearance(GetEngineDict().GetObject("DA"));
                    TextStyle.FontName = app.FontName;
                    TextStyle.FontSize = app.FontSize;
                    TextStyle.Color = app.TextColor;
                    Characteristics.Border = app.GetStrokingColor();
                }
            }
            else
            {
                throw new PdfException("Missing \"DA\": Default appearance is no associated.");
            }
        }

        /// <summary>
        /// Reads attributes from XFDF format file.
        /// </summary>
        /// <param name="reader">File reader object.</param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute("rotation"))
            {
                // int.Parse uses the current culture and throws on text that is not an integer.
                // For example, "90" stores Rotate 90.
                var attrValue = int.Parse(reader.GetAttribute("rotation"));
                GetEngineDict().SetItem("Rotate", new NumberValue((double)attrValue));
            }

            if (reader.MoveToAttribute("callout"))
            {
                // Callout and fringe strings become number arrays in CL and RD; for example,
                // "5,5,5,5" yields an RD of four fives.
                IObjectList callout = ConvertArrayList(GetEngineDict(), reader.GetAttribute("callout"));
                GetEngineDict().SetItem("CL", callout);
            }

            if (reader.MoveToAttribute("fringe"))
            {
                var rd = ConvertArrayList(GetEngineDict(), reader.GetAttribute("fringe"));
                GetEngineDict().SetItem("RD", rd);
            }

            if (reader.MoveToAttribute("start"))
            {
                // Both start and end write through EndingStyle, so when both are present the end
                // value is the one kept.
                EndingStyle = LineEndingCodec.Parse(reader.GetAttribute("start"));
            }

            if (reader.MoveToAttribute("end"))
            {
                EndingStyle = LineEndingCodec.Parse(reader.GetAttribute("end"));
            }

            if (reader.MoveToAttribute("IT"))
            {
                Intent = IntentCodec.Parse(reader.GetAttribute("IT"));
            }
        }

        /// <summary>
        /// Gets or sets Attribute used for quadding (justification) of the text in the deleation.
        /// </summary>
        public Justification Justification
        {
            get
            {
                // Q is stored as an integer and cast to the enum, with 0 when the entry is
                // missing.
                int attribute = AnnotationFactory.GetInt(GetEngineDict(), "Q", 0);
                return (Justification)attribute;
            }

            set
            {
                // The enum value is stored as its integer, giving the inverse of the getter.
                GetEngineDict().SetItem("Q", new NumberValue((double)(int)value));
            }
        }

        /// <summary>
        /// Visitor design pattern implementation
        /// </summary>
        /// <param name="visitor">document visitor</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Passing this instance statically typed as FreeTextAnnotation lets the visitor's
            // overload for free text annotations be chosen.
            var annotationSelector = visitor;
            var freeTextAnnotation = this;
            annotationSelector.Visit(freeTextAnnotation);
        }

        /// <summary>
        /// Gets or sets text which is a string describing the format of the text such as its font, size and colour.
        /// </summary>
        /// <example>
        /// <code source="..\..\src\Examples\CSharp\DocumentElements\Annotations\FreeTextAnnotation.cs" region="DefaultAppearance" lang="csharp" title="Example of using DefaultAppearance method"/>
        /// </example>
        public string DefaultAppearance
        {
            get
            {
                var text = AnnotationFactory.GetString(GetEngineDict(), "DA");
                return text;
            }

            set
            {
                // A null value leaves any existing DA entry in place, but the cached object is
                // still cleared.
                if (value != null)
                {
                    GetEngineDict().SetItem("DA", new PdfString(GetEngineDict(), value));
                }

                _storedDA = null;
            }
        }

        internal override bool AllowsAppearanceUpdate()
        {
            return true;
        }

        /// <summary>
        /// DA object representation
        /// </summary>
        public DefaultAppearance DefaultAppearanceObject
        {
            get
            {
                // When DA exists, a new DefaultAppearance is parsed from it on every read and also
                // stored in _storedDA; otherwise the stored object from construction, or null, is
                // returned.
                if (GetEngineDict().ContainsKey("DA"))
                {
                    _storedDA = new DefaultAppearance(GetEngineDict()["DA"]);
                }

                return _storedDA;
            }
        }

        /// <summary>
        /// Gets or sets  text that shall be used when no other text-specific is specified
        /// </summary>
        public FreeTextIntent Intent
        {
            get
            {
                // IT is read as a name and converted to the intent enum by IntentCodec.
                return IntentCodec.Parse(AnnotationFactory.GetName(GetEngineDict(), "IT"));
            }

            set
            {
                // Changing the intent invalidates the appearance, because the callout line is only
                // drawn for the callout intent.
                GetEngineDict().SetItem("IT", new NameObject2(IntentCodec.ToName(value)));
                InvalidateAppearance();
            }
        }

        /// <summary>
        /// Gets or sets default data formatting directive that can be applied to text in a floating text field.
        /// </summary>
        /// <example>
        /// <code source="..\..\src\Examples\CSharp\DocumentElements\Annotations\FreeTextAnnotation.cs" region="DefaultStyle" lang="csharp" title="Example of using DefaultStyle method"/>
        /// </example>
        public string DefaultStyle
        {
            get
            {
                var text = AnnotationFactory.GetString(GetEngineDict(), "DS");
                return text;
            }

            set
            {
                GetEngineDict().SetItem("DS", new PdfString(GetEngineDict(), value));
                // Setting DS clears the cached TextStyle, so the next TextStyle read builds a new
                // object.
                _textStyle = null;
            }
        }

        private void SetContents(string value)
        {
            // Sets the contents and invalidates the appearance, so the text is drawn again on the
            // next build.
            Contents = value;
            InvalidateAppearance();
        }

        private bool hasMeaning()
        {
            // Holds only for the callout intent with a CL array present; getBordersOperators draws
            // nothing in any other case.
            if (Intent == FreeTextIntent.FreeTextCallout && GetEngineDict().ContainsKey("CL") && GetEngineDict()["CL"].GetRect() != null)
            {
                return true;
            }

            return false;
        }

        private List<Operator> getBordersOperators()
        {
            List<Operator> result = new List<Operator>();
            if (hasMeaning())
            {
                // The callout line uses the DA text colour, or black when no default appearance
                // exists.
                var color = getLineColor();
                result.Add(new DraneZo.Operators.SetRGBColorStroke(color));
                // Callout is non-null only when CL holds at least six numbers, and it then always
                // returns three points.
                var c = Callout;
                if (c != null)
                {
                    if (c.Length > 2)
                    {
                        // The path starts at the first callout point and runs through the
                        // remaining points. It is not stroked here; the caller's stroke operator
                        // paints it together with the border rectangle.
                        result.Add(new DraneZo.Operators.MoveTo(c[0].X, c[0].Y));
                        for (var i = 1; i < c.Length; i++)
                        {
                            result.Add(new DraneZo.Operators.LineTo(c[i].X, c[i].Y));
                        }

                        // The line ending is drawn at the first point, and the segment from the
                        // second point gives its direction.
                        result.AddRange(GetPointerOperators(c[0], c[1], EndingStyle));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the textstyle.
        /// </summary>
        public TextStyle TextStyle
        {
            get
            {
                // Created on first use and reused until DefaultStyle or the setter replaces it.
                if (_textStyle == null)
                {
                    _textStyle = new TextStyle(this);
                }

                return _textStyle;
            }

            set
            {
                // Order matters: the DefaultStyle setter clears _textStyle, so the new value must
                // be assigned after DS is written, or the cache would be lost.
                DefaultStyle = value.ToString();
                _textStyle = value;
                // Rebuilds the appearance so the new style shows at once.
                RefreshAppearance(this);
            }
        }

        /// <summary>
        /// Gets or sets text rotation.
        /// </summary>
        public Rotation Rotate
        {
            get
            {
                if (GetEngineDict() != null)
                {
                    // Converts the stored Rotate integer, defaulting to 0, into the Rotation enum.
                    return Page.IntToRotation(AnnotationFactory.GetInt(GetEngineDict(), "Rotate", 0));
                }

                return _storedRotate;
            }

            set
            {
                // The value is stored in both places, so it survives either way the getter runs.
                _storedRotate = value;
                if (GetEngineDict() != null)
                {
                    GetEngineDict().SetItem("Rotate", new NumberValue((double)Page.RotationToInt(value)));
                }

                RefreshAppearance(this);
            }
        }

        private Boolean isXFA(String value)
        {
            // Treats the text as rich text when it loads as an XML document, and as plain text
            // when loading throws.
            try
            {
                new XmlDocumentLoader().LoadXml(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private System.Drawing.Color getLineColor()
        {
            // Supplies the stroke colour for both the border and the callout line.
            if (DefaultAppearanceObject != null)
            {
                return DefaultAppearanceObject.TextColor;
            }

            return System.Drawing.Color.Black;
        }

        private int getRotation()
        {
            // An explicit Rotate entry wins; next comes R from the dictionary reached through MK;
            // otherwise the rotation is 0.
            if (GetEngineDict().ContainsKey("Rotate"))
            {
                return AnnotationFactory.GetInt(GetEngineDict(), "Rotate", 0);
            }

            if (GetEngineDict().ContainsKey("MK"))
            {
                IDictionaryNode dict = GetEngineDict()["MK"].GetParent();
                if (dict.ContainsKey("R"))
                {
                    return AnnotationFactory.GetInt(dict, "R", 0);
                }
            }

            return 0;
        }

        private List<Operator> processRichText(XForm xform)
        {
            // InnerRect is used for positioning, while the renderer gets InnerOuterRect. The two
            // differ only in that the first starts from RotatedRect and the second from Rect.
            Rectangle rect = InnerRect;
            List<Operator> operators = new List<Operator>();
            int rotation = getRotation();
            RichTextRenderer richTextRenderer = new RichTextRenderer(this, InnerOuterRect, true, xform, rotation);
            // Renders the XML rich text into operators for the inner area and the current
            // rotation.
            richTextRenderer.Write(RichText);
            List<Operator> metadata = richTextRenderer.GetOperators();
            double x1 = 0;
            double y1 = 0;
            double scale = 0;
            List<Operator> settingOperators = new List<Operator>();
            // Each case turns text space by the rotation and places the start point on the box
            // corner that acts as lower-left after turning. Values other than 0, 90, 180 and 270
            // throw.
            switch (rotation)
            {
                case 0:
                    settingOperators.Add(new DraneZo.Operators.ConcatenateMatrix(1, 0, 0, 1, 0, 0));
                    settingOperators.Add(new DraneZo.Operators.MoveTextPosition(rect.LLX + x1, rect.LLY + y1));
                    break;
                case 90:
                    // The matrix (0 1 -1 0) turns text space a quarter turn counter-clockwise, so
                    // a text position (tx, ty) lands at page point (-ty, tx).
                    settingOperators.Add(new DraneZo.Operators.ConcatenateMatrix(0, 1, -1, 0, 0, 0));
                    settingOperators.Add(new DraneZo.Operators.MoveTextPosition(rect.LLY + x1, -rect.LLX - rect.Height));
                    break;
                case 180:
                    settingOperators.Add(new DraneZo.Operators.ConcatenateMatrix(-1, 0, 0, -1, 0, 0));
                    settingOperators.Add(new DraneZo.Operators.MoveTextPosition(-rect.URX + x1, -rect.URY + y1 + scale));
                    break;
                case 270:
                    settingOperators.Add(new DraneZo.Operators.ConcatenateMatrix(0, -1, 1, 0, 0, 0));
                    settingOperators.Add(new DraneZo.Operators.MoveTextPosition(-rect.URY + x1, rect.URX - rect.Height));
                    break;
                default:
                    throw new PdfException("Wrong rotation");
            }

            // The first operator produced by the renderer is removed before the rest is appended
            // after the positioning operators.
            metadata.RemoveAt(0);
            settingOperators.AddRange(metadata);
            // BT opens the text object, and the positioning and rendered operators follow it.
            operators.Add(new DraneZo.Operators.BT());
            operators.AddRange(settingOperators);
            return operators;
        }

        private List<Operator> processText(string input, XForm xform)
        {
            TextStyle textStyle = TextStyle;
            Rectangle rect = InnerRect;
            List<Operator> operators = new List<Operator>();
            operators.Add(new DraneZo.Operators.BT());
            // Each "\r\n" pair, '\r' and '\n' ends a line.
            string[] lines = input.Replace("\r\n", "\n").Split('\r', '\n');
            // Padding of 2 units, added on both sides when testing whether text fits the width.
            double space = 2;
            double fontSize = TextStyle.FontSize;
            string fontName = getFontName();
            string name;
            IBookmarkItem localFont;
            // The font is looked up first among runtime fonts, then standard fonts, then system
            // fonts. Whitespace-free text is passed so a subset can cover the characters used, and
            // the form's font dictionary receives the resource. The outputs are the encoded text,
            // the font program and the resource name.
            FontLoader.FindFont(new IParser[]
                {
                    new RuntimeFontSource(fontName),
                    new StandardFontSource(fontName),
                    new SystemFontSource()
                }, AnnotationFactory.RemoveWhiteSpaces(input), xform.GetResources().FontDictionary, FontSearchMode.Standard, true, Annotation.UseFontSubset, out IBookmarkItem enc, out IFontProgram f, out name);
            // Supplies an encoding when the lookup returned none: WinAnsi encoding of the text
            // when a font exists, otherwise an empty string object.
            enc = getEncoding(f, AnnotationFactory.RemoveWhiteSpaces(input), enc);

            operators.Add(new DraneZo.Operators.SelectFont(name, textStyle.FontSize));
            // textWidth is the width of the whole encoded input on one line, and it is used only
            // for the alignment offset below.
            double textWidth = f.MeasureGlyph(enc, textStyle.FontSize);
            double x = 0d;
            double yy = 0d;
            double x1 = 2;
            // Starts from the top edge of the inner box, lowered by the border width; each line
            // then moves down by at least the font size.
            yy = -(Border != null ? Border.Width : 0) + rect.Height;
            HorizontalAlignment alignment = textStyle.HorizontalAlignment;
            // Example for a 200-wide box and text 80 wide: Left gives x = 2, Right gives 200 - 82
            // = 118, and Center gives 2 + 60 = 62.
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    x = x1;
                    break;
                case HorizontalAlignment.Right:
                    x = rect.Width - (x1 + textWidth);
                    break;
                case HorizontalAlignment.Center:
                    x = x1 + (rect.Width - textWidth) / 2;
                    break;
            }

            // Width that wrapped lines must fit into; for 90 and 270 degrees it becomes the box
            // height minus 4.
            double actualSize = rect.Width;
            int rotation = 0;
            // Same lookup order as getRotation: Rotate first, then R from the MK dictionary.
            if (GetEngineDict().ContainsKey("Rotate"))
            {
                rotation = AnnotationFactory.GetInt(GetEngineDict(), "Rotate", 0);
            }
            else if (GetEngineDict().ContainsKey("MK"))
            {
                IDictionaryNode dict = GetEngineDict()["MK"].GetParent();
                if (dict.ContainsKey("R"))
                {
                    rotation = AnnotationFactory.GetInt(dict, "R", 0);
                }
            }

            switch (rotation)
            {
                case 0:
                    operators.Add(new DraneZo.Operators.ConcatenateMatrix(1, 0, 0, 1, 0, 0));
                    // Example with no rotation: a box (100,50)-(300,150), border width 1 and Left
                    // alignment start at (102,149). The first line then moves by (2, -10) for a
                    // size-10 font, giving a baseline at (104,139).
                    operators.Add(new DraneZo.Operators.MoveTextPosition(rect.LLX + x, rect.LLY + yy));
                    break;
                case 90:
                    operators.Add(new DraneZo.Operators.ConcatenateMatrix(0, 1, -1, 0, 0, 0));
                    operators.Add(new DraneZo.Operators.MoveTextPosition(rect.LLY + x, -rect.LLX));
                    actualSize = rect.Height - 2 * x1;
                    break;
                case 180:
                    operators.Add(new DraneZo.Operators.ConcatenateMatrix(-1, 0, 0, -1, 0, 0));
                    operators.Add(new DraneZo.Operators.MoveTextPosition(-rect.URX + x, -rect.URY + yy + x1));
                    break;
                case 270:
                    operators.Add(new DraneZo.Operators.ConcatenateMatrix(0, -1, 1, 0, 0, 0));
                    operators.Add(new DraneZo.Operators.MoveTextPosition(-rect.URY + x, rect.URX));
                    actualSize = rect.Height - 2 * x1;
                    break;
                default:
                    throw new PdfException("Wrong rotation");
            }

            List<string> separateLines = new List<string>();
            foreach (var innerLine in lines)
            {
                if (innerLine != null)
                {
                    // Words are the pieces between single spaces, so repeated spaces produce empty
                    // pieces that still take part in wrapping.
                    string[] blocks = innerLine.Split(' ');
                    List<TextFragment2> fineBlocks = new List<TextFragment2>();
                    foreach (var blockString in blocks)
                    {
                        if (f.MeasureText(blockString, fontSize) + space * 2 > actualSize) // If block is too wide, then splits inner data in chars
                        {
                            // A piece too wide to fit is split into single characters, and only
                            // the last one is flagged as a word end, so the space follows the
                            // whole word and not each letter.
                            for (int i = 0; i < blockString.Length; i++)
                            {
                                char symbol = blockString[i];
                                fineBlocks.Add(new TextFragment2(new string(symbol, 1), (i == blockString.Length - 1)));
                            }
                        }
                        else // Adds block (data, separated with " " symbol(s) as is)
                        {
                            fineBlocks.Add(new TextFragment2(blockString, true));
                        }
                    }

                    // Greedy wrap: fragments are added to the current line until the next one
                    // would push the width plus padding past actualSize; the line is then flushed
                    // with trailing spaces trimmed.
                    string currentLine = string.Empty;
                    for (int i = 0; i < fineBlocks.Count; i++)
                    {
                        // Example: with actualSize 100, "aaa " fits, but if "aaa bbbb" measures
                        // 110, then 110 + 4 > 100, so "aaa" becomes a line and "bbbb" starts the
                        // next.
                        if (f.MeasureText(currentLine + fineBlocks[i].GetText(), fontSize) + space * 2 > actualSize)
                        {
                            separateLines.Add(currentLine.TrimEnd());
                            currentLine = string.Empty;
                        }

                        currentLine += fineBlocks[i].GetText();
                        if (fineBlocks[i].IsWordEnd())
                        {
                            currentLine += " ";
                        }
                    }

                    // The remainder of each source line is always flushed, so an empty source line
                    // still yields one empty output line.
                    separateLines.Add(currentLine.TrimEnd());
                }
            }

            int jj = 0;
            double currentPos = 0;
            foreach (var line in separateLines)
            {
                // Td moves are relative to the previous line start. The first line drops by the
                // font size, and each later line drops by the font size plus 2.38 extra leading.
                double lead_y = -fontSize;
                if (jj > 0)
                {
                    lead_y -= 2.38;
                }

                // The line is looked up as glyph text in the font; getEncoding fills in an
                // encoding only when the lookup produced none.
                f.TryGetGlyphByName(line, out localFont, null);
                localFont = getEncoding(f, AnnotationFactory.RemoveWhiteSpaces(input), localFont);
                double lead_x = space;
                double currentWidth = f.MeasureText(line, fontSize);
                if (separateLines.Count == 1)
                {
                    switch (Justification)
                    {
                        case Justification.Center:
                            lead_x = (actualSize - currentWidth) / 2;
                            break;
                        case Justification.Right:
                            lead_x = actualSize - space - currentWidth;
                            break;
                    }
                }

                // The horizontal move is made relative to the current x, so after the first line
                // repeats of the same lead_x move by 0.
                double tempMove = lead_x - currentPos;
                currentPos += tempMove;
                operators.Add(new DraneZo.Operators.MoveTextPosition(tempMove, lead_y));
                // Each line is shown as one encoded string.
                operators.Add(new DraneZo.Operators.ShowText(-1, new EncodedText(localFont)));

                jj++;
            }

            operators.Add(new DraneZo.Operators.ET());
            return operators;
        }

        private string getFontName()
        {
            string fntname = TextStyle.FontName;
            if (string.IsNullOrEmpty(fntname))
            {
                if (DefaultAppearanceObject != null)
                {
                    if (DefaultAppearanceObject.Font != null)
                    {
                        fntname = DefaultAppearanceObject.Font.FontName;
                    }
                    else
                    {
                        fntname = DefaultAppearanceObject.FontName;
                    }
                }
            }

            // A missing name, and the resource name "Standard", both map to Helvetica. This
            // matches the form resource that BuildAppearanceOperators registers as "Standard".
            if (fntname == null)
            {
                fntname = "Helvetica";
            }

            if (fntname == "Standard")
            {
                fntname = "Helvetica";
            }

            return fntname;
        }

        private IBookmarkItem getEncoding(IFontProgram f, string text, IBookmarkItem enc)
        {
            // Only fills in a missing encoding; an encoding passed in is returned unchanged.
            if (f != null && enc == null)
            {
                FontLoader.EncodeText(f, text, new WinAnsiEncoding(true), out enc);
            }

            if (enc == null)
            {
                // With no font program to encode with, an empty string is returned, so the caller
                // still has a value to show.
                enc = PdfObjectFactory.CreateString(string.Empty, GetEngineDocument());
            }

            return enc;
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceKey key, Annotation annotation)
        {
            // Without a normal appearance, a new form is created with Helvetica registered as
            // "Standard" and stored as the normal appearance before anything is drawn into it.
            var xForm = NormalAppearance;
            if (xForm == null)
            {
                xForm = XForm.CreateNew(GetEngineDocument());
                xForm.GetResources().Fonts.AddFont("Standard", "Helvetica");
                Appearance["Normal"] = xForm;
            }

            DefaultAppearance defaultAppearance = DefaultAppearanceObject;
            if (defaultAppearance != null)
            {
                // A default appearance that carries a font object but no resource name gets that
                // font added to the form, and the assigned resource name is written back.
                if (defaultAppearance.Font != null && defaultAppearance.FontName == null && xForm.GetResources().Fonts != null)
                {
                    xForm.GetResources().Fonts.Add(DefaultAppearanceObject.Font, out string fontName);
                    DefaultAppearanceObject.FontName = fontName;
                }
            }

            // The bounding box is the annotation rectangle, and the matrix shifts by its
            // lower-left corner. Example: a Rect at (100,50) maps page point (100,50) to the form
            // origin.
            xForm.BBox = Rect;
            xForm.Matrix = new Matrix(1, 0, 0, 1, -Rect.LLX, -Rect.LLY);
            TextStyle textStyle = TextStyle;
            IDictionaryNode dict = annotation.GetEngineDict();
            // Builds an ExtGState named GS0 whose stroking (CA) and non-stroking (ca) alpha are
            // both the annotation opacity. AIS false means the alphas are read as opacity rather
            // than shape.
            IDictionaryNode gs = new ContentStream(dict);
            gs.AddByName("Type", new NameObject2("ExtGState"));
            gs.AddByName("AIS", new BooleanObject(false));
            gs.AddByName("CA", new NumberValue(Opacity));
            gs.AddByName("ca", new NumberValue(Opacity));
            IDictionaryNode tempDict = new ContentStream(dict);
            tempDict.AddByName("GS0", gs);
            xForm.GetResources().GetDictionary().AddByName("ExtGState", tempDict);

            // Border operators come first: fill, frame, callout and the clipping rectangle, so the
            // text that follows is clipped to the box interior.
            List<Operator> operators = BuildBorderOperators(new Annotation.AppearanceKey("Normal"), this);
            operators.Insert(0, new DraneZo.Operators.GSave());
            // Sets the fill colour for text to the style colour; PDF text is painted with the
            // non-stroking colour.
            operators.Add(new DraneZo.Operators.SetRGBColor(textStyle.Color));
            // RichText takes precedence over Contents. Rich text that loads as XML goes to the
            // rich-text renderer, and any other rich text is drawn as plain text. With neither,
            // only the border is drawn.
            if (RichText != null)
            {
                if (isXFA(RichText))
                {
                    operators.AddRange(processRichText(xForm));
                }
                else
                {
                    operators.AddRange(processText(RichText, xForm));
                }
            }
            else
            {
                if (Contents != null)
                {
                    operators.AddRange(processText(Contents, xForm));
                }
            }

            operators.Add(new DraneZo.Operators.GRestore());
            // GS0 is inserted at index 0 after the GSave, so the opacity state applies before the
            // saved state and everything that follows.
            operators.Insert(0, new DraneZo.Operators.GS("GS0"));
            return operators;
        }

        protected internal override Rectangle InnerRect
        {
            get
            {
                // Starts from RotatedRect and moves each edge inward by the RD margin. Fewer than
                // four RD numbers leave the rectangle unchanged, and unreadable entries count as
                // 0.
                Rectangle result = RotatedRect;
                if (GetEngineDict().ContainsKey("RD"))
                {
                    if (GetEngineDict()["RD"].GetRect() != null)
                    {
                        IObjectList arrayResult = GetEngineDict()["RD"].GetRect();
                        if (arrayResult.GetCount() >= 4)
                        {
                            var res = new double[4];
                            for (var i = 0; i < 4; i++)
                            {
                                if (arrayResult[i].GetFilter() != null)
                                {
                                    res[i] = arrayResult[i].GetFilter().GetDouble();
                                }
                            }

                            // Example: a rectangle (100,100)-(300,200) with RD [5 10 5 10] becomes
                            // (105,110)-(295,190).
                            result = new Rectangle(result.LLX + res[0], result.LLY + res[1], result.URX - res[2], result.URY - res[3], true);
                        }
                    }
                }

                return result;
            }
        }

        private Rectangle InnerOuterRect
        {
            get
            {
                // Same inset as InnerRect, but starting from Rect rather than RotatedRect; it is
                // used to give the rich-text renderer its area.
                Rectangle result = Rect;
                if (GetEngineDict().ContainsKey("RD"))
                {
                    if (GetEngineDict()["RD"].GetRect() != null)
                    {
                        IObjectList arrayResult = GetEngineDict()["RD"].GetRect();
                        if (arrayResult.GetCount() >= 4)
                        {
                            var res = new double[4];
                            for (var i = 0; i < 4; i++)
                            {
                                if (arrayResult[i].GetFilter() != null)
                                {
                                    res[i] = arrayResult[i].GetFilter().GetDouble();
                                }
                            }

                            result = new Rectangle(result.LLX + res[0], result.LLY + res[1], result.URX - res[2], result.URY - res[3], true);
                        }
                    }
                }

                return result;
            }
        }

        internal override void ApplyRectangle(Page page, Rectangle newRect)
        {
            // The page parameter is not used: only the rectangle changes, and the appearance is
            // marked for rebuilding.
            Rect = newRect;
            InvalidateAppearance();
        }

        internal override List<Operator> BuildBorderOperators(Annotation.AppearanceKey key, Annotation annotation)
        {
            List<Operator> operators = new List<Operator>();
            Border border;
            // All fill and border geometry uses the RD-inset inner rectangle, while the final clip
            // uses the rotated outer rectangle.
            var rect = InnerRect;
            border = null;
            var fillColor = System.Drawing.Color.Empty;
            var textColor = System.Drawing.Color.Empty;
            BorderStyle style = BorderStyle.Solid;

            // A missing Border is created first, so border width and style can be read.
            if (Border == null)
            {
                Border = new Border(annotation);
            }

            var lineWidth = 1.0;
            textColor = (annotation as FreeTextAnnotation).TextStyle.Color;
            if (annotation.Border != null)
            {
                border = annotation.Border;
            }
            else
            {
                if (Border != null)
                {
                    border = Border;
                }
            }

            if (annotation.Characteristics != null)
            {
                if (annotation.Characteristics.Border.A != 0)
                {
                    textColor = annotation.Characteristics.Border;
                }
            }

            if (Characteristics != null)
            {
                if (textColor.A == 0)
                {
                    textColor = Characteristics.Border;
                }
            }

            // The fill is drawn only when the fill colour has non-zero alpha.
            fillColor = getFillColor();
            operators.Add(new DraneZo.Operators.GSave());
            Rectangle r = annotation.RotatedRect;
            if (fillColor.A != 0)
            {
                operators.Add(new DraneZo.Operators.SetRGBColor(fillColor));
                // Fills the inner rectangle before any stroke, so the border is drawn over the
                // fill.
                operators.Add(new DraneZo.Operators.Re(rect.LLX, rect.LLY, rect.Width, rect.Height));
                operators.Add(new DraneZo.Operators.Fill());
            }

            if (border != null)
            {
                lineWidth = border.Width;
                style = border.Style;
            }

            // The stroke colour finally used is the DA text colour, or black. A transparent result
            // skips the whole border and callout block.
            textColor = getLineColor();
            if (textColor.A != 0)
            {
                operators.Add(new DraneZo.Operators.GSave());
                operators.Add(new DraneZo.Operators.SetRGBColorStroke(textColor));
                // The callout path, when present, is added before the frame so one stroke paints
                // both.
                operators.AddRange(getBordersOperators());
                if (lineWidth > 0)
                {
                    if (style == BorderStyle.Underline)
                    {
                        operators.Add(new DraneZo.Operators.MoveTo(rect.LLX, rect.LLY + lineWidth / 2));
                        operators.Add(new DraneZo.Operators.LineTo(rect.LLX + rect.Width, rect.LLY + border.Width / 2d));
                    }
                    else
                    {
                        // The frame is inset by half the line width so the stroke stays inside the
                        // box. Example: width 200 and line width 2 give a rectangle starting 1
                        // unit in and 198 wide.
                        operators.Add(new DraneZo.Operators.Re(rect.LLX + lineWidth / 2, rect.LLY + lineWidth / 2, rect.Width - lineWidth, rect.Height - lineWidth));
                    }

                    operators.Add(new DraneZo.Operators.SetLineWidth(lineWidth));
                    if (border != null && style == BorderStyle.Dashed)
                    {
                        // A dashed border with no explicit pattern uses 3-on, 3-off dashes.
                        var dash = new int[] { 3 };
                        if (Border.Dash != null)
                        {
                            dash = Border.Dash.Pattern;
                        }

                        operators.Add(new DraneZo.Operators.SetDash(dash, 0));
                    }

                    operators.Add(new DraneZo.Operators.ClosePathStroke());
                    // Beveled and inset borders add two strokes in light and dark gray, one along
                    // the bottom and right and one along the top and left. The two styles swap
                    // which colour goes on which side.
                    if (style == BorderStyle.Beveled || style == BorderStyle.Inset)
                    {
                        System.Drawing.Color light = System.Drawing.Color.FromArgb(192, 192, 192);
                        System.Drawing.Color dark = System.Drawing.Color.FromArgb(64, 64, 64);
                        operators.Add(new DraneZo.Operators.SetRGBColorStroke(Border.Style == BorderStyle.Beveled ? dark : light));
                        operators.Add(new DraneZo.Operators.MoveTo(border.Width, (3 * border.Width) / 2));
                        operators.Add(new DraneZo.Operators.LineTo(rect.Width - (3 * border.Width) / 2, (3 * border.Width) / 2));
                        operators.Add(new DraneZo.Operators.LineTo(rect.Width - (3 * border.Width) / 2, rect.Height - (3 * border.Width) / 2));
                        operators.Add(new DraneZo.Operators.Stroke());
                        operators.Add(new DraneZo.Operators.SetRGBColorStroke(border.Style == BorderStyle.Beveled ? light : dark));
                        operators.Add(new DraneZo.Operators.MoveTo(rect.Width - border.Width, rect.Height - (3 * border.Width) / 2));
                        operators.Add(new DraneZo.Operators.LineTo((3 * border.Width) / 2, rect.Height - (3 * border.Width) / 2));
                        operators.Add(new DraneZo.Operators.LineTo((3 * border.Width) / 2, (3 * border.Width) / 2));
                        operators.Add(new DraneZo.Operators.Stroke());
                    }
                }
                else if (hasMeaning() && Callout != null)
                {
                    // With a zero line width no frame is built, but a callout path still has to be
                    // stroked.
                    operators.Add(new DraneZo.Operators.Stroke());
                }

                operators.Add(new DraneZo.Operators.GRestore());
            }

            // Closes the GSave opened before the fill, so the colour and line settings set above
            // do not reach the text.
            operators.Add(new DraneZo.Operators.GRestore());
            // Clips to the rotated rectangle inset by the line width; n then ends the path without
            // painting it. Example: (0,0,200,100) with width 1 gives the clip (1,1,198,98).
            operators.Add(new DraneZo.Operators.Re(r.LLX + lineWidth, r.LLY + lineWidth, r.Width - lineWidth * 2, r.Height - lineWidth * 2));
            operators.Add(new DraneZo.Operators.Clip());
            operators.Add(new DraneZo.Operators.EndPath());
            return operators;
        }

        /// <summary>
        /// Gets the type of the annotation.
        /// </summary>
        /// <value>
        /// The type of the annotation.
        /// </value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.FreeText;
            }
        }

        /// <summary>
        /// Gets or sets the callout in a callout free text. 
        /// </summary>
        public Point[] Callout
        {
            get
            {
                // At least six numbers are required; only the first six are read, as three points,
                // and an unreadable number becomes 0.
                if (GetEngineDict().ContainsKey("CL")
                    && GetEngineDict()["CL"].GetRect() != null
                    && GetEngineDict()["CL"].GetRect().GetCount() >= 6)
                {
                    IObjectList array = GetEngineDict()["CL"].GetRect();
                    // Pairs the numbers as (x,y): CL [10 20 30 40 50 60] gives (10,20), (30,40)
                    // and (50,60).
                    Point[] res = new Point[3];
                    for (int i = 0; i < 3; i++)
                    {
                        double d1 = 0;
                        double d2 = 0;
                        if (array[i * 2].GetFilter() != null)
                        {
                            d1 = array[i * 2].GetFilter().GetPrecise();
                        }

                        if (array[i * 2 + 1].GetFilter() != null)
                        {
                            d2 = array[i * 2 + 1].GetFilter().GetPrecise();
                        }

                        Point variable = new Point(d1, d2);
                        res[i] = variable;
                    }

                    return res;
                }

                return null;
            }

            set
            {
                // Fewer than three points throw an ArgumentException, and points after the third
                // are not stored.
                if (value.Length < 3)
                {
                    throw new ArgumentException("Point array length should be greater or equal to 3");
                }

                // The array is owned by the annotation dictionary and replaces CL whole. The
                // appearance is not invalidated here.
                IObjectList localArrayList = new AnnotationChangeRecord(GetEngineDict());
                for (int i = 0; i < 3; i++)
                {
                    localArrayList.Add(new NumberValue(value[i].X));
                    localArrayList.Add(new NumberValue(value[i].Y));
                    continue;
                }

                GetEngineDict().SetItem("CL", localArrayList);
            }
        }

        /// <summary>
        /// Gets or sets the rectangle object that represents text rectangle
        /// </summary>
        public Rectangle TextRectangle
        {
            get
            {
                // Returns the four RD numbers themselves as a rectangle, not Rect shrunk by them.
                // With no usable RD, all four values stay 0.
                var topBottomAndOther = new double[4];
                if (GetEngineDict().ContainsKey("RD"))
                {
                    IPdfObject avmo = GetEngineDict()["RD"];
                    if (avmo.GetRect() != null && avmo.GetRect().GetCount() >= 4)
                    {
                        for (var i = 0; i < 4; i++)
                        {
                            if (avmo.GetRect()[i].GetFilter() != null)
                            {
                                topBottomAndOther[i] = avmo.GetRect()[i].GetFilter().GetPrecise();
                            }
                        }
                    }
                }

                // The values are read as LLX, LLY, URX and URY, mirroring the order the setter
                // writes.
                return new Rectangle(topBottomAndOther[0], topBottomAndOther[1], topBottomAndOther[2], topBottomAndOther[3], true);
            }

            set
            {
                // Writes LLX, LLY, URX and URY into RD in that order; InnerRect then reads these
                // as left, bottom, right and top insets.
                IObjectList arrayList = new AnnotationChangeRecord(GetEngineDict());
                arrayList.Add(new NumberValue(value.LLX));
                arrayList.Add(new NumberValue(value.LLY));
                arrayList.Add(new NumberValue(value.URX));
                arrayList.Add(new NumberValue(value.URY));
                GetEngineDict().SetItem("RD", arrayList);
            }
        }

        /// <summary>
        /// This method adds text styles for full text
        /// </summary>
        /// <param name="textStyles">Text styles list</param>
        /// <param name="fontName">Name of font</param>
        /// <param name="fontSize">Size of font</param>
        /// <param name="fontColor">Color of font</param>
        public void SetTextStyle(RichTextFontStyles textStyles, string fontName, double fontSize, System.Drawing.Color fontColor)
        {
            // Recovers plain text from the existing rich text's XML, or from Contents when there
            // is no rich text, so the styles are applied to unformatted text.
            var content = RichText;
            string oldText;
            if (content != null)
            {
                var xmlDocument = new SafeXmlDocument();
                xmlDocument.LoadXml(content);
                oldText = xmlDocument.InnerText;
            }
            else
            {
                oldText = Contents;
            }

            // Applies the requested styles, font, size and colour across the whole text.
            var res = RichTextEditor.ApplyStyles(oldText, textStyles, fontSize, fontName, fontColor);
            // The styled markup is wrapped in a body element carrying the XFA namespace and spec
            // attributes; BuildAppearanceOperators then sees it as XML rich text.
            RichText = $"<body xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\" xfa:APIVersion=\"Acrobat:23.6.20320.0\" xfa:spec=\"2.2.0\">{res}</body>";
        }

        /// <summary>
        /// This method adds text styles for substring
        /// </summary>
        /// <param name="fromInd">The start of substring</param>
        /// <param name="toInd">The end of substring</param>
        /// <param name="textStyles">Text styles list</param>
        public void SetTextStyle(int fromInd, int toInd, RichTextFontStyles textStyles)
        {
            // Without rich text, a new rich text is built from Contents using the current style
            // size and colour and the resolved font name.
            if (string.IsNullOrEmpty(RichText))
            {
                // A request to clear existing styles does nothing when there is no rich text.
                if (textStyles != RichTextFontStyles.ClearExisting)
                {
                    var textStyle = TextStyle;
                    var res = RichTextEditor.ApplyStyles(Contents, fromInd, toInd, textStyles, textStyle.FontSize, getFontName(), textStyle.Color);
                    RichText = $"<body xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\" xfa:APIVersion=\"Acrobat:23.6.20320.0\" xfa:spec=\"2.2.0\">{res}</body>";
                }
            }
            else
            {
                // Existing rich text is edited in place within the given index range.
                RichText = RichTextEditor.UpdateStyles(RichText, fromInd, toInd, textStyles);
            }
        }

        /// <summary>
        /// One wrapping unit: a word, or a single character of a word too wide to fit. The flag
        /// says whether a space follows it when lines are assembled.
        /// </summary>
        private sealed class TextFragment2
        {
            private string value;
            private Boolean spaceExist;

            public TextFragment2(string val, Boolean space)
            {
                value = val;
                spaceExist = space;
            }

            public string GetText()
            {
                return value;
            }

            public Boolean IsWordEnd()
            {
                return spaceExist;
            }
        }
    }
}
