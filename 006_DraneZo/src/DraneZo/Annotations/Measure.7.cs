using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines a measure dictionary.
    /// </summary>
    public class Measure
    {
        private IDocumentCollection m_measureDictionary;

        /// <summary>
        /// The dictionary may be null. The getters then return their defaults: null, or 1 for
        /// XYFactor.
        /// </summary>
        internal Measure(IDocumentCollection annotation)
        {
            m_measureDictionary = annotation;
        }

        /// <summary>
        /// Initializes a new instance of the Measure class.
        /// </summary>
        /// <param name="annotation">Markup annotation.</param>
        public Measure(Annotation annotation)
        {
            m_measureDictionary = new PdfDictionary((IObjectNode)annotation.GetDictionary());
            // Type is set here, so every new measure dictionary is marked as a Measure before any
            // property is assigned.
            m_measureDictionary.SetItem("Type", new PdfName("Measure"));
            m_measureDictionary.SetItem("Rectangular", new PdfName("true"));
        }

        /// <summary>
        /// Gets the measure dictionary.
        /// </summary>
        internal IDocumentCollection GetData()
        {
            return m_measureDictionary;
        }

        #region public properties
        /// <summary>
        /// Gets or sets the ratio of real unit length to unit length in user space. The unit length is the same for all values used.
        /// </summary>
        public string ScaleRatio
        {
            get
            {
                string result = null;
                if (GetData() != null)
                {
                    if (GetData().ContainsKey("R"))
                    {
                        PdfObject objCr = GetData()["R"];
                        if (objCr != null)
                        {
                            // Gives null when the key is missing or holds something other than a
                            // string.
                            if (objCr.GetString() != null)
                            {
                                result = objCr.GetString().GetValue();
                            }
                        }
                    }
                }
                return result;
            }
            set
            {
                // Throws ArgumentException when this Measure wraps a null dictionary, which the
                // internal constructor allows.
                CheckMeasure();
                GetData().SetItem("R", new PdfString((IObjectNode)GetData(), value));
            }
        }
        /// <summary>
        /// Checks for the non-null measure dictionary.
        /// </summary>
        private void CheckMeasure()
        {
            if (GetData() == null)
            {
                throw new System.ArgumentException("Measure dictionary is initialized incorrectly.");
            }
        }
        /// <summary>
        /// Gets or sets a list of number formats for the X values in the measurement.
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
        /// Gets or sets a list of number formats for the Y values in the measurement.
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
        /// Gets or sets a list of number formats for the distance values in the measurement.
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
        /// Gets the array of number formate.
        /// </summary>
        /// <param name="param">String parameter.</param>
        /// <returns>NumberFormatList.</returns>
        private NumberFormatList GetFormat(string param)
        {
            // Returns null when the key is missing or its value is not an array, so XFormat and
            // the other list getters can return null.
            NumberFormatList result = null;
            if (GetData() != null)
            {
                if (GetData().ContainsKey(param))
                {
                    IBrushList arr = GetData()[param].ToArray();
                    if (arr != null)
                    {
                        result = new NumberFormatList(arr);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Sets the array of number formats.
        /// </summary>
        /// <param name="key">Key of the array.</param>
        /// <param name="value">NumberFormatList.</param>
        private void SetFormat(string key, NumberFormatList value)
        {
            // A null value throws NullReferenceException. Otherwise the list's array is stored
            // under the given key.
            GetData().SetItem(key, (PdfObject)value.GetItems());
        }
        /// <summary>
        /// Gets or sets a list of number formats for area values in the measurement.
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
        /// Gets or sets a list of number formats for angular values in the measurement.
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
        /// Gets or sets a list of number formats for slope values in the measurement.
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
        /// Gets or sets the point that is the origin of the measured measurement.
        /// </summary>
        public Point Origin
        {
            get 
            {
                Point point = null;
                if (GetData() != null)
                {
                    if (GetData().ContainsKey("O"))
                    {
                        IBrushList arr = GetData()["O"].ToArray();
                        if (arr != null)
                        {
                            // Needs at least two entries, and both must be numeric. For O = [3 4]
                            // this yields Point(3, 4), while [3] or a non-numeric entry yields
                            // null.
                            if (arr.GetLength() > 1)
                            {
                                INumericValue x = arr[0].GetNumber();
                                INumericValue y = arr[1].GetNumber();
                                if (x != null)
                                {
                                    if (y != null)
                                    {
                                        point = new Point(x.GetDoubleValue(), y.GetDoubleValue());
                                    }
                                }
                            }
                        }
                    }
                }
                return point;
            }
            set
            {
                // Stores a two-element array [X Y], the shape the getter reads back. A null value
                // throws NullReferenceException on value.X.
                GetData().SetItem("O", new ObjectReference((IObjectNode)GetData(), new PdfObject[] {new PdfNumber(value.X), new PdfNumber(value.Y)}));
            }
        }
        /// <summary>
        /// Gets or sets the factor to be applied to x and y.
        /// </summary>
        public double XYFactor
        {
            get
            {
                if (GetData() != null)
                {
                    if (GetData().ContainsKey("XYFactors"))
                    {
                        if (GetData()["XYFactors"].GetNumber() != null)
                        {
                            return GetData()["XYFactors"].GetNumber().GetDoubleValue();
                        }
                    }
                }
                // Returns 1 when the key is missing or is not a number, so coordinates are left
                // unscaled: 10 stays 10.
                return 1;
            }
            set
            {
                GetData().SetItem("XYFactors", new PdfNumber(value));
            }
        }

        #endregion public properties
        /// <summary>
        /// Write attributes to XML element.
        /// </summary>
        /// <param name="a">XML writer.</param>
        internal void WriteXml(System.Xml.XmlWriter a)
        {
            // Only the scale ratio and the area, distance, X and Y lists go to XML, each only when
            // its key is present. ReadXml reads back the same set.
            if (GetData().ContainsKey("R"))
            {
                // Attributes must be written before any child element, so ScaleRatio goes ahead of
                // the format elements. XmlWriter throws if an attribute follows element content.
                a.WriteAttributeString("ScaleRatio", ScaleRatio);
            }
            if (GetData().ContainsKey("A"))
            {
                a.WriteStartElement("AreaFormat");
                AreaFormat.WriteXml(a);
                a.WriteEndElement();
            }
            if (GetData().ContainsKey("D"))
            {
                a.WriteStartElement("DistanceFormat");
                DistanceFormat.WriteXml(a);
                a.WriteEndElement();
            }

            if (GetData().ContainsKey("X"))
            {
                a.WriteStartElement("XFormat");
                XFormat.WriteXml(a);
                a.WriteEndElement();
            }
            if (GetData().ContainsKey("Y"))
            {
                a.WriteStartElement("YFormat");
                YFormat.WriteXml(a);
                a.WriteEndElement();
            }

        }
        /// <summary>
        /// Read properties from XML.
        /// </summary>
        /// <param name="a">XML reader.</param>
        internal void ReadXml(System.Xml.XmlReader a)
        {
            int measureDepth = a.Depth;
            bool isEmpty = a.IsEmptyElement;
            // MoveToAttribute leaves the reader on the attribute, so the element loop below starts
            // reading from that position.
            if (a.MoveToAttribute("ScaleRatio"))
            {
                ScaleRatio = a.GetAttribute("ScaleRatio");
            }
            if (isEmpty)
            {
                a.MoveToElement();
                return;
            }
            // Format elements are matched by name, so they may appear in any order. Elements with
            // other names are passed over.
            while (a.Read())
            {
                if (a.NodeType == System.Xml.XmlNodeType.Element)
                {

                    if (a.Name == "AreaFormat")
                    {
                        // The list is assigned before the next line reads AreaFormat back. The
                        // getter looks up key "A" and returns null when that key is missing.
                        AreaFormat = new NumberFormatList(this);
                        AreaFormat.ReadXml(a, this);
                    }
                    if (a.Name == "DistanceFormat")
                    {
                        DistanceFormat = new NumberFormatList(this);
                        DistanceFormat.ReadXml(a, this);
                    }

                    if (a.Name == "XFormat")
                    {
                        XFormat = new NumberFormatList(this);
                        XFormat.ReadXml(a, this);
                    }

                    if (a.Name == "YFormat")
                    {
                        YFormat = new NumberFormatList(this);
                        YFormat.ReadXml(a, this);
                    }
                }
                if (a.NodeType == System.Xml.XmlNodeType.EndElement && a.Depth <= measureDepth)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Defines units for a measurement.
        /// </summary>
        public class NumberFormat
        {
            private IDocumentCollection m_measureXDictionary;

            /// <summary>
            /// Determine the type of fractional display value to be used in formatting a number.
            /// </summary>
            public enum FractionStyle
            {
                /// <summary>
                /// The fractional part of a number is formatted as a decimal.
                /// </summary>
                ShowAsDecimal,
                /// <summary>
                /// The fractional part of a number is formatted as a fraction.
                /// </summary>
                ShowAsFraction,
                /// <summary>
                /// The fractional part of a number is rounded to the nearest integer.
                /// </summary>
                Round,
                /// <summary>
                /// The fractional part of a number is truncated.
                /// </summary>
                Truncate,
            }
            internal NumberFormat(IDocumentCollection value)
            {
                m_measureXDictionary = value;
            }
            /// <summary>
            /// Initializes a new instance of the NumberFormat class.
            /// </summary>
            /// <param name="measure">Measure.</param>
            public NumberFormat(Measure measure)
            {
                m_measureXDictionary = new PdfDictionary((IObjectNode)measure.GetData());
                // Type is set here, so every new format dictionary is marked as a NumberFormat
                // before any property is assigned.
                m_measureXDictionary.SetItem("Type", new PdfName("NumberFormat"));
            }
            /// <summary>
            /// Gets the measure dictionary.
            /// </summary>
            internal IDocumentCollection GetData()
            {
                return m_measureXDictionary;
            }
            /// <summary>
            /// Gets or sets the label for the unit system.
            /// </summary>
            public string UnitLabel
            {
                get
                {
                    string result = null;
                    if (m_measureXDictionary != null)
                    {
                        if (m_measureXDictionary.ContainsKey("U"))
                        {
                            PdfObject objCr = m_measureXDictionary["U"];
                            // A "U" entry that is not a string gives null.
                            if (objCr.GetString() != null)
                            {
                                result = objCr.GetString().GetValue();
                            }
                        }
                    }
                    return result;
                }
                set
                {
                    // With no dictionary wrapped, the value is dropped without an exception.
                    if (this.m_measureXDictionary != null)
                    {
                        this.m_measureXDictionary.SetItem("U", new PdfString((IObjectNode)this.m_measureXDictionary, value));
                    }
                }
            }
            /// <summary>
            /// Gets or sets the factor by which to multiply a real-world unit value to convert it to the displayed unit system.
            /// </summary>
            public double ConvresionFactor
            {
                get
                {
                    double result = 1;
                    if (GetData() != null)
                    {
                        if (GetData().ContainsKey("C") && GetData()["C"].GetNumber() != null)
                        {
                            result = GetData()["C"].GetNumber().GetDoubleValue();
                        }
                    }
                    return result;
                }
                set
                {
                    GetData().SetItem("C", new PdfNumber(value));
                }
            }
            internal FractionStyle ParseFractionStyle(string a)
            {
                switch (a)
                {
                    // These cases match the FractionStyle names that WriteXml emits through
                    // ToString(), so exported values read back unchanged.
                    case "ShowAsFraction":
                        return FractionStyle.ShowAsFraction;
                    case "Round":
                        return FractionStyle.Round;
                    case "ShowAsDecimal":
                        return FractionStyle.ShowAsDecimal;
                    case "Truncate":
                        return FractionStyle.Truncate;
                    default:
                        // Any unrecognised or null text maps to Round. When the key is absent
                        // instead, the FractionDisplayment getter gives ShowAsDecimal.
                        return FractionStyle.Round;
                }

            }
            /// <summary>
            /// Gets or sets the style to be used when displaying a numerical value that is a fraction.
            /// </summary>
            public FractionStyle FractionDisplayment
            {
                get
                {
                    FractionStyle result = FractionStyle.ShowAsDecimal;
                    if (GetData() != null)
                    {
                        if (GetData().ContainsKey("FD"))
                        {
                            // Only the names "FD", "R" and "T" change the result. A missing key or
                            // any other name gives ShowAsDecimal.
                            ILabelledValue objCr = GetData()["FD"].GetName();
                            if (objCr != null)
                            {
                                switch (objCr.ToString())
                                {
                                    case "FD":
                                        result = FractionStyle.ShowAsFraction;
                                        break;
                                    case "R":
                                        result = FractionStyle.Round;
                                        break;
                                    case "T":
                                        result = FractionStyle.Truncate;
                                        break;
                                }
                            }
                        }
                    }
                    return result;
                }
                set
                {
                    // ShowAsDecimal falls through to the name "D". The getter maps any name other
                    // than "FD", "R" or "T" to ShowAsDecimal, so "D" reads back as ShowAsDecimal.
                    string a = "D";
                    switch (value)
                    {
                        case FractionStyle.Round:
                            a = "R";
                            break;
                        case FractionStyle.ShowAsFraction:
                            a = "FD";
                            break;
                        case FractionStyle.Truncate:
                            a = "T";
                            break;
                    }
                    GetData().SetItem("FD", new PdfName(a));
                }
            }
            /// <summary>
            /// Gets or sets the number of decimal places to which to round the measurement value in display.
            /// </summary>
            public int Precision
            {
                get
                {
                    // Returns 100 when "D" is absent or not numeric. The value is stored as a
                    // double and read back as an int.
                    int result = 100;
                    if (GetData() != null)
                    {
                        if (GetData().ContainsKey("D"))
                        {
                            INumericValue objCr = GetData()["D"].GetNumber();
                            if (objCr != null)
                            {
                                result = objCr.GetIntValue();
                            }
                        }
                    }
                    return result;
                }
                set
                {
                    GetData().SetItem("D", new PdfNumber((double)value));
                }
            }
            /// <summary>
            /// Gets or sets the denominator for fractional display of measurement values.
            /// </summary>
            public int Denominator
            {
                get
                {
                    // Returns 16 when "D" is absent or not numeric.
                    int result = 16;
                    if (GetData() != null)
                    {
                        if (GetData().ContainsKey("D"))
                        {
                            INumericValue objCr = GetData()["D"].GetNumber();
                            if (objCr != null)
                            {
                                result = objCr.GetIntValue();
                            }
                        }
                    }
                    return result;
                }
                set
                {
                    GetData().SetItem("D", new PdfNumber((double)value));
                }
            }
            /// <summary>
            /// Gets or sets the flag to force all fractions to display with the denominator specified in D.
            /// </summary>
            public bool ForceDenominator
            {
                get
                {
                    bool result = false;
                    if (GetData() != null)
                    {
                        // Gives false when "F" is absent or does not hold a boolean.
                        if (GetData().ContainsKey("F"))
                        {
                            IBoolFlag objCr = GetData()["F"].GetBoolean();
                            if (objCr != null)
                            {
                                result = objCr.GetValue();
                            }
                        }
                    }
                    return result;
                }
                set
                {
                    GetData().SetItem("F", new PdfBoolean(value));
                }
            }
            /// <summary>
            /// Gets a string value by its key.
            /// </summary>
            /// <param name="s">String parameter.</param>
            /// <returns>String value.</returns>
            private string GetStr(string s)
            {
                string result = null;
                if (GetData() != null)
                {
                    if (GetData().ContainsKey(s))
                    {
                        result = GetData()[s].GetString().GetValue();
                    }
                }
                return result;
            }
            /// <summary>
            /// Gets or sets a character string used as a thousandths separator when formatting numbers for display.
            /// </summary>
            public string ThousandsSeparator
            {
                get
                {
                    return GetStr("SS");
                }
                set
                {
                    GetData().SetItem("SS", new PdfString((IObjectNode)GetData(), value));
                }
            }
            /// <summary>
            /// Gets or sets a character string used as a fraction separator when formatting numbers for display.
            /// </summary>
            public string FractionSeparator
            {
                get
                {
                    return GetStr("O");
                }
                set
                {
                    GetData().SetItem("O", new PdfString((IObjectNode)GetData(), value));
                }
            }
            /// <summary>
            /// Gets or sets the plain-text annotation prepended to the measurement value.
            /// </summary>
            public string BeforeText
            {
                get
                {
                    return GetStr("PD");
                }
                set
                {
                    GetData().SetItem("PD", new PdfString((IObjectNode)GetData(), value));
                }
            }
            /// <summary>
            /// Gets or sets the plain-text annotation appended to the measurement value.
            /// </summary>
            public string AfterText
            {
                get
                {
                    return GetStr("SUFF");
                }
                set
                {
                    GetData().SetItem("SUFF", new PdfString((IObjectNode)GetData(), value));
                }
            }
            /// <summary>
            /// Write attributes to XML element.
            /// </summary>
            /// <param name="a">XML writer.</param>
            internal void WriteXml(System.Xml.XmlWriter a)
            {
                // Only U, C, FD and O are exported, each only when present. ReadXml reads the same
                // four attributes back.
                if (GetData().ContainsKey("U"))
                {
                    a.WriteAttributeString("UnitLabel", UnitLabel);
                }
                // Invariant culture keeps "." as the decimal separator whatever the thread
                // culture, so 2.54 is written as "2.54". ReadXml parses it with the same culture.
                if (GetData().ContainsKey("C")) { a.WriteAttributeString("ConvresionFactor", ConvresionFactor.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
                if (GetData().ContainsKey("FD")) { a.WriteAttributeString("FractionDisplayment", FractionDisplayment.ToString()); }
                if (GetData().ContainsKey("O")) { a.WriteAttributeString("FractionSeparator", FractionSeparator); }
            }
            /// <summary>
            /// Read properties from XML.
            /// </summary>
            /// <param name="a">XML reader.</param>
            internal void ReadXml(System.Xml.XmlReader a)
            {

                if (a.MoveToAttribute("UnitLabel")) { UnitLabel = a.GetAttribute("UnitLabel"); }
                // double.Parse throws FormatException when the attribute text is not a number.
                if (a.MoveToAttribute("ConvresionFactor")) { ConvresionFactor = double.Parse(a.GetAttribute("ConvresionFactor"), System.Globalization.CultureInfo.InvariantCulture); }
                if (a.MoveToAttribute("FractionDisplayment")) { FractionDisplayment = ParseFractionStyle(a.GetAttribute("FractionDisplayment")); }
                if (a.MoveToAttribute("FractionSeparator")) { FractionSeparator = a.GetAttribute("FractionSeparator"); }

            }
        }


        /// <summary>
        /// Defines a number format list for a measurement.
        /// </summary>
        public class NumberFormatList
        {
            private IBrushList m_measureList;

            internal NumberFormatList(IBrushList value)
            {
                m_measureList = value;
            }

            /// <summary>
            /// Initializes a new instance of the NumberFormatList class.
            /// </summary>
            /// <param name="measure">Measure.</param>
            public NumberFormatList(Measure measure)
            {
                m_measureList = new ObjectReference((IObjectNode)measure.GetData());
            }

            internal IBrushList GetItems()
            {
                return m_measureList;
            }
            /// <summary>
            /// Appends an object.
            /// </summary>
            /// <param name="value">NumberFormat value.</param>
            public void Add(NumberFormat value)
            {
                GetItems().Add((PdfObject)value.GetData());
            }
            /// <summary>
            /// Inserts an object at the specified index of the array.
            /// </summary>
            /// <param name="index">Index value.</param>
            /// <param name="value">NumberFormat value.</param>
            public void Insert(int index, NumberFormat value)
            {
                // Indices here are 1-based. Insert(1, f) places f before the current first
                // element, at stored position 0.
                GetItems().Insert(value.GetData(), index - 1);
            }
            /// <summary>
            /// Removes an element at the specified index.
            /// </summary>
            /// <param name="index">Index value.</param>
            public void RemoveAt(int index)
            {
                // Uses the same 1-based rule as Insert, so RemoveAt(1) removes the first stored
                // element.
                GetItems().RemoveAt(index - 1);
            }
            /// <summary>
            /// Gets or sets the element at the specified index.
            /// </summary>
            /// <param name="index">Index value.</param>
            /// <returns>NumberFormat.</returns>
            public NumberFormat this[int index]
            {
                get
                {
                    // Each read builds a new NumberFormat over the stored dictionary, so two reads
                    // of the same index return two different wrapper objects.
                    NumberFormat measureDict = new NumberFormat(GetItems()[index - 1].ToDictionary());
                    return measureDict;
                }
                set
                {
                    GetItems()[index - 1] = value.GetData();
                }
            }
            /// <summary>
            /// Gets the number of element.
            /// </summary>
            public int Count
            {
                get
                {
                    // This is the stored length, so valid indexer positions run from 1 to Count.
                    return GetItems().GetLength();
                }
            }

            /// <summary>
            /// Write attributes to XML element.
            /// </summary>
            /// <param name="a">XML writer.</param>
            internal void WriteXml(System.Xml.XmlWriter a)
            {
                a.WriteStartElement("NumberFormatList");
                // Runs from 1 through Count inclusive because the indexer is 1-based. A list of 3
                // formats writes items 1, 2 and 3.
                for (int i = 1; i <= Count; i++)
                {
                    a.WriteStartElement("NumberFormat");
                    this[i].WriteXml(a);
                    a.WriteEndElement();
                }
                a.WriteEndElement();
            }
            /// <summary>
            /// Read properties from XML.
            /// </summary>
            /// <param name="a">XML reader.</param>
            internal void ReadXml(System.Xml.XmlReader a, Measure b)
            {
                while (a.Read())
                {
                    if (a.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (a.Name == "NumberFormat")
                        {
                            // Each NumberFormat element becomes a new format attached to measure b
                            // and is appended in document order.
                            NumberFormat nformat = new NumberFormat(b);
                            nformat.ReadXml(a);
                            Add(nformat);
                        }
                    }
                    if (a.NodeType == System.Xml.XmlNodeType.EndElement || a.IsEmptyElement)
                    {
                        if (a.Name == "NumberFormatList")
                        {
                            // Stops at the list's own end tag, so the enclosing loop goes on with
                            // the node after it.
                            break;
                        }
                    }
                }
            }
        }
    }


}
