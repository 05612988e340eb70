/*
 * Builds, stores and serializes a free text markup annotation. Most properties read and write
 * entries of the annotation dictionary directly, and the XFDF methods map those entries to and
 * from XML attributes and child elements. BuildAppearanceStream is the drawing entry point: it
 * prepares a form XObject and an opacity graphics state, calls BuildBorderOperators (which pulls
 * in DrawFreeTextCallout), then lays out text through one of two TextOperatorBuilder routes.
 * Cached objects for the appearance, the text style, the rotation and the rotated content bounds
 * are shared by these members. Assigning the DA or DS strings clears the matching cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represent free text annotation. 
    /// </summary>
    public sealed class FreeTextAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached parsed appearance. The constructors set it, the DefaultAppearance string setter
        /// clears it, and DefaultAppearanceObject rebuilds it from the DA entry on every read while
        /// that entry exists.
        /// </summary>
        private DefaultAppearance defaultAppearance;
        /// <summary>
        /// Created lazily by the TextStyle getter. Assigning DefaultStyle sets it back to null, so
        /// the next read builds a fresh TextStyle from this annotation.
        /// </summary>
        private TextStyle _textStyle;
        /// <summary>
        /// Backing value for Rotate, used only when the annotation has no dictionary.
        /// </summary>
        private Rotation rotate;
        /// <summary>
        /// Set once BuildAppearanceStream has replaced Rect with its rotated bounds. Later builds
        /// then do not rotate the already rotated rectangle again.
        /// </summary>
        private bool needCorrectRect;
        /// <summary>
        /// Rotated bounds saved by BuildAppearanceStream for an angle that is not a right angle.
        /// Both text builders receive it; otherwise it keeps its default value.
        /// </summary>
        private Rectangle contentRect;

        /// <summary>
        /// Document-level constructor. It writes the subtype entry, keeps the given appearance or a
        /// fallback of size 10 in black, and creates a Border. Unlike the page constructor, it
        /// copies no font data into TextStyle and writes no DA string.
        /// </summary>
        public FreeTextAnnotation(Document document, DefaultAppearance appearance)
            : base(document)
        {
            GetDictionary().Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844187891)));
            // A null appearance falls back to a default of size 10 in black, so the cached field
            // is never null right after construction.
            DefaultAppearance initAppearance = appearance ?? new DefaultAppearance("Helvetica", 10, System.Drawing.Color.Black);
            this.defaultAppearance = initAppearance;
            Border = new Border(this);

        }
       
        /// <summary>
        /// Initializes a new instance of the FreeTextAnnotation class.
        /// </summary>
        /// <param name="page">Specified page instance.</param>
        /// <param name="rect">Rectangle object specifying size and laying of annotation.</param>
        /// <param name="appearance">Text formating description.</param>
        public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance)
            : base(page, rect)
        {
            GetDictionary().Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844187891)));
            DefaultAppearance initAppearance = appearance ?? new DefaultAppearance("Helvetica", 10, System.Drawing.Color.Black);
            this.defaultAppearance = initAppearance;
            // The font name comes from the Font object when one is attached, else from the plain
            // FontName. Either way, TextStyle matches the appearance.
            if (initAppearance.Font != null)
                TextStyle.FontName = initAppearance.Font.FontName;
            else 
                TextStyle.FontName = initAppearance.FontName;
            TextStyle.FontSize = initAppearance.FontSize;
            TextStyle.Color = initAppearance.TextColor;
            // Writing the DA text through the property also sets the cached object to null.
            // Afterwards, DefaultAppearanceObject parses DA again instead of returning
            // initAppearance. If the appearance text is null, DA stays unset and the cache stays
            // null.
            DefaultAppearance = initAppearance.Text;
            Border = new Border(this);
        }

        /// <summary>
        /// Joins the items of a PDF array into one string, separated by spaces, using each item's
        /// ToString. For example, items whose text is 1, 2, 3 and 4 give "1 2 3 4". An empty array
        /// gives an empty string. WriteXfdf uses it for the callout and RD arrays.
        /// </summary>
        private string StringFromPoint(IItemList3 a)
        {
            object b;
            string p = string.Empty;
            foreach (var z in a)
            {
                b = z;
                // The separator is added only once p already holds text, so the result has no
                // leading space.
                if (p != string.Empty)
                    p += " ";
                p += b.ToString();
            }
            return p;
        }


        /// <summary>
        /// Splits a comma-separated string into a new PDF array whose container is arr. For
        /// example, "1,2, 3" yields three numbers. Empty pieces such as the middle of "1,,2" are
        /// skipped, and pieces that fail to parse are dropped silently by the empty catch.
        /// </summary>
        private IItemList3 PointFromString(INodeContainer arr, string cln)
        {
            IItemList3 p = new PdfArray2(arr);
            if (cln != null || cln != String.Empty)
                foreach (string s in cln.Trim().Split(new char[] {','}))
                    try
                    {
                        // Invariant culture makes "0.5" parse the same way whatever the current
                        // culture's decimal separator is.
                        if (s != string.Empty)
                            p.Append(new PdfNumber(Double.Parse(s, CultureInfo.InvariantCulture)));
                    }
                    catch (Exception)
                    {
                    }
            return p;
        }

        /// <summary>
        /// Gets or sets the ending style that is used in drawing the second endpoint of the callout line of the FreeText callout.
        /// </summary>
        public LineEnding StartingStyle
        {
            // Delegates to EndingStyle in both directions, so both properties share the single LE
            // value.
            get { return this.EndingStyle; }
            set { EndingStyle = value; }
        }

        /// <summary>
        /// Gets or sets the ending style that is used in drawing the end line of the FreeText callout.
        /// </summary>
        public LineEnding EndingStyle
        {
            get
            {
                // The LE entry may be a single name or an array. For an array only the first
                // element counts. A missing or empty entry, or one that is not a name, gives
                // LineEnding.None.
                LineEnding lineEnding = LineEnding.None;
                if (GetDictionary().Contains("LE"))
                {
                    if (GetDictionary()["LE"].ToName() != null)
                        lineEnding = LineEndingConverter.FromSymbol(GetDictionary()["LE"].ToName().GetValue());
                    else if (GetDictionary()["LE"].ToArray() != null && GetDictionary()["LE"].ToArray().Count() > 0 && GetDictionary()["LE"].ToArray()[0].ToName() != null)
                        lineEnding = LineEndingConverter.FromSymbol(GetDictionary()["LE"].ToArray()[0].ToName().GetValue());
                }
                return lineEnding;
            }
            set
            {
                // Always stores a single name, which replaces any array form, and flags the
                // annotation as modified.
                GetDictionary().Set("LE", new PdfName(LineEndingConverter.ToSymbol(value)));
                MarkAsChanged();
            }
        }


        /// <summary>
        ///     Writes the annotation as an xfdf element
        /// </summary>
        internal override void WriteXfdf(XmlWriter writer)
        {
           
            // XmlWriter needs every attribute before any child content. So the base attributes,
            // rotation, border, justification, intent, callout, RD and head/tail are written
            // first. Then come the defaultstyle child, the shared child elements, and last the
            // defaultappearance child.
            writer.WriteStartElement("freetext");
            WriteXfdfAttributes(writer);
            
            // Each optional attribute is written only when its dictionary entry exists. A missing
            // entry produces no attribute rather than a default value.
            if (GetDictionary().Contains(StringTable5.Lookup(-844187946)))
                Border.WriteBorderAttributes(writer);
            if (GetDictionary().Contains(StringTable5.Lookup(-844883883)))
                writer.WriteAttributeString("justification", JustificationConverter.ToXfdfValue(Justification));
            if (GetDictionary().Contains(StringTable5.Lookup(-844187476)))
                writer.WriteAttributeString(StringTable5.Lookup(-844187476), FreeTextIntentConverter.ToXfdfValue(Intent));
            // Callout coordinates leave as numbers separated by spaces, through StringFromPoint.
            if (GetDictionary().Contains(StringTable5.Lookup(-844187469)))
                writer.WriteAttributeString("width", StringFromPoint(GetDictionary()[StringTable5.Lookup(-844187469)].ToArray()));
            if (GetDictionary().Contains("RD"))
                writer.WriteAttributeString("rectangle", StringFromPoint(GetDictionary()["RD"].ToArray()));
            if (GetDictionary().Contains("LE"))
            {
                // Both attributes are written from the single LE value that StartingStyle and
                // EndingStyle share.
                writer.WriteAttributeString("head", LineEndingConverter.ToSymbol(StartingStyle));
                writer.WriteAttributeString("tail", LineEndingConverter.ToSymbol(EndingStyle));
            }
            if (GetDictionary().Contains("DS"))
            {
                writer.WriteStartElement("defaultstyle");
                writer.WriteString(DefaultStyle);
                writer.WriteEndElement();
            }
            WriteXfdfElements(writer);
            // ReadXfdf throws if this element is absent, so the entry's presence decides whether
            // the output can be read back.
            if (GetDictionary().Contains("DA"))
            {
                writer.WriteStartElement("defaultappearance");
                writer.WriteString(this.DefaultAppearance);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write all xfdf attributes of the annotation
        /// </summary>
        /// <param name="writer">Xml writer</param>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            // After the base attributes, adds one more attribute holding the integer value of the
            // entry that Rotate reads. A missing entry would read as 0, but the attribute is
            // written only when the entry exists.
            base.WriteXfdfAttributes(writer);
            if (GetDictionary().Contains(StringTable5.Lookup(-845035616)))
                writer.WriteAttributeString(StringTable5.Lookup(-844991260),
                    (PdfUtilities.ReadIntItem(GetDictionary(), StringTable5.Lookup(-845035616), 0)).ToString());
        }

        /// <summary>
        /// Read all xfdf attributes of the annotation
        /// </summary>
        /// <param name="reader">Xml reader</param>
        internal override void ReadXfdf(XmlReader reader)
        {
            ReadXfdfAttributes(reader);
            // A fresh Border replaces the current one before its attributes are read, so border
            // settings come only from this element.
            Border = new Border(this);
            Border.ReadBorderAttributes(reader);
            if (reader.MoveToAttribute("justification"))
                Justification = JustificationConverter.FromXfdfValue(reader.GetAttribute("justification"));
            // ReadXfdfAttributes may already have set Intent from a differently keyed attribute.
            // This line runs later, so its value wins when both exist.
            if (reader.MoveToAttribute(StringTable5.Lookup(-844187386)))
                Intent = FreeTextIntentConverter.FromString(reader.GetAttribute(StringTable5.Lookup(-844187386)));
            // The parsed colour is converted to RGB before it is stored as the background in
            // Characteristics.
            if (reader.MoveToAttribute(StringTable5.Lookup(-844749415)))
                Characteristics.Background = Color.Parse(reader.GetAttribute(StringTable5.Lookup(-844749415))).ToRgb();
            // GetElements gathers the child element texts by name. defaultstyle is applied before
            // ReadXfdfElements sees the same dictionary.
            Dictionary<string, string> tagsinf = XfdfReader.GetElements(reader);
            if (tagsinf.ContainsKey("defaultstyle"))
                DefaultStyle = tagsinf["defaultstyle"];
            // Moves back from the current attribute to its element, because IsEmptyElement is only
            // meaningful on the element node.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
                ReadXfdfElements(tagsinf);
            if (tagsinf.ContainsKey("defaultappearance"))
            {
                DefaultAppearance = tagsinf["defaultappearance"];
                // When DA arrives without DS, the text style is rebuilt from the parsed DA. Font
                // name, size and colour go to TextStyle, and the stroke colour goes to
                // Characteristics.Border. When DS is present, TextStyle is left to the style
                // string.
                if (!tagsinf.ContainsKey("defaultstyle"))
                {
                    DefaultAppearance initApp = new DefaultAppearance(GetDictionary().Get("DA"));
                    TextStyle.FontName = initApp.FontName;
                    TextStyle.FontSize = initApp.FontSize;
                    TextStyle.Color = initApp.TextColor;
                    Characteristics.Border = initApp.GetStrokeColor();
                }
            }
            else throw new PdfException("FreeText 'defaultapearance' reading error");  
        }

        /// <summary>
        /// Read xfdf attributes reading from xml
        /// </summary>
        /// <param name="reader">Xml reader</param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringTable5.Lookup(-844991260)))
            {
                // The attribute is parsed with the invariant culture into the entry Rotate reads.
                // A value that is not a number makes Double.Parse throw FormatException.
                double rotAngle = Double.Parse(reader.GetAttribute(StringTable5.Lookup(-844991260)), CultureInfo.InvariantCulture);
                GetDictionary().Set(StringTable5.Lookup(-845035616), new PdfNumber(rotAngle));
            }
            if (reader.MoveToAttribute("width"))
            {
                // The width and rectangle attributes become new arrays through PointFromString.
                // Pieces that cannot be parsed simply disappear.
                IItemList3 p = PointFromString(GetDictionary(), reader.GetAttribute("width"));
                GetDictionary().Set(StringTable5.Lookup(-844187469), (PdfObject)p);
            }
            if (reader.MoveToAttribute("rectangle"))
            {
                IItemList3 p = PointFromString(GetDictionary(), reader.GetAttribute("rectangle"));
                GetDictionary().Set("RD", (PdfObject)p);
            }
            if (reader.MoveToAttribute("head"))
            {
                // head and tail both assign EndingStyle, so when both exist the tail value is the
                // one stored.
                EndingStyle = LineEndingConverter.FromSymbol(reader.GetAttribute("head"));
            }
            if (reader.MoveToAttribute("tail"))
            {
                EndingStyle = LineEndingConverter.FromSymbol(reader.GetAttribute("tail"));
            }
            if (reader.MoveToAttribute(StringTable5.Lookup(-844187476)))
                Intent = FreeTextIntentConverter.FromString(reader.GetAttribute(StringTable5.Lookup(-844187476)));
        }

        /// <summary>
        /// Gets or sets the justification of the text in the FreeText annotation.
        /// </summary>
        public Justification Justification
        {
            // Stored as an integer. A missing entry reads as 0, which is then cast to
            // Justification.
            get { return (Justification)PdfUtilities.ReadIntItem(GetDictionary(), StringTable5.Lookup(-844883883), 0); }
            set { GetDictionary().Set(StringTable5.Lookup(-844883883), new PdfNumber((int)value)); }
        }

        /// <summary>
        /// accept a visitor object.
        /// </summary>
        /// <param name="visitor">selects how the annotation is visited.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Passing this with the static type FreeTextAnnotation lets the compiler choose the
            // most specific Visit overload the selector offers.
            visitor.Visit(this);
        }

        /// <summary>
        /// Gets or sets the default appearance string that shall be used in formatting the text. The DA entry is required, though can be inherited from the document's AcroForm object.
        /// </summary>
        public string DefaultAppearance
        {
            get { return PdfUtilities.ReadStringItem(GetDictionary(), "DA"); }
            set
            {
                // A null value leaves the DA entry untouched but still clears the cache.
                // DefaultAppearanceObject then parses any existing DA, or returns null if there is
                // none.
                if (value != null)
                    GetDictionary().Set("DA", new PdfString(GetDictionary(), value));
                defaultAppearance = null;
            }
        }

        internal override bool HasDefaultAppearance()
        {
            return true;
        }

        /// <summary>
        /// Gets the Default Appearance Object
        /// </summary>
        public DefaultAppearance DefaultAppearanceObject
        {
            get
            {
                // While DA exists, every read parses a new object and replaces the cache. Without
                // DA, the cached value is returned, which may be null.
                if (GetDictionary().Contains("DA"))
                    defaultAppearance = new DefaultAppearance(GetDictionary()["DA"]);
                return defaultAppearance;
            }
        }

        /// <summary>
        /// Gets or sets the FreeText annotation's intent.
        /// </summary>
        public FreeTextIntent Intent
        {
            // Read as text and converted back to the enum. The setter stores it as a PDF name and
            // flags the change.
            get { return FreeTextIntentConverter.FromString(PdfUtilities.ReadTextItem(GetDictionary(), StringTable5.Lookup(-844187476))); }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844187476), new PdfName(FreeTextIntentConverter.ToPdfName(value)));
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the default style string for the annotation. Specifies RichText format in Annotation text style
        /// </summary>
        public string DefaultStyle
        {
            get { return PdfUtilities.ReadStringItem(GetDictionary(), "DS"); }
            set
            {
                // Replacing DS invalidates the cached TextStyle, so the next TextStyle read builds
                // a fresh one.
                GetDictionary().Set("DS", new PdfString(GetDictionary(), value));
                _textStyle = null;
            }
        }

        private bool isCallout()
        {
            // Requires the callout intent and an array entry, but does not check its length.
            // Callout separately needs at least six numbers before it returns points.
            if (Intent == FreeTextIntent.FreeTextCallout 
                && GetDictionary().Contains(StringTable5.Lookup(-844187469))
                && GetDictionary()[StringTable5.Lookup(-844187469)].ToArray() != null)               
                return true;
            return false;
        }

        /// <summary>
        /// Emits the stroke colour, a polyline through the callout points, and the line-ending
        /// operators. It returns an empty list when the annotation is not a callout.
        /// BuildBorderOperators paints the path afterwards with ClosePathStroke or Stroke.
        /// </summary>
        private List<Operator> DrawFreeTextCallout()
        {
            var callOperators = new List<Operator>();
            if (isCallout())
            {
                System.Drawing.Color stroke = GetFontColor(); 
                callOperators.Add(new SetRGBColorStroke(stroke));
                // Callout returns either null or exactly three points. So whenever points is not
                // null, the length check passes and the path is MoveTo, then two LineTo operators.
                Point[] points = Callout;
                if (points != null)
                    if (points.Length > 2)                                                                  //Continue if range is proper                    
                    {
                        callOperators.Add(new MoveTo(points[0].X, points[0].Y));
                        for (int i = 1; i < points.Length; i++)                                             //Start at 1 because starting index has been added
                            callOperators.Add(new LineTo(points[i].X, points[i].Y));
                        // The line ending is computed from the first two callout points, in that
                        // order, using EndingStyle.
                        callOperators.AddRange(
                            GetLineEndingOperators(points[0], points[1], this.EndingStyle));                  //Add tail 
                    }
            }
            return callOperators;
        }


        /// <summary>
        /// Gets or sets the annotation's text style.
        /// </summary>
        public TextStyle TextStyle
        {
            get
            {
                // The first read creates and caches a style tied to this annotation. Later reads
                // return the same instance until DefaultStyle is reassigned.
                if (_textStyle == null)
                    _textStyle = new TextStyle(this);

                return _textStyle;
            }
            set
            {
                // DS is written first. Its setter clears _textStyle, and only then is _textStyle
                // set to value; the reverse order would lose the cache. A null value throws on
                // ToString.
                DefaultStyle = value.ToString();
                _textStyle = value;
                NotifyChanged(this);
            }
        }

        /// <summary>
        /// Gets or sets the free text angle. Valid values for this property are 0, 90, 180 and 270.
        /// </summary>
        public Rotation Rotate
        {
            get
            {
                // With a dictionary, the stored entry wins and the field is ignored. A missing
                // entry reads as 0 before Page.IntToRotation converts it.
                if (GetDictionary() != null)
                    return Page.IntToRotation(PdfUtilities.ReadIntItem(GetDictionary(), StringTable5.Lookup(-845035616), 0));
                return rotate;
            }
            set
            {
                // Updates both the field and, when a dictionary exists, the entry, so Rotate reads
                // back the same value in either case.
                rotate = value;
                if (GetDictionary() != null)
                    GetDictionary().Set(StringTable5.Lookup(-845035616), new PdfNumber(Page.RotationToInt(value)));
                NotifyChanged(this);
            }
        }

        /// <summary>
        /// Checks only that the string loads as XML through SafeXmlDocument. Any exception during
        /// loading yields false rather than propagating.
        /// </summary>
        internal static bool IsValidRichText(string xmlString)
        {
            try
            {
                var xmlDoc = new SafeXmlDocument();
                xmlDoc.LoadXml(xmlString);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The colour comes from the parsed DA, with black when there is no appearance object. Both
        /// the callout and the border strokes use it.
        /// </summary>
        private System.Drawing.Color GetFontColor()
        {
            if (DefaultAppearanceObject != null)
                return DefaultAppearanceObject.TextColor;
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// Prefers the annotation's own rotation entry. Failing that, it looks for a Rotate entry
        /// in the nested dictionary under the second key. It returns 0 when neither exists.
        /// </summary>
        private double getDocumentRotation()
        {
            if (GetDictionary().Contains(StringTable5.Lookup(-845035616)))
                return PdfUtilities.ReadDoubleItem(GetDictionary(), StringTable5.Lookup(-845035616), 0);

            if (GetDictionary().Contains(StringTable5.Lookup(-844186465)))
            {
                var da = GetDictionary()[StringTable5.Lookup(-844186465)].ToDictionary();
                if (da.Contains("Rotate"))
                    return PdfUtilities.ReadDoubleItem(da, "Rotate", 0);
            }
            return 0;
        }

        /// <summary>
        /// Rich text route. It passes RichText and DS together with InnerRect and with the RD-inset
        /// Rect from getContentBounds, plus the angle, contentRect, the form's fonts and BBox, and
        /// the dictionary.
        /// </summary>
        private List<Operator> RunRecognitionAndGenerateContent(XForm form)
        {
            Rectangle xformRect = InnerRect;
            double rotationAngle = getDocumentRotation();
            var bounds = getContentBounds();
            var recognizer = new TextOperatorBuilder();
            return recognizer.BuildRotationOperators(RichText, DefaultStyle, xformRect, bounds, rotationAngle, contentRect, form.GetResources().GetFontResources(), form.BBox, GetDictionary());
        }

        /// <summary>
        /// Plain text route. It lays out s using the TextStyle font size and alignment,
        /// Justification, Border, contentRect, the form's fonts, the document, the angle and the
        /// UseFontSubset setting.
        /// </summary>
        private List<Operator> RunAnnotationRecognitionAndGenerateContent(string s, XForm form)
        {
            var p = new TextOperatorBuilder();
            return p.BuildTextOperators(s, 
                    InnerRect, GetTitleFontName(),
                    this.TextStyle.FontSize,
                    this.TextStyle.HorizontalAlignment,
                    this.Justification,
                    this.Border,
                    contentRect,
                    form.GetResources().GetFontResources(),
                    GetDocument(),
                    getDocumentRotation(),
                    Annotation.UseFontSubset);
        }

        /// <summary>
        /// Picks the font in priority order: TextStyle, then the DA Font object, then the DA
        /// FontName, then a fixed fallback. The base font name used as the constructor default is
        /// mapped to that same fallback, matching the font mapping BuildAppearanceStream registers.
        /// </summary>
        private string GetTitleFontName()
        {
            string titleFontName = this.TextStyle.FontName;
            if (string.IsNullOrEmpty(titleFontName))
            {
                if (DefaultAppearanceObject != null)
                {
                    if (DefaultAppearanceObject.Font != null)
                        titleFontName = DefaultAppearanceObject.Font.FontName;
                    else
                        titleFontName = DefaultAppearanceObject.FontName;
                }
            }
            // Only null triggers the fallback. An empty name returned by the appearance object is
            // kept as empty.
            if (titleFontName == null)
            {
                titleFontName = "Arial";
            }
            if (titleFontName == "Helvetica")
            {
                titleFontName = "Arial";
            }
            return titleFontName;
        }


        /// <summary>
        /// Builds the operators of the normal appearance of the annotation.
        /// </summary>
        internal override List<Operator> BuildAppearanceStream(AppearanceContext a, Annotation owner)
        {
            //Set default XForm properties
            XForm form = NormalAppearance;
            // The form is created only once. The font mapping is registered, and the form is
            // stored under the same appearance key that BuildBorderOperators is later given.
            if (form == null)
            {
	            form = XForm.CreateForm((INodeContainer)GetDocument());
                form.GetResources().Fonts.Put("Helvetica", "Arial");
                //set set Normal Appearance stream
                Appearance[StringTable5.Lookup(-844883899)] = form;
            }
            if (DefaultAppearanceObject != null)
            {
                // A DA that carries a Font object but no resource name gets the font added to the
                // form's font resources. The returned resource id becomes its FontName.
                if (DefaultAppearanceObject.Font != null && DefaultAppearanceObject.FontName == null)
                {

                    if (form.GetResources().Fonts != null)
                    {
                        string fontID;
                        form.GetResources().Fonts.Add(DefaultAppearanceObject.Font, out fontID);
                        DefaultAppearanceObject.FontName = fontID;
                    }
                }
            }

            //Calculate the BBox attribute for the Form as the  dimension of the annotation Rect
            //If the form has any inner element that is out of the annotation Rect, it will not be drawn
            double rotationAngle = getDocumentRotation();
            // For an angle that is not a right angle, Rect is replaced once by its rotated bounds,
            // and contentRect remembers them. needCorrectRect stops later builds from rotating the
            // rectangle again, which would enlarge it each time.
            if (!PdfUtilities.IsRightAngle(rotationAngle))
            {

                if (!needCorrectRect)
                {
                    Rect = Rect.GetRotatedBounds(rotationAngle);
                    contentRect = Rect;
                    needCorrectRect = true;
                }
            }
            // BBox equals Rect, and the matrix translates by its lower-left corner. For example, a
            // Rect starting at (100, 200) gives a translation of (-100, -200), so (100, 200) maps
            // to the origin.
            form.BBox = Rect;
            // Matrix to fit the form space into the BBox space
            form.Matrix = new Matrix(1, 0, 0, 1, -Rect.LowerLeftX, -Rect.LowerLeftY);

            // Reading TextStyle here also creates it if it has not been built yet.
            var textStyle = TextStyle;

            INamedNodeCollection ownerDict = owner.GetDictionary();
            // An ExtGState holding a boolean false and the Opacity value under two keys. It is
            // registered as tempGState in the form's ExtGState resources, the name the GS operator
            // below refers to.
            INamedNodeCollection extAppearance = new PdfDictionary(ownerDict);
            extAppearance.Add("Type", new PdfName("ExtGState"));
            extAppearance.Add(StringTable5.Lookup(-845047503), new PdfBoolean(false));
            extAppearance.Add(StringTable5.Lookup(-845047517), new PdfNumber(Opacity));
            extAppearance.Add(StringTable5.Lookup(-844688473), new PdfNumber(Opacity));

            INamedNodeCollection objs = new PdfDictionary(ownerDict);
            objs.Add("tempGState", (PdfObject)extAppearance);
            form.GetResources().GetResourceDictionary().Add("ExtGState", (PdfObject)objs);

            // for borders:
            List<Operator> operators = BuildBorderOperators(new AppearanceContext(StringTable5.Lookup(-844883899)), this);
            operators.Insert(0, new GSave());

            // Sets the non-stroking colour from TextStyle.Color for the text operators that
            // follow.
            operators.Add(new SetRGBColor(textStyle.Color));

            if (RichText != null)
            {
                // With RichText present and an angle that is not a right angle, Contents is laid
                // out as plain text instead. For example, at 45 degrees with both set, Contents
                // wins. Otherwise, well-formed RichText uses the rich route, and anything else
                // passes the raw RichText string to the plain route.
                if (!PdfUtilities.IsRightAngle(rotationAngle) && (Contents != null))
                {
                    operators.AddRange(RunAnnotationRecognitionAndGenerateContent(Contents, form));
                }
                else if (IsValidRichText(RichText))
                {
                    operators.AddRange(RunRecognitionAndGenerateContent(form));
                }
                else
                {
                    operators.AddRange(RunAnnotationRecognitionAndGenerateContent(RichText, form));
                }
            }
            else if (Contents != null) // if only Content exists
            {
                // Without RichText, Contents is laid out as plain text. When neither is set, no
                // text operators are added.
                operators.AddRange(RunAnnotationRecognitionAndGenerateContent(Contents, form));
            }

            // GS is placed outside the GSave and GRestore pair, so the final GRestore does not
            // undo the opacity state.
            operators.Insert(0, new GS("tempGState"));
            operators.Add(new GRestore());

            return operators;
        }

        protected internal override Rectangle InnerRect
        {
            get
            {
                // Base rectangle by RectDifferences
                var r = RotatedRect;
                if (GetDictionary().Contains("RD") && GetDictionary()["RD"].ToArray() != null)
                {
                    IItemList3 array = GetDictionary()["RD"].ToArray();
                    if (array.Count() >= 4)
                    {
                        double[] dif = new double[4];
                        for (int i = 0; i < 4; i++)
                        {
                            if (array[i].ToNumber() != null)
                            {
                                dif[i] = array[i].ToNumber().ToDouble();
                            }
                        }
                        r = new Rectangle(r.LowerLeftX + dif[0], r.LowerLeftY + dif[1], r.UpperRightX - dif[2], r.UpperRightY - dif[3], true);
                    }
                }
                return r;
            }
        }
        // Exactly for Xfa-form content
        private Rectangle getContentBounds()
        {
            // Base rectangle by RectDifferences
            var r = Rect;
            if (GetDictionary().Contains("RD"))
            {
                if (GetDictionary()["RD"].ToArray() != null)
                {
                    IItemList3 array = GetDictionary()["RD"].ToArray();
                    if (array.Count() >= 4)
                    {
                        double[] dif = new double[4];
                        for (int i = 0; i < 4; i++)
                        {
                            if (array[i].ToNumber() != null)
                            {
                                dif[i] = array[i].ToNumber().ToDouble();
                            }
                        }
                        r = new Rectangle(r.LowerLeftX + dif[0], r.LowerLeftY + dif[1], r.UpperRightX - dif[2], r.UpperRightY - dif[3], true);
                    }
                }
            }
            return r;
        }

        internal override void SetBounds(Page page, Rectangle rotated)
        {
            // Ignores the page, stores the given rectangle directly as Rect, and flags the change.
            Rect = rotated;
            MarkAsChanged();
        }


        internal override List<Operator> BuildBorderOperators(AppearanceContext a, Annotation owner)
        {
            // The output is: save, an optional background fill of InnerRect, a nested block
            // stroking the callout and border, restore, and finally a clip path. The clip stays
            // active for the text operators that BuildAppearanceStream appends after this list.
            var operators = new List<Operator>();

            Border border = null;
            var rect = InnerRect;
            var btype = BorderStyle.Solid;
            double width = 1;
            var stroke = System.Drawing.Color.Empty;
            var fill = System.Drawing.Color.Empty;
            // Get the border characteristics
            if (Border == null)
                Border = new Border(owner);
            width = 1;
            // owner must be a FreeTextAnnotation, or this cast throws InvalidCastException.
            stroke = ((FreeTextAnnotation) owner).TextStyle.Color;
            
            if (owner.Border != null)
            {
                border = owner.Border;
            }
            else if (Border != null)
            {
                border = Border;
            }

            if (owner.Characteristics != null)
            {
                if (owner.Characteristics.Border.A != 0)
                    stroke = owner.Characteristics.Border;
            }

            if (Characteristics != null && stroke.A == 0)
            {
                stroke = Characteristics.Border;
            }
            // A background with zero alpha skips the fill entirely. Otherwise InnerRect, which
            // already has the RD insets applied, is filled.
            fill = GetBackground();
                

            operators.Add(new GSave());

            var r2 = owner.RotatedRect;
            if (fill.A != 0)
            {
                operators.Add(new SetRGBColor(fill));
                operators.Add(new DraneZo.Operators.Re(rect.LowerLeftX, rect.LowerLeftY, rect.Width, rect.Height));
                operators.Add(new DraneZo.Operators.Fill());
            }
            // Width and style come from the chosen border. Without one they stay at 1 and Solid.
            if (border != null)
            {
                width = border.Width;
                btype = border.Style;
            }
            // Draw borders:
            stroke = GetFontColor();
            if (stroke.A != 0)
            {
                //Draw a rectangle around the border
                operators.Add(new GSave());
                operators.Add(new SetRGBColorStroke(stroke));

                operators.AddRange(DrawFreeTextCallout());
                if (width > 0)
                {
                    if (btype == BorderStyle.Underline)
                    {
                        // The underline is drawn across the bottom of InnerRect at half the
                        // width's height.
                        operators.Add(new MoveTo(rect.LowerLeftX, rect.LowerLeftY + width/2));
                        operators.Add(new LineTo(rect.LowerLeftX + rect.Width, rect.LowerLeftY + border.Width/2d));
                    }
                    else
                        operators.Add(new DraneZo.Operators.Re(rect.LowerLeftX + width/2, rect.LowerLeftY + width/2,
                            rect.Width - width, rect.Height - width));
                    operators.Add(new DraneZo.Operators.SetLineWidth(width));
                    if (border != null)
                    {
                        if (btype == BorderStyle.Dashed)
                        {
                            //Set the dash style for the line
                            int[] pattern = new[] { 3 };
                            
                            if (Border.Dash != null)
                                pattern = Border.Dash.Pattern;
                            operators.Add(new SetDash(pattern, 0));
                        }
                    }
                    // One ClosePathStroke paints the callout polyline and the border path
                    // together, with the same colour and width.
                    operators.Add(new DraneZo.Operators.ClosePathStroke());

                    //Set 3D effect
                    if (btype == BorderStyle.Beveled || btype == BorderStyle.Inset)
                    {
                        // The light and dark greys swap between Beveled and Inset. Coordinates are
                        // measured from the origin, not from rect. For width 2 and a 100x50 rect,
                        // the first line runs (2,3) to (97,3) to (97,47), and the second runs
                        // (98,47) to (3,47) to (3,3).
                        var l = System.Drawing.Color.FromArgb(192, 192, 192);
                        var d = System.Drawing.Color.FromArgb(64, 64, 64);
                        //Top-left lines
                        operators.Add(new SetRGBColorStroke((Border.Style == BorderStyle.Beveled) ? d : l));
                        operators.Add(new MoveTo(border.Width, 3 * border.Width / 2));
                        operators.Add(new LineTo((rect.Width - (3 * border.Width / 2)), 3 * border.Width / 2));
                        operators.Add(new LineTo((rect.Width - (3 * border.Width / 2)), (rect.Height - (3 * border.Width / 2))));
                        operators.Add(new DraneZo.Operators.Stroke());

                        //Bottom-right lines
                        operators.Add(new SetRGBColorStroke((border.Style == BorderStyle.Beveled) ? l : d));
                        operators.Add(new MoveTo((rect.Width - border.Width), (rect.Height - (3 * border.Width / 2))));
                        operators.Add(new LineTo((3 * border.Width / 2), (rect.Height - (3 * border.Width / 2))));
                        operators.Add(new LineTo((3 * border.Width / 2), 3 * border.Width / 2));
                        operators.Add(new DraneZo.Operators.Stroke());
                    }
                }
                else if (isCallout() && Callout != null)
                    operators.Add(new DraneZo.Operators.Stroke());
                operators.Add(new GRestore());
            }

            operators.Add(new GRestore());

            // The clip rectangle is inset by the full width on every side of RotatedRect. For
            // example, (0,0) of size 200x100 with width 1 gives Re(1, 1, 198, 98). EndPath ends
            // the path without painting, leaving only the clip.
            operators.Add(new DraneZo.Operators.Re(r2.LowerLeftX + width, r2.LowerLeftY + width, r2.Width - width * 2, r2.Height - width * 2));
            operators.Add(new DraneZo.Operators.Clip());
            operators.Add(new DraneZo.Operators.EndPath());
            return operators;
        }

        /// <summary>
        /// Get Annotation Type
        /// </summary>
        public override AnnotationType AnnotationType 
        { 
            get
            {
                return AnnotationType.FreeText;
            }
        }

        /// <summary>
        /// Gets or sets the callout points of the free text annotation.
        /// </summary>
        public Point[] Callout
        {
            get
            {
                // Needs at least six entries, and only the first six become three points. An entry
                // that is not a number reads as 0 for that coordinate.
                if (GetDictionary().Contains(StringTable5.Lookup(-844187469)) &&
                    GetDictionary()[StringTable5.Lookup(-844187469)].ToArray() != null &&
                    GetDictionary()[StringTable5.Lookup(-844187469)].ToArray().Count() >= 6)
                {
                    IItemList3 array = GetDictionary()[StringTable5.Lookup(-844187469)].ToArray();
                    Point[] res = new Point[3];
                    for (int i = 0; i < 3; i++)
                    {
                        double x = 0;
                        double y = 0;
                        if (array[i * 2].ToNumber() != null)
                            x = array[i * 2].ToNumber().GetValue();
                        if (array[i * 2 + 1].ToNumber() != null)
                            y = array[i * 2 + 1].ToNumber().GetValue();
                        var pnt = new Point(x, y);
                        res[i] = pnt;
                    }
                    return res;
                }
                return null;
            }
            set
            {
                // Fewer than three points throws ArgumentException. Only the first three points
                // are stored as six numbers, replacing the whole entry.
                if (value.Length < 3)
                {
                    throw new ArgumentException("Array length must be 3 or more");
                }
                IItemList3 callout = new PdfArray2(GetDictionary());
                for (int i = 0; i < 3; i++)
                {
                    callout.Append(new PdfNumber(value[i].X));
                    callout.Append(new PdfNumber(value[i].Y));
                }
                GetDictionary().Set(StringTable5.Lookup(-844187469), (PdfObject)callout);
            }
        }

        /// <summary>
        /// Get or set rectangele of displayed text 
        /// </summary>
        public Rectangle TextRectangle
        {
            get
            {
                // Returns the four RD numbers as the corners of a Rectangle, and all zeros when RD
                // is missing. These are the same numbers InnerRect treats as left, bottom, right
                // and top insets.
                double[] dif = new double[4];
                if (GetDictionary().Contains("RD"))
                {
                    PdfObject item = GetDictionary()["RD"];
                    if (item.ToArray() != null && item.ToArray().Count() >= 4)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (item.ToArray()[i].ToNumber() != null)
                            {
                                dif[i] = item.ToArray()[i].ToNumber().GetValue();
                            }
                        }
                    }
                }
                return new Rectangle(dif[0], dif[1], dif[2], dif[3], true);
            }
            set
            {
                // Writes the corners in order to RD. InnerRect and getContentBounds then read them
                // as left, bottom, right and top insets.
                IItemList3 rect = new PdfArray2(GetDictionary());
                rect.Append(new PdfNumber(value.LowerLeftX));
                rect.Append(new PdfNumber(value.LowerLeftY));
                rect.Append(new PdfNumber(value.UpperRightX));
                rect.Append(new PdfNumber(value.UpperRightY));
                GetDictionary().Set("RD", (PdfObject)rect);
            }
        }

        /// <summary>
        /// Sets whole content text style
        /// </summary>
        /// <param name="textStyles">Type of style</param>
        /// <param name="fontName">Name of the font that will apply.</param>
        /// <param name="fontSize">Double value that describes the dimension of the font.</param>
        /// <param name="fontColor">Color of the font</param>
        public void SetTextStyle(RichTextFontStyles textStyles, string fontName, double fontSize, System.Drawing.Color fontColor)
        {
            var fixedRichText = RichText;
            string contentRichText;
            // The plain text is taken from the inner text of RichText, so any existing markup
            // formatting is dropped; otherwise it comes from Contents. A null XmlResolver stops
            // external resources from loading. Malformed RichText makes LoadXml throw
            // XmlException.
            if (fixedRichText != null)
            { 
                var xmlRtxtDoc = new System.Xml.XmlDocument();
                xmlRtxtDoc.XmlResolver = null;
                xmlRtxtDoc.LoadXml(fixedRichText);
                contentRichText = xmlRtxtDoc.InnerText;
            }
            else
            {
                contentRichText = Contents;
            }

            string res = RichTextHelper.WrapWithFont(contentRichText, textStyles, fontSize, fontName, fontColor);
            // The whole text, wrapped with the requested font, replaces RichText inside a fixed
            // body element that declares the XHTML and XFA namespaces and a base style.
            RichText = "<body xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\" xfa:APIVersion=\"Acrobat:11.0.0\" xfa:spec=\"2.0.2\" style=\"font-size:4pt;font-weight:normal;font-style:normal;text-decoration:none;font-family:Arial;color:#000000;text-align:left\">" + res + "</body>";
        }

        /// <summary>
        /// Sets span text styles
        /// </summary>
        /// <param name="fromInd">Starting index of the span</param>
        /// <param name="toInd">Ending index of the span</param>
        /// <param name="textStyles">Styles that will be applied to <see cref="RichText"/> property string</param>
        public void SetTextStyle(int fromInd, int toInd, RichTextFontStyles textStyles)
        {
            // With no RichText, a styled span is built over Contents using the current size,
            // colour and GetTitleFontName, and ClearExisting changes nothing. Otherwise the
            // existing RichText is edited by ApplyRichTextStyle.
            if (string.IsNullOrEmpty(RichText))
            {
                if (textStyles != RichTextFontStyles.ClearExisting)
                {
                    var style = this.TextStyle;
                    string res = RichTextHelper.WrapSpanWithStyle(Contents, fromInd, toInd, textStyles, style.FontSize, GetTitleFontName(), style.Color);
                    RichText = "<body xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\" xfa:APIVersion=\"Acrobat:11.0.0\" xfa:spec=\"2.0.2\" style=\"font-size:4pt;font-weight:normal;font-style:normal;text-decoration:none;font-family:Arial;color:#000000;text-align:left\">" + res + "</body>";
                }
            }
            else
                RichText = RichTextHelper.ApplyRichTextStyle(RichText, fromInd, toInd, textStyles);
        }
    }
}
