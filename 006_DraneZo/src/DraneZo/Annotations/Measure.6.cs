/*
 * Wraps a document dictionary that holds measurement settings for an annotation and exposes its
 * entries as typed properties, with nested types for a single number format and a one-based list
 * of formats. Getters read the wrapped dictionary each time and fall back to null or a fixed
 * default when an entry is missing or of another kind, while setters write new node objects
 * straight into it. NumberFormat and NumberFormatList build their dictionary or array with the
 * measure's dictionary as parent. A list becomes part of the measure only once it is assigned
 * through one of the format properties. WriteXml and ReadXml carry the scale ratio and four of the
 * format lists to and from XML, each list as a container element holding one element per format.
 */
using System.Globalization;
using System.Xml;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Holds no state beyond the wrapped dictionary; every property goes back to it on each read.
    /// </summary>
    public class Measure
    {
        /// <summary>
        /// Can be null only through the internal constructor; getters then return their defaults,
        /// and the ScaleRatio setter throws through EnsureDictionary.
        /// </summary>
        private IMutableDictionary dictionary;

        /// <summary>
        /// Wraps an existing dictionary, such as one read from a document, without adding any
        /// entries.
        /// </summary>
        internal Measure(IMutableDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Builds a new dictionary whose parent is the annotation's engine object, then writes two
        /// fixed name entries, so a fresh measure carries them before any property is set.
        /// </summary>
        public Measure(Annotation annotation)
        {
            // The cast needs the engine object to be an IDocumentNode; otherwise it throws an
            // InvalidCastException.
            dictionary = new PdfDictionary((IDocumentNode)annotation.GetEngineObject());
            GetDictionary().Set(StringTable.GetString(1815064704), new PdfName(StringTable.GetString(1814527139)));
            GetDictionary().Set(StringTable.GetString(1814580992), new PdfName(StringTable.GetString(1814513506)));
        }

        internal IMutableDictionary GetDictionary()
        {
            return dictionary;
        }

        /// <summary>
        /// Returns null unless the dictionary exists, holds the key, and the node there yields text
        /// through GetFilter; a node of another kind reads as null instead of throwing.
        /// </summary>
        public string ScaleRatio
        {
            get
            {
                string ratio = null;
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey(StringTable.GetString(1815041365)))
                    {
                        IPdfNode node = GetDictionary()[StringTable.GetString(1815041365)];
                        if (node != null)
                        {
                            if (node.GetFilter() != null)
                            {
                                ratio = node.GetFilter().GetText();
                            }
                        }
                    }
                }
                return ratio;
            }
            set
            {
                // Checked first so a measure with no dictionary fails with an ArgumentException
                // instead of calling Set on null.
                EnsureDictionary();
                // Stored as an ElementIdEntry parented to this dictionary, which the getter reads
                // back through GetFilter().GetText().
                GetDictionary().Set(StringTable.GetString(1815041365), new ElementIdEntry((IDocumentNode)GetDictionary(), value));
            }
        }

        /// <summary>
        /// Guard used by the ScaleRatio setter; it throws when the measure was built over a null
        /// dictionary.
        /// </summary>
        private void EnsureDictionary()
        {
            if (GetDictionary() == null)
            {
                throw new System.ArgumentException(StringTable.GetString(1814513515));
            }
        }

        /// <summary>
        /// Each format-list property pairs a table key with GetFormatList and SetFormatList; the
        /// key is the only thing that differs between them.
        /// </summary>
        public Measure.NumberFormatList XFormat
        {
            get { return GetFormatList(StringTable.GetString(1814946678)); }
            set { SetFormatList(StringTable.GetString(1814946678), value); }
        }

        public Measure.NumberFormatList YFormat
        {
            get { return GetFormatList(StringTable.GetString(1814946686)); }
            set { SetFormatList(StringTable.GetString(1814946686), value); }
        }

        public Measure.NumberFormatList DistanceFormat
        {
            get { return GetFormatList(StringTable.GetString(1815056092)); }
            set { SetFormatList(StringTable.GetString(1815056092), value); }
        }

        /// <summary>
        /// Returns null when there is no dictionary, no entry under key, or the entry gives no
        /// array through GetBorder. Otherwise it wraps the stored array in a new NumberFormatList,
        /// whose Add, Insert and RemoveAt calls go to that array.
        /// </summary>
        private Measure.NumberFormatList GetFormatList(string key)
        {
            Measure.NumberFormatList formats = null;
            if (GetDictionary() != null)
            {
                if (GetDictionary().ContainsKey(key))
                {
                    INodeList list = GetDictionary()[key].GetBorder();
                    if (list != null)
                    {
                        formats = new Measure.NumberFormatList(list);
                    }
                }
            }
            return formats;
        }

        /// <summary>
        /// Stores the list's array under key and replaces any earlier entry; a list made with the
        /// public NumberFormatList constructor joins the measure only through this call.
        /// </summary>
        private void SetFormatList(string key, Measure.NumberFormatList formats)
        {
            GetDictionary().Set(key, formats.GetList());
        }

        public Measure.NumberFormatList AreaFormat
        {
            get { return GetFormatList(StringTable.GetString(1815062432)); }
            set { SetFormatList(StringTable.GetString(1815062432), value); }
        }

        public Measure.NumberFormatList AngleFormat
        {
            get { return GetFormatList(StringTable.GetString(1814946966)); }
            set { SetFormatList(StringTable.GetString(1814946966), value); }
        }

        public Measure.NumberFormatList SlopeFormat
        {
            get { return GetFormatList(StringTable.GetString(1814946958)); }
            set { SetFormatList(StringTable.GetString(1814946958), value); }
        }

        /// <summary>
        /// Reads the first two elements of the stored array as X and Y. Fewer than two elements, or
        /// either element giving no number through GetOptions, yields null; further elements are
        /// ignored. For example, an array of 72 and 144 gives a Point at (72, 144).
        /// </summary>
        public Point Origin
        {
            get
            {
                Point origin = null;
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey(StringTable.GetString(1814947006)))
                    {
                        INodeList list = GetDictionary()[StringTable.GetString(1814947006)].GetBorder();
                        if (list != null)
                        {
                            if (list.GetCount() > 1)
                            {
                                IVectorMetrics x = list[0].GetOptions();
                                IVectorMetrics y = list[1].GetOptions();
                                if (x != null)
                                {
                                    if (y != null)
                                    {
                                        origin = new Point(x.GetDoubleValue(), y.GetDoubleValue());
                                    }
                                }
                            }
                        }
                    }
                }
                return origin;
            }
            set
            {
                // target and parent are the same dictionary: the new array is created as its child
                // and then stored in it.
                IMutableDictionary target = GetDictionary();
                string key = StringTable.GetString(1814947006);
                IMutableDictionary parent = GetDictionary();
                IPdfNode[] coordinates = new IPdfNode[2];
                // Only X and Y are written, so a later read returns exactly these two coordinates.
                coordinates[0] = new PdfNumber(value.X);
                coordinates[1] = new PdfNumber(value.Y);
                target.Set(key, new PdfArray((IDocumentNode)parent, coordinates));
            }
        }

        /// <summary>
        /// Defaults to 1 when the dictionary is null, the entry is absent, or the entry gives no
        /// number through GetOptions.
        /// </summary>
        public double XYFactor
        {
            get
            {
                if (GetDictionary() != null
                    && GetDictionary().ContainsKey(StringTable.GetString(1814513481))
                    && GetDictionary()[StringTable.GetString(1814513481)].GetOptions() != null)
                {
                    return GetDictionary()[StringTable.GetString(1814513481)].GetOptions().GetDoubleValue();
                }
                return 1d;
            }
            set
            {
                GetDictionary().Set(StringTable.GetString(1814513481), new PdfNumber(value));
            }
        }

        /// <summary>
        /// Expects the caller to have opened the measure element. The scale ratio goes out as an
        /// attribute of that element, so it must come before any child element starts. The lists
        /// follow in the fixed order area, distance, X and Y, each only when its key is present.
        /// </summary>
        internal void WriteXml(XmlWriter writer)
        {
            if (GetDictionary().ContainsKey(StringTable.GetString(1815041365)))
            {
                writer.WriteAttributeString(StringTable.GetString(1814513503), ScaleRatio);
            }
            if (GetDictionary().ContainsKey(StringTable.GetString(1815062432)))
            {
                writer.WriteStartElement(StringTable.GetString(1814513453));
                // Each list writes its own container element inside this wrapper, which gives
                // wrapper, then container, then one element per format.
                AreaFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetDictionary().ContainsKey(StringTable.GetString(1815056092)))
            {
                writer.WriteStartElement(StringTable.GetString(1814513467));
                DistanceFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetDictionary().ContainsKey(StringTable.GetString(1814946678)))
            {
                writer.WriteStartElement(StringTable.GetString(1814513429));
                XFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (GetDictionary().ContainsKey(StringTable.GetString(1814946686)))
            {
                writer.WriteStartElement(StringTable.GetString(1814513636));
                YFormat.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        internal void ReadXml(XmlReader reader)
        {
            // Depth and IsEmptyElement are taken before MoveToAttribute, because once the reader
            // sits on an attribute node its depth is one greater and it no longer describes the
            // element itself.
            int depth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            if (reader.MoveToAttribute(StringTable.GetString(1814513503)))
            {
                // The ScaleRatio setter runs EnsureDictionary, so when the attribute is present,
                // reading into a measure with no dictionary throws here.
                ScaleRatio = reader.GetAttribute(StringTable.GetString(1814513503));
            }
            // Reads up to the measure's own end element, so following nodes are left to the
            // caller. Each recognised child element replaces that list rather than appending to
            // it.
            if (isEmpty)
            {
                return;
            }
            while (reader.Read())
            {
                // The depth test ends the loop only at the measure's own end tag, not at the end
                // tags of the nested list elements, which lie deeper.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                {
                    break;
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Each branch first stores a new empty array under its key through the setter,
                    // then reads formats into the list that the getter returns for that key.
                    if (reader.Name == StringTable.GetString(1814513453))
                    {
                        AreaFormat = new Measure.NumberFormatList(this);
                        AreaFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == StringTable.GetString(1814513467))
                    {
                        DistanceFormat = new Measure.NumberFormatList(this);
                        DistanceFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == StringTable.GetString(1814513429))
                    {
                        XFormat = new Measure.NumberFormatList(this);
                        XFormat.ReadXml(reader, this);
                    }
                    if (reader.Name == StringTable.GetString(1814513636))
                    {
                        YFormat = new Measure.NumberFormatList(this);
                        YFormat.ReadXml(reader, this);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one number-format dictionary; like Measure it caches nothing, and each getter
        /// falls back to a default when its entry is missing or of another kind.
        /// </summary>
        public class NumberFormat
        {
            private IMutableDictionary dictionary;

            internal NumberFormat(IMutableDictionary dictionary)
            {
                this.dictionary = dictionary;
            }

            /// <summary>
            /// Creates a dictionary parented to the measure's dictionary and writes one fixed name
            /// entry; the format belongs to no list until it is added through a NumberFormatList.
            /// </summary>
            public NumberFormat(Measure measure)
            {
                dictionary = new PdfDictionary((IDocumentNode)measure.GetDictionary());
                dictionary.Set(StringTable.GetString(1815064704), new PdfName(StringTable.GetString(1814513727)));
            }

            internal IMutableDictionary GetDictionary()
            {
                return dictionary;
            }

            /// <summary>
            /// With a null dictionary the getter returns null and the setter drops the value,
            /// whereas the other setters in this class call Set directly.
            /// </summary>
            public string UnitLabel
            {
                get
                {
                    string label = null;
                    if (dictionary != null)
                    {
                        if (dictionary.ContainsKey(StringTable.GetString(1814946974)))
                        {
                            IPdfNode node = dictionary[StringTable.GetString(1814946974)];
                            if (node.GetFilter() != null)
                            {
                                label = node.GetFilter().GetText();
                            }
                        }
                    }
                    return label;
                }
                set
                {
                    if (dictionary != null)
                    {
                        dictionary.Set(StringTable.GetString(1814946974), new ElementIdEntry((IDocumentNode)dictionary, value));
                    }
                }
            }

            /// <summary>
            /// Defaults to 1 when the dictionary is null, the entry is missing, or the entry gives
            /// no number through GetOptions.
            /// </summary>
            public double ConvresionFactor
            {
                get
                {
                    double factor = 1d;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(StringTable.GetString(1814947054)) && GetDictionary()[StringTable.GetString(1814947054)].GetOptions() != null)
                        {
                            factor = GetDictionary()[StringTable.GetString(1814947054)].GetOptions().GetDoubleValue();
                        }
                    }
                    return factor;
                }
                set
                {
                    GetDictionary().Set(StringTable.GetString(1814947054), new PdfNumber(value));
                }
            }

            /// <summary>
            /// Maps an enum member name, as WriteXml produces through ToString, back to the member.
            /// The match is exact and case-sensitive, and any other text, null included, falls back
            /// to Round. For example, "Truncate" gives Truncate, while "truncate" gives Round.
            /// </summary>
            internal Measure.NumberFormat.FractionStyle ParseFractionStyle(string value)
            {
                if (value == Measure.NumberFormat.FractionStyle.ShowAsFraction.ToString())
                {
                    return Measure.NumberFormat.FractionStyle.ShowAsFraction;
                }
                if (value == Measure.NumberFormat.FractionStyle.Round.ToString())
                {
                    return Measure.NumberFormat.FractionStyle.Round;
                }
                if (value == Measure.NumberFormat.FractionStyle.ShowAsDecimal.ToString())
                {
                    return Measure.NumberFormat.FractionStyle.ShowAsDecimal;
                }
                if (value == Measure.NumberFormat.FractionStyle.Truncate.ToString())
                {
                    return Measure.NumberFormat.FractionStyle.Truncate;
                }
                return Measure.NumberFormat.FractionStyle.Round;
            }

            /// <summary>
            /// Stored as a name entry, not as the enum's number. The setter picks one table string
            /// per style, keeping its initial string for ShowAsDecimal and any value outside the
            /// enum. The getter compares the stored text with the strings used for the other three
            /// styles, and any other name, or a missing entry, reads as ShowAsDecimal.
            /// </summary>
            public Measure.NumberFormat.FractionStyle FractionDisplayment
            {
                get
                {
                    Measure.NumberFormat.FractionStyle style = Measure.NumberFormat.FractionStyle.ShowAsDecimal;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(StringTable.GetString(1814947070)))
                        {
                            IStringValue styleValue = GetDictionary()[StringTable.GetString(1814947070)].GetAnnotations();
                            if (styleValue != null)
                            {
                                string styleName = styleValue.ToString();
                                if (styleName == StringTable.GetString(1814947070))
                                {
                                    style = Measure.NumberFormat.FractionStyle.ShowAsFraction;
                                }
                                else if (styleName == StringTable.GetString(1815041365))
                                {
                                    style = Measure.NumberFormat.FractionStyle.Round;
                                }
                                else if (styleName == StringTable.GetString(1814946966))
                                {
                                    style = Measure.NumberFormat.FractionStyle.Truncate;
                                }
                            }
                        }
                    }
                    return style;
                }
                set
                {
                    string styleName = StringTable.GetString(1815056092);
                    // A value outside the enum, such as a cast 7, matches no case and keeps the
                    // string used for ShowAsDecimal.
                    switch (value)
                    {
                        case Measure.NumberFormat.FractionStyle.Round:
                            styleName = StringTable.GetString(1815041365);
                            break;
                        case Measure.NumberFormat.FractionStyle.ShowAsFraction:
                            styleName = StringTable.GetString(1814947070);
                            break;
                        case Measure.NumberFormat.FractionStyle.Truncate:
                            styleName = StringTable.GetString(1814946966);
                            break;
                    }
                    GetDictionary().Set(StringTable.GetString(1814947070), new PdfName(styleName));
                }
            }

            /// <summary>
            /// Defaults to 100 when the entry is missing or gives no number; the setter writes the
            /// int as a double, and GetIntValue turns it back into an int on reading.
            /// </summary>
            public int Precision
            {
                get
                {
                    int precision = 100;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(StringTable.GetString(1815056092)))
                        {
                            IVectorMetrics number = GetDictionary()[StringTable.GetString(1815056092)].GetOptions();
                            if (number != null)
                            {
                                precision = number.GetIntValue();
                            }
                        }
                    }
                    return precision;
                }
                set
                {
                    GetDictionary().Set(StringTable.GetString(1815056092), new PdfNumber((double)value));
                }
            }

            /// <summary>
            /// Defaults to 16 under the same conditions as Precision.
            /// </summary>
            public int Denominator
            {
                get
                {
                    int denominator = 16;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(StringTable.GetString(1815056092)))
                        {
                            IVectorMetrics number = GetDictionary()[StringTable.GetString(1815056092)].GetOptions();
                            if (number != null)
                            {
                                denominator = number.GetIntValue();
                            }
                        }
                    }
                    return denominator;
                }
                set
                {
                    GetDictionary().Set(StringTable.GetString(1815056092), new PdfNumber((double)value));
                }
            }

            /// <summary>
            /// Defaults to false when the entry is missing or GetCollection yields nothing for it;
            /// the setter stores a PdfBoolean.
            /// </summary>
            public bool ForceDenominator
            {
                get
                {
                    bool force = false;
                    if (GetDictionary() != null)
                    {
                        if (GetDictionary().ContainsKey(StringTable.GetString(1814513674)))
                        {
                            IActivatable flag = GetDictionary()[StringTable.GetString(1814513674)].GetCollection();
                            if (flag != null)
                            {
                                force = flag.IsActive();
                            }
                        }
                    }
                    return force;
                }
                set
                {
                    GetDictionary().Set(StringTable.GetString(1814513674), new PdfBoolean(value));
                }
            }

            /// <summary>
            /// Shared getter for the four text properties. It returns null when there is no
            /// dictionary or no entry under key, and otherwise reads the node's text through
            /// GetFilter.
            /// </summary>
            private string GetStringValue(string key)
            {
                string text = null;
                if (GetDictionary() != null)
                {
                    if (GetDictionary().ContainsKey(key))
                    {
                        text = GetDictionary()[key].GetFilter().GetText();
                    }
                }
                return text;
            }

            /// <summary>
            /// Each of the four text setters stores an ElementIdEntry parented to this format's
            /// dictionary, the form that GetStringValue reads back.
            /// </summary>
            public string ThousandsSeparator
            {
                get { return GetStringValue(StringTable.GetString(1814532931)); }
                set { GetDictionary().Set(StringTable.GetString(1814532931), new ElementIdEntry((IDocumentNode)GetDictionary(), value)); }
            }

            public string FractionSeparator
            {
                get { return GetStringValue(StringTable.GetString(1814847265)); }
                set { GetDictionary().Set(StringTable.GetString(1814847265), new ElementIdEntry((IDocumentNode)GetDictionary(), value)); }
            }

            public string BeforeText
            {
                get { return GetStringValue(StringTable.GetString(1814513683)); }
                set { GetDictionary().Set(StringTable.GetString(1814513683), new ElementIdEntry((IDocumentNode)GetDictionary(), value)); }
            }

            public string AfterText
            {
                get { return GetStringValue(StringTable.GetString(1814532390)); }
                set { GetDictionary().Set(StringTable.GetString(1814532390), new ElementIdEntry((IDocumentNode)GetDictionary(), value)); }
            }

            /// <summary>
            /// Writes four entries as attributes of the element the caller has opened, each only
            /// when its key is present. The factor uses the invariant culture, so 0.5, for example,
            /// is written as "0.5" under any current culture.
            /// </summary>
            internal void WriteXml(XmlWriter writer)
            {
                if (GetDictionary().ContainsKey(StringTable.GetString(1814946974)))
                {
                    writer.WriteAttributeString(StringTable.GetString(1814513688), UnitLabel);
                }
                if (GetDictionary().ContainsKey(StringTable.GetString(1814947054)))
                {
                    writer.WriteAttributeString(StringTable.GetString(1814513897), ConvresionFactor.ToString(CultureInfo.InvariantCulture));
                }
                if (GetDictionary().ContainsKey(StringTable.GetString(1814947070)))
                {
                    // Writes the enum member name, which is the form ParseFractionStyle expects on
                    // reading.
                    writer.WriteAttributeString(StringTable.GetString(1814513857), FractionDisplayment.ToString());
                }
                if (GetDictionary().ContainsKey(StringTable.GetString(1814847265)))
                {
                    writer.WriteAttributeString(StringTable.GetString(1814513828), FractionSeparator);
                }
            }

            /// <summary>
            /// Reads the same four attributes from the current element and passes each present one
            /// through its setter, so the dictionary must exist. The reader is left on the last
            /// attribute it moved to.
            /// </summary>
            internal void ReadXml(XmlReader reader)
            {
                if (reader.MoveToAttribute(StringTable.GetString(1814513688)))
                {
                    UnitLabel = reader.GetAttribute(StringTable.GetString(1814513688));
                }
                if (reader.MoveToAttribute(StringTable.GetString(1814513897)))
                {
                    // Parsing with the invariant culture matches WriteXml; text that is not a
                    // number makes double.Parse throw a FormatException.
                    ConvresionFactor = double.Parse(reader.GetAttribute(StringTable.GetString(1814513897)), CultureInfo.InvariantCulture);
                }
                if (reader.MoveToAttribute(StringTable.GetString(1814513857)))
                {
                    FractionDisplayment = ParseFractionStyle(reader.GetAttribute(StringTable.GetString(1814513857)));
                }
                if (reader.MoveToAttribute(StringTable.GetString(1814513828)))
                {
                    FractionSeparator = reader.GetAttribute(StringTable.GetString(1814513828));
                }
            }

            /// <summary>
            /// The numeric values are never stored: the document holds a name per style, and the
            /// XML holds the member name.
            /// </summary>
            public enum FractionStyle : int
            {
                ShowAsDecimal = 0,
                ShowAsFraction = 1,
                Round = 2,
                Truncate = 3,
            }
        }

        /// <summary>
        /// Exposes an array of format dictionaries through one-based indexes, so public index i
        /// maps to array position i - 1. With three formats, this[1] is position 0 and this[3] is
        /// position 2, and Insert(1, f) puts f before the first format.
        /// </summary>
        public class NumberFormatList
        {
            private INodeList list;

            internal NumberFormatList(INodeList list)
            {
                this.list = list;
            }

            /// <summary>
            /// Creates an empty array parented to the measure's dictionary; it is not stored in the
            /// measure until it is assigned to one of the format properties.
            /// </summary>
            public NumberFormatList(Measure measure)
            {
                list = new PdfArray((IDocumentNode)measure.GetDictionary());
            }

            internal INodeList GetList()
            {
                return list;
            }

            public void Add(Measure.NumberFormat value)
            {
                list.Add(value.GetDictionary());
            }

            /// <summary>
            /// The underlying Insert takes the node first and the zero-based position second.
            /// </summary>
            public void Insert(int index, Measure.NumberFormat value)
            {
                list.Insert(value.GetDictionary(), index - 1);
            }

            public void RemoveAt(int index)
            {
                list.RemoveAt(index - 1);
            }

            public Measure.NumberFormat this[int index]
            {
                get
                {
                    // Each access wraps the element's root dictionary in a new NumberFormat.
                    return new Measure.NumberFormat(list[index - 1].GetRoot());
                }
                set
                {
                    // Replaces the element at that position with the format's own dictionary.
                    list[index - 1] = value.GetDictionary();
                }
            }

            public int Count
            {
                get { return list.GetCount(); }
            }

            /// <summary>
            /// Writes a container element and then one child element per format, in list order; the
            /// loop runs from 1 to Count inclusive to match the one-based indexer.
            /// </summary>
            internal void WriteXml(XmlWriter writer)
            {
                writer.WriteStartElement(StringTable.GetString(1814513853));
                for (int i = 1; i <= Count; i++)
                {
                    writer.WriteStartElement(StringTable.GetString(1814513814));
                    this[i].WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// Reads forward from the current node and adds a format for each item element,
            /// stopping at the container's end tag or at a container written as an empty element.
            /// Each new format gets the measure's dictionary as parent before Add puts it into this
            /// list.
            /// </summary>
            internal void ReadXml(XmlReader reader, Measure measure)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == StringTable.GetString(1814513814))
                    {
                        Measure.NumberFormat format = new Measure.NumberFormat(measure);
                        format.ReadXml(reader);
                        Add(format);
                    }
                    // The IsEmptyElement test covers a container with no items, which has no
                    // separate end tag to stop on.
                    if ((reader.NodeType == XmlNodeType.EndElement || reader.IsEmptyElement) && reader.Name == StringTable.GetString(1814513853))
                    {
                        break;
                    }
                }
            }
        }
    }
}
