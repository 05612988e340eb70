using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Container class to represent Measure dictionary of Line annotation.
    /// </summary>    
    public class Measure
    {
        /// <summary>
        /// Every accessor reads and writes this dictionary. It can be null only through the
        /// internal constructor, and the getters then return their defaults.
        /// </summary>
        private INameValueMap _dictionary;

        internal Measure(INameValueMap dictionary)
        {
            _dictionary = dictionary;
        }
        
        /// <summary>       
        /// Initializes a new instance of the <see cref="Measure"/> class.
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        public Measure(Annotation annotation)
        {
            _dictionary = new ActionDictionary((IDocumentContext)annotation.GetDictionary());
            // Type and Subtype are set at construction, so a measure created here carries them
            // even if no other entry is ever assigned.
            GetMeasureDictionary().Set("Type", new PdfName("Measure"));
            GetMeasureDictionary().Set("Subtype", new PdfName("RL"));
        }

        #region Accessors
        internal INameValueMap GetMeasureDictionary()
        {
            return _dictionary;
        }

        /// <summary>
        /// <para>The scale ratio for the line annotation</para>
        /// <para>The ratio will have form: 1 cm = 1 m where the units for left and right hand sides of the ratio can be different</para>
        /// <para>Gets the scale ratio defined by the R entry of the measure dictionary.</para>
        /// <para>Typical value for R entry is for example "1 in = 10 ft".</para> 
        /// <para>Returned value is not well formed string it's just a text component of the value.</para>
        /// </summary>
        public string ScaleRatio
        {
            get
            {
                // Stays null when there is no dictionary, no R entry, or R is not a string.
                string ret = null;
                if(GetMeasureDictionary() != null)
                {
                    if (GetMeasureDictionary().ContainsKey("R"))
                    {
                        var val = GetMeasureDictionary()["R"];
                        if(val != null)
                        {
                            if (val.GetString() != null)
                            {
                                ret = val.GetString().GetText();
                            }
                        }
                    }
                }
                return ret;
            }
            set
            {
                // Throws ArgumentException when no dictionary is held, whereas the getter returns
                // null in that case.
                CheckValidDictionary();
                GetMeasureDictionary().Set("R", new ContentStream2((IDocumentContext)GetMeasureDictionary(), value));
            }
        }
        private void CheckValidDictionary()
        {
            if (GetMeasureDictionary() == null)
            {
                throw new System.ArgumentException("Dictionary");
            }
        }
        /// <summary>    
        /// Gets or sets XFormat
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
        /// Gets or sets YFormat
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
        /// Gets or sets DistanceFormat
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
        /// Returns null when there is no dictionary, no entry under the name, or an entry that is
        /// not an array.
        /// </summary>
        private NumberFormatList GetNumberFormatList(string name)
        {
            NumberFormatList retVal = null;
            if(GetMeasureDictionary() != null)
            {
                if (GetMeasureDictionary().ContainsKey(name))
                {
                    IItemCollection2 retArr = GetMeasureDictionary()[name].GetArray();
                    if (retArr != null)
                    {
                        retVal = new NumberFormatList(retArr);
                    }
                }
            }
            return retVal;
        }

        private void SetNumberFormatList(string name, NumberFormatList list)
        {
            GetMeasureDictionary().Set(name, list.GetFormatArray());
        }

        /// <summary>    
        /// Gets or sets AreaFormat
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
        /// Gets or sets AngleFormat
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
        /// Gets or sets SlopeFormat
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
        /// Gets or sets the origin of the axis.
        /// </summary>
        /// <value>The origin.</value>
        public Point Origin
        {
            get
            {
                Point ret = null;
                if(GetMeasureDictionary() != null)
                {
                    if (GetMeasureDictionary().ContainsKey("O"))
                    {
                        IItemCollection2 arr = GetMeasureDictionary()["O"].GetArray();
                        if(arr != null)
                        {
                            // Needs at least two entries, and both must be numbers. An array [3 4]
                            // gives Point(3, 4) and extra entries are ignored. A shorter array or
                            // a non-numeric entry gives null.
                            if (arr.GetCount() > 1)
                            {
                                INumberValue dx = arr[0].GetNumber();
                                INumberValue dy = arr[1].GetNumber();
                                if(dx != null)
                                {
                                    if(dy != null)
                                    {
                                        ret = new Point(dx.ToDouble(), dy.ToDouble());
                                    }
                                }
                            }
                        }
                    }
                }
                return ret;
            }
            set
            {
                GetMeasureDictionary().Set("O", new AnnotationsChangedNotice((IDocumentContext)GetMeasureDictionary(), new INode2[] { new CosNumberObject(value.X), new CosNumberObject(value.Y) }));
            }
        }
        
        /// <summary>
        /// Gets or sets XY Factor which determines the rise over run with line eaqual to 1.
        /// </summary>
        public double XYFactor
        {
            get
            {
                if (GetMeasureDictionary() != null)
                {
                    if (GetMeasureDictionary().ContainsKey("M"))
                    {
                        if (GetMeasureDictionary()["M"].GetNumber() != null)
                        {
                            return GetMeasureDictionary()["M"].GetNumber().ToDouble();
                        }
                    }
                }
                // Returns 1 when there is no dictionary, no M entry, or M is not a number.
                return 1;
            }
            set
            {
                GetMeasureDictionary().Set("M", new CosNumberObject(value));
            }
        }
        #endregion

        #region Serialize
        internal void WriteXml(XmlWriter writer)
        {
            // Each part is written only when its key exists, because the getter returns null for a
            // missing list.
            if (GetMeasureDictionary().ContainsKey("R"))
            {
                // Attributes must be written before any child element is started. Moving this
                // below the format elements would make XmlWriter throw.
                writer.WriteAttributeString(StringTable3.GetString(-1480422653), ScaleRatio);
            }
            if (GetMeasureDictionary().ContainsKey("A"))
            {
                writer.WriteStartElement(StringTable3.GetString(-1480422603));
                AreaFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetMeasureDictionary().ContainsKey("D"))
            {
                writer.WriteStartElement(StringTable3.GetString(-1480422617));
                DistanceFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetMeasureDictionary().ContainsKey("X"))
            {
                writer.WriteStartElement(StringTable3.GetString(-1480422435));
                XFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetMeasureDictionary().ContainsKey("Y"))
            {
                writer.WriteStartElement(StringTable3.GetString(-1480422454));
                YFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        internal void ReadXml(XmlReader reader)
        {
            int depth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            if (reader.MoveToAttribute(StringTable3.GetString(-1480422653)))
            {
                ScaleRatio = reader.GetAttribute(StringTable3.GetString(-1480422653));
            }
            // Read moves off the attribute selected by MoveToAttribute and on to the following
            // nodes. Each recognised element replaces any list already stored under that key.
            if (isEmpty)
            {
                return;
            }
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                {
                    break;
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == StringTable3.GetString(-1480422603))
                    {
                        // The new empty list is stored under its key first. The next call goes
                        // through the getter again, which rereads the array held under that key
                        // and adds the parsed formats to it.
                        AreaFormat = new NumberFormatList(this);
                        AreaFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == StringTable3.GetString(-1480422617))
                    {
                        DistanceFormat = new NumberFormatList(this);
                        DistanceFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == StringTable3.GetString(-1480422435))
                    {
                        XFormat = new NumberFormatList(this);
                        XFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == StringTable3.GetString(-1480422454))
                    {
                        YFormat = new NumberFormatList(this);
                        YFormat.ReadXml(reader, this);
                    }
                }
            }
        }
        #endregion

        #region NumberFormat
        /// <summary>     
        /// NumberFormat
        /// </summary>
        public class NumberFormat
        {
            /// <summary>
            /// Can be null only through the internal constructor, in which case the getters return
            /// their defaults.
            /// </summary>
            private INameValueMap _dictionary;

            internal NumberFormat(INameValueMap dictionary)
            {
                _dictionary = dictionary;
            }
            
            /// <summary>    
            /// Initializes a new instance of the <see cref="NumberFormat"/> class.
            /// </summary>
            public NumberFormat(Measure measure)
            {
                // The measure does not reference this new format dictionary until it is added to a
                // NumberFormatList and that list is assigned to one of the format properties.
                _dictionary = new ActionDictionary((IDocumentContext)measure.GetMeasureDictionary());
                _dictionary.Set("Type", new PdfName("NumberFormat"));
            }
            #region  Accessors
            internal INameValueMap GetDictionary()
            {
                return _dictionary;
            }

            /// <summary>
            /// String value that specifying the label for the units. 
            /// </summary>
            public string UnitLabel
            {
                get
                {
                    string ret = null;
                    if(_dictionary != null)
                    {
                        if (_dictionary.ContainsKey("U"))
                        {
                            var val = _dictionary["U"];
                            if(val.GetString() != null)
                            {
                                ret = val.GetString().GetText();
                            }
                        }
                    }
                    return ret;
                }
                set
                {
                    // With no dictionary the assignment is silently dropped, unlike ScaleRatio,
                    // which throws.
                    if (_dictionary != null)
                    {
                        _dictionary.Set("U", new ContentStream2((IDocumentContext)_dictionary, value));
                    }
                }
            }
            /// <summary>
            /// A conversion factor that shall be multiplied
            /// by a distance expressed in default user space
            /// units in order to convert the measurement to
            /// display units. The resulting display units
            /// shall be those identified by the U entry in the
            /// same dyctionary. The value of this entry shall
            /// be a positive number
            /// </summary>
            public double ConvresionFactor
            {
                get
                {
                    // Returns 1 when there is no C entry, so a missing factor leaves distances
                    // unscaled.
                    double ret = 1;
                    if(GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("C") && GetDictionary()["C"].GetNumber() != null)
                        {
                            ret = GetDictionary()["C"].GetNumber().ToDouble();
                        }
                    }
                    return ret;
                }
                set
                {
                    GetDictionary().Set("C", new CosNumberObject(value));
                }
            }

            /// <summary>
            /// Fraction style used for output of measurement results.
            /// </summary>
            public enum FractionStyle
            {
                /// <summary>
                /// Decimal values are shown with separator and there is no fraction.
                /// </summary>
                ShowAsDecimal,
                /// <summary>
                /// Fractional value is shown if possible. Doesn't work for angles
                /// (Angle always shows as decimal value)
                /// </summary>
                ShowAsFraction,
                /// <summary>
                /// Decimal value is round to closest degree of precision.
                /// </summary>
                Round,
                /// <summary>
                /// Decimal value gets truncated to smaller or equal to the given figure
                /// </summary>
                Truncate                
            }
            
            /// <summary>
            /// Matching is exact and case-sensitive against the enum names that WriteXml writes.
            /// Any other text, including "round" in lower case or null, yields Round, not the
            /// ShowAsDecimal default that the getter uses.
            /// </summary>
            internal FractionStyle ParseFractionStyle(string style)
            {
                if (style == FractionStyle.ShowAsFraction.ToString())
                    return FractionStyle.ShowAsFraction;
                if (style == FractionStyle.Round.ToString())
                    return FractionStyle.Round;
                if (style == FractionStyle.ShowAsDecimal.ToString())
                    return FractionStyle.ShowAsDecimal;
                if (style == FractionStyle.Truncate.ToString())
                    return FractionStyle.Truncate;
                else
                    return FractionStyle.Round;
            }
            /// <summary>
            /// Get or sets the FractionDisplayment used to show measured value.
            /// Default is FractionDisplayment.ShowAsDecimal.
            /// </summary>
            public FractionStyle FractionDisplayment
            {
                set
                {
                    // ShowAsDecimal, and any value outside the four named styles, falls through to
                    // "D".
                    string style = "D";
                    switch (value)
                    {
                        case FractionStyle.Round:
                            style = "R";
                            break;
                        case FractionStyle.ShowAsFraction:
                            style = "F";
                            break;
                        case FractionStyle.Truncate:
                            style = "T";
                            break;
                    }
                    GetDictionary().Set("F", new PdfName(style));
                }
                get
                {
                    var ret = FractionStyle.ShowAsDecimal;
                    if(GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("F"))
                        {
                            var val = GetDictionary()["F"].GetName();
                            if(val != null)
                            {
                                // Any name other than F, R or T, including D, reads as
                                // ShowAsDecimal.
                                var str = val.ToString();
                                if(str == "F")
                                {
                                    ret = FractionStyle.ShowAsFraction;
                                }
                                else if(str == "R")
                                {
                                    ret = FractionStyle.Round;
                                }
                                else if(str == "T")
                                {
                                    ret = FractionStyle.Truncate;
                                }
                            }
                        }
                    }
                    return ret;
                }
            }

            /// <summary>
            /// Absolute value of the smallest displayed
            /// unit, which may differ from the real
            /// measurement accuracy. Specify it in terms of
            /// the decimal equivalent of the desired
            /// fraction.
            /// </summary>
            public int Precision
            {
                get
                {
                    // Returns 100 when there is no dictionary, D is absent, or D is not a number.
                    int ret = 100;
                    if(GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("D"))
                        {
                            var valObj = GetDictionary()["D"].GetNumber();
                            if(valObj != null)
                            {
                                ret = valObj.ToInt32();
                            }
                        }
                    }
                    return ret;
                }
                set
                {
                    GetDictionary().Set("D", new CosNumberObject((double)value));
                }
            }

            /// <summary>
            /// In fractional display mode, the smallest
            /// fraction to show, expressed as a positive
            /// integer. If FD flag is false the value is the
            /// maximum denominator. Default value: 16.
            /// </summary>
            public int Denominator
            {
                get
                {
                    // Returns 16 when there is no dictionary, D is absent, or D is not a number.
                    int ret = 16;
                    if(GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("D"))
                        {
                            var val = GetDictionary()["D"].GetNumber();
                            if(val != null)
                            {
                                ret = val.ToInt32();
                            }
                        }
                    }
                    return ret;
                }
                set
                {
                    GetDictionary().Set("D", new CosNumberObject((double)value));
                }
            }

            /// <summary>
            /// Get or sets Boolean value indicating whether to show all fractions
            /// with the denominator value shown for "D" above, or if fewer digits
            /// may be used for fractions that don't need them to be exact.
            /// </summary>
            /// <value>if set to <c>true</c> [force denominator].</value>
            public bool ForceDenominator
            {
                get
                {
                    // Returns false when there is no dictionary, FD is absent, or FD is not a
                    // boolean.
                    bool ret = false;
                    if(GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey("FD"))
                        {
                            var val = GetDictionary()["FD"].GetBool();
                            if(val != null)
                            {
                                ret = val.IsEnabled();
                            }
                        }
                    }
                    return ret;
                }
                set
                {
                    GetDictionary().Set("FD", new BooleanObject(value));
                }
            }

            /// <summary>
            /// Returns null when there is no dictionary or the entry is absent.
            /// </summary>
            private string GetString(string name)
            {
                string ret = null;
                if(GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey(name))
                    {
                        ret = GetDictionary()[name].GetString().GetText();
                    }
                }
                return ret;
            }        
            /// <summary>
            /// String to be used as the thousands separator.
            /// </summary>
            public string ThousandsSeparator
            {
                get
                {
                    return GetString("RT");
                }
                set
                {                    
                    GetDictionary().Set("RT", new ContentStream2((IDocumentContext)GetDictionary(), value));
                }
            }

            /// <summary>
            /// String to be used as the fraction separator.
            /// </summary>
            public string FractionSeparator
            {
                get
                {
                    return GetString("RD");
                }
                set
                {
                    GetDictionary().Set("RD", new ContentStream2((IDocumentContext)GetDictionary(), value));
                }
            }
            /// <summary>
            /// String to be used as the unit prefix
            /// </summary>
            public string BeforeText
            {
                get
                {
                    return GetString("PS");
                }
                set
                {
                    GetDictionary().Set("PS", new ContentStream2((IDocumentContext)GetDictionary(), value));
                }
            }

            /// <summary>
            /// String to be used as the unit suffix.
            /// </summary>
            public string AfterText
            {
                get
                {
                    return GetString("SS");                    
                }
                set
                {                    
                    GetDictionary().Set("SS", new ContentStream2((IDocumentContext)GetDictionary(), value));
                }
            }
            #endregion

            #region Serialize
            internal void WriteXml(XmlWriter w)
            {
                // Only entries present in the dictionary are written, so reading the XML back does
                // not turn getter defaults into stored values.
                if(GetDictionary().ContainsKey("U"))
                {
                    w.WriteAttributeString("UnitLabel", UnitLabel);
                }
                if(GetDictionary().ContainsKey("C"))
                {
                    // Invariant culture keeps the decimal point a period, so 0.5 is written as
                    // "0.5" in every locale. ReadXml parses it back with the same culture.
                    w.WriteAttributeString("ConvresionFactor", ConvresionFactor.ToString(CultureInfo.InvariantCulture));
                }                
                if(GetDictionary().ContainsKey("F"))
                {
                    // Writes the enum name, such as "Truncate", which ParseFractionStyle maps back
                    // when reading.
                    w.WriteAttributeString("FractionDisplayment", FractionDisplayment.ToString());                  
                }                
                if(GetDictionary().ContainsKey("RD"))
                {
                    w.WriteAttributeString("FractionSeparator", FractionSeparator);
                }
            }

            internal void ReadXml(XmlReader r)
            {
                // Each attribute is optional. A missing one leaves its entry unset, so the getters
                // return their defaults, for example 1 for the conversion factor.
                if(r.MoveToAttribute("UnitLabel"))
                {
                    UnitLabel = r.GetAttribute("UnitLabel");
                }

                if(r.MoveToAttribute("ConvresionFactor"))
                {
                    ConvresionFactor = double.Parse(r.GetAttribute("ConvresionFactor"), CultureInfo.InvariantCulture);
                }

                if(r.MoveToAttribute("FractionDisplayment"))
                {
                    FractionDisplayment = ParseFractionStyle(r.GetAttribute("FractionDisplayment"));
                }
                if(r.MoveToAttribute("FractionSeparator"))
                {
                    FractionSeparator = r.GetAttribute("FractionSeparator");
                }
            }

            #endregion
        }
        #endregion

        #region NumberFormatList
        
        /// <summary>        
        /// List of NumberFormat
        /// </summary>        
        public class NumberFormatList
        {
            /// <summary>
            /// Element i of the list, counted from 1, is element i-1 of this array.
            /// </summary>
            private IItemCollection2 _array;
            internal NumberFormatList(IItemCollection2 array)
            {
                _array = array;
            }

            /// <summary>    
            /// Initializes a new instance of the <see cref="NumberFormatList"/> class.
            /// </summary>                
            public NumberFormatList(Measure measure)
            {
                // The measure does not reference this array until the list is assigned to one of
                // its format properties.
                _array = new AnnotationsChangedNotice((IDocumentContext)measure.GetMeasureDictionary());
            }
            
            ///<summary>
            /// Accessor to underlying array object
            /// </summary>
            internal IItemCollection2 GetFormatArray()
            {
                return _array;
            }
            /// <summary>    
            /// Adds NumberFormat to the array
            /// </summary>
            public void Add(NumberFormat value)
            {
                _array.Add(value.GetDictionary());
            }
            /// <summary>    
            /// Inserts a NumberFormat object at the specified index in array
            /// </summary>   
            public void Insert(int index, NumberFormat value)
            {
                // Positions are 1-based, so index 1 inserts at the front of the underlying array
                // (position 0). The array call takes the item first and the position second.
                _array.Insert(value.GetDictionary(), index - 1);
            }
            /// <summary>    
            /// Removes NumberFormat object from array at the specified index
            /// </summary>
            public void RemoveAt(int index)
            {
                // Positions are 1-based, as in Insert, so RemoveAt(1) removes the first element.
                _array.RemoveAt(index - 1);
            }
            /// <summary>    
            /// Gets Measure.NumberFormat at specified index and set
            /// </summary>
            public NumberFormat this[int index]
            {
                // Positions are 1-based, so this[1] reads underlying element 0. Each read wraps
                // that element's dictionary in a new NumberFormat, and changes made through the
                // returned object act on that element.
                get
                {
                    NumberFormat ret = new NumberFormat(_array[index - 1].GetDictionary());
                    return ret;
                }
                set
                {
                    _array[index - 1] = value.GetDictionary();
                }
            }

            /// <summary>    
            /// Gets count of array
            /// </summary>
            public int Count
            {
                get
                {
                    int ret = _array.GetCount();
                    return ret;
                }
            }

            /// <summary>    
            /// Serializes the number format list.
            /// </summary>
            internal void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement("NumberFormatList");
                // Runs from 1 to Count inclusive because the indexer is 1-based. With Count 3 it
                // writes this[1], this[2] and this[3]. An empty list still writes an empty
                // NumberFormatList element.
                for(int i = 1; i <= Count; i++)
                {
                    writer.WriteStartElement("NumberFormat");
                    this[i].WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            /// <summary>    
            /// Deserializes the number format list.
            /// </summary>
            internal void ReadXml(XmlReader reader, Measure m)
            {
                while(reader.Read())
                {
                    if(reader.NodeType == XmlNodeType.Element && reader.Name == "NumberFormat")
                    {
                        // Each NumberFormat element becomes a new format dictionary, appended in
                        // document order.
                        var nf = new NumberFormat(m);
                        nf.ReadXml(reader);
                        Add(nf);
                    }
                    // Stops at the end of this list, so the caller's loop resumes with the next
                    // sibling element and its nodes are not consumed here.
                    if((reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement) && reader.Name == "NumberFormatList")
                    {
                        break;
                    }
                }
            }
        }
        #endregion              
    }
}
