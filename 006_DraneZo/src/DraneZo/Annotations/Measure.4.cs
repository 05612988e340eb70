/*
 * Wraps a PDF measure dictionary (Type Measure, Subtype RL) and exposes its entries as properties:
 * the scale ratio, six number-format arrays, the origin and the CYX factor. Every getter reads
 * straight from the wrapped dictionary and falls back to null or a fixed default when an entry is
 * missing or has the wrong kind. Every setter writes straight into it. NumberFormat wraps one
 * number-format dictionary, and NumberFormatList wraps an array of them with 1-based indexing.
 * WriteXml and ReadXml move a subset of this data to and from XML, nested as Measure, then a
 * format element, then list, then item.
 */
using System;
using System.Xml;
using System.Globalization;
using DraneZo;
using DraneZo.Annotations;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Holds no state besides the wrapped dictionary, so two Measure objects built over the same
    /// dictionary see each other's writes.
    /// </summary>
    public class Measure
    {
        /// <summary>
        /// The wrapped dictionary that all properties read and write; it can be null only through
        /// the internal constructor.
        /// </summary>
        private INodeCollection hbxz;

        /// <summary>
        /// Wraps an existing dictionary as is, without adding Type or Subtype; with null, the
        /// getters return null or their defaults.
        /// </summary>
        internal Measure(INodeCollection dictionary)
        {
            hbxz = dictionary;
        }
        
        internal INodeCollection GetDictionary()
        {
            return hbxz;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Measure"/> class.
        /// </summary>
        /// <param name="annotation">Annotation for new Measure.</param>
        public Measure(Annotation annotation)
        {
            // The new dictionary takes the annotation's engine object as its context; the cast
            // throws InvalidCastException if that object is not an IElementContext.
            hbxz = new PdfDictionary2((IElementContext) annotation.GetEngineObject());
            // Type and Subtype are set only here; no other member of the class changes them.
            GetDictionary().SetItem("Type", new PdfName("Measure"));
            GetDictionary().SetItem("Subtype", new PdfName("RL"));
        }
        /// <summary>
        /// Ratio of scaling. For example, "1 in = 1 ft".
        /// </summary>
        public string ScaleRatio
        {
            get
            {
                // Stays null when there is no dictionary, when R is absent, or when R is not a
                // text string.
                string resultStr = null;
                
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey("R"))
                    {
                        INode3 result = GetDictionary()["R"];
                        if (result != null)
                        {
                            if (result.AsTextString() != null)
                                resultStr = result.AsTextString().ExtractText();
                        }
                    }
                }
                return resultStr;
            }
            set
            {
                // This is the only setter that checks for a missing dictionary; the other setters
                // call SetItem directly and would throw NullReferenceException instead.
                checkBound();
                // The string is stored as a DateValue whose context is this dictionary;
                // GetTextEntry-style reads use AsTextString().ExtractText() to get it back.
                GetDictionary().SetItem("R", new DateValue((IElementContext) GetDictionary(), value));
            }
        }

        /// <summary>
        /// Throws ArgumentException when no dictionary is wrapped.
        /// </summary>
        void checkBound()
        {
            if (GetDictionary() == null)
            {
                throw new ArgumentException("Measure is not initialize");
            }
        }
        /// <summary>
        /// Units for measurements of horizontal change.
        /// </summary>
        public NumberFormatList XFormat 
        {
            get
            {
                return GetNumberFormatList("X");
            }
            set
            {
                SetNumberFormatList("X", value);
            }
        }
        /// <summary>
        /// Units for measurements of vertical change.
        /// </summary>
        public NumberFormatList YFormat
        {
            get
            {
                return GetNumberFormatList("Y");
            }
            set
            {
                SetNumberFormatList("Y", value);
            }
        }
        /// <summary>
        /// Units for measurements of line length.
        /// </summary>
        public NumberFormatList DistanceFormat
        {
            get
            {
                return GetNumberFormatList("D");
            }
            set
            {
                SetNumberFormatList("D", value);
            }
        }

        /// <summary>
        /// Shared by all six format properties, keyed X, Y, D, A, T and S. Returns null when there
        /// is no dictionary, the key is absent, or the entry is not an array. Otherwise it wraps
        /// the array from AsArray in a new NumberFormatList on every call, so two reads give two
        /// distinct wrapper objects.
        /// </summary>
        NumberFormatList GetNumberFormatList(string attrName)
        {
            NumberFormatList resultList = null;
            if (GetDictionary() != null)
            {
                if (GetDictionary().ContainsKey(attrName))
                {
                    IChildList array = GetDictionary()[attrName].AsArray();
                    if (array != null)
                    {
                        resultList = new NumberFormatList(array);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Stores the list's underlying array under the key, replacing any previous entry; a null
        /// list throws NullReferenceException because GetEntries is called on it.
        /// </summary>
        void SetNumberFormatList(string xmlAttr, NumberFormatList value)
        {
            GetDictionary().SetItem(xmlAttr, value.GetEntries());
        }

        /// <summary>
        /// Units for measurements of area.
        /// </summary>
        public NumberFormatList AreaFormat
        {
            get
            {
                return GetNumberFormatList("A");
            }
            set
            {
                SetNumberFormatList("A", value);
            }
        }
        /// <summary>
        /// Units for measurements of angle.
        /// </summary>
        public NumberFormatList AngleFormat
        {
            get
            {
                return GetNumberFormatList("T");
            }
            set
            {
                SetNumberFormatList("T", value);
            }
        }
        /// <summary>
        /// Units for measurements of slope.
        /// </summary>
        public NumberFormatList SlopeFormat
        {
            get
            {
                return GetNumberFormatList("S");
            }
            set
            {
                SetNumberFormatList("S", value);
            }
        }
        /// <summary>
        /// Origin of the coordinate system from which X and Y measurements are made.
        /// </summary>
        public Point Origin
        {
            get
            {
                // Stays null unless O is an array of at least two numeric entries.
                Point resultPoint = null;
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey("O"))
                    {
                        IChildList array = GetDictionary()["O"].AsArray();
                        if (array != null)
                        {
                            // Only the first two elements are used and any extra ones are ignored;
                            // for example, [72 144 0] gives the point (72, 144).
                            if (array.GetCount() > 1)
                            {
                                INumericValue3 x = array[0].GetBinding();
                                INumericValue3 y = array[1].GetBinding();
                                if (x != null)
                                    if (y != null)
                                        resultPoint = new Point(x.GetDoubleValue(), y.GetDoubleValue());
                            }
                        }
                    }
                }
                return resultPoint;
            }
            set
            {
                // Always writes a new two-element array built from the point's X and Y; a null
                // point throws NullReferenceException.
                GetDictionary().SetItem("O", new PdfArray((IElementContext) GetDictionary(), new INode3[] { new PdfNumber(value.X), new PdfNumber(value.Y) }));
            }
        }
        /// <summary>
        /// Scaling between measurements in the X direction and measurements in the Y direction.
        /// </summary>
        public double XYFactor
        {
            get
            {
                // Falls back to 1.0, meaning no X-to-Y scaling, when CYX is absent or not numeric.
                if (GetDictionary() != null)
                    if (GetDictionary().ContainsKey("CYX"))
                        if (GetDictionary()["CYX"].GetBinding() != null)
                            return GetDictionary()["CYX"].GetBinding().GetDoubleValue();
                return 1.0;
            }
            set
            {
                GetDictionary().SetItem("CYX", new PdfNumber(value));
            }
        }
        internal void WriteXml(XmlWriter writer)
        {
            if (GetDictionary().ContainsKey("R"))
            {
                writer.WriteAttributeString("ScaleRatio", ScaleRatio);
            }
            if (GetDictionary().ContainsKey("A"))
            {
                writer.WriteStartElement("AreaFormat");
                AreaFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetDictionary().ContainsKey("D"))
            {
                writer.WriteStartElement("DistanceFormat");
                DistanceFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetDictionary().ContainsKey("X"))
            {
                writer.WriteStartElement("XFormat");
                XFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetDictionary().ContainsKey("Y"))
            {
                writer.WriteStartElement("YFormat");
                YFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        internal void ReadXml(XmlReader reader)
        {
            // Depth and IsEmptyElement are captured before MoveToAttribute. On an attribute node,
            // Depth is one greater and IsEmptyElement is false, so reading them afterwards would
            // break both the end check and the early return.
            int depth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            if (reader.MoveToAttribute("ScaleRatio"))
            {
                ScaleRatio = reader.GetAttribute("ScaleRatio");
            }
            // An empty element has no children and no end tag, so reading further would consume
            // the nodes that follow it.
            if (isEmpty)
            {
                return;
            }
            while (reader.Read())
            {
                // Only the matching end tag stops the loop; deeper end tags are skipped. For
                // example, with Measure at depth 2, the closing AreaFormat tag sits at depth 3 and
                // the loop keeps going.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                {
                    break;
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "AreaFormat")
                    {
                        // Assigning a fresh empty list first replaces any existing A entry. The
                        // list is then fetched again through the getter, and the parsed items are
                        // added to it.
                        AreaFormat = new NumberFormatList(this);
                        AreaFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == "DistanceFormat")
                    {
                        DistanceFormat = new NumberFormatList(this);
                        DistanceFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == "XFormat")
                    {
                        XFormat = new NumberFormatList(this);
                        XFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == "YFormat")
                    {
                        YFormat = new NumberFormatList(this);
                        YFormat.ReadXml(reader, this);
                    }
                }
            }
        }
        /// <summary>
        /// Number format settings. This format is using for visual representation of measurement units.
        /// </summary>
        public class NumberFormat
        {
            /// <summary>
            /// The wrapped number-format dictionary; it can be null only through the internal
            /// constructor.
            /// </summary>
            private INodeCollection hbyg;

            /// <summary>
            /// Wraps an existing dictionary; the list indexer uses this for each element it
            /// returns.
            /// </summary>
            internal NumberFormat(INodeCollection dictionary)
            {
                hbyg = dictionary;
            }
            /// <summary>
            /// Initializes a new instance of the <see cref="NumberFormat"/> class.
            /// </summary>
            /// <param name="measure">The Measure.</param>
            public NumberFormat(Measure measure)
            {
                // The new dictionary takes the measure's dictionary as its context and gets only a
                // Type entry; all other entries stay absent until their setters run.
                hbyg = new PdfDictionary2((IElementContext) measure.GetDictionary());
                hbyg.SetItem("Type", new PdfName("NumberFormat"));
            }
            /// <summary>
            /// Unit label. For example, "in", "ft" and "m".
            /// </summary>
            public string UnitLabel
            {
                get
                {
                    // Null when there is no dictionary, U is absent, or U is not a text string.
                    string result = null;
                    if (hbyg != null)
                        if (hbyg.ContainsKey("U"))
                        {
                            INode3 tempStr = hbyg["U"];
                            if (tempStr.AsTextString() != null)
                                result = tempStr.AsTextString().ExtractText();
                        }
                    return result;
                }
                set
                {
                    // Unlike the other NumberFormat setters, this one silently does nothing when
                    // no dictionary is wrapped.
                    if (this.hbyg != null)
                        hbyg.SetItem("U", new DateValue((IElementContext) this.hbyg, value));
                }
            }
            /// <summary>
            /// Conversion factor to multiply a value in this unit to convert it to the normalized unit.
            /// </summary>
            public double ConvresionFactor
            {
                get
                {
                    double result;
                    // 1.0 is returned when C is absent or not numeric, which leaves values
                    // unconverted.
                    result = 1.0;
                    
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("C") && GetDictionary()["C"].GetBinding() != null)
                        {
                           result = GetDictionary()["C"].GetBinding().GetDoubleValue();
                        }
                    }
                    return result;
                }
                set
                {
                    GetDictionary().SetItem("C", new PdfNumber(value));
                }
            }

            /// <summary>
            /// Reverses the enum names written by WriteXml, using exact and case-sensitive
            /// matching. Anything else falls back to Round; for example, "ShowAsFraction" gives
            /// ShowAsFraction, but "fraction" gives Round.
            /// </summary>
            internal FractionStyle ParseFractionStyle(string fStr)
            {
                if (fStr == FractionStyle.ShowAsFraction.ToString())
                    return FractionStyle.ShowAsFraction;
                if (fStr == FractionStyle.Round.ToString())
                    return FractionStyle.Round;
                if (fStr == FractionStyle.ShowAsDecimal.ToString())
                    return FractionStyle.ShowAsDecimal;
                if (fStr == FractionStyle.Truncate.ToString())
                    return FractionStyle.Truncate;

                return FractionStyle.Round;
            }
            /// <summary>
            /// The manner in which a fractional value should be presented when displayed. The choices consist of fractions and decimals.
            /// </summary>
            public FractionStyle FractionDisplayment
            {
                get
                {
                    // Defaults to ShowAsDecimal. The F entry's name text is compared against "F",
                    // "R" and "T", so "D" and any unknown name both read as decimal.
                    FractionStyle result = FractionStyle.ShowAsDecimal;
                    
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("F"))
                        {
                            INamedValue tempData = GetDictionary()["F"].GetContext();

                            if (tempData != null)
                            {
                                
                                string tempStr = tempData.ToString();
                                if (tempStr == "F")
                                    result = FractionStyle.ShowAsFraction;
                                else if (tempStr == "R")
                                    result = FractionStyle.Round;
                                else if (tempStr == "T")
                                    result = FractionStyle.Truncate;
                            }
                        }
                    }
                    return result;
                }
                set
                {
                    // ShowAsDecimal has no case and keeps the default "D". The style is stored as
                    // a name, which the getter reads back through GetContext.
                    string strStyle = "D";
                    switch (value)
                    {
                        case FractionStyle.Round:
                            strStyle = "R";
                            break;
                        case FractionStyle.ShowAsFraction:
                            strStyle = "F";
                            break;
                        case FractionStyle.Truncate:
                            strStyle = "T";
                            break;
                    }
                    GetDictionary().SetItem("F", new PdfName(strStyle));
                }
            }
            /// <summary>
            /// The number of decimal places to be displayed.
            /// </summary>
            public int Precision
            {
                get
                {
                    // Defaults to 100 when D is absent. Precision and Denominator both use the D
                    // entry, so setting one changes what the other returns; after Precision =
                    // 1000, Denominator also returns 1000.
                    int result = 100;
                    
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("D"))
                        {
                            INumericValue3 data = GetDictionary()["D"].GetBinding();
                            
                            if (data != null)
                            {
                                result = data.GetIntValue();
                            }
                        }

                    }
                    return result;
                }
                set
                {
                    // The int is stored as a PdfNumber via a double, and the getter reads it back
                    // with GetIntValue.
                    GetDictionary().SetItem("D", new PdfNumber((double)value));
                }
            }

            /// <summary>
            /// Defaults to 16 when D is absent; it reads and writes the same D entry as Precision.
            /// </summary>
            public int Denominator
            {
                get
                {
                    int result = 16;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("D"))
                        {
                            INumericValue3 data = GetDictionary()["D"].GetBinding();

                            if (data != null)
                            {
                                result = data.GetIntValue();
                            }
                        }

                    }
                    return result;
                }
                set
                {
                    GetDictionary().SetItem("D", new PdfNumber((double)value));
                }
            }
            /// <summary>
            /// The denominator of the displayed value is a fixed value as specified by the FD entry, regardless of the fractional value being displayed.
            /// </summary>
            public bool ForceDenominator
            {
                get
                {
                    // False when the FD entry is absent or is not a boolean.
                    bool result = false;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("FD"))
                        {
                            IToggle data = GetDictionary()["FD"].GetLayout();
                            if (data != null)
                            {
                                result = data.IsEnabled();
                            }
                        }

                    }
                    return result;
                }
                set
                {
                    GetDictionary().SetItem("FD", new PdfBoolean(value));
                }
            }

            /// <summary>
            /// Returns null when there is no dictionary or the key is absent; the separator and
            /// prefix/suffix properties all read through this.
            /// </summary>
            string GetTextEntry(string key)
            {
                string result = null;
                if (GetDictionary() != null)
                    if (GetDictionary().ContainsKey(key))
                        result = GetDictionary()[key].AsTextString().ExtractText();
                return result;
            }
            /// <summary>
            /// The thousands separator.
            /// </summary>
            public string ThousandsSeparator
            {
                get
                {
                    return GetTextEntry("RT");
                }
                set
                {
                    // Stored as a DateValue, like the other text entries, with this dictionary as
                    // context.
                    GetDictionary().SetItem("RT", new DateValue((IElementContext) GetDictionary(), value));
                }
            }
            /// <summary>
            /// The decimal separator.
            /// </summary>
            public string FractionSeparator
            {
                get
                {
                    return GetTextEntry("RD");
                }
                set
                {
                    GetDictionary().SetItem("RD", new DateValue((IElementContext) GetDictionary(), value));
                }
            }
            /// <summary>
            /// The prefix text.
            /// </summary>
            public string BeforeText
            {
                get
                {
                    return GetTextEntry("PS");
                }
                set
                {
                    GetDictionary().SetItem("PS", new DateValue((IElementContext) GetDictionary(), value));
                }
            }
            /// <summary>
            /// The suffix text.
            /// </summary>
            public string AfterText
            {
                get
                {
                    return GetTextEntry("SS");
                }
                set
                {
                    GetDictionary().SetItem("SS", new DateValue((IElementContext) GetDictionary(), value));
                }
            }

            /// <summary>
            /// Writes only attributes, onto the element the caller has open; NumberFormatList
            /// writes them onto an item element. Only U, C, F and RD are written; RT, PS, SS, D and
            /// FD are left out.
            /// </summary>
            internal void WriteXml(XmlWriter writer)
            {
                if (GetDictionary().ContainsKey("U"))
                {
                    writer.WriteAttributeString("UnitLabel", UnitLabel);
                }
                if (GetDictionary().ContainsKey("C"))
                {
                    // Uses invariant culture so that 0.0254 is written as "0.0254" on every
                    // machine, matching the invariant parse in ReadXml.
                    string convF = ConvresionFactor.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    writer.WriteAttributeString("ConvresionFactor",  convF);
                }
                if (GetDictionary().ContainsKey("F"))
                {
                    // The enum name, such as "ShowAsFraction", is written rather than the
                    // dictionary letter; ParseFractionStyle maps it back.
                    string disp = FractionDisplayment.ToString();
                    writer.WriteAttributeString("FractionDisplayment", disp);
                }
                if (GetDictionary().ContainsKey("RD"))
                {
                    writer.WriteAttributeString("FractionSeparator", FractionSeparator);
                }
            }

            /// <summary>
            /// Leaves the reader on the last attribute it matched; the calling list loop's next
            /// Read moves on to the following node.
            /// </summary>
            internal void ReadXml(XmlReader reader)
            {
                if (reader.MoveToAttribute("UnitLabel"))
                {
                    UnitLabel = reader.GetAttribute("UnitLabel");
                }
                if (reader.MoveToAttribute("ConvresionFactor"))
                {
                    // double.Parse throws FormatException when the attribute is not a number.
                    ConvresionFactor = double.Parse(reader.GetAttribute("ConvresionFactor"), System.Globalization.CultureInfo.InvariantCulture);
                }
                if (reader.MoveToAttribute("FractionDisplayment"))
                {
                    FractionDisplayment= ParseFractionStyle(reader.GetAttribute("FractionDisplayment"));
                }
                if (reader.MoveToAttribute("FractionSeparator"))
                {
                    FractionSeparator = reader.GetAttribute("FractionSeparator");
                }
            }

            /// <summary>
            /// NumberFormatList uses this to put the dictionary itself into its array.
            /// </summary>
            internal INodeCollection GetDictionary()
            {
                return this.hbyg;
            }

            /// <summary>
            /// Fraction representation of the number format.
            /// </summary>
            public enum FractionStyle
            {
                /// <summary>
                /// The setter stores ShowAsDecimal, ShowAsFraction, Round and Truncate as the names
                /// D, F, R and T; the enum names themselves are the XML attribute text.
                /// </summary>
                ShowAsDecimal,
                ShowAsFraction,
                Round,
                Truncate
            }
        }
        /// <summary>
        /// List of number formats.
        /// </summary>
        public class NumberFormatList
        {
            /// <summary>
            /// The wrapped array; each element is expected to be a number-format dictionary.
            /// </summary>
            private IChildList hbym;
            /// <summary>
            /// Initializes a new instance of the <see cref="NumberFormatList"/> class.
            /// </summary>
            /// <param name="array">Array for NumberFormatList.</param>
            internal NumberFormatList(IChildList array)
            {
                // Wraps an existing array; GetNumberFormatList uses this for each stored format
                // array.
                this.hbym = array;
            }
            /// <summary>
            /// Initializes a new instance of the <see cref="NumberFormatList"/> class.
            /// </summary>
            /// <param name="measure">The Measure.</param>
            public NumberFormatList(Measure measure)
            {
                // Starts an empty array with the measure's dictionary as context; it becomes part
                // of the measure only when assigned to one of its format properties.
                hbym = new PdfArray((IElementContext)measure.GetDictionary());
            }

            internal IChildList GetEntries()
            {
                return hbym;
            }

            /// <summary>
            /// Adds the specified value.
            /// </summary>
            /// <param name="value">The value.</param>
            public void Add(NumberFormat value)
            {
                // Appends the format's own dictionary object, as returned by GetDictionary.
                hbym.Add(value.GetDictionary());
            }
            /// <summary>
            /// Inserts the specified index.
            /// </summary>
            /// <param name="index">The index.</param>
            /// <param name="value">The value.</param>
            public void Insert(int index, NumberFormat value)
            {
                // Public indexes are 1-based, so Insert(1, f) puts f at array position 0. Note
                // that the array's Insert takes the value first and the index second.
                hbym.Insert(value.GetDictionary(), index - 1);
            }
            /// <summary>
            /// Removes at.
            /// </summary>
            /// <param name="index">The index.</param>
            public void RemoveAt(int index)
            {
                // 1-based, so RemoveAt(1) removes the first element.
                hbym.RemoveAt(index - 1);
            }
            /// <summary>
            /// Gets or sets the <see cref="NumberFormat"/> at the specified index.
            /// </summary>
            /// <value>
            /// The <see cref="NumberFormat"/>.
            /// </value>
            /// <param name="index">The index.</param>
            public NumberFormat this[int index]
            {
                get
                {
                    // Each read creates a new NumberFormat wrapper around the element's
                    // dictionary; valid indexes run from 1 to Count, and this[Count] is the last
                    // element.
                    return new NumberFormat(hbym[index - 1].AsDictionary());
                }
                set
                {
                    // Replaces the element at the shifted position with the format's dictionary.
                    hbym[index - 1] = value.GetDictionary();
                }
            }
            /// <summary>
            /// Gets the count of NumberFormat.
            /// </summary>
            public int Count
            {
                get
                {
                    // The plain element count; with a 1-based indexer it is also the highest valid
                    // index.
                    return hbym.GetCount();
                }
            }

            /// <summary>
            /// Produces a list element containing one item element per format, each carrying that
            /// format's attributes. The loop runs from 1 to Count to match the 1-based indexer.
            /// </summary>
            internal void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("list");

                for (int i = 1; i <= Count; i++)
                {
                    writer.WriteStartElement("item");
                    this[i].WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

            }

            /// <summary>
            /// Each item element becomes a new NumberFormat whose context is the measure's
            /// dictionary; its attributes are read and it is appended in document order.
            /// </summary>
            internal void ReadXml(XmlReader reader, Measure measure)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "item")
                    {
                        NumberFormat nf = new NumberFormat(measure);
                        nf.ReadXml(reader);
                        this.Add(nf);
                    }
                    // Stops at the list end tag, or at an empty list element, which has no end tag
                    // to wait for.
                    if ((reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement) && reader.Name == "list")
                    {
                        break;
                    }
                }
            }
        }

    }
}
