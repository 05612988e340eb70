/*
 * Models a free-text markup annotation whose state lives as keyed entries in the map returned by
 * heam(), with properties reading and writing those entries, often through converters, plus a few
 * cached objects (the default-appearance object and the TextStyle) that setters clear or replace.
 * Two XFDF paths mirror each other: WriteFreeTextElement and WriteXfdfAttributes turn the entries
 * into XML, while ReadFreeTextElement and ReadXfdfAttributes parse attributes and child elements
 * back into them. BuildAppearanceOperators generates the normal appearance. It makes sure a form
 * exists, sets the form's box and matrix from Rect, and registers an opacity map. It then takes
 * fill, border, callout and clip operators from __nfbe9797cdae63874f078b31e and appends rich or
 * plain text operators. InnerRect, TextRectangle and Callout derive geometry from numeric arrays
 * stored in the map.
 */
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents annotation «FreeText» .
    /// </summary>
    public sealed partial class FreeTextAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached parsed default appearance. The constructors set it, the DefaultAppearance setter
        /// clears it, and every DefaultAppearanceObject read replaces it while the stored
        /// appearance string exists.
        /// </summary>
        private DefaultAppearance defaultAppearanceObject;
        /// <summary>
        /// Created lazily by the TextStyle getter; the DefaultStyle setter clears it so the next
        /// read builds a fresh one.
        /// </summary>
        private TextStyle textStyle;
        /// <summary>
        /// Fallback for Rotate, used only when heam() returns null.
        /// </summary>
        private DraneZo.Rotation rotation;
        /// <summary>
        /// Set once Rect has been replaced by its rotated bounds, so later appearance builds don't
        /// replace Rect again with bounds taken from the already widened Rect.
        /// </summary>
        private bool isRectRotated;
        /// <summary>
        /// The rotated bounds recorded at that moment; both text builders receive it, and it keeps
        /// its default value until a non-right angle is seen.
        /// </summary>
        private Rectangle rotatedBounds;

        public FreeTextAnnotation(Document document, DefaultAppearance appearance)
            : base(document)
        {
            // Both constructors begin by writing the same fixed name entry.
            this.heam().SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1581219178)));
            // A null appearance falls back to a 10-point black appearance with a fixed font name,
            // the same name GetFontName later swaps for another.
            DefaultAppearance appearance2 = ((appearance != null) ? appearance : new DefaultAppearance(StringDecoder2.GetString(1580498330), 10, System.Drawing.Color.Black));
            // This constructor only caches the appearance object; unlike the page constructor it
            // puts nothing into TextStyle or the stored appearance string.
            this.defaultAppearanceObject = appearance2;
            this.Border = new Border(this);
        }

        public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance)
            : base(page, rect)
        {
            this.heam().SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1581219178)));
            DefaultAppearance appearance2 = ((appearance != null) ? appearance : new DefaultAppearance(StringDecoder2.GetString(1580498330), 10, System.Drawing.Color.Black));
            this.defaultAppearanceObject = appearance2;
            // A font object takes precedence over the plain font name when seeding TextStyle.
            if (appearance2.Font != null)
            {
                this.TextStyle.FontName = appearance2.Font.FontName;
            }
            else
            {
                this.TextStyle.FontName = appearance2.FontName;
            }
            this.TextStyle.FontSize = appearance2.FontSize;
            this.TextStyle.Color = appearance2.TextColor;
            // Assigning the appearance string also clears the cached object stored a few lines
            // above, so DefaultAppearanceObject afterwards re-parses it from the stored entry.
            this.DefaultAppearance = appearance2.Text;
            this.Border = new Border(this);
        }

        /// <summary>
        /// Joins each element's ToString with a fixed separator and puts no separator before the
        /// first element; an empty list gives an empty string. For three numbers a, b, c the result
        /// is a, separator, b, separator, c, which is the form ParseArray splits again.
        /// </summary>
        private string FormatArray(IMutableNodeList pdfArray)
        {
            IStreamObject item;
            string str = string.Empty;
            using (IEnumerator<IStreamObject> enumerator = pdfArray.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;
                    if (str != string.Empty)
                        str += StringDecoder2.GetString(1580709144);
                    str += item.ToString();
                }
            }
            return str;
        }

        /// <summary>
        /// Builds a numeric list owned by doc from a delimited string: the whole string is trimmed
        /// once, then split with CommaSplitter.
        /// </summary>
        private IMutableNodeList ParseArray(DocumentContext doc, string str)
        {
            IMutableNodeList pdfArray = new JsonArrayNode(doc);
            if (str != null || str != string.Empty)
            {
                string[] strArr = str.Trim().Split(CommaSplitter);
                for (int i = 0; i < strArr.Length; i++)
                {
                    try
                    {
                        // Empty pieces, such as those between two adjacent separators, are
                        // skipped. Pieces that double.Parse rejects are dropped by the catch, so
                        // the list can hold fewer numbers than there were pieces.
                        if (strArr[i] != string.Empty)
                            pdfArray.Add(new NumericValue4(double.Parse(strArr[i], CultureInfo.InvariantCulture)));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return pdfArray;
        }

        public LineEnding StartingStyle
        {
            get {
                return this.EndingStyle;
            }
            set {
                this.EndingStyle = value;
            }
        }

        public LineEnding EndingStyle
        {
            get
            {
                // Defaults to None when the entry is missing or holds neither of the two forms
                // handled below.
                LineEnding le= LineEnding.None;
                if (this.heam().ContainsKey(StringDecoder2.GetString(1580384899)))
                {
                    if (this.heam()[StringDecoder2.GetString(1580384899)].GetYuv() != null)
                    {
                        // A name stored directly is converted as it stands.
                        le = LineEndingConverter.FromName(this.heam()[StringDecoder2.GetString(1580384899)].GetYuv().GetKey());
                    }
                    else if (((this.heam()[StringDecoder2.GetString(1580384899)].GetSdl() != null) && (this.heam()[StringDecoder2.GetString(1580384899)].GetSdl().GetCount() > 0)) && (this.heam()[StringDecoder2.GetString(1580384899)].GetSdl()[0].GetYuv() != null))
                    {
                        // Otherwise an array whose first element is a name supplies the style; an
                        // empty array or a non-name first element leaves None.
                        le = LineEndingConverter.FromName(this.heam()[StringDecoder2.GetString(1580384899)].GetSdl()[0].GetYuv().GetKey());
                    }
                }
                return le;
            }
            set
            {
                // The setter stores a single name, never the array form, then calls
                // __n4cf802d6c65eef79599fc4a4, as the Intent setter and SetPosition also do.
                this.heam().AddChild(StringDecoder2.GetString(1580384899), new PathReference(LineEndingConverter.ToName(value)));
                this.__n4cf802d6c65eef79599fc4a4();
            }
        }

        /// <summary>
        /// Writes the annotation as one XML element. Every attribute is written before the child
        /// elements further down, because XmlWriter rejects attributes once element content has
        /// started. Each optional attribute appears only when its entry exists in heam().
        /// </summary>
        internal override void WriteFreeTextElement(XmlWriter writer)
        {
            writer.WriteStartElement(StringDecoder2.GetString(1581205283));
            // The override below adds the rotation attribute to the base attributes.
            this.WriteXfdfAttributes(writer);
            if (this.heam().ContainsKey(StringDecoder2.GetString(1581216291)))
                this.Border.WriteXml(writer);
            if (this.heam().ContainsKey(StringDecoder2.GetString(1580566010)))
                writer.WriteAttributeString(StringDecoder2.GetString(1581205296), JustificationConverter.FormatJustification(this.Justification));
            if (this.heam().ContainsKey(StringDecoder2.GetString(1581205468)))
                writer.WriteAttributeString(StringDecoder2.GetString(1581205468), FreeTextIntentConverter.GetName(this.Intent));
            // The callout and inner-margin arrays are flattened into separated number strings by
            // FormatArray, and ReadXfdfAttributes reads them back through ParseArray.
            if (this.heam().ContainsKey(StringDecoder2.GetString(1581205463)))
                writer.WriteAttributeString(StringDecoder2.GetString(1581205486), this.FormatArray(this.heam()[StringDecoder2.GetString(1581205463)].GetSdl()));
            if (this.heam().ContainsKey(StringDecoder2.GetString(1580470087)))
                writer.WriteAttributeString(StringDecoder2.GetString(1581218620), this.FormatArray(this.heam()[StringDecoder2.GetString(1580470087)].GetSdl()));
            if (this.heam().ContainsKey(StringDecoder2.GetString(1580384899)))
            {
                writer.WriteAttributeString(StringDecoder2.GetString(1580594623), LineEndingConverter.ToName(this.StartingStyle));
                writer.WriteAttributeString(StringDecoder2.GetString(1581205500), LineEndingConverter.ToName(this.EndingStyle));
            }
            // The default style goes out as a text element here. The default appearance string
            // follows as another text element after the base child elements, and
            // ReadFreeTextElement requires that one.
            if (this.heam().ContainsKey(StringDecoder2.GetString(1581218477)))
            {
                writer.WriteStartElement(StringDecoder2.GetString(1581205489));
                writer.WriteString(this.DefaultStyle);
                writer.WriteEndElement();
            }
            this.WriteXfdfElements(writer);
            if (this.heam().ContainsKey(StringDecoder2.GetString(1581218336)))
            {
                writer.WriteStartElement(StringDecoder2.GetString(1581205378));
                writer.WriteString(this.DefaultAppearance);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            int angle;
            base.WriteXfdfAttributes(writer);
            if (this.heam().ContainsKey(StringDecoder2.GetString(1580231723)))
            {
                XmlWriter writer2 = writer;
                string localName = StringDecoder2.GetString(1580454039);
                // The rotation entry is read as an integer with 0 as default and written under an
                // attribute name that ReadXfdfAttributes maps back to the same entry.
                angle = CommonHelpers.GetIntEntry(this.heam(), StringDecoder2.GetString(1580231723), 0);
                writer2.WriteAttributeString(localName, angle.ToString());
            }
        }

        internal override void ReadFreeTextElement(XmlReader builder)
        {
            // Attributes are read first, while the reader still sits on the element; child
            // elements are gathered afterwards by XfdfReader.GetElements.
            this.ReadXfdfAttributes(builder);
            // A fresh Border replaces any existing one before its XML is read.
            this.Border = new Border(this);
            this.Border.ReadXml(builder);
            if (builder.MoveToAttribute(StringDecoder2.GetString(1581205296)))
                this.Justification = JustificationConverter.ParseJustification(builder.GetAttribute(StringDecoder2.GetString(1581205296)));
            if (builder.MoveToAttribute(StringDecoder2.GetString(1581205418)))
                this.Intent = FreeTextIntentConverter.FromName(builder.GetAttribute(StringDecoder2.GetString(1581205418)));
            // The background attribute is parsed by Color.Parse and stored in Characteristics in
            // its RGB form.
            if (builder.MoveToAttribute(StringDecoder2.GetString(1580696711)))
                this.Characteristics.Background = Color.Parse(builder.GetAttribute(StringDecoder2.GetString(1580696711))).ToRgb();
            Dictionary<string, string> elements = XfdfReader.GetElements(builder);
            if (elements.ContainsKey(StringDecoder2.GetString(1581205489)))
                this.DefaultStyle = elements[StringDecoder2.GetString(1581205489)];
            // MoveToElement takes the reader from the last attribute it visited back to the owning
            // element, so IsEmptyElement reports on the element itself.
            builder.MoveToElement();
            if (!builder.IsEmptyElement)
                this.ReadXfdfElements(elements);
            // The default-appearance child element is required. Without it a PdfException is
            // thrown, after all the other values have already been applied.
            if (elements.ContainsKey(StringDecoder2.GetString(1581205378)))
            {
                this.DefaultAppearance = elements[StringDecoder2.GetString(1581205378)];
                // Only when no default-style element was read are TextStyle and the border color
                // derived from the appearance.
                if (!elements.ContainsKey(StringDecoder2.GetString(1581205489)))
                {
                    // The appearance is parsed from the entry the DefaultAppearance setter just
                    // stored, not from the raw element text.
                    DefaultAppearance defaultAppearance = new DefaultAppearance(this.heam().GetChild(StringDecoder2.GetString(1581218336)));
                    this.TextStyle.FontName = defaultAppearance.FontName;
                    this.TextStyle.FontSize = defaultAppearance.FontSize;
                    this.TextStyle.Color = defaultAppearance.TextColor;
                    this.Characteristics.Border = defaultAppearance.GetStrokeColor();
                    return;
                }
            }
            else
            {
                throw new PdfException(StringDecoder2.GetString(1581205433));
            }
        }

        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringDecoder2.GetString(1580454039)))
            {
                // Parsed as a double with invariant culture; a malformed value makes double.Parse
                // throw FormatException, and the attributes after it are not read.
                double num = double.Parse(reader.GetAttribute(StringDecoder2.GetString(1580454039)), CultureInfo.InvariantCulture);
                this.heam().AddChild(StringDecoder2.GetString(1580231723), new NumericValue4(num));
            }
            // The callout and inner-margin strings become numeric arrays through ParseArray and
            // replace any existing entries.
            if (reader.MoveToAttribute(StringDecoder2.GetString(1581205486)))
            {
                IMutableNodeList pdfArray = this.ParseArray(this.heam(), reader.GetAttribute(StringDecoder2.GetString(1581205486)));
                this.heam().AddChild(StringDecoder2.GetString(1581205463), (IStreamObject)pdfArray);
            }
            if (reader.MoveToAttribute(StringDecoder2.GetString(1581218620)))
            {
                IMutableNodeList pdfArray2 = this.ParseArray(this.heam(), reader.GetAttribute(StringDecoder2.GetString(1581218620)));
                this.heam().AddChild(StringDecoder2.GetString(1580470087), (IStreamObject)pdfArray2);
            }
            if (reader.MoveToAttribute(StringDecoder2.GetString(1580594623)))
                this.EndingStyle = LineEndingConverter.FromName(reader.GetAttribute(StringDecoder2.GetString(1580594623)));
            if (reader.MoveToAttribute(StringDecoder2.GetString(1581205500)))
                this.EndingStyle = LineEndingConverter.FromName(reader.GetAttribute(StringDecoder2.GetString(1581205500)));
            if (reader.MoveToAttribute(StringDecoder2.GetString(1581205468)))
                this.Intent = FreeTextIntentConverter.FromName(reader.GetAttribute(StringDecoder2.GetString(1581205468)));
        }

        public DraneZo.Annotations.Justification Justification
        {
            get
            {
                int justify;
                // Stored as a number and cast straight to the enum. A missing entry gives the
                // enum's zero value, and a number with no named member passes through unchanged.
                justify = CommonHelpers.GetIntEntry(this.heam(), StringDecoder2.GetString(1580566010), 0);
                return (DraneZo.Annotations.Justification)justify;
            }
            set
            {
                // Stored as the enum's underlying number in double form.
                this.heam().AddChild(StringDecoder2.GetString(1580566010), new NumericValue4((double)value));
            }
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Represents string DA (Default appearance) of annotation.
        /// </summary>
        public string DefaultAppearance
        {
            get
            {
                string acroValue;
                acroValue = CommonHelpers.GetStringEntry(this.heam(), StringDecoder2.GetString(1581218336));
                return acroValue;
            }
            set
            {
                // A null value leaves the stored string as it was, but the cached object is still
                // cleared below. DefaultAppearanceObject then re-parses whatever entry remains, or
                // returns null.
                if (value != null)
                    this.heam().AddChild(StringDecoder2.GetString(1581218336), new EncodedText2((DocumentContext)this.heam(), value));
                this.defaultAppearanceObject = null;
            }
        }

        internal override bool IsAppearanceGenerated()
        {
            // This annotation type reports true unconditionally.
            return true;
        }

        public DefaultAppearance DefaultAppearanceObject
        {
            get
            {
                // While the appearance string exists, each read parses a new DefaultAppearance and
                // overwrites the cache, so changes made to an object returned earlier are not
                // kept. Without the entry, the cached object is returned, and it may be null.
                if (this.heam().ContainsKey(StringDecoder2.GetString(1581218336)))
                {
                    this.defaultAppearanceObject = new DefaultAppearance(this.heam()[StringDecoder2.GetString(1581218336)]);
                }
                return this.defaultAppearanceObject;
            }
        }

        public FreeTextIntent Intent
        {
            get
            {
                FreeTextIntent intent;
                intent = FreeTextIntentConverter.FromName(CommonHelpers.GetTextEntry(this.heam(), StringDecoder2.GetString(1581205468)));
                return intent;
            }
            set
            {
                // Stored as a name, then __n4cf802d6c65eef79599fc4a4 is called, as in the
                // EndingStyle setter.
                this.heam().AddChild(StringDecoder2.GetString(1581205468), new PathReference(FreeTextIntentConverter.ToName(value)));
                this.__n4cf802d6c65eef79599fc4a4();
            }
        }

        /// <summary>
        /// Represents string DS(Default style) of annotation. 
        /// </summary>
        public string DefaultStyle
        {
            get
            {
                string acroValue;
                acroValue = CommonHelpers.GetStringEntry(this.heam(), StringDecoder2.GetString(1581218477));
                return acroValue;
            }
            set
            {
                // Unlike DefaultAppearance, this setter has no null check. It clears the cached
                // TextStyle so the next TextStyle read builds a new one.
                this.heam().AddChild(StringDecoder2.GetString(1581218477), new EncodedText2((DocumentContext)this.heam(), value));
                this.textStyle = null;
            }
        }

        private bool HasCallout()
        {
            bool res = false;
            // True only for the callout intent with the callout entry present as an array. The
            // array's length is not checked here; Callout checks it.
            if ((this.Intent == FreeTextIntent.FreeTextCallout) && (this.heam().ContainsKey(StringDecoder2.GetString(1581205463))) && (this.heam()[StringDecoder2.GetString(1581205463)].GetSdl() != null))
                return true;
            return res;
        }

        /// <summary>
        /// Produces the callout polyline followed by its line ending, or an empty list when
        /// HasCallout is false or Callout returns null because there are fewer than six numbers.
        /// These operators only build a path; the stroking happens in __nfbe9797cdae63874f078b31e.
        /// </summary>
        private List<Operator> BuildCalloutOperators()
        {
            List<Operator> operators = new List<Operator>();
            if (this.HasCallout())
            {
                System.Drawing.Color color = this.GetTextColor();
                operators.Add(new SetRGBColorStroke(color));
                Point[] callout = this.Callout;
                if (callout != null)
                {
                    // Callout yields exactly three points whenever it is not null, so every
                    // non-null result gets a MoveTo to the first point and LineTo operators to the
                    // second and third.
                    if (callout.Length > 2)
                    {
                        operators.Add(new MoveTo(callout[0].X, callout[0].Y));
                        for (int i = 1; i < callout.Length; i++)
                        {
                            operators.Add(new LineTo(callout[i].X, callout[i].Y));
                        }
                        // The ending is built from the segment between the first and second
                        // points, using EndingStyle.
                        operators.AddRange(this.BuildLineEndingOperators(callout[0], callout[1], this.EndingStyle));
                    }
                }
            }
            return operators;
        }

        /// <summary>
        /// Represents instance of TextStyle class. Using for modify text style.
        /// </summary>
        public TextStyle TextStyle
        {
            get
            {
                if (this.textStyle == null)
                    this.textStyle = new TextStyle(this);
                return this.textStyle;
            }
            set
            {
                // Order matters here. The DefaultStyle setter clears the cache, so the cache is
                // assigned only afterwards; swapping the two lines would leave it null. The
                // style's string form becomes the stored default style.
                this.DefaultStyle = value.ToString();
                this.textStyle = value;
                __n5489a1dde6a9e17ec3d3e246(this);
            }
        }

        /// <summary>
        /// Gets or set the value of the rotation angle (in degrees) in a counterclockwise direction.
        /// </summary>
        public DraneZo.Rotation Rotate
        {
            get
            {
                if (this.heam() != null)
                {
                    // When heam() is available, the stored integer is converted through
                    // Page.IntToRotation, so the field serves only as a fallback.
                    return Page.IntToRotation(CommonHelpers.GetIntEntry(this.heam(), StringDecoder2.GetString(1580231723), 0));
                }
                return this.rotation;
            }
            set
            {
                this.rotation = value;
                if (this.heam() != null)
                {
                    // The setter keeps the field and the stored entry in step, then calls
                    // __n5489a1dde6a9e17ec3d3e246 as the TextStyle setter does.
                    this.heam().AddChild(StringDecoder2.GetString(1580231723), new NumericValue4((double)Page.RotationToInt(value)));
                }
                __n5489a1dde6a9e17ec3d3e246(this);
            }
        }

        internal static bool IsValidXml(string richText)
        {
            try
            {
                // Text that fails to load for any reason counts as invalid and returns false.
                new SafeXmlDocument().LoadXml(richText);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        private System.Drawing.Color GetTextColor()
        {
            // Black when there is no default-appearance object.
            if (this.DefaultAppearanceObject != null)
            {
                return this.DefaultAppearanceObject.TextColor;
            }
            return System.Drawing.Color.Black;
        }

        private double GetRotationAngle()
        {
            // The annotation's own rotation entry comes first. Otherwise a number is looked up
            // inside the map that another entry converts to through __na9da9eac0c02df734c1add76,
            // and otherwise the angle is 0. Unlike Rotate, the value is a double, so an angle such
            // as 30 is kept.
            if (this.heam().ContainsKey(StringDecoder2.GetString(1580231723)))
            {
                return CommonHelpers.GetDoubleEntry(this.heam(), StringDecoder2.GetString(1580231723), 0);
            }
            if (this.heam().ContainsKey(StringDecoder2.GetString(1581218963)))
            {
                INamedValueMap ap = this.heam()[StringDecoder2.GetString(1581218963)].__na9da9eac0c02df734c1add76();
                if (ap.ContainsKey(StringDecoder2.GetString(1580666656)))
                {
                    return CommonHelpers.GetDoubleEntry(ap, StringDecoder2.GetString(1580666656), 0);
                }
            }
            return 0;
        }

        private List<Operator> BuildRichTextOperators(XForm apStream)
        {
            Rectangle innerRect = this.InnerRect;
            double num = this.GetRotationAngle();
            Rectangle textRect = this.GetUnrotatedInnerRect();
            TextOperatorBuilder textOperatorBuilder = new TextOperatorBuilder();
            // Passes the inset rectangle based on RotatedRect, the inset rectangle based on Rect,
            // the angle and the recorded rotated bounds, along with the rich text, the default
            // style, the form's fonts from hknx() and its box.
            return textOperatorBuilder.BuildRotatedText(this.RichText, this.DefaultStyle,
                                                        innerRect, textRect, num, rotatedBounds,
                                                        apStream.GetResources().hknx(), apStream.BBox, this.heam());
        }

        private List<Operator> BuildPlainTextOperators(string text, XForm apStream)
        {
            TextOperatorBuilder textOperatorBuilder = new TextOperatorBuilder();
            string text2 = text;
            // Only the font name goes through GetFontName's fallbacks; the font size and
            // horizontal alignment are read straight from TextStyle.
            return textOperatorBuilder.BuildFieldAppearance(text2, this.InnerRect, this.GetFontName(), this.TextStyle.FontSize, this.TextStyle.HorizontalAlignment, this.Justification, this.Border, this.rotatedBounds, apStream.GetResources().hknx(), this.heal(), this.GetRotationAngle(), Annotation.UseFontSubset);
        }

        private string GetFontName()
        {
            // Tries TextStyle's font name first, then the appearance object's font, then its plain
            // name.
            string text = this.TextStyle.FontName;
            if (string.IsNullOrEmpty(text))
            {
                if (this.DefaultAppearanceObject != null)
                {
                    if (this.DefaultAppearanceObject.Font != null)
                    {
                        text = this.DefaultAppearanceObject.Font.FontName;
                    }
                    else
                    {
                        text = this.DefaultAppearanceObject.FontName;
                    }
                }
            }
            // A null name is replaced by a fixed name. So is the fixed name the constructors use
            // for their fallback appearance; this is the same pair BuildAppearanceOperators passes
            // to hlff on a new form. An empty name that no fallback fills stays empty, since only
            // null is replaced.
            if (text == null)
            {
                text = StringDecoder2.GetString(1580463081);
            }
            if (text == StringDecoder2.GetString(1580498330))
            {
                text = StringDecoder2.GetString(1580463081);
            }

            return text;
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceStateKey state, Annotation parentAnnot)
        {
            XForm xForm = this.NormalAppearance;
            if (xForm == null)
            {
                // Without a normal appearance, a new form is created, given the two fixed font
                // names through hlff, and stored under the same fixed state key that is later
                // passed to __nfbe9797cdae63874f078b31e.
                xForm = XForm.hmsv((DocumentContext)this.heal());
                xForm.GetResources().Fonts.hlff(StringDecoder2.GetString(1580498330), StringDecoder2.GetString(1580463081));
                this.Appearance[StringDecoder2.GetString(1580565994)] = xForm;
            }
            // A font object that has no resource name is added to the form's fonts, and the name
            // Add returns is recorded on the appearance object.
            if ((this.DefaultAppearanceObject != null) && (this.DefaultAppearanceObject.Font != null) && (this.DefaultAppearanceObject.FontName == null) && (xForm.GetResources().Fonts != null))
            {
                string str;
                xForm.GetResources().Fonts.Add(this.DefaultAppearanceObject.Font, out str);
                this.DefaultAppearanceObject.FontName = str;
            }
            double num = this.GetRotationAngle();
            // For an angle that is not a right angle, Rect is widened once to its rotated bounds
            // and those bounds are recorded. Right angles leave Rect unchanged and rotatedBounds
            // at its default.
            if (!CommonHelpers.IsRightAngle(num))
            {
                if (!this.isRectRotated)
                {
                    this.Rect = this.Rect.GetRotatedBounds(num);
                    this.rotatedBounds = this.Rect;
                    this.isRectRotated = true;
                }
            }
            // For example, with Rect from (100, 200) to (300, 260), the box is that rectangle and
            // the matrix shifts by (-100, -200), so the lower-left corner maps to the origin.
            xForm.BBox = this.Rect;
            xForm.Matrix = new Matrix(1.0, 0.0, 0.0, 1.0, -this.Rect.LLX, -this.Rect.LLY);
            TextStyle textState = this.TextStyle;
            INamedValueMap resources = parentAnnot.heam();
            // A map is built with a fixed name entry, a false flag and two entries both set to
            // Opacity. It is then registered under a fixed name in the form's resources through
            // hkny(), and the GS operator inserted at the start refers to that same name.
            INamedValueMap alphaDictionary = new DictionaryNode((DocumentContext)resources);
            alphaDictionary.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250524)));
            alphaDictionary.SetChild(StringDecoder2.GetString(1580206008), new PdfBoolean(false));
            alphaDictionary.SetChild(StringDecoder2.GetString(1580205998), new NumericValue4(this.Opacity));
            alphaDictionary.SetChild(StringDecoder2.GetString(1580644808), new NumericValue4(this.Opacity));
            INamedValueMap graphicsStates = new DictionaryNode((DocumentContext)resources);
            graphicsStates.SetChild(StringDecoder2.GetString(1581216715), (IStreamObject)alphaDictionary);
            xForm.GetResources().hkny().SetChild(StringDecoder2.GetString(1580250524), (IStreamObject)graphicsStates);
            // The fill, border and callout operators come first and are bracketed by GSave here.
            // They end with a clip, which therefore also bounds the text appended below.
            List<Operator> operators = this.__nfbe9797cdae63874f078b31e(new Annotation.AppearanceStateKey(StringDecoder2.GetString(1580565994)), this);
            operators.Insert(0, new GSave());
            operators.Add(new SetRGBColor(textState.Color));

            // With rich text at a non-right angle, the plain Contents is drawn if present.
            // Otherwise rich text that is valid XML goes through the rich builder, and invalid
            // rich text is drawn as plain characters. Without rich text, Contents is drawn if it
            // is not null; with neither, no text operators are added.
            if (this.RichText != null)
            {
                if (!CommonHelpers.IsRightAngle(num) && (this.Contents != null))
                {
                    operators.AddRange(this.BuildPlainTextOperators(this.Contents, xForm));
                }
                else if (IsValidXml(this.RichText))
                {
                    operators.AddRange(this.BuildRichTextOperators(xForm));
                }
                else
                {
                    operators.AddRange(this.BuildPlainTextOperators(this.RichText, xForm));
                }
            }
            else if (this.Contents != null)
            {
                operators.AddRange(this.BuildPlainTextOperators(this.Contents, xForm));
            }
            // Inserted at index 0 after GSave was, so the final order is GS, GSave, fill and
            // border with clip, color, text, GRestore, and the graphics state is set before the
            // save.
            operators.Insert(0, new GS(StringDecoder2.GetString(1581216715)));
            operators.Add(new GRestore());
            return operators;
        }

        protected override internal Rectangle InnerRect
        {
            get
            {
                // Starts from RotatedRect and pulls each side in by the four stored numbers: left,
                // bottom, right, top. For example, (10, 20)–(110, 70) with 2, 3, 4, 5 gives (12,
                // 23)–(106, 65). Fewer than four numbers leave the rectangle unchanged, and a
                // non-numeric element counts as 0.
                Rectangle innerRect = this.RotatedRect;
                if (this.heam().ContainsKey(StringDecoder2.GetString(1580470087)))
                {
                    if (this.heam()[StringDecoder2.GetString(1580470087)].GetSdl() != null)
                    {
                        IMutableNodeList valueArray = this.heam()[StringDecoder2.GetString(1580470087)].GetSdl();
                        if (valueArray.GetCount() >= 4)
                        {
                            double[] array = new double[4];
                            for (int j = 0; j < 4; j++)
                            {
                                if (valueArray[j].GetSm() != null)
                                {
                                    array[j] = valueArray[j].GetSm().DoubleValue();
                                }
                            }
                            innerRect = new Rectangle(innerRect.LLX + array[0], innerRect.LLY + array[1], innerRect.URX - array[2], innerRect.URY - array[3], true);
                        }
                    }
                }
                return innerRect;
            }
        }

        private Rectangle GetUnrotatedInnerRect()
        {
            // Same inset arithmetic as InnerRect, but based on Rect instead of RotatedRect.
            Rectangle innerRect = this.Rect;
            if (this.heam().ContainsKey(StringDecoder2.GetString(1580470087)))
            {
                if (this.heam()[StringDecoder2.GetString(1580470087)].GetSdl() != null)
                {
                    IMutableNodeList valueArray = this.heam()[StringDecoder2.GetString(1580470087)].GetSdl();
                    if (valueArray.GetCount() >= 4)
                    {
                        double[] array = new double[4];
                        for (int j = 0; j < 4; j++)
                        {
                            if (valueArray[j].GetSm() != null)
                            {
                                array[j] = valueArray[j].GetSm().DoubleValue();
                            }
                        }
                        innerRect = new Rectangle(innerRect.LLX + array[0], innerRect.LLY + array[1], innerRect.URX - array[2], innerRect.URY - array[3], true);
                    }
                }
            }
            return innerRect;
        }

        internal override void SetPosition(Page p, Rectangle rectangle)
        {
            // The page argument is not used; only Rect changes, followed by
            // __n4cf802d6c65eef79599fc4a4.
            this.Rect = rectangle;
            this.__n4cf802d6c65eef79599fc4a4();
        }

        internal override List<Operator> __nfbe9797cdae63874f078b31e(Annotation.AppearanceStateKey n, Annotation parentAnnot)
        {
            // Fills and strokes this annotation's inner rectangle, takes the border object and the
            // clip rectangle from parentAnnot, and leaves a clip path in place for the operators
            // the caller appends.
            List<Operator> operators = new List<Operator>();
            Border border;
            Rectangle innerRect = this.InnerRect;
            border = null;
            BorderStyle style = BorderStyle.Solid;
            System.Drawing.Color empty = System.Drawing.Color.Empty;
            System.Drawing.Color empty2 = System.Drawing.Color.Empty;
            if (this.Border == null)
            {
                // A missing border is created for parentAnnot first, so the chain below normally
                // finds one.
                this.Border = new Border(parentAnnot);
            }
            double width = 1.0;
            empty = (parentAnnot as FreeTextAnnotation).TextStyle.Color;
            if (parentAnnot.Border != null)
            {
                border = parentAnnot.Border;
            }
            else if (this.Border != null)
            {
                border = this.Border;
            }
            if ((parentAnnot.Characteristics != null) && (parentAnnot.Characteristics.Border.A != 0))
            {
                empty = parentAnnot.Characteristics.Border;
            }
            if ((this.Characteristics != null) && (empty.A == 0))
            {
                empty = this.Characteristics.Border;
            }
            // The fill color comes from __n58c3b47388814068e18db452; a fully transparent color
            // (alpha 0) skips the background fill.
            empty2 = this.__n58c3b47388814068e18db452();
            operators.Add(new GSave());
            Rectangle rotatedRect = parentAnnot.RotatedRect;

            if (empty2.A != 0)
            {
                operators.Add(new SetRGBColor(empty2));
                operators.Add(new Re(innerRect.LLX, innerRect.LLY, innerRect.Width, innerRect.Height));
                operators.Add(new Fill());
            }
            // Width and style stay at 1 and Solid when no border object is found.
            if (border != null)
            {
                width = border.Width;
                style = border.Style;
            }
            // The stroke color for the callout and the border is the text color; an alpha of 0
            // skips all stroking, the callout included.
            empty = this.GetTextColor();
            if (empty.A != 0)
            {
                operators.Add(new GSave());
                operators.Add(new SetRGBColorStroke(empty));
                operators.AddRange(this.BuildCalloutOperators());
                // A zero or negative width draws no border, and then only the callout path, if
                // any, is stroked with a plain Stroke.
                if (width > 0.0)
                {
                    if (style == BorderStyle.Underline)
                    {
                        // Underline style draws only a bottom line, raised by half the width.
                        operators.Add(new MoveTo(innerRect.LLX, innerRect.LLY + width / 2.0));
                        operators.Add(new LineTo(innerRect.LLX + innerRect.Width, innerRect.LLY + border.Width / 2.0));
                    }
                    else
                    {
                        // The rectangle is inset by half the width so that the stroke, centered on
                        // the path, stays inside the inner rectangle. For example, width 2 on (0,
                        // 0)–(100, 50) gives Re(1, 1, 98, 48).
                        operators.Add(new Re(innerRect.LLX + (width / 2.0), innerRect.LLY + (width / 2.0), innerRect.Width - width, innerRect.Height - width));
                    }
                    operators.Add(new SetLineWidth(width));
                    if (border != null && style == BorderStyle.Dashed)
                    {
                        // Dashed borders use a single dash length of 3 unless the Border property
                        // carries a dash pattern.
                        int[] numArray = new int[] { 3 };
                        if (Border.Dash != null)
                        {
                            numArray = Border.Dash.Pattern;
                        }
                        operators.Add(new SetDash(numArray, 0));
                    }
                    // ClosePathStroke strokes the whole current path, so any callout segments
                    // added above are stroked together with the border.
                    operators.Add(new ClosePathStroke());
                    // Beveled and inset styles add two strokes, one along the bottom and right and
                    // one along the top and left, with two gray shades swapped between the two
                    // styles.
                    if ((style == BorderStyle.Beveled) || (style == BorderStyle.Inset))
                    {
                        System.Drawing.Color lightGray = System.Drawing.Color.FromArgb(0xc0, 0xc0, 0xc0);
                        System.Drawing.Color black = System.Drawing.Color.FromArgb(0x40, 0x40, 0x40);
                        operators.Add(new SetRGBColorStroke((Border.Style == BorderStyle.Beveled) ? black : lightGray));
                        operators.Add(new MoveTo((double)border.Width, (double)(((3 * border.Width) / 2))));
                        operators.Add(new LineTo(innerRect.Width - ((3 * border.Width) / 2), (double)(((3 * border.Width) / 2))));
                        operators.Add(new LineTo(innerRect.Width - ((3 * border.Width) / 2), innerRect.Height - ((3 * border.Width) / 2)));
                        operators.Add(new Stroke());
                        operators.Add(new SetRGBColorStroke((border.Style == BorderStyle.Beveled) ? lightGray : black));
                        operators.Add(new MoveTo(innerRect.Width - border.Width, innerRect.Height - ((3 * border.Width) / 2)));
                        operators.Add(new LineTo((double)(((3 * border.Width) / 2)), innerRect.Height - ((3 * border.Width) / 2)));
                        operators.Add(new LineTo((double)(((3 * border.Width) / 2)), (double)(((3 * border.Width) / 2))));
                        operators.Add(new Stroke());


                    }
                }
                else if (this.HasCallout() && this.Callout != null)
                {
                    operators.Add(new Stroke());
                }
                operators.Add(new GRestore());
            }
            operators.Add(new GRestore());
            // The clip rectangle is the parent's rotated rectangle shrunk by the full width on
            // every side; width 1 on (0, 0)–(100, 50) gives Re(1, 1, 98, 48). EndPath ends the
            // path without painting, so the clip applies to later drawing.
            operators.Add(new Re(rotatedRect.LLX + width, rotatedRect.LLY + width, rotatedRect.Width - (width * 2.0), rotatedRect.Height - (width * 2.0)));
            operators.Add(new Clip());
            operators.Add(new EndPath());
            return operators;
        }

        /// <summary>Represents type of annotation — «FreeText».</summary>
        /// <value>
        /// Value of <see cref="T:DraneZo.Annotations.AnnotationType" /> enumeration.
        /// </value>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.FreeText;
            }
        }

        public Point[] Callout
        {
            get
            {
                // Reads the first six numbers of the array as three (x, y) points. Fewer than six
                // gives null, extra numbers are ignored, and a non-numeric element becomes 0. For
                // example, 10, 20, 30, 40, 50, 60 gives (10, 20), (30, 40), (50, 60).
                if ((this.heam().ContainsKey(StringDecoder2.GetString(1581205463)) && (this.heam()[StringDecoder2.GetString(1581205463)].GetSdl() != null)) && (this.heam()[StringDecoder2.GetString(1581205463)].GetSdl().GetCount() >= 6))
                {
                    IMutableNodeList valueArray = this.heam()[StringDecoder2.GetString(1581205463)].GetSdl();
                    Point[] points = new Point[3];
                    for (int i = 0; i < 3; i++)
                    {
                        double x = 0.0;
                        double y = 0.0;
                        if (valueArray[i * 2].GetSm() != null)
                        {
                            x = valueArray[i * 2].GetSm().Precision();
                        }
                        if (valueArray[(i * 2) + 1].GetSm() != null)
                        {
                            y = valueArray[(i * 2) + 1].GetSm().Precision();
                        }
                        Point point = new Point(x, y);
                        points[i] = point;
                    }
                    return points;
                }
                return null;
            }
            set
            {
                // Needs at least three points: fewer throws ArgumentException, and a null array
                // throws on Length. Only the first three points are stored, as six numbers
                // replacing any existing array. HasCallout additionally needs the callout intent.
                if (value.Length < 3)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1581205111));
                }
                IMutableNodeList content = new JsonArrayNode((DocumentContext)this.heam());
                for (int i = 0; i < 3; i++)
                {
                    content.Add(new NumericValue4(value[i].X));
                    content.Add(new NumericValue4(value[i].Y));
                }
                this.heam().AddChild(StringDecoder2.GetString(1581205463), (IStreamObject)content);
            }
        }

        public Rectangle TextRectangle
        {
            get
            {
                // Reads the four stored numbers directly as rectangle coordinates; a missing or
                // short entry leaves zeros, giving a rectangle at the origin.
                double[] innerRect = new double[4];
                if (this.heam().ContainsKey(StringDecoder2.GetString(1580470087)))
                {
                    IStreamObject element = this.heam()[StringDecoder2.GetString(1580470087)];
                    if ((element.GetSdl() != null) && (element.GetSdl().GetCount() >= 4))
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (element.GetSdl()[i].GetSm() != null)
                            {
                                innerRect[i] = element.GetSdl()[i].GetSm().Precision();
                            }
                        }
                    }
                }
                return new Rectangle(innerRect[0], innerRect[1], innerRect[2], innerRect[3], true);
            }
            set
            {
                // Stores LLX, LLY, URX and URY into the same entry that InnerRect and the XFDF
                // inner-margin attribute use.
                IMutableNodeList content = new JsonArrayNode((DocumentContext)this.heam());
                content.Add(new NumericValue4(value.LLX));
                content.Add(new NumericValue4(value.LLY));
                content.Add(new NumericValue4(value.URX));
                content.Add(new NumericValue4(value.URY));
                this.heam().AddChild(StringDecoder2.GetString(1580470087), (IStreamObject)content);
            }
        }

        /// <summary>
        /// Sets text style by substring
        /// </summary>
        public void SetTextStyle(RichTextFontStyles textStyles, string fontName, double fontSize, System.Drawing.Color fontColor)
        {
            // Styles the whole text. Existing rich text is reduced to its plain inner text, which
            // drops its previous styling, and malformed rich text makes LoadXml throw; otherwise
            // Contents is used.
            string text = this.RichText;
            if (text != null)
            {
                SafeXmlDocument xmlDocument = new SafeXmlDocument();
                xmlDocument.LoadXml(text);
                text = xmlDocument.InnerText;
            }
            else
            {
                text = this.Contents;
            }
            string text2 = RichTextStyler.BuildStyledTag(text, textStyles, fontSize, fontName, fontColor);
            // The styled tag is wrapped between two fixed strings to form the new rich text.
            this.RichText = StringDecoder2.GetString(1581205038) + text2 + StringDecoder2.GetString(1581205121);
        }

        /// <summary>
        /// Sets text style by position and length
        /// </summary>
        public void SetTextStyle(int fromInd, int toInd, RichTextFontStyles textStyles)
        {
            if (string.IsNullOrEmpty(this.RichText))
            {
                // Without rich text, ClearExisting does nothing. Other styles wrap the fromInd to
                // toInd range of Contents, using TextStyle's size and color and the name from
                // GetFontName.
                if (textStyles != RichTextFontStyles.ClearExisting)
                {
                    TextStyle textInfo = this.TextStyle;
                    string text = RichTextStyler.WrapStyledRange(this.Contents, fromInd, toInd, textStyles, textInfo.FontSize, this.GetFontName(), textInfo.Color);
                    this.RichText = StringDecoder2.GetString(1581205139) + text + StringDecoder2.GetString(1581203712);
                }
            }
            else
            {
                // With existing rich text, RichTextStyler applies the style inside its XML,
                // ClearExisting included.
                this.RichText = RichTextStyler.ApplyStyleToXml(this.RichText, fromInd, toInd, textStyles);
            }
        }
    }
}
