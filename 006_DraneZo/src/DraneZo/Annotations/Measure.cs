/*
 * Wraps a key/value dictionary node that stores measurement settings for an annotation: a scale
 * ratio string, several lists of number formats, an origin point and an XY factor. Each property
 * reads its own key, returns a default or null when the entry is missing or has the wrong kind,
 * and writes by replacing the entry through AddChild. The nested NumberFormat wraps one format
 * dictionary, and NumberFormatList wraps an array of such dictionaries with 1-based indexing.
 * WriteXml and ReadXml convert the scale ratio and the area, distance, X and Y lists to and from
 * XML. ReadXml relies on each list reader stopping at its own end element, so the outer loop can
 * go on scanning siblings.
 */
using System;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class to work with Measurement Dictionary
    /// </summary>
       public class Measure
    {
        /// <summary>
        /// Backing dictionary for every property. It can be null when built through the internal
        /// constructor, which is why the getters check for null before reading.
        /// </summary>
        private INamedValueMap m_Parameters;
		/// <summary>
		/// Wraps an existing dictionary as it is; no entries are added or checked.
		/// </summary>
		internal Measure(INamedValueMap parameters)
        {
            this.m_Parameters = parameters;
        }
		
        /// <summary>
        /// Initializes new instance of the <see cref="Measure"/> class.
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        public Measure(DraneZo.Annotations.Annotation annotation)
        {
            // Builds a fresh dictionary in the annotation's document context and seeds two
            // path-reference entries, so a new Measure already carries those keys before any
            // property is set.
            m_Parameters = new DictionaryNode((DocumentContext)annotation.GetDocumentContext());
            GetDictionary().AddChild(MessageLookup.GetString(1580725613),
                new PathReference(MessageLookup.GetString(1581202887)));
            GetDictionary().AddChild(MessageLookup.GetString(1580230355),
                new PathReference(MessageLookup.GetString(1581208927)));
        }

        /// <summary>
        /// Single access point for the backing map, also used by the nested classes to get the
        /// document context for the nodes they create.
        /// </summary>
        internal INamedValueMap GetDictionary()
        {
            return m_Parameters;
        }

        /// <summary>Ratio such as printed distance measurements correspond to real-world distances.</summary>
        ///         
        /// <value>Ratio as string.</value>
        public string ScaleRatio
        {
            get
            {
                // Yields null when the dictionary is null, the key is absent, or the entry is not
                // a text value.
                string retVal = null;
                if (GetDictionary() != null && GetDictionary().ContainsKey(MessageLookup.GetString(1580666656)))
                {
                    IStreamObject directObject =
                        GetDictionary()[MessageLookup.GetString(1580666656)];
                    if (directObject != null && directObject.GetEpg() != null)
                    {
                        retVal = directObject.GetEpg().ReadToken();
                    }
                }

                return retVal;
            }

            set
            {
                // Throws ArgumentException when there is no backing dictionary, before AddChild
                // would be called on null.
                ValidateDictionary();
                GetDictionary().AddChild(MessageLookup.GetString(1580666656),
                    new EncodedText2((DocumentContext)GetDictionary(), value));
            }
        }

        /// <summary>
        /// Guard used by the ScaleRatio setter; the other setters call AddChild without it.
        /// </summary>
        private void ValidateDictionary()
        {
            if (GetDictionary() == null)
                throw new System.ArgumentException(MessageLookup.GetString(1581208918));
        }

        /// <summary>Format of value labels in X UnitConversion Dictionaries.</summary>
        /// 
        /// <value>Format as NumberFormatList.</value>
        public NumberFormatList XFormat
        {
            // All six format properties share GetNumberFormatList and SetNumberFormatList and
            // differ only in the key they pass.
            get { return this.GetNumberFormatList(MessageLookup.GetString(1580565930)); }
            set { this.SetNumberFormatList(MessageLookup.GetString(1580565930), value); }
        }


        /// <summary>Format of value labels in Y UnitConversion Dictionaries.</summary>
        /// 
        /// <value>Format as NumberFormatList.</value>
        public NumberFormatList YFormat
        {
            get { return this.GetNumberFormatList(MessageLookup.GetString(1580565922)); }
            set { this.SetNumberFormatList(MessageLookup.GetString(1580565922), value); }
        }

        /// <summary>Format of value shown when specifying distances.</summary>
        /// 
        /// <value>Format as NumberFormatList.</value>
        public NumberFormatList DistanceFormat
        {
            get { return this.GetNumberFormatList(MessageLookup.GetString(1580717241)); }
            set { this.SetNumberFormatList(MessageLookup.GetString(1580717241), value); }
        }

        /// <summary>
        /// Returns null when the dictionary is null, the key is absent, or the stored entry is not
        /// an array; otherwise it wraps that array in a new NumberFormatList on each call.
        /// </summary>
        private NumberFormatList GetNumberFormatList(string key)
        {
            NumberFormatList retVal = null;
            if (GetDictionary() != null)
            {
                if (GetDictionary().ContainsKey(key))
                {
                    IMutableNodeList array = GetDictionary()[key].GetSdl();
                    if (array != null)
                    {
                        retVal = new NumberFormatList(array);
                    }
                }
            }

            return retVal;
        }


        private void SetNumberFormatList(string key, NumberFormatList value)
        {
            // Stores the list's underlying array under the key and replaces any earlier entry. The
            // value must be non-null because its items are read.
            GetDictionary().AddChild(key, (IStreamObject)value.GetItems());
        }

        /// <summary>Format of area values.</summary>
        /// <returns>Format as NumberFormatList.</returns>
        public DraneZo.Annotations.Measure.NumberFormatList AreaFormat
        {
            get { return this.GetNumberFormatList(MessageLookup.GetString(1580727373)); }
            set { this.SetNumberFormatList(MessageLookup.GetString(1580727373), value); }
        }

        /// <summary> Format of angle values.</summary>
        /// 
        /// <value>Format as NumberFormatList.</value>
        public DraneZo.Annotations.Measure.NumberFormatList AngleFormat
        {
            get { return this.GetNumberFormatList(MessageLookup.GetString(1580565898)); }
            set { this.SetNumberFormatList(MessageLookup.GetString(1580565898), value); }
        }

        /// <summary>Format of slope values.</summary>
        /// 
        /// <value>Format as NumberFormatList.</value>
        public DraneZo.Annotations.Measure.NumberFormatList SlopeFormat
        {
            get { return this.GetNumberFormatList(MessageLookup.GetString(1580566002)); }
            set { this.SetNumberFormatList(MessageLookup.GetString(1580566002), value); }
        }

        /// <summary>Origin of the coordinate system for measuring X, Y, A and S values.</summary>
        /// 
        /// <value>Point showing the origin.</value>
        public Point Origin
        {
            get
            {
                // Null unless the stored entry is an array whose first two items are both numeric.
                Point retVal = null;
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565986)))
                    {
                        IMutableNodeList array =
                            GetDictionary()[MessageLookup.GetString(1580565986)].GetSdl();
                        if (array != null)
                        {
                            // An array with zero or one item gives null. Items after the second
                            // are ignored, so [3, 4, 9] gives the point (3, 4).
                            if (array.GetCount() > 1)
                            {
                                INumericValue realX = array[0].GetSm();
                                INumericValue realY = array[1].GetSm();
                                if (realX != null && realY != null)
                                {
                                    retVal = new Point(realX.DoubleValue(),
                                        realY.DoubleValue());
                                }
                            }
                        }
                    }
                }

                return retVal;
            }

            set
            {
                // Writes a fresh two-element numeric array built from value.X and value.Y, so
                // value must be non-null.
                this.GetDictionary().AddChild(MessageLookup.GetString(1580565986),
                    new JsonArrayNode((DocumentContext)this.GetDictionary(),
                        new IStreamObject[2]
                        {
                            new NumericValue4((double) value.X),
                            new NumericValue4((double) value.Y)
                        }));
            }
        }

        /// <summary>Factor to convert X axis's values to Y axis's values before measuring a slope</summary>
        /// <remarks>This factor is 1.0 if it is not specified</remarks>
        public double XYFactor
        {
            get
            {
                // Defaults to 1.0 when the dictionary is null, the key is absent, or the entry is
                // not numeric. A stored 2.5 is returned as 2.5.
                if (GetDictionary() != null && GetDictionary().ContainsKey(MessageLookup.GetString(1581208944)))
                {
                    INumericValue real =
                        GetDictionary()[MessageLookup.GetString(1581208944)].GetSm();
                    if (real != null)
                        return real.DoubleValue();
                }

                return 1.0;
            }

            set
            {
                this.GetDictionary().AddChild(MessageLookup.GetString(1581208944),
                    new NumericValue4(value));
            }
        }

        internal void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            // The scale ratio is written first because XmlWriter only accepts attributes before
            // the element gets any child content.
            if (GetDictionary().ContainsKey(MessageLookup.GetString(1580666656)))
            {
                xmlWriter.WriteAttributeString(MessageLookup.GetString(1581208842), this.ScaleRatio);
            }

            if (GetDictionary().ContainsKey(MessageLookup.GetString(1580727373)))
            {
                // Each list present in the dictionary gets its own wrapper element, and the list
                // then writes its own inner element and items.
                xmlWriter.WriteStartElement(MessageLookup.GetString(1581208852));
                this.AreaFormat.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }

            if (GetDictionary().ContainsKey(MessageLookup.GetString(1580717241)))
            {
                xmlWriter.WriteStartElement(MessageLookup.GetString(1581208870));
                this.DistanceFormat.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }

            if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565930)))
            {
                xmlWriter.WriteStartElement(MessageLookup.GetString(1581209036));
                this.XFormat.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }

            if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565922)))
            {
                xmlWriter.WriteStartElement(MessageLookup.GetString(1581209053));
                this.YFormat.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
            }
        }

        internal void ReadXml(System.Xml.XmlReader xmlReader)
        {
            // Depth and IsEmptyElement are read before MoveToAttribute, because once the reader is
            // on an attribute it no longer reports on the element itself.
            int depth = xmlReader.Depth;
            bool isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.MoveToAttribute(MessageLookup.GetString(1581208842)))
            {
                this.ScaleRatio = xmlReader.GetAttribute(MessageLookup.GetString(1581208842));
            }

            // Runs up to the measure's own end element. Each list reader stops at its own end
            // element, and scanning then continues here.
            if (isEmpty)
            {
                // A self-closing element has no children and no end element, so reading on would
                // consume the nodes that follow it.
                return;
            }
            while (xmlReader.Read())
            {
                // Stops only at an end element at the measure's starting depth; nested end
                // elements are deeper and are passed over.
                if (xmlReader.NodeType == System.Xml.XmlNodeType.EndElement && xmlReader.Depth == depth)
                {
                    break;
                }
                if (xmlReader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (xmlReader.Name == MessageLookup.GetString(1581208852))
                    {
                        // Installs an empty list under the key first, then fills the list returned
                        // by the property from the reader.
                        this.AreaFormat = new DraneZo.Annotations.Measure.NumberFormatList(this);
                        this.AreaFormat.ReadXml(xmlReader, this);
                    }

                    if (xmlReader.Name == MessageLookup.GetString(1581208870))
                    {
                        this.DistanceFormat = new DraneZo.Annotations.Measure.NumberFormatList(this);
                        this.DistanceFormat.ReadXml(xmlReader, this);
                    }

                    if (xmlReader.Name == MessageLookup.GetString(1581209036))
                    {
                        this.XFormat = new DraneZo.Annotations.Measure.NumberFormatList(this);
                        this.XFormat.ReadXml(xmlReader, this);
                    }

                    if (xmlReader.Name == MessageLookup.GetString(1581209053))
                    {
                        this.YFormat = new DraneZo.Annotations.Measure.NumberFormatList(this);
                        this.YFormat.ReadXml(xmlReader, this);
                    }
                }
            }
        }

        /// <summary>
        /// Class to work with Number Format in Measure
        /// </summary>
        public class NumberFormat
        {
            /// <summary>
            /// Backing dictionary for one number format; it can be null when wrapped through the
            /// internal constructor.
            /// </summary>
            private INamedValueMap m_Parameters;

			internal NumberFormat(INamedValueMap dictionary)
            {
                this.m_Parameters = dictionary;
            }

            /// <summary>
            /// Initializes new instance of the <see cref="NumberFormat"/> class.
            /// </summary>
            /// <param name="measure">The measure.</param>
            public NumberFormat(Measure measure)
            {
                // Creates a dictionary in the same document context as the measure and seeds it
                // with one path-reference entry.
                this.m_Parameters = new DictionaryNode((DocumentContext)measure.GetDictionary());
                this.m_Parameters.AddChild(MessageLookup.GetString(1580725613),
                    new PathReference(MessageLookup.GetString(1581206058)));
            }

            internal INamedValueMap GetDictionary()
            {
                return this.m_Parameters;
            }

            /// <summary>Abbreviation to display after the converted value.</summary>
            /// 
            /// <value>String value.</value>
            /// <returns>String value.</returns>
            public string UnitLabel
            {
                get
                {
                    // Null when there is no dictionary or no entry; an entry that is not text also
                    // gives null.
                    string retVal = null;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565890)))
                        {
                            IStreamObject directObject =
                                GetDictionary()[MessageLookup.GetString(1580565890)];
                            if (directObject.GetEpg() != null)
                            {
                                retVal = directObject.GetEpg().ReadToken();
                            }
                        }
                    }

                    return retVal;
                }

                set
                {
                    // Unlike most setters here, this does nothing when the dictionary is null
                    // instead of calling AddChild.
                    if (GetDictionary() != null)
                    {
                        this.GetDictionary().AddChild(MessageLookup.GetString(1580565890),
                            new EncodedText2((DocumentContext)GetDictionary(), value));
                    }
                }
            }

            /// <summary>Conversion factor used to convert real-world coordinates to default user space units.</summary>
            /// 
            /// <value>Conversion factor value.</value>
            public double ConvresionFactor
            {
                get
                {
                    // Defaults to 1 when the entry is missing or not numeric.
                    double retVal = 1d;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565778)) && GetDictionary()[MessageLookup.GetString(1580565778)].GetSm() != null)
                        {
                            retVal = GetDictionary()[MessageLookup.GetString(1580565778)]
                                .GetSm()
                                .DoubleValue();
                        }
                    }

                    return retVal;
                }

                set
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1580565778),
                        new NumericValue4(value));
                }
            }

            /// <summary>
            /// Maps the enum member names produced by FractionStyle.ToString back to values, as
            /// written by WriteXml. For example "Truncate" gives Truncate.
            /// </summary>
            internal FractionStyle ParseFractionStyle(string value)
            {
                if (value == FractionStyle.ShowAsFraction.ToString())
                {
                    return FractionStyle.ShowAsFraction;
                }

                if (value == FractionStyle.Round.ToString())
                {
                    return FractionStyle.Round;
                }

                if (value == FractionStyle.ShowAsDecimal.ToString())
                {
                    return FractionStyle.ShowAsDecimal;
                }

                if (value == FractionStyle.Truncate.ToString())
                {
                    return FractionStyle.Truncate;
                }

                // Any text that is not one of the four member names, including null, falls back to
                // Round.
                return FractionStyle.Round;
            }

            /// <summary>
            /// Defines how to display fractional values.
            /// </summary>
            public Measure.NumberFormat.FractionStyle FractionDisplayment
            {
                get
                {
                    // ShowAsDecimal is returned when the entry is missing, is not a name, or its
                    // text matches none of the three compared strings.
                    var fd = FractionStyle.ShowAsDecimal;

                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565794)))
                        {
                            INamedValue tmp =
                                GetDictionary()[MessageLookup.GetString(1580565794)].GetYuv();

                            if (tmp != null)
                            {
                                string text = tmp.ToString();
                                if (text == MessageLookup.GetString(1580565794))
                                {
                                    fd = FractionStyle.ShowAsFraction;
                                }
                                else if (text == MessageLookup.GetString(1580666656))
                                {
                                    fd = FractionStyle.Round;
                                }
                                else if (text == MessageLookup.GetString(1580565898))
                                {
                                    fd = FractionStyle.Truncate;
                                }
                            }
                        }
                    }

                    return fd;
                }

                set
                {
                    // Starts with the same string the ShowAsDecimal case uses, so a value outside
                    // the four cases is stored as decimal.
                    string fvalue = MessageLookup.GetString(1580717241);

                    switch (value)
                    {
                        case FractionStyle.ShowAsDecimal:
                            fvalue = MessageLookup.GetString(1580717241);
                            break;

                        case FractionStyle.ShowAsFraction:
                            fvalue = MessageLookup.GetString(1580565794);
                            break;

                        case FractionStyle.Round:
                            fvalue = MessageLookup.GetString(1580666656);
                            break;
                        case FractionStyle.Truncate:
                            fvalue = MessageLookup.GetString(1580565898);
                            break;
                    }

                    // The choice is stored as a path reference under a single key, replacing any
                    // earlier choice.
                    this.GetDictionary().AddChild(MessageLookup.GetString(1580565794),
                        new PathReference(
                            fvalue));
                }
            }

            /// <summary>Inverse of the decimal-rounding precision to use when displaying formatted saved measurements.
            /// The value shall be an integer that is a power of 10 (for example, 10, 100, 1000, and so on).</summary>
            /// <value>The precision.</value>
            public int Precision
            {
                get
                {
                    // Defaults to 100 when the entry is missing or not numeric.
                    int retVal = 100;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(MessageLookup.GetString(1580717241)))
                        {

                            INumericValue real =
                                GetDictionary()[MessageLookup.GetString(1580717241)].GetSm();
                            if (real != null)
                                retVal = real.IntValue();
                        }
                    }

                    return retVal;
                }

                set
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1580717241),
                        new NumericValue4((double) value));
                }
            }

            /// <summary>Denominator for fractional display. The valid values shall be integers that are powers of 10 (10, 100, and so on).</summary>
            /// 
            /// <value>Denominator of fraction.</value>
            public int Denominator
            {
                get
                {
                    // Defaults to 16 when the entry is missing or not numeric.
                    int retVal = 16;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(MessageLookup.GetString(1580717241)))
                        {

                            INumericValue real =
                                GetDictionary()[MessageLookup.GetString(1580717241)].GetSm();
                            if (real != null)
                                retVal = real.IntValue();
                        }
                    }

                    return retVal;
                }

                set
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1580717241),
                        new NumericValue4((double) value));
                }
            }

            /// <summary>
            /// Specifies whether The denominator in a fractional display should always be displayed as specified.
            /// If false, displaying shall be done using a denominator less than or equal
            /// to the one specified when it yields an exact result.
            /// </summary>
            public bool ForceDenominator
            {
                get
                {
                    // Defaults to false when the entry is missing or is not a flag value.
                    bool retVal = false;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(MessageLookup.GetString(1581206071)))
                        {
                            IFlagValue boolean =
                                GetDictionary()[MessageLookup.GetString(1581206071)].GetFwk();
                            if (boolean != null)
                                retVal = boolean.GetFlag();
                        }
                    }

                    return retVal;
                }

                set
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1581206071),
                        new PdfBoolean(value));
                }
            }

            /// <summary>
            /// Gives null when the dictionary is null or the key is absent; otherwise it reads the
            /// entry as text.
            /// </summary>
            private string GetStringFromDictionary(string key)
            {
                string retVal = null;
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey(key))
                        retVal = GetDictionary()[key].GetEpg().ReadToken();
                }

                return retVal;
            }

            /// <summary>Symbol string for the thousands separator to be displayed while formatting values.</summary>
            /// 
            /// <value>The thousands separator.</value>
            public string ThousandsSeparator
            {
                get { return GetStringFromDictionary(MessageLookup.GetString(1581196711)); }
                set
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1581196711),
                        new EncodedText2((DocumentContext)GetDictionary(), value));
                }
            }


            /// <summary>Symbol string for the fractional separator to be displayed while
            /// formatting values as a fraction.</summary>
            /// 
            /// <value>Fraction Separator.</value>
            public string FractionSeparator
            {
                get { return GetStringFromDictionary(MessageLookup.GetString(1580470087)); }
                set
                {
                    GetDictionary().AddChild(MessageLookup.GetString(1580470087),
                        new EncodedText2((DocumentContext)GetDictionary(), value));
                }
            }

            /// <summary>Prefix text to be displayed before formatted values.</summary>
            /// 
            /// <value>Prefix as string.</value>
            public string BeforeText
            {
                get { return GetStringFromDictionary(MessageLookup.GetString(1581206222)); }
                set { GetDictionary().AddChild(MessageLookup.GetString(1581206222), new EncodedText2((DocumentContext)GetDictionary(), value)); }
            }

            /// <summary>
            /// Postfix text to be displayed after formatted values.
            /// </summary>
            public string AfterText
            {
                get { return GetStringFromDictionary(MessageLookup.GetString(1581196872)); }
                set { GetDictionary().AddChild(MessageLookup.GetString(1581196872), new EncodedText2((DocumentContext)GetDictionary(), value)); }
            }

            /// <summary>
            /// Writes only unit label, conversion factor, fraction style and fraction separator,
            /// and only for keys that are present. The caller has already opened the element these
            /// attributes belong to.
            /// </summary>
            internal void WriteXml(System.Xml.XmlWriter xmlWriter)
            {
                if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565890)))
                {
                    xmlWriter.WriteAttributeString(MessageLookup.GetString(1581206209), this.UnitLabel);
                }

                if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565778)))
                {
                    // The invariant culture keeps the decimal point stable, so 0.5 is written as
                    // "0.5" on any machine and ReadXml can parse it back.
                    xmlWriter.WriteAttributeString(MessageLookup.GetString(1581206224),
                        this.ConvresionFactor.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

                if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565794)))
                {
                    // Writes the enum member name, such as "ShowAsFraction", which
                    // ParseFractionStyle turns back into the value.
                    xmlWriter.WriteAttributeString(MessageLookup.GetString(1581206264),
                        this.FractionDisplayment.ToString());
                }

                if (GetDictionary().ContainsKey(MessageLookup.GetString(1580470087)))
                {
                    xmlWriter.WriteAttributeString(MessageLookup.GetString(1581206173),
                        this.FractionSeparator);
                }
            }

            /// <summary>
            /// Leaves the reader on the last attribute it found. The list reader's next Read call
            /// then moves on from there.
            /// </summary>
            internal void ReadXml(System.Xml.XmlReader xmlReader)
            {
                if (xmlReader.MoveToAttribute(MessageLookup.GetString(1581206209)))
                {
                    UnitLabel = xmlReader.GetAttribute(MessageLookup.GetString(1581206209));
                }

                if (xmlReader.MoveToAttribute(MessageLookup.GetString(1581206224)))
                {
                    // double.Parse throws FormatException on text that is not a number in
                    // invariant format.
                    ConvresionFactor = double.Parse(xmlReader.GetAttribute(MessageLookup.GetString(1581206224)),
                        System.Globalization.CultureInfo.InvariantCulture);
                }

                if (xmlReader.MoveToAttribute(MessageLookup.GetString(1581206264)))
                {
                    FractionDisplayment = ParseFractionStyle((xmlReader.GetAttribute(MessageLookup.GetString(1581206264))));
                }

                if (xmlReader.MoveToAttribute(MessageLookup.GetString(1581206173)))
                {
                    FractionSeparator = xmlReader.GetAttribute(MessageLookup.GetString(1581206173));
                }
            }

            /// <summary>
            /// Defines how to display fractional values.
            /// </summary>
            public enum FractionStyle
            {
                /// <summary>
                /// Show values with D (decimal) format.
                /// </summary>
                ShowAsDecimal = 0,
                /// <summary>
                /// Show values with F (fractional) format.
                /// </summary>
                ShowAsFraction = 1,
                /// <summary>
                /// Round values with the method specified.
                /// </summary> 
                Round = 2,
                /// <summary>
                /// Truncate values with the method specified.
                /// </summary>
                Truncate = 3
            }
        }

        /// <summary>
        /// Class to work with List of Number Format in Measure
        /// </summary>
        public class NumberFormatList
        {
            /// <summary>
            /// Array of format dictionaries; public indexes run from 1 to Count.
            /// </summary>
            private IMutableNodeList m_Parameters;

            internal NumberFormatList(IMutableNodeList a)
            {
                this.m_Parameters = a;
            }

            /// <summary>
            /// Initializes new instance of the <see cref="NumberFormatList"/> class.
            /// </summary>
            /// <param name="measure">The measure.</param>
            public NumberFormatList(DraneZo.Annotations.Measure measure)
            {
                // Creates an empty array in the measure's document context; the caller stores it
                // through a Measure format property.
                this.m_Parameters = new JsonArrayNode((DocumentContext)measure.GetDictionary());
            }

            internal IMutableNodeList GetItems()
            {
                return this.m_Parameters;
            }

            /// <summary>
            /// Add a NumberFormat.
            /// </summary>
            /// <param name="value">NumberFormat to add.</param>
            public void Add(DraneZo.Annotations.Measure.NumberFormat value)
            {
                // Appends the format's own dictionary, so later changes made through that
                // NumberFormat show up in this list.
                this.m_Parameters.Add((IStreamObject) value.GetDictionary());
            }

            /// <summary>
            /// Insert a NumberFormat at given index
            /// </summary>
            /// <param name="index">The index.</param>
            /// <param name="value">NumberFormat to insert.</param>
            public void Insert(int index, DraneZo.Annotations.Measure.NumberFormat value)
            {
                // The index is 1-based: Insert(1, x) places x at underlying position 0, before the
                // current first item.
                this.m_Parameters.Insert(value.GetDictionary(), index - 1);
            }

            /// <summary>
            /// Remove the NumberFormat at given index.
            /// </summary>
            /// <param name="index">index to remove value</param>
            public void RemoveAt(int index)
            {
                // 1-based as well: RemoveAt(1) removes underlying item 0.
                this.m_Parameters.RemoveAt(index - 1);
            }

            /// <summary>
            /// Gets or sets the <see cref="NumberFormat"/> at the specified index.
            /// </summary>
            public DraneZo.Annotations.Measure.NumberFormat this[int index]
            {
                get
                {
                    // Each read builds a new NumberFormat wrapper over the stored dictionary;
                    // this[1] wraps underlying item 0.
                    DraneZo.Annotations.Measure.NumberFormat numberFormat =
                        new Measure.NumberFormat(this.m_Parameters[index - 1].GetOsu());
                    return numberFormat;
                }

                // Replaces the item at the 1-based position with the given format's dictionary.
                set { this.m_Parameters[index - 1] = value.GetDictionary(); }
            }

            /// <summary>
            /// Gets the count.
            /// </summary>
            /// <value>The count.</value>
            public int Count
            {
                get
                {
                    // Count is the size of the underlying array, so the valid public indexes are 1
                    // through Count.
                    return this.m_Parameters.GetCount();
                }
            }

            /// <summary>
            /// Writes an inner list element with one child element per format. Each format writes
            /// its attributes into that child.
            /// </summary>
            internal void WriteXml(System.Xml.XmlWriter xmlWriter)
            {
                xmlWriter.WriteStartElement(MessageLookup.GetString(1581206180));
                // The loop runs from 1 to Count to match the 1-based indexer.
                for (int i = 1; i <= this.Count; i++)
                {
                    xmlWriter.WriteStartElement(MessageLookup.GetString(1581206195));
                    this[i].WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteEndElement();
            }

            /// <summary>
            /// Expects to be called with the reader on the wrapper element; it reads forward until
            /// the inner list element closes.
            /// </summary>
            internal void ReadXml(System.Xml.XmlReader xmlReader, DraneZo.Annotations.Measure m_Measure)
            {
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == System.Xml.XmlNodeType.Element &&
                        xmlReader.Name == MessageLookup.GetString(1581206195))
                    {
                        // Each item element becomes a new format in the measure's document
                        // context, filled from its attributes and then appended.
                        var nf = new Measure.NumberFormat(m_Measure);
                        nf.ReadXml(xmlReader);
                        Add(nf);
                    }

                    // Ends at the list's end element or at a self-closing list element, leaving
                    // the outer Measure.ReadXml loop to continue from there.
                    if ((xmlReader.NodeType == System.Xml.XmlNodeType.EndElement || xmlReader.IsEmptyElement) &&
                        xmlReader.Name == MessageLookup.GetString(1581206180))
                        break;
                }
            }
        }
    }
}
