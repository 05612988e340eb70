/*
 * Models a free text annotation, a box of text with optional background, border and callout line,
 * stored as entries in the dictionary returned by gxij() under string-table keys. Most properties
 * read and write those entries directly, while _appearanceObj, _textStyle and _rotation cache
 * objects that some setters reset. WriteXfdf and ReadXfdf carry the entries to and from XFDF XML;
 * ReadXfdf runs ReadXfdfAttributes first and then reads child elements. BuildAppearance reuses or
 * creates the normal appearance XForm and assembles a graphics-state operator, the
 * BuildBorderOperators output, the text colour and either GetRichTextOperators or
 * GetTextOperators. GetTextOperators wraps plain text by measured width inside InnerRect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Represents free text annotation
	/// </summary>
	public sealed class FreeTextAnnotation : MarkupAnnotation
	{
        /// <summary>
        /// Holds the constructor's appearance object until the dictionary has an appearance entry.
        /// The DefaultAppearance setter clears it, and each DefaultAppearanceObject read replaces
        /// it while that entry exists.
        /// </summary>
        private DefaultAppearance _appearanceObj;

        /// <summary>
        /// Lazily created by the TextStyle getter. The DefaultStyle setter sets it to null, so the
        /// next TextStyle read constructs a new TextStyle for this annotation instead of returning
        /// the old one.
        /// </summary>
        private TextStyle _textStyle;
        /// <summary>
        /// Returned by Rotate only when gxij() is null; the Rotate setter stores it every time,
        /// whether or not it also writes the dictionary entry.
        /// </summary>
        private Rotation _rotation;

        /// <summary>
        /// Constructor for Free text annotation.
        /// </summary>
        /// <param name="document">Document object.</param>
        public FreeTextAnnotation(Document document, DefaultAppearance appearance)
            : base(document)
        {
            // Stores a PdfName under a fixed key through __n13089f80205dc487ea101297 before the
            // appearance is chosen; the page constructor does the same.
            gxij().__n13089f80205dc487ea101297(StringTable2.GetString2(2121822884), new PdfName(StringTable2.GetString2(2121745785)));
            // A null appearance falls back to a new DefaultAppearance with a fixed font name, size
            // 10 and black text. GetFontName later maps that same font name to a fallback name.
            DefaultAppearance appearance1 = appearance != null ? appearance : new DefaultAppearance(StringTable2.GetString2(2122061259), 10, System.Drawing.Color.Black);
            // This constructor keeps only the object. It neither copies font settings into
            // TextStyle nor writes the appearance string, which the page constructor does.
            _appearanceObj = appearance1;
            Border = new Border(this);
        }

        /// <summary>
        /// Constructor for Free text annotation.
        /// </summary>
        /// <param name="page">Page object.</param>
        /// <param name="rect">Annotation rectangle object.</param>
        /// <param name="appearance">Appearance properties object.</param>
        public FreeTextAnnotation(Page page, Rectangle rect, DefaultAppearance appearance)
            : base(page, rect)
        {
            // Same fixed entry as the document constructor, written before any style values are
            // copied.
            gxij().__n13089f80205dc487ea101297(StringTable2.GetString2(2121822884), new PdfName(StringTable2.GetString2(2121745785)));
            DefaultAppearance appearance1 = appearance != null ? appearance : new DefaultAppearance(StringTable2.GetString2(2122061259), 10, System.Drawing.Color.Black);
            _appearanceObj = appearance1;

            // A Font object wins over the plain FontName string, so an appearance built around an
            // embedded font still gives TextStyle a usable name.
            if (appearance1.Font != null)
            {
                this.TextStyle.FontName = appearance1.Font.FontName;
            }
            else
            {
                this.TextStyle.FontName = appearance1.FontName;
            }

            // Reading TextStyle here creates the cached _textStyle, so size and colour land on the
            // same object that received the font name.
            this.TextStyle.FontSize = appearance1.FontSize;
            this.TextStyle.Color = appearance1.TextColor;

            // The DefaultAppearance setter writes appearance1.Text only when it is not null, but
            // it always clears _appearanceObj. After this line DefaultAppearanceObject depends on
            // the dictionary entry. If Text was null and no entry exists, DefaultAppearanceObject
            // returns null.
            DefaultAppearance = appearance1.Text;
            Border = new Border(this);
        }

        /// <summary>
        /// Joins the ToString() of each node with a string-table separator that is placed only
        /// between items. An empty list gives an empty string, and nodes "1", "2", "3" give "1",
        /// separator, "2", separator, "3". WriteXfdf uses this for the two number arrays.
        /// </summary>
        private string FormatNumbers(INodeList values)
        {
            IDomNode current = default(IDomNode);
            string result = string.Empty;
            foreach (IDomNode item in values)
            {
                current = item;
                if (result != string.Empty)
                {
                    result += StringTable2.GetString2(2122303845);
                }
                result += current.ToString();
            }
            return result;
        }

        /// <summary>
        /// Builds a PdfArray owned by owner from comma-separated text and parses each piece with
        /// the invariant culture. Empty pieces are skipped, and pieces that fail to parse are
        /// dropped silently. For example, "1.5, 2,,x" yields 1.5 and 2, because double.Parse
        /// accepts the surrounding whitespace and "x" throws inside the try.
        /// </summary>
        private INodeList ParseNumbers(IPropertyNode owner, string text)
        {
            INodeList numbers = new PdfArray(owner);
            if (text != null || text != string.Empty)
            {
                string[] array = text.Trim().Split(',');
                foreach (string item in array)
                {
                    try
                    {
                        if (item != string.Empty)
                        {
                            // Each number becomes its own PdfNumber, so the array length equals
                            // the count of valid pieces and not the count of commas.
                            numbers.Add(new PdfNumber(double.Parse(item, CultureInfo.InvariantCulture)));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return numbers;
        }

        /// <summary>
        /// Gets or sets starting style of the line.
        /// </summary>
        public LineEnding StartingStyle
        {
            get { return EndingStyle; }
            set { EndingStyle = value; }
        }

        /// <summary>
        /// Gets or sets ending style of the line.
        /// </summary>
        public LineEnding EndingStyle
        {
            get
            {
                // An absent entry reads as LineEnding.None.
                LineEnding result = LineEnding.None;
                if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121957419)))
                {
                    // When the entry itself carries attributes, its value is converted through
                    // orb.dybp. Otherwise the getter falls back to the first element of the
                    // entry's GetParentNode() list, but only if that list has at least one element
                    // with attributes.
                    if (gxij()[StringTable2.GetString2(2121957419)].GetAttributes() != null)
                    {
                        result = orb.dybp(gxij()[StringTable2.GetString2(2121957419)].GetAttributes().__n4c1912e5b7ede2c4b735fc37());
                    }
                    else if (gxij()[StringTable2.GetString2(2121957419)].GetParentNode() != null && gxij()[StringTable2.GetString2(2121957419)].GetParentNode().__n9d7342f3e0a87adfed5bdc0e() > 0 && gxij()[StringTable2.GetString2(2121957419)].GetParentNode()[0].GetAttributes() != null)
                    {
                        result = orb.dybp(gxij()[StringTable2.GetString2(2121957419)].GetParentNode()[0].GetAttributes().__n4c1912e5b7ede2c4b735fc37());
                    }
                }
                return result;
            }
            set
            {
                // Stores the style as a PdfName from orb.dybo and then calls
                // __n9b098106efdc64a61e3918e9(), the same follow-up call used after Intent,
                // Contents and bounds changes.
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121957419), new PdfName(orb.dybo(value)));
                __n9b098106efdc64a61e3918e9();
            }
        }

        internal override void WriteXfdf(XmlWriter writer)
        {
            writer.WriteStartElement(StringTable2.GetString2(2121759968));
            WriteXfdfAttributes(writer);
            // Each optional attribute is written only when gxij() passes the
            // __nf31c312e63ec78682b1ea4ff check for its matching key, so absent entries produce no
            // attribute instead of a default value.
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121745056)))
            {
                Border.gxlg(writer);
            }
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122171119)))
            {
                // Justification is turned into text by bhg.anzd. ReadXfdf turns it back with
                // bhg.anze under the same attribute name.
                writer.WriteAttributeString(StringTable2.GetString2(2121759983), bhg.anzd(this.Justification));
            }
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759939)))
            {
                writer.WriteAttributeString(StringTable2.GetString2(2121759939), qcz.efrp(this.Intent));
            }
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759948)))
            {
                // The callout array is written as separator-joined numbers taken from the entry's
                // GetParentNode() list. ReadXfdfAttributes parses it back with ParseNumbers, which
                // splits on commas.
                writer.WriteAttributeString(StringTable2.GetString2(2121760565), FormatNumbers(gxij()[StringTable2.GetString2(2121759948)].GetParentNode()));
            }
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122073851)))
            {
                writer.WriteAttributeString(StringTable2.GetString2(2121758970), FormatNumbers(gxij()[StringTable2.GetString2(2122073851)].GetParentNode()));
            }
            // Both line-ending attributes depend on one entry, so they are written together or not
            // at all.
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121957419)))
            {
                writer.WriteAttributeString(StringTable2.GetString2(2122158837), orb.dybo(this.StartingStyle));
                writer.WriteAttributeString(StringTable2.GetString2(2121760547), orb.dybo(this.EndingStyle));
            }
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759346)))
            {
                // The element name here is the key that ReadXfdf looks up in the dictionary
                // returned by XfdfReader.GetElements, so DefaultStyle round-trips as element text.
                writer.WriteStartElement(StringTable2.GetString2(2121760558));
                writer.WriteString(DefaultStyle);
                writer.WriteEndElement();
            }
            // Base elements follow the style element and come before the default appearance
            // element, which is written last.
            WriteXfdfElements(writer);
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759743)))
            {
                // ReadXfdf requires this element and throws a PdfException when it is missing, so
                // a dictionary without this entry writes XFDF that ReadXfdf rejects.
                writer.WriteStartElement(StringTable2.GetString2(2121760513));
                writer.WriteString(DefaultAppearance);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes the xml attributes of the XFDF object.
        /// </summary>
        /// <param name="writer"><see cref="T:System.Xml.XmlWriter" />.</param>
        protected internal override void WriteXfdfAttributes(XmlWriter writer)
        {
            // Base attributes are written first. The rotation is then written as integer text read
            // through DictionaryHelper.gttw with 0 as the fallback argument.
            base.WriteXfdfAttributes(writer);
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121820268)))
            {
                int rotation = DictionaryHelper.gttw(gxij(), StringTable2.GetString2(2121820268), 0);
                writer.WriteAttributeString(StringTable2.GetString2(2122035970), rotation.ToString());
            }
        }

        /// <summary>
        /// Order matters here: attributes first (including rotation, callout and margins), then a
        /// fresh Border filled from the reader, then justification, intent and background, and then
        /// child elements.
        /// </summary>
        internal override void ReadXfdf(XmlReader reader)
        {
            ReadXfdfAttributes(reader);
            // Replaces any existing Border, so border settings come only from this XFDF element.
            Border = new Border(this);
            Border.gxli(reader);
            if (reader.MoveToAttribute(StringTable2.GetString2(2121759983)))
            {
                Justification = bhg.anze(reader.GetAttribute(StringTable2.GetString2(2121759983)));
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2121760633)))
            {
                Intent = qcz.efrq(reader.GetAttribute(StringTable2.GetString2(2121760633)));
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2122315917)))
            {
                // The background attribute is parsed with DraneZo.Color.Parse and converted with
                // ToRgb before it is stored in Characteristics.Background.
                Characteristics.Background = DraneZo.Color.Parse(reader.GetAttribute(StringTable2.GetString2(2122315917))).ToRgb();
            }
            Dictionary<string, string> xfdfElements = XfdfReader.GetElements(reader);
            if (xfdfElements.ContainsKey(StringTable2.GetString2(2121760558)))
            {
                DefaultStyle = xfdfElements[StringTable2.GetString2(2121760558)];
            }
            // Returns the reader from an attribute to its element node, because IsEmptyElement is
            // only meaningful on the element itself.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                ReadXfdfElements(xfdfElements);
            }
            // The appearance element is required. Without it a PdfException is thrown after the
            // earlier fields have already been applied to this annotation.
            if (xfdfElements.ContainsKey(StringTable2.GetString2(2121760513)))
            {
                DefaultAppearance = xfdfElements[StringTable2.GetString2(2121760513)];
                // Without a style element, TextStyle font name, size and colour, and
                // Characteristics.Border, are taken from a DefaultAppearance built from the entry
                // written just above.
                if (!xfdfElements.ContainsKey(StringTable2.GetString2(2121760558)))
                {
                    DefaultAppearance defaultAppearance = new DefaultAppearance(gxij().__ncc376a9b93b85e6abc25356c(StringTable2.GetString2(2121759743)));
                    TextStyle.FontName = defaultAppearance.FontName;
                    TextStyle.FontSize = defaultAppearance.FontSize;
                    TextStyle.Color = defaultAppearance.TextColor;
                    Characteristics.Border = defaultAppearance.gxmp();
                }
            }
            else
            {
                throw new PdfException(StringTable2.GetString2(2121760614));
            }
        }

        /// <summary>
        /// Reads xml attributes of the XFDF object. 
        /// </summary>
        /// <param name="reader">
        /// <see cref="T:System.Xml.XmlReader" />.
        /// </param>
        protected internal override void ReadXfdfAttributes(XmlReader reader)
        {
            // Base attributes come first so the entries set below are written on top of what the
            // base class reads.
            base.ReadXfdfAttributes(reader);
            if (reader.MoveToAttribute(StringTable2.GetString2(2122035970)))
            {
                // int.Parse uses the current culture and throws FormatException for non-integer
                // text such as "90.0", so the rotation attribute must be a whole number.
                int rotation = int.Parse(reader.GetAttribute(StringTable2.GetString2(2122035970)));
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121820268), new PdfNumber((double)rotation));
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2121760565)))
            {
                // Malformed numbers in the callout text are dropped by ParseNumbers instead of
                // failing. A short array then makes the Callout getter return null.
                INodeList callout = ParseNumbers(gxij(), reader.GetAttribute(StringTable2.GetString2(2121760565)));
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121759948), callout);
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2121758970)))
            {
                INodeList differences = ParseNumbers(gxij(), reader.GetAttribute(StringTable2.GetString2(2121758970)));
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2122073851), differences);
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2122158837)))
            {
                EndingStyle = orb.dybp(reader.GetAttribute(StringTable2.GetString2(2122158837)));
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2121760547)))
            {
                EndingStyle = orb.dybp(reader.GetAttribute(StringTable2.GetString2(2121760547)));
            }
            if (reader.MoveToAttribute(StringTable2.GetString2(2121759939)))
            {
                Intent = qcz.efrq(reader.GetAttribute(StringTable2.GetString2(2121759939)));
            }
        }

        /// <summary>
        /// Gets or sets justification.
        /// </summary>
        public Justification Justification
        {
            get
            {
                // An absent entry reads as 0. Any stored integer is cast to the enum, including
                // values that are not defined members.
                int value = DictionaryHelper.gttw(gxij(), StringTable2.GetString2(2122171119), 0);
                return (Justification)value;
            }
            set
            {
                // Stored as the enum's integer value wrapped in a PdfNumber.
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2122171119), new PdfNumber((double)(int)value));
            }
        }

        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: the visitor's overload for FreeTextAnnotation handles this
            // instance.
            visitor.Visit(this);
        }

        /// <summary>
        /// Gets or sets default appearance of free text annotation.
        /// </summary>
        public string DefaultAppearance
        {
            get
            {
                // Returns the appearance string read through DictionaryHelper.gttq under the same
                // key that DefaultAppearanceObject and WriteXfdf check.
                string result = DictionaryHelper.gttq(gxij(), StringTable2.GetString2(2121759743));
                return result;
            }
            set
            {
                // A null value leaves the stored entry unchanged but still clears _appearanceObj.
                if (value != null)
                {
                    gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121759743), new PdfStringObject(gxij(), value));
                }
                _appearanceObj = null;
            }
        }

        internal override bool SupportsTextContent()
        {
            return true;
        }

        /// <summary>
        /// Gets DefaultAppearance object of free text annotation.
        /// </summary>
        public DefaultAppearance DefaultAppearanceObject
        {
            get
            {
                // Each read while the entry exists builds a new DefaultAppearance from it and
                // replaces the cache. Changes made to a returned object are therefore not seen by
                // a later read. Without the entry, the last cached object (possibly null) is
                // returned.
                if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759743)))
                {
                    _appearanceObj = new DefaultAppearance(gxij()[StringTable2.GetString2(2121759743)]);
                }
                return _appearanceObj;
            }
        }

        /// <summary>
        /// Gets or sets intent.
        /// </summary>
        public FreeTextIntent Intent
        {
            get
            {
                // The name is read through DictionaryHelper.gttr and converted by qcz.efrq.
                // HasCallout compares the result with FreeTextIntent.FreeTextCallout.
                FreeTextIntent result = qcz.efrq(DictionaryHelper.gttr(gxij(), StringTable2.GetString2(2121759939)));
                return result;
            }
            set
            {
                // Stored as a PdfName from qcz.efro, followed by the same
                // __n9b098106efdc64a61e3918e9() call as the other appearance-affecting setters.
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121759939), new PdfName(qcz.efro(value)));
                __n9b098106efdc64a61e3918e9();
            }
        }

        /// <summary>
        /// Gets or sets default style of the line.
        /// </summary>
        public string DefaultStyle
        {
            get
            {
                string result = DictionaryHelper.gttq(gxij(), StringTable2.GetString2(2121759346));
                return result;
            }
            set
            {
                // After writing the style string, the setter clears the cached TextStyle so that a
                // stale object is not returned.
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121759346), new PdfStringObject(gxij(), value));
                _textStyle = null;
            }
        }


        private void SetContents(string contents)
        {
            // Sets Contents and then makes the same follow-up call as the EndingStyle, Intent and
            // SetBounds setters.
            Contents = contents;
            __n9b098106efdc64a61e3918e9();
        }

        /// <summary>
        /// Checks whether a callout line has to be drawn: the annotation's free text intent is FreeTextCallout and the callout line was set.
        /// </summary>
        /// <returns>True if the callout line has to be drawn.</returns>
        private bool HasCallout()
        {
            // All three conditions must hold: callout intent, a present entry and a non-null node
            // list. For example, a callout intent with no entry gives false.
            if (Intent != FreeTextIntent.FreeTextCallout)
            {
                return false;
            }
            if (!gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759948)))
            {
                return false;
            }
            return gxij()[StringTable2.GetString2(2121759948)].GetParentNode() != null;
        }

        /// <summary>
        /// Gets instructions for a content stream corresponding to callout line.
        /// </summary>
        /// <returns>Returns instructions for content stream.</returns>
        private List<Operator> GetCalloutOperators()
        {
            // Emits the stroke colour and a polyline path but no paint operator.
            // BuildBorderOperators paints the path afterwards. The result is empty unless
            // HasCallout() is true.
            List<Operator> list = new List<Operator>();
            if (this.HasCallout())
            {
                System.Drawing.Color fontColor = this.GetTextColor();
                list.Add(new SetRGBColorStroke(fontColor));
                Point[] callout = Callout;
                if (callout != null)
                {
                    // The Callout getter returns either null or exactly three points, so this test
                    // passes whenever a callout array was read.
                    if (callout.Length > 2)
                    {
                        // The path starts at the first point and draws a line to each following
                        // point, for example (10,20) to (30,40) to (50,60).
                        list.Add(new MoveTo(callout[0].X, callout[0].Y));
                        for (int i = 1; i < callout.Length; ++i)
                        {
                            list.Add(new LineTo(callout[i].X, callout[i].Y));
                        }
                        // The line-ending shape from gxpx is built from the first two points and
                        // EndingStyle, so it sits on the first segment.
                        list.AddRange(this.gxpx(callout[0], callout[1], EndingStyle));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Gets or sets text style object.
        /// </summary>
        public TextStyle TextStyle
        {
            get
            {
                // Created on first access with this annotation as owner and kept until
                // DefaultStyle or the TextStyle setter replaces it.
                if (_textStyle == null)
                {
                    _textStyle = new TextStyle(this);
                }
                return _textStyle;
            }
            set
            {
                // Order matters: the DefaultStyle setter clears _textStyle, so the assignment must
                // come after it or the new value would be lost. A null value throws
                // NullReferenceException here before anything is stored.
                DefaultStyle = value.ToString();
                _textStyle = value;
                // __nd26e51177f12982a0c2fd1ce(this) runs after both the stored string and the
                // cache are updated. The Rotate setter makes the same call.
                __nd26e51177f12982a0c2fd1ce(this);
            }
        }

        /// <summary>
        /// Gets or sets rotation.
        /// </summary>
        public Rotation Rotate
        {
            get
            {
                // Without a dictionary, the value last set through the setter is returned.
                if (gxij() == null)
                {
                    return _rotation;
                }
                // The stored integer, with 0 as the fallback, is converted by Page.IntToRotation.
                return Page.IntToRotation(DictionaryHelper.gttw(gxij(), StringTable2.GetString2(2121820268), 0));
            }
            set
            {
                _rotation = value;
                if (gxij() != null)
                {
                    // Writes the integer from Page.RotationToInt only when a dictionary exists;
                    // _rotation is updated either way.
                    gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121820268), new PdfNumber((double)Page.RotationToInt(value)));
                }
                __nd26e51177f12982a0c2fd1ce(this);
            }
        }

        private bool IsXml(string text)
        {
            bool result;
            try
            {
                // Any exception from bce.LoadXml means the text is not treated as XML.
                // BuildAppearance then renders RichText as plain text.
                new bce().LoadXml(text);
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        private System.Drawing.Color GetTextColor()
        {
            // Black is used when no appearance object is available. BuildBorderOperators and the
            // callout both take their stroke colour from this method.
            if (DefaultAppearanceObject == null)
            {
                return System.Drawing.Color.Black;
            }
            return DefaultAppearanceObject.TextColor;
        }

        /// <summary>
        /// Gets rotation of the annotation's XForm.
        /// </summary>
        /// <returns>Rotation of the annotation's XForm.</returns>
        private int GetRotation()
        {
            // The annotation's own rotation entry takes priority. Otherwise a value is read from
            // the dictionary reached through a second key's GetDocument(), and 0 is used when
            // neither exists. GetTextOperators repeats this lookup inline.
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121820268)))
            {
                return DictionaryHelper.gttw(gxij(), StringTable2.GetString2(2121820268), 0);
            }
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121758928)))
            {
                IPropertyDictionary characteristics = gxij()[StringTable2.GetString2(2121758928)].GetDocument();
                if (characteristics.__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122281731)))
                {
                    return DictionaryHelper.gttw(characteristics, StringTable2.GetString2(2122281731), 0);
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets instruction for a content stream corresponding to appearance of the rich text.
        /// </summary>
        /// <param name="xform">Form to be applied.</param>
        /// <returns>Instructions for a content stream.</returns>
        private List<Operator> GetRichTextOperators(XForm xform)
        {
            // Positions come from InnerRect, while the rich-text layout rectangle from GetTextRect
            // is Rect shrunk by the same margins.
            Rectangle rectangle = InnerRect;
            List<Operator> result = new List<Operator>();
            int rotation = this.GetRotation();
            Rectangle richTextRectangle = GetTextRect();
            ykd richTextCreator = new ykd(this, richTextRectangle, true, xform, rotation);
            // ykd receives both the markup and DefaultStyle, so the style string supplies defaults
            // that the markup does not override.
            richTextCreator.ggon(RichText, DefaultStyle);
            List<Operator> textOperators = richTextCreator.ggoo();
            // All three offsets stay 0, so each case positions text purely by the rectangle's
            // corners.
            double offsetX = 0.0;
            double offsetY = 0.0;
            double offsetTop = 0.0;
            List<Operator> matrixOperatorCollection = new List<Operator>();
            // Each case concatenates a rotation matrix and then moves to the rectangle's corner in
            // the rotated space. For 90, matrix (0,1,-1,0) maps (x,y) to (-y,x), so the start
            // point uses LowerLeftY and minus LowerLeftX minus Height. Any angle other than 0, 90,
            // 180 or 270, such as 45 or -90, throws a PdfException.
            switch (rotation)
            {
                case 0:
                    matrixOperatorCollection.Add(new ConcatenateMatrix(1, 0, 0, 1, 0, 0));
                    matrixOperatorCollection.Add(new MoveTextPosition(rectangle.LowerLeftX + offsetX, rectangle.LowerLeftY + offsetY));
                    break;
                case 90:
                    matrixOperatorCollection.Add(new ConcatenateMatrix(0, 1, -1, 0, 0, 0));
                    matrixOperatorCollection.Add(new MoveTextPosition(rectangle.LowerLeftY + offsetX, -rectangle.LowerLeftX - rectangle.Height));
                    break;
                case 180:
                    matrixOperatorCollection.Add(new ConcatenateMatrix(-1, 0, 0, -1, 0, 0));
                    matrixOperatorCollection.Add(new MoveTextPosition(-rectangle.UpperRightX + offsetX, -rectangle.UpperRightY + offsetY + offsetTop));
                    break;
                case 270:
                    matrixOperatorCollection.Add(new ConcatenateMatrix(0, -1, 1, 0, 0, 0));
                    matrixOperatorCollection.Add(new MoveTextPosition(-rectangle.UpperRightY + offsetX, rectangle.UpperRightX - rectangle.Height));
                    break;
                default:
                    throw new PdfException(StringTable2.GetString2(2121760684));
            }
            textOperators.RemoveAt(0);
            matrixOperatorCollection.AddRange(textOperators);
            result.Add(new BT());
            result.AddRange(matrixOperatorCollection);
            return result;
        }

        /// <summary>
        /// Gets instructions for a content stream corresponding to appearance of a FreeText annotation.
        /// </summary>
        /// <param name="text">Text to be shown in the annotation.</param>
        /// <param name="xform">XObject created for the annotation.</param>
        /// <returns>Instructions for a content stream.</returns>
        private List<Operator> GetTextOperators(string text, XForm xform)
        {
            TextStyle textStyle = this.TextStyle;
            Rectangle clippingBox = InnerRect;
            List<Operator> operatorCollection = new List<Operator>();
            operatorCollection.Add(new BT());
            // "\r\n" is replaced first so that a Windows line break counts as one break, not two.
            // For example, "a\r\nb\rc" splits into "a", "b" and "c". A blank line survives as an
            // empty entry and is rendered as a blank line below.
            string[] lines = text.Replace("\r\n", "\n").Split(new char[]
            {
                '\r',
                '\n'
            });
            double fontSize = this.TextStyle.FontSize;
            string fontName = GetFontName();
            IElementNode font;
            ITextRun textRun;
            string resourceName;
            // The resolvers are passed in the listed order, and the call yields the font node, the
            // measuring text run and the resource name that SelectFont needs. All three come from
            // the XForm's resources.
            juf.csyr(new ITryResolver[]
            {
                new zuf(fontName),
                new jmo(fontName),
                new yas()
            }, DictionaryHelper.gtuy(text), xform.GetResources().hduk, euo.XForm, true, Annotation.UseFontSubset, out font, out textRun, out resourceName);
            // ResolveFont fills in a font when the resolution above left it null.
            font = this.ResolveFont(textRun, DictionaryHelper.gtuy(text), font);
            operatorCollection.Add(new SelectFont(resourceName, textStyle.FontSize));
            // Measures the whole text in one piece. This width sets only the horizontal alignment
            // offset, so with several lines the offset reflects the full string and not each line.
            double textWidth = textRun.__nb18cdfe0a3ec6beb196d5b6e(font, textStyle.FontSize);
            double offsetX = 0;
            double offsetY = 0;
            // Two units of padding are applied on each side, both for alignment and for the
            // wrapping limit below.
            double padding = 2;
            // The start is near the top of the box. With Height 100 and border width 1, offsetY is
            // 99, and each line then steps down by the font size.
            offsetY = -((Border != null) ? Border.Width : 0) + clippingBox.Height;
            // Example with box width 200 and text width 50: Left gives 2, Right gives 200 - 2 - 50
            // = 148, and Center gives 2 + 75 = 77. Any other alignment leaves 0.
            switch (textStyle.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    offsetX = padding;
                    break;
                case HorizontalAlignment.Right:
                    offsetX = clippingBox.Width - padding - textWidth;
                    break;
                case HorizontalAlignment.Center:
                    offsetX = padding + (clippingBox.Width - textWidth) / 2;
                    break;
            }
            // Lines run along the box width for 0 and 180, and along its height minus 4 for 90 and
            // 270.
            double maxWidth = clippingBox.Width;
            int rotation = 0;
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121820268)))
            {
                rotation = DictionaryHelper.gttw(gxij(), StringTable2.GetString2(2121820268), 0);
            }
            else if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121758928)))
            {
                IPropertyDictionary dictionary = gxij()[StringTable2.GetString2(2121758928)].GetDocument();
                if (dictionary.__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122281731)))
                {
                    rotation = DictionaryHelper.gttw(dictionary, StringTable2.GetString2(2122281731), 0);
                }
            }
            // For rotation 0 with a lower-left corner of (10,20), height 100, border 1 and Left
            // alignment, the first move is to (12,119). The 90 and 270 cases ignore offsetY, and
            // the 180 case adds the padding.
            switch (rotation)
            {
                case 0:
                    operatorCollection.Add(new ConcatenateMatrix(1, 0, 0, 1, 0, 0));
                    operatorCollection.Add(new MoveTextPosition(clippingBox.LowerLeftX + offsetX, clippingBox.LowerLeftY + offsetY));
                    break;
                case 90:
                    operatorCollection.Add(new ConcatenateMatrix(0, 1, -1, 0, 0, 0));
                    operatorCollection.Add(new MoveTextPosition(clippingBox.LowerLeftY + offsetX, -clippingBox.LowerLeftX));
                    maxWidth = clippingBox.Height - 2 * padding;
                    break;
                case 180:
                    operatorCollection.Add(new ConcatenateMatrix(-1, 0, 0, -1, 0, 0));
                    operatorCollection.Add(new MoveTextPosition(-clippingBox.UpperRightX + offsetX, -clippingBox.UpperRightY + offsetY + padding));
                    break;
                case 270:
                    operatorCollection.Add(new ConcatenateMatrix(0, -1, 1, 0, 0, 0));
                    operatorCollection.Add(new MoveTextPosition(-clippingBox.UpperRightY + offsetX, clippingBox.UpperRightX));
                    maxWidth = clippingBox.Height - 2 * padding;
                    break;
                default:
                    throw new PdfException(StringTable2.GetString2(2121760684));
            }
            // Greedy wrapping: each source line is split on single spaces, so repeated spaces
            // produce empty words that still add a space when the line is rebuilt.
            List<string> wrappedLines = new List<string>();
            foreach (string line in lines)
            {
                string[] words = line.Split(new char[]
                {
                    ' '
                });
                List<TextRun> runs = new List<TextRun>();
                foreach (string word in words)
                {
                    // A word that is wider than maxWidth minus 4 on its own is broken into
                    // one-character runs. Only the last of these carries a trailing space, so such
                    // a word can wrap between any two characters.
                    if (textRun.__nb18cdfe0a3ec6beb196d5b6e(word, fontSize) + padding * 2 > maxWidth)
                    {
                        for (int index = 0; index < word.Length; index++)
                        {
                            char ch = word[index];
                            runs.Add(new TextRun(new string(new char[]
                            {
                                ch
                            }), index == word.Length - 1));
                        }
                    }
                    else
                    {
                        runs.Add(new TextRun(word, true));
                    }
                }
                StringBuilder stringBuilder = new StringBuilder();
                foreach (TextRun item in runs)
                {
                    // The test measures the current line plus the next run. For example, with
                    // maxWidth 60, if "Hello world" measures 58 then 58 + 4 exceeds 60, so "Hello"
                    // is emitted and "world" starts the next line.
                    if (textRun.__nb18cdfe0a3ec6beb196d5b6e($"{stringBuilder}{item.GetText()}", fontSize) + padding * 2 > maxWidth)
                    {
                        wrappedLines.Add(stringBuilder.ToString().TrimEnd());
                        stringBuilder.Clear();
                    }
                    stringBuilder.Append(item.GetText());
                    if (item.HasTrailingSpace())
                    {
                        stringBuilder.Append(' ');
                    }
                }
                // Emits the remaining text of the source line. For an empty source line this emits
                // an empty string, which keeps the blank line.
                if (stringBuilder.Length > 0)
                {
                    wrappedLines.Add(stringBuilder.ToString().TrimEnd());
                }
            }
            // currentX tracks the absolute x position, because each MoveTextPosition is relative
            // to the previous line's start.
            int lineIndex = 0;
            double currentX = 0;
            foreach (string wrappedLine in wrappedLines)
            {
                // The first line drops by the font size and later lines by the font size plus
                // 2.38. At size 12 that is 12 for the first line and 14.38 for each line after it.
                double deltaY = -fontSize;
                if (lineIndex > 0)
                {
                    deltaY -= 2.38;
                }
                // The font is resolved again for each wrapped line, with the same ResolveFont
                // fallback as before.
                textRun.TryParse(wrappedLine, out font, null);
                font = this.ResolveFont(textRun, DictionaryHelper.gtuy(text), font);
                double lineX = padding;
                double lineWidth = textRun.__nb18cdfe0a3ec6beb196d5b6e(wrappedLine, fontSize);
                // Justification applies only when the text fits on one line; multi-line text
                // always starts each line at the padding. With maxWidth 200 and line width 50,
                // Center gives 75 and Right gives 148.
                if (wrappedLines.Count == 1)
                {
                    Justification justification = Justification;
                    if (justification == Justification.Center)
                    {
                        lineX = (maxWidth - lineWidth) / 2.0;
                    }
                    else if (justification == Justification.Right)
                    {
                        lineX = maxWidth - padding - lineWidth;
                    }
                }
                double deltaX = lineX - currentX;
                currentX += deltaX;
                operatorCollection.Add(new MoveTextPosition(deltaX, deltaY));
                int? fontSizeValue;
                // Both values passed to TextOperand come from font.GetOwner2() and are null when
                // there is no owner.
                if (font.GetOwner2() == null)
                {
                    fontSizeValue = null;
                }
                else
                {
                    fontSizeValue = font.GetOwner2().__nc13250ae31a87b93a4f6d81c();
                }
                int? fontWeight;
                if (font.GetOwner2() == null)
                {
                    fontWeight = null;
                }
                else
                {
                    fontWeight = font.GetOwner2().__n55791cee3b2a0250f562c10b();
                }
                operatorCollection.Add(new ShowText(-1, new gco(new TextOperand(font.GetPrefix2(), font.IsEmpty4(), font.GetAttributes3(), fontSizeValue, fontWeight))));
                lineIndex++;
            }
			// Closes the text object opened by the BT at the start of the method.
			operatorCollection.Add(new ET());
			return operatorCollection;
        }

        /// <summary>
        /// Gets the default font of the Free Text annotation's XFrom resource or the fallback font.
        /// </summary>
        /// <returns>The default font of the Free Text annotation's XFrom resource or the fallback font.</returns>
        private string GetFontName()
        {
            // TextStyle.FontName is used first. Only when it is null or empty is the appearance
            // object consulted, where a Font object wins over the FontName string.
            string text = this.TextStyle.FontName;
            if (string.IsNullOrEmpty(text))
            {
                if (DefaultAppearanceObject != null)
                {
                    if (DefaultAppearanceObject.Font != null)
                    {
                        text = DefaultAppearanceObject.Font.FontName;
                    }
                    else
                    {
                        text = DefaultAppearanceObject.FontName;
                    }
                }
            }
            // Only null is replaced here, so an empty name from the appearance object passes
            // through unchanged.
            if (text == null)
            {
                text = StringTable2.GetString2(2122028026);
            }
            // The default font name that the constructors fall back to is also mapped to the
            // fallback name. This matches the font resource that BuildAppearance registers under
            // that name.
            if (text == StringTable2.GetString2(2122061259))
            {
                text = StringTable2.GetString2(2122028026);
            }
            return text;
        }

        private IElementNode ResolveFont(ITextRun textRun, string text, IElementNode font)
        {
            // Fallbacks are tried in order. When a text run exists but no font was found, juf.csyy
            // searches using the text. If the font is still null, ColorSpaceFactory.fsbk builds
            // one from an empty name and gxii().
            if (textRun != null && font == null)
            {
                juf.csyy(textRun, text, new abek(true), out font);
            }
            if (font == null)
            {
                font = ColorSpaceFactory.fsbk(string.Empty, (IPropertyNode)gxii());
            }
            return font;
        }

        /// <summary>
        /// Creates an XForm of this annotation's normal appearance state.
        /// </summary>
        /// <param name="pageInfo">Information about the page where this annotation is placed.</param>
        /// <param name="annotation">Annotation to use for creation of appearance states.</param>
        /// <returns>Instructions for an annotation's appearance.</returns>
        internal override List<Operator> BuildAppearance(Annotation.ContentOperator pageInfo, Annotation annotation)
        {
            // An existing normal appearance is reused and rebuilt in place; otherwise a new XForm
            // is created, given the default font mapping and stored in Appearance.
            XForm xForm = NormalAppearance;
            if (xForm == null)
            {
                xForm = XForm.hfwy((IPropertyNode)gxii());
                xForm.GetResources().Fonts.hejn(StringTable2.GetString2(2122061259), StringTable2.GetString2(2122028026));
                Appearance[StringTable2.GetString2(2122171135)] = xForm;
            }
            DefaultAppearance defaultAppearanceObject = DefaultAppearanceObject;
            if (defaultAppearanceObject != null)
            {
                // When the appearance object has a Font but no FontName, the font is added to the
                // XForm's fonts and the generated resource name is assigned to FontName.
                if (defaultAppearanceObject.Font != null && defaultAppearanceObject.FontName == null && xForm.GetResources().Fonts != null)
                {
                    string name;
                    xForm.GetResources().Fonts.Add(DefaultAppearanceObject.Font, out name);
                    DefaultAppearanceObject.FontName = name;
                }
            }
            // The bounding box is the page rectangle and the matrix shifts it back to the origin.
            // For a Rect lower-left corner of (100,200), the matrix is (1,0,0,1,-100,-200).
            xForm.BBox = Rect;
            xForm.Matrix = new Matrix(1, 0, 0, 1, -Rect.LowerLeftX, -Rect.LowerLeftY);
            TextStyle textStyle = TextStyle;
            IPropertyDictionary owner = annotation.gxij();
            IPropertyDictionary graphicsState = new CosDictionaryObject(owner);
            graphicsState.__n13089f80205dc487ea101297(StringTable2.GetString2(2122290902), new PdfName(StringTable2.GetString2(2121868226)));
            graphicsState.__n13089f80205dc487ea101297(StringTable2.GetString2(2121814641), new CosBooleanObject(false));
            graphicsState.__n13089f80205dc487ea101297(StringTable2.GetString2(2121814559), new PdfNumber(Opacity));
            graphicsState.__n13089f80205dc487ea101297(StringTable2.GetString2(2122239646), new PdfNumber(Opacity));
            IPropertyDictionary graphicsStates = new CosDictionaryObject(owner);
            graphicsStates.__n13089f80205dc487ea101297(StringTable2.GetString2(2121745304), graphicsState);
            xForm.GetResources().hdun().__n13089f80205dc487ea101297(StringTable2.GetString2(2121868226), graphicsStates);
            List<Operator> collection = this.BuildBorderOperators(new Annotation.ContentOperator(StringTable2.GetString2(2122171135)), this);
            collection.Insert(0, new GSave());
            // The fill colour for the text is set after the border operators so that their own
            // colour changes do not affect it.
            collection.Add(new SetRGBColor(textStyle.Color));
            // RichText takes priority over Contents. RichText that does not parse as XML is
            // rendered as plain text. When neither is set, no text operators are added.
            if (RichText != null)
            {
                if (IsXml(RichText))
                {
                    collection.AddRange(this.GetRichTextOperators(xForm));
                }
                else
                {
                    collection.AddRange(this.GetTextOperators(RichText, xForm));
                }
            }
            else if (Contents != null)
            {
                collection.AddRange(this.GetTextOperators(Contents, xForm));
            }
            collection.Add(new GRestore());
            // Inserted after the GSave so that the final order is GS, GSave, border operators,
            // text colour, text and GRestore.
            collection.Insert(0, new GS(StringTable2.GetString2(2121745304)));
            return collection;
        }

        /// <summary>
        /// Gets a normal position in containing the free text annotation contents.
        /// </summary>
        protected internal override Rectangle InnerRect
        {
            get
            {
                // Shrinks RotatedRect by four margins (left, bottom, right, top) when the margin
                // entry has at least four items; with fewer items the rectangle is unchanged. For
                // example, (0,0,200,100) with margins 5,5,10,10 becomes (5,5,190,90). An item
                // whose GetBaseUri() is null counts as 0.
                Rectangle rotatedRect = RotatedRect;
                if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122073851)))
                {
                    if (gxij()[StringTable2.GetString2(2122073851)].GetParentNode() != null)
                    {
                        INodeList array = gxij()[StringTable2.GetString2(2122073851)].GetParentNode();
                        if (array.__n9d7342f3e0a87adfed5bdc0e() >= 4)
                        {
                            double[] array2 = new double[4];
                            for (int i = 0; i < 4; i++)
                            {
                                if (array[i].GetBaseUri() != null)
                                {
                                    array2[i] = array[i].GetBaseUri().__nb51c56a87f10d9c1ca4e9c7a();
                                }
                            }
                            rotatedRect = new Rectangle(rotatedRect.LowerLeftX + array2[0], rotatedRect.LowerLeftY + array2[1], rotatedRect.UpperRightX - array2[2], rotatedRect.UpperRightY - array2[3], true);
                        }
                    }
                }
                return rotatedRect;
            }
        }

        /// <summary>
        /// Same margin arithmetic as InnerRect but applied to Rect instead of RotatedRect. It is
        /// used only for the rich-text layout rectangle.
        /// </summary>
        private Rectangle GetTextRect()
        {
            Rectangle rect = Rect;
            if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122073851)))
            {
                if (gxij()[StringTable2.GetString2(2122073851)].GetParentNode() != null)
                {
                    INodeList array = gxij()[StringTable2.GetString2(2122073851)].GetParentNode();
                    if (array.__n9d7342f3e0a87adfed5bdc0e() >= 4)
                    {
                        double[] array2 = new double[4];
                        for (int i = 0; i < 4; i++)
                        {
                            if (array[i].GetBaseUri() != null)
                            {
                                array2[i] = array[i].GetBaseUri().__nb51c56a87f10d9c1ca4e9c7a();
                            }
                        }
                        rect = new Rectangle(rect.LowerLeftX + array2[0], rect.LowerLeftY + array2[1], rect.UpperRightX - array2[2], rect.UpperRightY - array2[3], true);
                    }
                }
            }
            return rect;
        }

        internal override void SetBounds(Page page, Rectangle value)
        {
            // Stores the rectangle and then makes the same follow-up call as the other
            // appearance-affecting setters.
            Rect = value;
            __n9b098106efdc64a61e3918e9();
        }

        /// <summary>
        /// Gets instructions for the background, border and callout line of the annotation's appearance.
        /// </summary>
        /// <param name="pageInfo">Information about the page where the annotation is placed.</param>
        /// <param name="annotation">Annotation to use for creation of appearance states.</param>
        /// <returns>Instructions for an annotation's appearance.</returns>
        internal override List<Operator> BuildBorderOperators(Annotation.ContentOperator pageInfo, Annotation annotation)
        {
            // Produces background, callout, border and clip operators wrapped in GSave/GRestore,
            // followed by a clip path that remains in force for the caller.
            List<Operator> list = new List<Operator>();
            Border border;
            Rectangle rectangle = InnerRect;
            border = null;
            double width;
            System.Drawing.Color color;
            BorderStyle style;
            Rectangle rect;
            System.Drawing.Color color2 = System.Drawing.Color.Empty;
            color = System.Drawing.Color.Empty;
            style = BorderStyle.Solid;
            // Guarantees a Border object. The stroke width defaults to 1 when no border supplies
            // one.
            if (Border == null)
            {
                Border = new Border(annotation);
            }
            width = 1;
            color = (annotation as FreeTextAnnotation).TextStyle.Color;
            if (annotation.Border != null)
            {
                border = annotation.Border;
            }
            else if (Border != null)
            {
                border = Border;
            }
            if (annotation.Characteristics != null)
            {
                if (annotation.Characteristics.Border.A != 0)
                {
                    color = annotation.Characteristics.Border;
                }
            }
            if (Characteristics != null && color.A == 0)
            {
                color = Characteristics.Border;
            }
            // The background fills InnerRect only when the colour's alpha is nonzero.
            color2 = __n5f8b95b442abfe25a1ce9645();
            list.Add(new GSave());
            rect = annotation.RotatedRect;
            if (color2.A != 0)
            {
                list.Add(new SetRGBColor(color2));
                list.Add(new Re(rectangle.LowerLeftX, rectangle.LowerLeftY, (double)rectangle.Width, (double)rectangle.Height));
                list.Add(new Fill());
            }
            if (border != null)
            {
                width = border.Width;
                style = border.Style;
            }
            // The stroke colour comes from GetTextColor(), and nothing of the border or callout is
            // drawn when its alpha is 0.
            color = GetTextColor();
            int[] array;
            System.Drawing.Color color3;
            System.Drawing.Color color4;
            if (color.A != 0)
            {
                list.Add(new GSave());
                list.Add(new SetRGBColorStroke(color));
                // The callout segments join the same path as the border, and the ClosePathStroke
                // below paints them, or a plain Stroke when no border is drawn.
                list.AddRange(this.GetCalloutOperators());
                // A width of 0 skips the border, and a separate Stroke then paints only the
                // callout path.
                if (width > 0)
                {
                    // An underline is a single line placed half a width above the bottom edge.
                    if (style == BorderStyle.Underline)
                    {
                        list.Add(new MoveTo(rectangle.LowerLeftX, rectangle.LowerLeftY + width / 2));
                        list.Add(new LineTo(rectangle.LowerLeftX + rectangle.Width, rectangle.LowerLeftY + border.Width / 2.0));
                    }
                    else
                    {
                        // The rectangle is inset by half the width so that the stroke stays inside
                        // InnerRect. For (0,0,200,100) with width 2, the path is (1,1,198,98).
                        list.Add(new Re(rectangle.LowerLeftX + width / 2, rectangle.LowerLeftY + width / 2, rectangle.Width - width, rectangle.Height - width));
                    }
                    list.Add(new SetLineWidth(width));
                    // A dashed border uses a pattern of 3 unless Border.Dash provides one, with
                    // phase 0.
                    if (border != null && style == BorderStyle.Dashed)
                    {
                        array = new int[1]
                        {
                            3
                        };
                        if (Border.Dash != null)
                        {
                            array = Border.Dash.Pattern;
                        }
                        list.Add(new SetDash(array, 0));
                    }
                    list.Add(new ClosePathStroke());
                    // Adds two shaded strokes inset by 1.5 widths, one along the bottom and right
                    // and one along the top and left, with the two gray levels swapped between the
                    // two styles. With width 2 on a 200 by 100 box, the first runs (2,3) to
                    // (197,3) to (197,97) and the second runs (198,97) to (3,97) to (3,3).
                    if (style == BorderStyle.Beveled || style == BorderStyle.Inset)
                    {
                        color3 = System.Drawing.Color.FromArgb(192, 192, 192);
                        color4 = System.Drawing.Color.FromArgb(64, 64, 64);
                        list.Add(new SetRGBColorStroke((Border.Style == BorderStyle.Beveled) ? color4 : color3));
                        list.Add(new MoveTo((double)border.Width, (double)(3 * border.Width / 2)));
                        list.Add(new LineTo((double)(rectangle.Width - 3 * border.Width / 2), (double)(3 * border.Width / 2)));
                        list.Add(new LineTo((double)(rectangle.Width - 3 * border.Width / 2), (double)(rectangle.Height - 3 * border.Width / 2)));
                        list.Add(new Stroke());
                        list.Add(new SetRGBColorStroke((border.Style == BorderStyle.Beveled) ? color3 : color4));
                        list.Add(new MoveTo((double)(rectangle.Width - border.Width), (double)(rectangle.Height - 3 * border.Width / 2)));
                        list.Add(new LineTo((double)(3 * border.Width / 2), (double)(rectangle.Height - 3 * border.Width / 2)));
                        list.Add(new LineTo((double)(3 * border.Width / 2), (double)(3 * border.Width / 2)));
                        list.Add(new Stroke());
                    }
                }
                else if (HasCallout() && Callout != null)
                {
                    list.Add(new Stroke());
                }
                list.Add(new GRestore());
            }
            list.Add(new GRestore());
            list.Add(new Re(rect.LowerLeftX + width, rect.LowerLeftY + width, rect.Width - width * 2.0, rect.Height - width * 2.0));
            list.Add(new Clip());
            list.Add(new EndPath());
            return list;
        }

        /// <summary>
        /// Gets annotation type.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.FreeText; }
        }

        /// <summary>
        /// Gets or sets callout line points.
        /// </summary>
        public Point[] Callout
        {
            get
            {
                // Requires at least six numbers and reads exactly the first six as three x,y
                // pairs. For example, 10,20,30,40,50,60 gives (10,20), (30,40) and (50,60). Any
                // item whose GetBaseUri() is null reads as 0.
                if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121759948)) && gxij()[StringTable2.GetString2(2121759948)].GetParentNode() != null && gxij()[StringTable2.GetString2(2121759948)].GetParentNode().__n9d7342f3e0a87adfed5bdc0e() >= 6)
                {
                    INodeList array = gxij()[StringTable2.GetString2(2121759948)].GetParentNode();
                    Point[] array2 = new Point[3];
                    for (int i = 0; i < 3; i++)
                    {
                        double xValue = 0;
                        double yValue = 0;
                        if (array[i * 2].GetBaseUri() != null)
                        {
                            xValue = array[i * 2].GetBaseUri().__n4c1912e5b7ede2c4b735fc37();
                        }
                        if (array[i * 2 + 1].GetBaseUri() != null)
                        {
                            yValue = array[i * 2 + 1].GetBaseUri().__n4c1912e5b7ede2c4b735fc37();
                        }
                        Point point = new Point(xValue, yValue);
                        array2[i] = point;
                    }
                    return array2;
                }
                // Returns null with fewer than six numbers, which also stops GetCalloutOperators
                // from drawing a line.
                return null;
            }
            set
            {
                // Fewer than three points throws ArgumentException, and a null array throws
                // NullReferenceException at Length. Only the first three points are stored.
                if (value.Length < 3)
                {
                    throw new ArgumentException(StringTable2.GetString2(2121760750));
                }
                INodeList array = new PdfArray(gxij());
                for (int i = 0; i < 3; i++)
                {
                    array.Add(new PdfNumber(value[i].X));
                    array.Add(new PdfNumber(value[i].Y));
                }
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2121759948), array);
            }
        }

        /// <summary>
        /// Gets or sets the free text annotation's text rectangle.
        /// </summary>
        public Rectangle TextRectangle
        {
            get
            {
                // Items that are missing or unreadable stay 0, so an absent entry yields a
                // rectangle of all zeros.
                double[] array = new double[4];
                if (gxij().__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2122073851)))
                {
                    IDomNode pdfObject = gxij()[StringTable2.GetString2(2122073851)];
                    if (pdfObject.GetParentNode() != null && pdfObject.GetParentNode().__n9d7342f3e0a87adfed5bdc0e() >= 4)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (pdfObject.GetParentNode()[i].GetBaseUri() != null)
                            {
                                array[i] = pdfObject.GetParentNode()[i].GetBaseUri().__n4c1912e5b7ede2c4b735fc37();
                            }
                        }
                    }
                }
                // The four numbers are used directly as corner coordinates, in the same order that
                // the setter writes them.
                return new Rectangle(array[0], array[1], array[2], array[3], true);
            }
            set
            {
                // Writes the lower-left x and y followed by the upper-right x and y, replacing any
                // earlier array under the same key that InnerRect and GetTextRect read.
                INodeList array = new PdfArray(gxij());
                array.Add(new PdfNumber(value.LowerLeftX));
                array.Add(new PdfNumber(value.LowerLeftY));
                array.Add(new PdfNumber(value.UpperRightX));
                array.Add(new PdfNumber(value.UpperRightY));
                gxij().__nd60c9b6571a0230fa631a6a3(StringTable2.GetString2(2122073851), array);
            }
        }

        /// <summary>
        /// Sets a text style for a text that corresponds to contents or RichText.
        /// </summary>
        /// <param name="textStyles">PDF object that
        /// specifies text styles in the annotation.</param>
        /// <param name="fontName">Font name.</param>
        /// <param name="fontSize">Font size in points.</param>
        /// <param name="fontColor">Text color.</param>
        public void SetTextStyle(RichTextFontStyles textStyles, string fontName, double fontSize, System.Drawing.Color fontColor)
        {
            string richText = RichText;
            string text;
            // The plain text is recovered as the InnerText of RichText, loaded with no
            // XmlResolver. Invalid XML throws at LoadXml.
            if (richText != null)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(richText);
                text = xmlDocument.InnerText;
            }
            else
            {
                text = Contents;
            }
            // The whole RichText is replaced, so earlier markup and ranges are discarded in favour
            // of one style over the full text.
            string richText2 = fin.bwmt(text, textStyles, fontSize, fontName, fontColor);
            RichText = StringTable2.GetString2(2121760311) + richText2 + StringTable2.GetString2(2121760320);
        }

        /// <summary>
        /// Sets a new pdf text styles for the associated DS and RichText.
        /// </summary>
        /// <param name="fromInd">Beginning index of the styled area.</param>
        /// <param name="toInd">End index of the styled area.</param>
        /// <param name="textStyles">A new text styles.</param>
        public void SetTextStyle(int fromInd, int toInd, RichTextFontStyles textStyles)
        {
            // Without rich text, the styled range is built from Contents using the current font
            // size and colour and the name from GetFontName(). A ClearExisting request then
            // changes nothing.
            if (string.IsNullOrEmpty(RichText))
            {
                if (textStyles != RichTextFontStyles.ClearExisting)
                {
                    TextStyle style = TextStyle;
                    string content = fin.bwmt(Contents, fromInd, toInd, textStyles, style.FontSize, GetFontName(), style.Color);
                    RichText = StringTable2.GetString2(2121760434) + content + StringTable2.GetString2(2121760449);
                }
            }
            else
            {
                // With existing rich text, the range update is delegated to fin.bwmu and the
                // result replaces RichText.
                RichText = fin.bwmu(RichText, fromInd, toInd, textStyles);
            }
        }


        /// <summary>
        /// One wrapping unit, either a whole word or a single character of an overlong word,
        /// together with whether a space follows it when the line is rebuilt.
        /// </summary>
        private sealed class TextRun
        {
            private string _text;

            private bool _hasTrailingSpace;

            public TextRun(string text, bool hasTrailingSpace)
            {
                _text = text;
                _hasTrailingSpace = hasTrailingSpace;
            }

            public string GetText()
            {
                return _text;
            }

            public bool HasTrailingSpace()
            {
                return _hasTrailingSpace;
            }
        }
    }
}
