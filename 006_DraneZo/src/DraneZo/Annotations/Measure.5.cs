using System;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// This class represents a Measure geo dictionary that define how to interpret the chart space,
    /// annotation's coordinate system space, to real world space for acurate measurement.
    /// </summary>
    public class Measure
    {
        private IPropertyMap dictionary;

        /// <summary>
        /// The wrapped map may be null; the getters then return their defaults and the ScaleRatio
        /// setter throws.
        /// </summary>
        internal Measure(IPropertyMap value)
        {
            dictionary = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Measure"/> class.
        /// </summary>
        /// <param name="annotation"> annotation object. (Image; which is used to just to get the dictionary)</param>
        public Measure(Annotation annotation)
        {
            // A measure built from an annotation always starts with Type /Measure and Subtype /RL.
            // Every other entry is left absent, so the getters return their defaults until it is
            // set.
            dictionary = new CosDictionaryValue(annotation.GetDictionary());
            GetStore().SetEntry("Type", new PdfName("Measure"));
            GetStore().SetEntry("Subtype", new PdfName("RL"));
        }

        internal IPropertyMap GetStore()
        {
            return dictionary;
        }

        /// <summary>
        /// Gets or sets the Measure ScaleRatio, the text that expresses the scale ratio of the measurement.
        /// </summary>
        public string ScaleRatio
        {
            get
            {
                string scaleRatio = null;
                if (GetStore() != null)
                {
                    if (GetStore().ContainsKey("R"))
                    {
                        PdfObject obj = GetStore()["R"];
                        if (obj != null)
                        {
                            if (obj.ToSimpleDataObject() != null)
                            {
                                scaleRatio = obj.ToSimpleDataObject().ToStringValue();
                            }
                        }
                    }
                }
                return scaleRatio;
            }
            set
            {
                // Throws ArgumentException when the measure has no dictionary, which only the
                // internal constructor can produce.
                CheckDict();
                GetStore().SetEntry("R", new CosStringObject(GetStore(), value));
            }
        }

        void CheckDict()
        {
            if (GetStore() == null)
                throw new ArgumentException("Measure can be added only in annotations");
        }

        /// <summary>
        /// Gets or sets the XFormat which is an array of number format dictionaries that specify how x-axis values are measured,
        /// it used to present measurements.
        /// </summary>
        public NumberFormatList XFormat
        {
            get
            {
                return GetFormat("X");
            }
            set
            {
                SetFormat("X", value);
            }
        }

        /// <summary>
        /// Gets or sets the YFormat which is an array of number format dictionaries that specify how y-axis values are measured,
        /// it used to present measurements.
        /// </summary>
        public NumberFormatList YFormat
        {
            get
            {
                return GetFormat("Y");
            }
            set
            {
                SetFormat("Y", value);
            }
        }

        /// <summary>
        /// Gets or sets the DistanceFormat which is an array of number format dictionaries that specify how distances are measured,
        /// it used to present measurements.
        /// </summary>
        public NumberFormatList DistanceFormat
        {
            get
            {
                return GetFormat("D");
            }
            set
            {
                SetFormat("D", value);
            }
        }

        /// <summary>
        /// Returns null when there is no dictionary, the key is absent or its entry is not an
        /// array. The result wraps the array stored under the key.
        /// </summary>
        NumberFormatList GetFormat(string formatName)
        {
            NumberFormatList formatList = null;
            if (GetStore() != null)
            {
                if (GetStore().ContainsKey(formatName))
                {
                    INodeList2 formats = GetStore()[formatName].ToArray();
                    if (formats != null)
                    {
                        formatList = new NumberFormatList(formats);
                    }
                }
            }
            return formatList;
        }

        /// <summary>
        /// Stores the list's array under the given key, replacing any earlier list for that key.
        /// </summary>
        void SetFormat(string formatName, NumberFormatList value)
        {
            GetStore().SetEntry(formatName, value.GetItems());
        }

        /// <summary>
        /// Gets or sets the AreaFormat which is an array of number format dictionaries that specify how areas are measured,
        /// it used to present measurements.
        /// </summary>
        public NumberFormatList AreaFormat
        {
            get
            {
                return GetFormat("A");
            }
            set
            {
                SetFormat("A", value);
            }
        }

        /// <summary>
        /// Gets or sets the AngleFormat which is an array of number format dictionaries that specify how angles are measured,
        /// it used to present measurements.
        /// </summary>
        public NumberFormatList AngleFormat
        {
            get
            {
                return GetFormat("T");
            }
            set
            {
                SetFormat("T", value);
            }
        }

        /// <summary>
        /// Gets or sets the SlopeFormat which is an array of number format dictionaries that specify how slopes are measured,
        /// it used to present measurements.
        /// </summary>
        public NumberFormatList SlopeFormat
        {
            get
            {
                return GetFormat("S");
            }
            set
            {
                SetFormat("S", value);
            }
        }

        /// <summary>
        /// Gets or sets the point on the page that all other points in the
        /// chart space are measured relative to(the page coordinate system)
        /// </summary>
        public Point Origin
        {
            get
            {
                Point orign = null;
                if (GetStore() != null)
                {
                    if (GetStore().ContainsKey("O"))
                    {
                        INodeList2 pointArray = GetStore()["O"].ToArray();
                        if (pointArray != null)
                        {
                            // At least two entries are needed; any entries after the second are
                            // ignored. The result is null unless both of the first two are
                            // numbers.
                            if (pointArray.ItemCount() > 1)
                            {
                                INumericValue x = pointArray[0].ToNumber();
                                INumericValue y = pointArray[1].ToNumber();

                                if (x != null)
                                {
                                    if (y != null)
                                    {
                                        orign = new Point(x.ToDouble(), y.ToDouble());
                                    }
                                }

                            }
                        }
                    }
                }
                return orign;
            }
            set
            {
                // Always stored as a two-element array [x y].
                GetStore().SetEntry("O", new PdfArray(GetStore(), new PdfObject[] { new PdfNumber(value.X), new PdfNumber(value.Y) }));
            }
        }

        /// <summary>
        /// Gets or sets the XY factor value.
        /// </summary>
        public double XYFactor
        {
            get
            {
                // Returns 1.0 when the entry is absent or not a number.
                if (GetStore() != null)
                {
                    if (GetStore().ContainsKey("XY"))
                    {
                        if (GetStore()["XY"].ToNumber() != null)
                        {
                            return GetStore()["XY"].ToNumber().ToDouble();
                        }
                    }
                }
                return 1.0;
            }
            set
            {
                GetStore().SetEntry("XY", new PdfNumber(value));
            }
        }

        internal void WriteXml(XmlWriter writer)
        {
            // Attributes must be written before any child element is started, so the scale ratio
            // goes first. Only the scale ratio and the area, distance, x and y lists are written,
            // and ReadXml reads back the same set; angle, slope, origin and the XY factor are not
            // carried in the XML.
            if (GetStore().ContainsKey("R"))
                writer.WriteAttributeString(ResourceStrings.Get(8427522), ScaleRatio);

            if (GetStore().ContainsKey("A"))
            {
                writer.WriteStartElement(ResourceStrings.Get(8427760));
                AreaFormat.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (GetStore().ContainsKey("D"))
            {
                writer.WriteStartElement(ResourceStrings.Get(8427750));
                DistanceFormat.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (GetStore().ContainsKey("X"))
            {
                writer.WriteStartElement(ResourceStrings.Get(8427720));
                XFormat.WriteXml(writer);
                writer.WriteEndElement();
            }

            if (GetStore().ContainsKey("Y"))
            {
                writer.WriteStartElement(ResourceStrings.Get(8427705));
                YFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        internal void ReadXml(XmlReader reader)
        {
            int depth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            // MoveToAttribute is used only as a presence test; GetAttribute then reads the value
            // by name. The loop below reads up to the measure's own end element, and each
            // recognized element hands control to NumberFormatList.ReadXml, which reads up to its
            // closing NumberFormats element.
            if (reader.MoveToAttribute(ResourceStrings.Get(8427522)))
                ScaleRatio = reader.GetAttribute(ResourceStrings.Get(8427522));

            if (isEmpty)
                return;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                    break;
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == ResourceStrings.Get(8427760))
                    {
                        // The new list is stored in the dictionary first so the getter on the next
                        // line returns the stored list, and ReadXml then fills it. A repeated
                        // element replaces the earlier list, so only the last one of each kind is
                        // kept.
                        AreaFormat = new NumberFormatList(this);
                        AreaFormat.ReadXml(reader, this);
                    }

                    if (reader.Name == ResourceStrings.Get(8427750))
                    {
                        DistanceFormat = new NumberFormatList(this);
                        DistanceFormat.ReadXml(reader, this);
                    }

                    if (reader.Name == ResourceStrings.Get(8427720))
                    {
                        XFormat = new NumberFormatList(this);
                        XFormat.ReadXml(reader, this);
                    }

                    if (reader.Name == ResourceStrings.Get(8427705))
                    {
                        YFormat = new NumberFormatList(this);
                        YFormat.ReadXml(reader, this);
                    }
                }
            }
        }

        /// <summary>
        /// This nested class represents the NumberFormat.
        /// </summary>
        public class NumberFormat
        {
            private IPropertyMap dictionary;

            internal NumberFormat(IPropertyMap value)
            {
                dictionary = value;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="NumberFormat"/> class.
            /// </summary>
            /// <param name="measure">The measure.</param>
            public NumberFormat(Measure measure)
            {
                dictionary = new CosDictionaryValue(measure.GetStore());
                dictionary.SetEntry("Type", new PdfName("NumberFormat"));
            }

            internal IPropertyMap GetStore()
            {
                return dictionary;
            }

            /// <summary>
            /// Gets or sets the label that should be displayed when presenting this unit.
            /// </summary>
            public string UnitLabel
            {
                get
                {
                    string UnitLabel = null;
                    if (GetStore() != null)
                    {
                        if (GetStore().ContainsKey("U"))
                        {
                            PdfObject UnitObject = GetStore()["U"];
                            // The label stays null when "U" holds something that is not a simple
                            // value.
                            if (UnitObject.ToSimpleDataObject() != null)
                            {
                                UnitLabel = UnitObject.ToSimpleDataObject().ToStringValue();
                            }
                        }
                    }
                    return UnitLabel;
                }
                set
                {
                    // The label is silently not stored when there is no dictionary.
                    if (GetStore() != null)
                    {
                        GetStore().SetEntry("U", new CosStringObject(GetStore(), value));
                    }
                }
            }

            /// <summary>
            /// Gets or sets the multiple to apply to convert to the real world unit.
            /// </summary>
            public double ConvresionFactor
            {
                get
                {
                    // 1.0 is returned when "C" is absent, so a value passes through unchanged by
                    // default.
                    double convFactor = 1.0;
                    if (GetStore() != null)
                    {
                        if (GetStore().ContainsKey("C"))
                        {
                            INumericValue convObject = GetStore()["C"].ToNumber();
                            if (convObject != null)
                            {
                                convFactor = convObject.ToDouble();
                            }
                        }
                    }
                    return convFactor;
                }
                set
                {
                    GetStore().SetEntry("C", new PdfNumber(value));
                }
            }

            /// <summary>
            /// Accepts only the exact enum names produced by FractionStyle.ToString(). Any other
            /// text, including null, gives Round, not the ShowAsDecimal default used by
            /// FractionDisplayment.
            /// </summary>
            internal FractionStyle ParseFractionStyle(string fractionStyle)
            {
                if (fractionStyle == FractionStyle.ShowAsFraction.ToString())
                {
                    return FractionStyle.ShowAsFraction;
                }

                if (fractionStyle == FractionStyle.Round.ToString())
                {
                    return FractionStyle.Round;
                }

                if (fractionStyle == FractionStyle.ShowAsDecimal.ToString())
                {
                    return FractionStyle.ShowAsDecimal;
                }

                if (fractionStyle == FractionStyle.Truncate.ToString())
                {
                    return FractionStyle.Truncate;
                }

                return FractionStyle.Round;
            }

            /// <summary>
            /// Specifies the display of fractions
            /// </summary>
            public FractionStyle FractionDisplayment
            {
                get
                {
                    // ISO Default 
                    FractionStyle fractionStyle = FractionStyle.ShowAsDecimal;

                    if (GetStore() != null)
                    {
                        if (GetStore().ContainsKey("F"))
                        {
                            ITextValue fraction = GetStore()["F"].ToName();

                            if (fraction != null)
                            {
                                // Only "F", "R" and "T" change the result; "D" or any other name
                                // leaves ShowAsDecimal.
                                switch (fraction.ToString())
                                {
                                    case "F":
                                        fractionStyle = FractionStyle.ShowAsFraction;
                                        break;

                                    case "R":
                                        fractionStyle = FractionStyle.Round;
                                        break;

                                    case "T":
                                        fractionStyle = FractionStyle.Truncate;
                                        break;
                                }
                            }
                        }
                    }

                    return fractionStyle;
                }
                set
                {
                    // ShowAsDecimal, and any value outside the defined enum members, is stored as
                    // "D".
                    string fractionStyle = "D";

                    switch (value)
                    {
                        case FractionStyle.ShowAsFraction:
                            fractionStyle = "F";
                            break;

                        case FractionStyle.Round:
                            fractionStyle = "R";
                            break;

                        case FractionStyle.Truncate:
                            fractionStyle = "T";
                            break;
                    }

                    GetStore().SetEntry("F", new PdfName(fractionStyle));
                }
            }

            /// <summary>
            /// Number of significant bits of the fractional part.
            /// </summary>
            public int Precision
            {
                get
                {
                    // 100 is returned when "D" is absent or not a number.
                    int precision = 100;

                    if (GetStore() != null)
                    {
                        if (GetStore().ContainsKey("D"))
                        {
                            INumericValue precisionObject = GetStore()["D"].ToNumber();

                            if (precisionObject != null)
                            {
                                precision = precisionObject.ToInt32();
                            }
                        }
                    }
                    return precision;
                }
                set
                {
                    GetStore().SetEntry("D", new PdfNumber(value));
                }
            }

            /// <summary>
            /// Gets or sets the power-of-ten denominator.
            /// </summary>
            public int Denominator
            {
                get
                {
                    // 16 is returned when "D" is absent or not a number.
                    int denominator = 16;
                    if (GetStore() != null)
                    {
                        if (GetStore().ContainsKey("D"))
                        {
                            INumericValue denominatorObject = GetStore()["D"].ToNumber();

                            if (denominatorObject != null)
                            {
                                denominator = denominatorObject.ToInt32();
                            }
                        }
                    }
                    return denominator;
                }
                set
                {
                    GetStore().SetEntry("D", new PdfNumber(value));
                }
            }

            /// <summary>
            /// Gets or sets the display denominator of the Fraction
            /// </summary>
            public bool ForceDenominator
            {
                get
                {
                    // False is returned when "FD" is absent or not a boolean.
                    bool isDenominatorForced = false;
                    if (GetStore() != null)
                    {
                        if (GetStore().ContainsKey("FD"))
                        {
                            IToggle booldata = GetStore()["FD"].ToBoolean();
                            if (booldata != null)
                            {
                                isDenominatorForced = booldata.GetState();
                            }
                        }
                    }

                    return isDenominatorForced;
                }
                set
                {
                    GetStore().SetEntry("FD", new PdfBoolean(value));
                }
            }

            /// <summary>
            /// Returns null when there is no dictionary or the key is absent.
            /// </summary>
            string GetTextOfDataObject(string keyName)
            {
                string text = null;
                if (GetStore() != null)
                {
                    if (GetStore().ContainsKey(keyName))
                    {
                        text = GetStore()[keyName].ToSimpleDataObject().ToStringValue();
                    }
                }
                return text;
            }

            /// <summary>
            /// Gets or sets the ThousandsSeparator which is used to separate groups of three digits to the left of the decimal mark
            /// </summary>
            public string ThousandsSeparator
            {
                get
                {
                    return GetTextOfDataObject("RT");
                }
                set
                {
                    GetStore().SetEntry("RT", new CosStringObject(GetStore(), value));
                }
            }

            /// <summary>
            /// Gets or sets the FractionSeparator which is used in numbers displayed as rational fractions
            /// </summary>
            public string FractionSeparator
            {
                get
                {
                    return GetTextOfDataObject("FS");
                }
                set
                {
                    GetStore().SetEntry("FS", new CosStringObject(GetStore(), value));
                }
            }

            /// <summary>
            /// Gets or sets the string value to be displayed before the numeric value.
            /// </summary>
            public string BeforeText
            {
                get
                {
                    return GetTextOfDataObject("PS");
                }
                set
                {
                    GetStore().SetEntry("PS", new CosStringObject(GetStore(), value));
                }
            }

            /// <summary>
            /// Gets or sets the string value to be displayed after the numeric value.
            /// </summary>
            public string AfterText
            {
                get
                {
                    return GetTextOfDataObject("SS");
                }
                set
                {
                    GetStore().SetEntry("SS", new CosStringObject(GetStore(), value));
                }
            }

            /// <summary>
            /// This nested class defines a way of how fraction should be represented.
            /// </summary>
            public enum FractionStyle
            {
                /// <summary>
                /// Specifies that fractions as they are displayed as decimals.
                /// </summary>
                ShowAsDecimal = 0,

                /// <summary>
                /// Specifies that fractions are displayed as fractions.
                /// </summary>
                ShowAsFraction = 1,

                /// <summary>
                /// Specifies that fractions as they are rounded to integers.
                /// </summary>
                Round = 2,

                /// <summary>
                /// Specifies that fractions as they are truncated to integers.
                /// </summary>
                Truncate = 3,
            }

            internal void WriteXml(XmlWriter writer)
            {                                
                // Only the unit label, conversion factor, fraction style and fraction separator
                // are written, each only when its entry is present.
                if (GetStore().ContainsKey("U"))
                    writer.WriteAttributeString("Unit label", UnitLabel);

                if (GetStore().ContainsKey("C"))
                {
                    double conv = ConvresionFactor;
                    // The invariant culture keeps the decimal point as "." so ReadXml can parse
                    // the value under any culture, for example 0.0254 is written as "0.0254", not
                    // "0,0254".
                    writer.WriteAttributeString("Conversion factor", conv.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
                }

                if (GetStore().ContainsKey("F"))
                {
                    FractionStyle fract = FractionDisplayment;
                    // Written as the enum name, such as "Truncate", not as the one-letter
                    // dictionary name; ReadXml maps it back through ParseFractionStyle.
                    writer.WriteAttributeString("Fraction displayment", fract.ToString());
                }

                if (GetStore().ContainsKey("FS"))
                    writer.WriteAttributeString("Fraction separator", FractionSeparator);               
            }

            /// <summary>
            /// Reads the same four attributes that WriteXml writes. Precision, Denominator,
            /// ForceDenominator and the separator and text entries other than the fraction
            /// separator are not carried in the XML.
            /// </summary>
            internal void ReadXml(XmlReader reader)
            {
                if (reader.MoveToAttribute("Unit label"))
                    UnitLabel = reader.GetAttribute("Unit label");

                // Parsed with the invariant culture to match WriteXml, so "0.0254" reads back as
                // 0.0254 whatever the current culture is.
                if (reader.MoveToAttribute("Conversion factor"))
                    ConvresionFactor = Double.Parse(reader.GetAttribute("Conversion factor"), (IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
                                    
                if (reader.MoveToAttribute("Fraction displayment"))
                    FractionDisplayment = ParseFractionStyle(reader.GetAttribute("Fraction displayment"));
                
                if (reader.MoveToAttribute("Fraction separator"))
                    FractionSeparator = reader.GetAttribute("Fraction separator");
            }
        }

        /// <summary>
        /// This nested class represents the number format node that can contain more number format objects.
        /// </summary>
        public class NumberFormatList
        {
            private INodeList2 items;

            internal NumberFormatList(INodeList2 value)
            {
                items = value;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="NumberFormatList"/> class.
            /// </summary>
            /// <param name="measure">The measure.</param>
            public NumberFormatList(Measure measure)
            {
                items = new PdfArray(measure.GetStore());
            }

            internal INodeList2 GetItems()
            {
                return items;
            }

            /// <summary>
            /// Adds the specified value.
            /// </summary>
            /// <param name="value">The value.</param>
            public void Add(NumberFormat value)
            {
                GetItems().Add(value.GetStore());
            }

            /// <summary>
            /// Inserts the specified index.
            /// </summary>
            /// <param name="index">The index.</param>
            /// <param name="value">The value.</param>
            public void Insert(int index, NumberFormat value)
            {
                GetItems().Insert(value.GetStore(), index - 1);
            }

            /// <summary>
            /// Removes at.
            /// </summary>
            /// <param name="index">The index.</param>
            public void RemoveAt(int index)
            {
                GetItems().RemoveAt(index - 1);
            }

            /// <summary>
            /// Gets the <see cref="NumberFormat"/> at index "index".
            /// </summary>
            /// <value>
            /// The <see cref="NumberFormat"/>.
            /// </value>
            public NumberFormat this[int index]
            {
                // Indexes are 1-based: index 1 maps to the first stored item (position 0). Insert,
                // RemoveAt and the setter use the same offset, so a list of 3 items accepts
                // indexes 1 to 3.
                get { return new NumberFormat(GetItems()[index - 1].ToDictionary()); }
                set { GetItems()[index - 1] = value.GetStore(); }
            }

            /// <summary>
            /// Gets the count.
            /// </summary>
            /// <value>
            /// The count.
            /// </value>
            public int Count
            {
                get { return GetItems().ItemCount(); }
            }

            internal void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("NumberFormats");
                
                // Runs from 1 to Count inclusive to match the 1-based indexer.
                for (int i = 1; i <= Count; i++)
                {
                    writer.WriteStartElement("NumberFormat");
                    this[i].WriteXml(writer);
                    writer.WriteEndElement();                    
                }

                writer.WriteEndElement();
            }

            /// <summary>
            /// Reads NumberFormat elements in document order and appends each one, stopping at the
            /// closing NumberFormats element. The attributes are read while the reader is still on
            /// the NumberFormat element.
            /// </summary>
            internal void ReadXml(XmlReader reader, Measure measure)
            {                
                while (reader.Read())
                {
                    // Elements other than NumberFormat are skipped, and only the end of
                    // NumberFormats ends the loop.
                    if (reader.NodeType == XmlNodeType.Element)                    
                    {
                        if (reader.Name == "NumberFormat")
                        {
                            NumberFormat numberFormat = new NumberFormat(measure);                            
                            numberFormat.ReadXml(reader);
                            Add(numberFormat);
                        }
                    }

                    if (reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement)
                    {
                        if (reader.Name == "NumberFormats")
                            break;
                    }
                }
            }
        }
    }
}
