/*
 * Models a line annotation whose end points, ending styles, leader lines, caption settings,
 * interior color and measure data are all stored as entries of the annotation's underlying
 * dictionary, with each property reading or rewriting its own entry. The start and end points
 * share one four-number L array, so each point setter rebuilds the whole array from the other
 * point's current value. XFDF export writes an attribute only for entries present in the
 * dictionary, and import reads attributes back through the same properties. Appearance generation
 * fits the line into its rectangle, pads the form box by a margin derived from the line ending
 * size, and emits stroke operators for the line and both endings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Class representing the Line annotation
    /// </summary>
    public sealed class LineAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cache for the Measure property, filled lazily from the Measure dictionary entry or set
        /// directly by the Measure setter.
        /// </summary>
        private Measure measure;

        #region constructors & destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:LineAnnotation"/> class.
        /// </summary>
        /// <param name="document">The document in which the annotation will be added.</param>
        /// <param name="start">Starting point of the line.</param>
        /// <param name="end">Ending point of the line.</param>
        public LineAnnotation(Document document, Point start, Point end)
            : base(document)
        {
            // The subtype entry is written first so that the dictionary is already marked as a
            // line annotation before the point setters add the L array.
            GetEngineDictionary().SetChild(PdfName.Subtype, new PathReference("Line"));
            // Starting is assigned before Ending because each point setter rebuilds the full L
            // array from the other point. Here the first write pairs the start with whatever
            // Ending currently reads, and the second write then completes the array with both real
            // points.
            this.Starting = start;
            this.Ending = end;
            // Width and height are the absolute spans of the two points. For example, start
            // (10,20) and end (40,5) give Width 30 and Height 15.
            this.Width = Math.Abs(Starting.X - Ending.X);
            this.Height = Math.Abs(Starting.Y - Ending.Y);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="T:LineAnnotation"/> class.
        /// </summary>
        /// <param name="page">Page in which the annotation will be placed.</param>
        /// <param name="rect">Rectangle where annotation will be shown.</param>
        /// <param name="start">Starting point of the line.</param>
        /// <param name="end">Ending point of the line.</param>
        public LineAnnotation(Page page, Rectangle rect, Point start, Point end) : base(page, rect)
        {
            // This constructor takes its rectangle from the caller and does not derive Width or
            // Height from the points.
            GetEngineDictionary().SetChild(PdfName.Subtype, new PathReference("Line"));
            this.Starting = start;
            this.Ending = end;
        }
        #endregion

        /// <include file='ExamplesDescriptions.xml' path='ExampleDescriptions/Example[@name="Annotations"]/*' />
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: the visitor's overload for LineAnnotation is chosen by the static
            // type of this.
            visitor.Visit(this);
        }

        /// <summary>
        /// Intent of line annotation (PDF 1.7).
        /// </summary>
        public LineIntent Intent
        {
            // Reads the IT entry as text and converts it with LineIntentConverter. Whatever the
            // converter returns for a missing entry is the result.
            get => LineIntentConverter.ParseLineIntent(CommonHelpers.GetTextEntry(GetEngineDictionary(), PdfName.IT));
            set
            {
                // Assigning the default intent leaves the dictionary unchanged, so an existing IT
                // entry stays in place.
                if (value != default(LineIntent))
                {
                    GetEngineDictionary().AddChild(PdfName.IT, new PathReference(LineIntentConverter.GetLineIntentName(value)));
                }
            }
        }

        #region Public properties

        #region Xfdf
        internal override void WriteXfdfContent(XmlWriter xmlTextWriter)
        {
            double tempDouble;

            // Emits the line element, then the shared annotation attributes, then the
            // line-specific attributes, then child elements, and finally closes the element.
            xmlTextWriter.WriteStartElement(XfdfElementName.Line);
            this.WriteXfdfAttributes(xmlTextWriter);

            if (!GetEngineDictionary().ContainsKey(PdfName.L))
            {
                // Start and End are always written, so the L entry must exist before any point
                // attribute is produced.
                throw new PdfException("\"L\" entry in line annotation dictionary is required.");
            }

            xmlTextWriter.WriteAttributeString(XfdfAttName.Start, string.Format(this.numberFormat, "{0},{1}", Starting.X, Starting.Y));
            xmlTextWriter.WriteAttributeString(XfdfAttName.End, string.Format(this.numberFormat, "{0},{1}", Ending.X, Ending.Y));
            // Head and tail are written together from the single LE array; index 0 is the start
            // style and index 1 the end style.
            if (GetEngineDictionary().ContainsKey(PdfName.LE))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.Head, LineEndingConverter.ToName(StartingStyle));
                xmlTextWriter.WriteAttributeString(XfdfAttName.Tail, LineEndingConverter.ToName(EndingStyle));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.IC))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.InteriorColor, this.InteriorColor.ToString());
            }

            if (GetEngineDictionary().ContainsKey(PdfName.LL))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.LeaderLine, (tempDouble = this.LeaderLine).ToString(this.numberFormat));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.LLE))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.LeaderLineExtension, (tempDouble = this.LeaderLineExtension).ToString(this.numberFormat));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.Cap))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.Cap, this.ShowCaption ? XfdfValue.True : XfdfValue.False);
            }

            if (GetEngineDictionary().ContainsKey(PdfName.IT))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.IntentName, LineIntentConverter.GetLineIntentText(this.Intent));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.LLO))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.LeaderLineOffset, (tempDouble = this.LeaderLineOffset).ToString(this.numberFormat));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.CP))
            {
                xmlTextWriter.WriteAttributeString(XfdfAttName.CaptionPosition, CaptionPositionConverter.ToText(this.CaptionPosition));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.CO))
            {
                // The caption offset is split into separate X and Y attributes, which
                // ReadXfdfContent only restores when both are present.
                xmlTextWriter.WriteAttributeString(XfdfAttName.CaptionOffsetX, (tempDouble = this.CaptionOffset.X).ToString(this.numberFormat));
                xmlTextWriter.WriteAttributeString(XfdfAttName.CaptionOffsetY, (tempDouble = this.CaptionOffset.Y).ToString(this.numberFormat));
            }

            if (GetEngineDictionary().ContainsKey(PdfName.BS))
            {
                this.Border.WriteXml(xmlTextWriter);
            }

            // The measure data is nested inside its own element, and Measure.WriteXml writes its
            // content.
            if (GetEngineDictionary().ContainsKey(PdfName.Measure))
            {
                xmlTextWriter.WriteStartElement(XfdfElementName.Measure);
                this.Measure.WriteXml(xmlTextWriter);
                xmlTextWriter.WriteEndElement();
            }

            WriteXfdfElements(xmlTextWriter);

            xmlTextWriter.WriteEndElement();
        }

        internal override void ReadXfdfContent(XmlReader xmlTextReader)
        {
            double x, y;

            // Shared annotation attributes are read first; each attribute below is applied only if
            // present, leaving the current value otherwise.
            this.ReadXfdfAttributes(xmlTextReader);

            if (xmlTextReader.MoveToAttribute(XfdfAttName.Start))
            {
                // The point is expected as two numbers separated by the CommaSplitter characters,
                // parsed with numberFormat. For example "12.5,30" gives the point (12.5, 30).
                var strArray1 = xmlTextReader.GetAttribute(XfdfAttName.Start).Split(CommaSplitter);
                x = double.Parse(strArray1[0], this.numberFormat);
                y = double.Parse(strArray1[1], this.numberFormat);
                // Starting is restored before Ending, so the Ending setter pairs the new end with
                // the just-read start when it rebuilds L.
                Starting = new Point(x, y);
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.End))
            {
                var strArray1 = xmlTextReader.GetAttribute(XfdfAttName.End).Split(CommaSplitter);
                x = double.Parse(strArray1[0], this.numberFormat);
                y = double.Parse(strArray1[1], this.numberFormat);
                Ending = new Point(x, y);
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.Head))
            {
                StartingStyle = LineEndingConverter.FromName(xmlTextReader.GetAttribute(XfdfAttName.Head));
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.Tail))
            {
                EndingStyle = LineEndingConverter.FromName(xmlTextReader.GetAttribute(XfdfAttName.Tail));
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.InteriorColor))
            {
                InteriorColor = Color.Parse(xmlTextReader.GetAttribute(XfdfAttName.InteriorColor));
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.LeaderLine))
            {
                LeaderLine = double.Parse(xmlTextReader.GetAttribute(XfdfAttName.LeaderLine), numberFormat);
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.LeaderLineExtension))
            {
                LeaderLineExtension = double.Parse(xmlTextReader.GetAttribute(XfdfAttName.LeaderLineExtension), numberFormat);
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.Cap))
            {
                // Only the exact XfdfValue.True text turns the caption on; any other value sets it
                // to false.
                ShowCaption = (xmlTextReader.GetAttribute(XfdfAttName.Cap) == XfdfValue.True) ? true : false;
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.IntentName))
            {
                Intent = LineIntentConverter.ParseLineIntent(xmlTextReader.GetAttribute(XfdfAttName.IntentName));
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.LeaderLineOffset))
            {
                LeaderLineOffset = double.Parse(xmlTextReader.GetAttribute(XfdfAttName.LeaderLineOffset), numberFormat);
            }
            if (xmlTextReader.MoveToAttribute(XfdfAttName.CaptionPosition))
            {
                this.CaptionPosition = CaptionPositionConverter.Parse(xmlTextReader.GetAttribute(XfdfAttName.CaptionPosition));
            }
            // Both offset attributes must be present, otherwise CaptionOffset keeps its current
            // value.
            if (xmlTextReader.MoveToAttribute(XfdfAttName.CaptionOffsetX) && xmlTextReader.MoveToAttribute(XfdfAttName.CaptionOffsetY)) 
            {
                double left = double.Parse(xmlTextReader.GetAttribute(XfdfAttName.CaptionOffsetX), CultureInfo.InvariantCulture);
                double right = double.Parse(xmlTextReader.GetAttribute(XfdfAttName.CaptionOffsetY), CultureInfo.InvariantCulture);
                CaptionOffset = new Point(left, right);
            }

            // A fresh Border is always created and filled from the reader, whether or not border
            // attributes are present.
            this.Border = new Border(this);
            this.Border.ReadXml(xmlTextReader);
            // Child elements are collected into a name-to-text table and handed to
            // ReadXfdfElements, where the Measure element is handled.
            this.ReadXfdfElements(XfdfReader.GetElements(xmlTextReader));
        }

        /// <summary>
        /// Extends the base element handling with the Measure element, whose stored text is parsed
        /// as a standalone XML fragment.
        /// </summary>
        internal protected override void ReadXfdfElements(Dictionary<string, string> table)
        {
            base.ReadXfdfElements(table);
            if (table.ContainsKey(XfdfElementName.Measure))
            {
                XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(table[XfdfElementName.Measure]));
                // DTD processing is prohibited, so a DTD in the fragment raises an error instead
                // of being processed.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                this.Measure = new Measure(this);
                // Advances to the Measure start element so that Measure.ReadXml begins on that
                // node.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == XfdfElementName.Measure) break;
                }
                this.Measure.ReadXml(reader);
                // Skips the rest of the fragment up to the closing Measure element.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == XfdfElementName.Measure) break;
                }
            }
        }
        #endregion
        #region Types
        /// <summary>
        /// Gets or sets the starting point of the line.
        /// </summary>
        /// <value>The point.</value>
        /// <seealso cref="P:LineAnnotation.Ending"/>
        public Point Starting
        {
            get
            {
                try
                {
                    // L holds four numbers: start X, start Y, end X, end Y. The start point comes
                    // from indices 0 and 1.
                    IMutableNodeList pdfArray = GetEngineDictionary().GetChild(PdfName.L).GetSdl();
                    Point pt = new Point(pdfArray[0].GetSm().DoubleValue(), pdfArray[1].GetSm().DoubleValue());
                    return pt;
                }
                catch (Exception)
                {
                    // A missing or malformed L entry yields Point.Trivial instead of an exception.
                    return Point.Trivial;
                }

            }
            set
            {
                // A new array always replaces the old L entry. Indices 2 and 3 keep the current
                // Ending, so setting Starting never moves the end point.
                IMutableNodeList array = new JsonArrayNode((DocumentContext)GetEngineObject());
                array.Add(new NumericValue4(value.X));
                array.Add(new NumericValue4(value.Y));
                array.Add(new NumericValue4(Ending.X));
                array.Add(new NumericValue4(Ending.Y));

                GetEngineDictionary().AddChild(PdfName.L, array);
            }
        }

        /// <summary>
        /// Gets or sets the starting point ending style. Default value: None.
        /// </summary>
        /// <value>The starting style.</value>
        /// <seealso cref="P:LineAnnotation.EndingStyle"/> 
        /// <seealso cref="P:LineAnnotation.Starting"/> 
        public LineEnding StartingStyle
        {
            get
            {
                // The LE entry must exist and resolve to an array; otherwise the start style reads
                // as None.
                if (GetEngineDictionary().ContainsKey(PdfName.LE) && GetEngineDictionary()[PdfName.LE].GetSdl() != null)
                    return LineEndingConverter.FromName(GetEngineDictionary().GetChild(PdfName.LE).GetSdl()[0].GetYuv().ToString());

                return LineEnding.None;
            }
            set
            {
                IMutableNodeList endings = null;

                if (GetEngineDictionary().ContainsKey(PdfName.LE))
                {
                    endings = GetEngineDictionary().GetChild(PdfName.LE).GetSdl();
                    // An LE array that does not have exactly two items is replaced by a fresh
                    // two-item array.
                    if (endings.GetCount() != 2)
                        endings = null;
                }

                if (endings == null)
                {
                    // A new LE array starts as None for both ends so that the untouched end has a
                    // defined style.
                    endings = new JsonArrayNode((DocumentContext)GetEngineDictionary());
                    endings.Add(new PathReference("None")); // start
                    endings.Add(new PathReference("None")); // end
                    GetEngineDictionary().AddChild(PdfName.LE, endings);

                }

                // Only index 0 is replaced, which preserves the end style at index 1.
                endings.RemoveAt(0);
                endings.Insert(new PathReference(LineEndingConverter.ToName(value)), 0);
                // The appearance is rebuilt because the ending style changes how the line is
                // shortened and which shapes are drawn.
                this.RefreshAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the ending point of the line.
        /// </summary>
        /// <value>The point.</value>
        /// <seealso cref="P:LineAnnotation.Starting"/>
        public Point Ending
        {
            get
            {
                // Unlike Starting, this getter checks for the entry instead of catching
                // exceptions. It reads indices 2 and 3 of L.
                if (GetEngineDictionary().ContainsKey(PdfName.L) && GetEngineDictionary()[PdfName.L].GetSdl() != null)
                {
                    IMutableNodeList pdfArray = GetEngineDictionary().GetChild(PdfName.L).GetSdl();
                    Point pt = new Point(pdfArray[2].GetSm().DoubleValue(), pdfArray[3].GetSm().DoubleValue());
                    return pt;
                }
                return Point.Trivial;
            }
            set
            {
                IMutableNodeList array = new JsonArrayNode((DocumentContext)GetEngineObject());
                // Indices 0 and 1 keep the current Starting, so setting Ending never moves the
                // start point.
                array.Add(new NumericValue4(Starting.X));
                array.Add(new NumericValue4(Starting.Y));
                array.Add(new NumericValue4(value.X));
                array.Add(new NumericValue4(value.Y));

                GetEngineDictionary().AddChild(PdfName.L, array);
            }
        }

        /// <summary>
        /// Gets or sets the ending point ending style. Default value: None.
        /// </summary>
        /// <value>The ending style.</value>
        /// <seealso cref="P:LineAnnotation.StartingStyle"/>
        /// <seealso cref="P:LineAnnotation.Ending"/> 
        public LineEnding EndingStyle
        {
            get
            {
                if (GetEngineDictionary().ContainsKey(PdfName.LE) && GetEngineDictionary()[PdfName.LE].GetSdl() != null)
                    return LineEndingConverter.FromName(GetEngineDictionary().GetChild(PdfName.LE).GetSdl()[1].GetYuv().ToString());

                return LineEnding.None;
            }
            set
            {
                IMutableNodeList endings = null;
                if (GetEngineDictionary().ContainsKey(PdfName.LE))
                {
                    endings = GetEngineDictionary().GetChild(PdfName.LE).GetSdl();
                    if (endings.GetCount() != 2)
                        endings = null;
                }

                if (endings == null)
                {
                    endings = new JsonArrayNode((DocumentContext)GetEngineDictionary());
                    endings.Add(new PathReference("None")); // start
                    endings.Add(new PathReference("None")); // end
                    GetEngineDictionary().AddChild(PdfName.LE, endings);
                }

                // Only index 1 is replaced, which preserves the start style at index 0.
                endings.RemoveAt(1);
                endings.Insert(new PathReference(LineEndingConverter.ToName(value)), 1);
                this.RefreshAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the color of the interior.
        /// </summary>
        public Color InteriorColor
        {
            get
            {
                if (GetEngineDictionary().ContainsKey(PdfName.IC))
                {
                    IMutableNodeList pdfArray = GetEngineDictionary().GetChild(PdfName.IC).GetSdl();
                    // The color has as many components as the IC array holds, copied in order.
                    double[] data = new double[pdfArray.GetCount()];
                    for (int i = 0; i < pdfArray.GetCount(); i++)
                    {
                        data[i] = pdfArray[i].GetSm().DoubleValue();
                    }
                    return new Color(data);
                }
                // A missing IC entry yields null instead of a default color.
                return null;
            }
            set
            {
                // Each component of value.Data becomes one number in a new IC array that replaces
                // any existing one.
                IMutableNodeList pdfArray = new JsonArrayNode((DocumentContext)GetEngineDictionary());
                foreach (var element in value.Data)
                {
                    pdfArray.Add(new NumericValue4(element));
                }
                GetEngineDictionary().AddChild(PdfName.IC, pdfArray);
            }
        }

        /// <summary>
        /// Gets or sets the length of leader lines in text space that extend from each endpoint of 
        /// the line perpendicular to the line itself. Default value: 0.
        /// </summary>
        public double LeaderLine
        {
            get
            {
                try
                {
                    // Any failure to read LL as a number, including a missing entry, yields 0.
                    return GetEngineDictionary().GetChild(PdfName.LL).GetSm().DoubleValue();
                }
                catch (Exception) { return 0.0; }
            }
            set
            {
                GetEngineDictionary().AddChild(PdfName.LL, new NumericValue4(value));
            }
        }

        /// <summary>
        /// Gets or sets the length of leader line extensions in text space that extend from the line 
        /// proper 180 degrees from the leader lines. Default value: 0.
        /// </summary>
        public double LeaderLineExtension
        {
            get
            {
                return CommonHelpers.GetDoubleEntry(GetEngineDictionary(), PdfName.LLE, 0d);
            }
            set
            {
                GetEngineDictionary().AddChild(PdfName.LLE, new NumericValue4(value));
            }
        }

        /// <summary>
        /// Gets or sets the caption. Default value: false.
        /// <para></para> If true, the text specified by the Contents or RC entries shall be replicated as a caption in the appearance of the line.
        /// The Cap shall be ignored if the contents or RC entries are missing or have an empty value. The annotation's appearance stream shall draw
        /// the caption on top of the line, centered in the middle of the line, or as offset in the CO entry.
        /// </summary>
        public bool ShowCaption
        {
            get
            {
                return CommonHelpers.GetBoolEntry(GetEngineDictionary(), PdfName.Cap, false);
            }
            set
            {
                GetEngineDictionary().AddChild(PdfName.Cap, new PdfBoolean(value));
            }
        }

        /// <summary>
        /// Gets or sets the length of the leader line offset,
        /// which shall be the number of units in text space that the leader lines shall be offset from the points
        /// defined by L . A positive value shall mean that the leader lines shall be offset from their respective
        /// points in the direction from the start point to the endpoint, with a negative value indicating the opposite
        /// effect. Default value: 0.
        /// </summary>
        public double LeaderLineOffset
        {
            get
            {
                return CommonHelpers.GetDoubleEntry(GetEngineDictionary(), PdfName.LLO, 0d);
            }
            set
            {
                GetEngineDictionary().AddChild(PdfName.LLO, new NumericValue4(value));
            }
        }

        /// <summary>
        /// Gets or sets offset of the caption relative to the normal location of the text.
        /// Default: (0 , 0), indicating that the caption shall be centered both horizontally and vertically.
        /// </summary>
        public Point CaptionOffset
        {
            get
            {
                try
                {
                    IMutableNodeList coArray = GetEngineDictionary().GetChild(PdfName.CO).GetSdl();
                    var pt = new Point(coArray[0].GetSm().DoubleValue(), coArray[1].GetSm().DoubleValue());
                    return pt;
                }
                catch (Exception)
                {
                    return Point.Trivial;
                }
            }
            set
            {
                IMutableNodeList pdfArray = new JsonArrayNode((DocumentContext)GetEngineDictionary());
                pdfArray.Add(new NumericValue4(value.X));
                pdfArray.Add(new NumericValue4(value.Y));
                GetEngineDictionary().AddChild(PdfName.CO, pdfArray);
            }
        }

        /// <summary>
        /// Gets or sets the caption position. Default value: <see cref="F:DraneZo.Annotations.CaptionPosition.Inline"/>.
        /// <para></para> Indicates whether the annotation's caption text shall be positioned inline or on top of the line.
        /// </summary>
        public CaptionPosition CaptionPosition
        {
            get
            {
                return CaptionPositionConverter.Parse(CommonHelpers.GetTextEntry(GetEngineDictionary(), PdfName.CP));
            }
            set
            {
                GetEngineDictionary().AddChild(PdfName.CP, new PathReference(CaptionPositionConverter.ToText(value)));
            }
        }

        /// <summary>
        /// Gets or set the measure geospatial data.
        /// </summary>
        public Measure Measure
        {
            get
            {
                // The Measure object is built once from the dictionary entry and then served from
                // the cache on later reads.
                if (this.measure == null && GetEngineDictionary().ContainsKey(PdfName.Measure) && GetEngineDictionary()[PdfName.Measure].GetDictionary() != null)
                {
                    this.measure = new Measure(GetEngineDictionary()[PdfName.Measure].GetDictionary());
                }

                return this.measure;
            }
            set
            {
                // Null removes the Measure entry; any other value stores its dictionary. In both
                // cases the cache is updated to match.
                if (value == null)
                {
                    GetEngineDictionary().RemoveChild(PdfName.Measure);
                }
                else
                {
                    GetEngineDictionary().AddChild(PdfName.Measure, value.GetDictionary());
                }
                this.measure = value;
            }
        }
        #endregion
        #endregion
        internal override bool SupportsLineEndings()
        {
            return true;
        }

        private double BorderWidthCorrection()
        {
            // The margin grows with the line ending size. For example, an ending size of 2 gives a
            // margin of 10 on each side.
            return GetLineEndingSize() * 5;
        }

        /// <summary>
        /// Moves the line so that the lower-left corner of its bounding box lands on the
        /// rectangle's lower-left corner, then pads the rectangle by the ending margin.
        /// </summary>
        internal override void PlaceInRectangle(Page page, Rectangle tnRct)
        {
            double offsetX = Math.Min(Starting.X, Ending.X);
            double offsetY = Math.Min(Starting.Y, Ending.Y);
            // The offsets are the shift from the line's minimum corner to the target corner. For
            // example, start (10,20), end (40,5) and LLX,LLY (100,200) give offsets 90 and 195, so
            // the start moves to (100,215) and the end to (130,200).
            offsetX = tnRct.LLX - offsetX;
            offsetY = tnRct.LLY - offsetY;
            // Ending is updated after Starting and reads the already shifted start when it
            // rebuilds L, so both points keep the same offset.
            Starting = new Point(Starting.X + offsetX, Starting.Y + offsetY);
            Ending = new Point(Ending.X + offsetX, Ending.Y + offsetY);
            var h = BorderWidthCorrection();
            this.Rect = new Rectangle(tnRct.LLX - h, tnRct.LLY - h, tnRct.URX + h, tnRct.URY + h, true);
        }

        internal override XForm CreateAppearance(String fieldName, Annotation annotationStream)
        {
            XForm xfrm = base.CreateAppearance(fieldName, annotationStream);
            var h = BorderWidthCorrection();
            // The form box is the line's bounding box grown by the margin on all sides, so that
            // arrowheads and other endings near the points fit inside.
            xfrm.BBox = new Rectangle(Math.Min(Starting.X, Ending.X) - h, Math.Min(Starting.Y, Ending.Y) - h, Math.Max(Starting.X, Ending.X) + h, Math.Max(Starting.Y, Ending.Y) + h, true);
            // The matrix translates by minus the box's lower-left corner, mapping that corner to
            // the form's origin.
            xfrm.Matrix = new Matrix(1, 0, 0, 1, -xfrm.BBox.LLX, -xfrm.BBox.LLY);
            // The annotation rectangle is set to match the form box.
            annotationStream.Rect = xfrm.BBox;
            return xfrm;
        }

        internal override List<Operator> GetAppearanceOperators(Annotation.AppearanceStateKey res, Annotation annotationStream)
        {
            var list = new List<Operator>();
            list.Add(new GSave());
            list.Add(new SetRGBColor(this.Color.ToRgb()));
            list.Add(new SetRGBColorStroke(this.Color.ToRgb()));
            // The opacity graphics state is selected only when the annotation is partly
            // transparent.
            if (this.Opacity < 1.0)
            {
                list.Add(new GS(ExtGStateOpacityResourceName));
            }

            // This is the unit direction from start to end, scaled by the border width when a
            // border exists. The result is the step by which the drawn points are pulled inward.
            double dirX = Ending.X - Starting.X;
            double dirY = Ending.Y - Starting.Y;
            double len = Math.Sqrt(dirX * dirX + dirY * dirY);
            dirX /= len;
            dirY /= len;
            if (Border != null)
            {
                dirX *= Border.Width;
                dirY *= Border.Width;
            }

            Point from, into, realStarting, realEnding;

            realStarting = Starting;
            // An end with an ending style has its line pulled inward by one step, so the stroke
            // stops short of the ending shape.
            if (StartingStyle != LineEnding.None)
            {
                realStarting = new Point(Starting.X + dirX, Starting.Y + dirY);
            }
            realEnding = Ending;
            if (EndingStyle != LineEnding.None)
            {
                realEnding = new Point(Ending.X - dirX, Ending.Y - dirY);
            }

            // The ending shapes are anchored one further step inward from the drawn line ends,
            // with from near the start and into near the end.
            from = new Point(realStarting.X + dirX, realStarting.Y + dirY);
            into = new Point(realEnding.X - dirX, realEnding.Y - dirY);

            if (Border != null)
            {
                list.Add(new SetLineWidth(Border.Width));
                if (Border.Dash != null)
                {
                    list.Add(new SetDash(Border.Dash.Pattern, 0));
                }
            }
            // The straight segment is stroked before the endings, using the width and dash set
            // just above.
            list.Add(new MoveTo(realStarting.X, realStarting.Y));
            list.Add(new LineTo(realEnding.X, realEnding.Y));
            list.Add(new Stroke());

            switch (StartingStyle)
            {
                case LineEnding.OpenArrow:
                    // The start ending is drawn at from and oriented toward into.
                    list.AddRange(CreateArrowOperators(from, into, false));
                    break;
                case LineEnding.ClosedArrow:
                    list.AddRange(CreateArrowOperators(from, into, true));
                    break;
                case LineEnding.None:
                    break;

                default:
                    list.AddRange(BuildLineEndingOperators(from, into, StartingStyle));
                    break;
            }

            switch (EndingStyle)
            {
                case LineEnding.OpenArrow:
                    // The end ending swaps the arguments, so it is drawn at into and oriented
                    // toward from.
                    list.AddRange(CreateArrowOperators(into, from, false));
                    break;
                case LineEnding.ClosedArrow:
                    list.AddRange(CreateArrowOperators(into, from, true));
                    break;
                case LineEnding.None:
                    break;
                default:
                    list.AddRange(BuildLineEndingOperators(into, from, EndingStyle));
                    break;
            }

            // GRestore pairs with the GSave at the top, so color, width, dash and opacity changes
            // do not leak outside this appearance.
            list.Add(new GRestore());
            return list;
        }

        /// <summary>
        /// Builds an arrowhead at from, oriented along the direction toward into. When closed is
        /// true the outline is closed into a triangle; otherwise only two open strokes are drawn.
        /// </summary>
        internal List<Operator> CreateArrowOperators(Point from, Point into, bool closed)
        {
            var list = new List<Operator>();
            const double arrowAngle = 0.3839724354387525;
            double dirX = into.X - from.X;
            double dirY = into.Y - from.Y;
            double len = Math.Sqrt(dirX * dirX + dirY * dirY);
            // The arrow's wing length is 2.1 times the line ending size, and the direction vector
            // is rescaled to that length.
            double length = GetLineEndingSize() * 2.1;

            dirX = length * dirX / len;
            dirY = length * dirY / len;
            // The two wing vectors are the scaled direction rotated by arrowAngle to either side,
            // so both wings start at from and lean toward into.
            double arrNrm1X = dirX * Math.Cos(arrowAngle) + dirY * Math.Sin(arrowAngle);
            double arrNrm1Y = -dirX * Math.Sin(arrowAngle) + dirY * Math.Cos(arrowAngle);
            double arrNrm2X = dirX * Math.Cos(-arrowAngle) + dirY * Math.Sin(-arrowAngle);
            double arrNrm2Y = -dirX * Math.Sin(-arrowAngle) + dirY * Math.Cos(-arrowAngle);
            if (Border != null)
            {
                if (Border.Dash != null)
                {
                    list.Add(new SetDash(Border.Dash.Pattern, 0));
                }
            }

            // The path runs from the tip of one wing, to a vertex just behind from (0.16 of the
            // scaled direction, away from into), to the tip of the other wing.
            list.Add(new MoveTo(from.X + arrNrm2X, from.Y + arrNrm2Y));
            list.Add(new LineTo(from.X - 0.16 * dirX, from.Y - 0.16 * dirY));
            list.Add(new LineTo(from.X + arrNrm1X, from.Y + arrNrm1Y));
            if (closed)
            {
                // Returning to the first wing tip closes the triangle; the result is still only
                // stroked, not filled.
                list.Add(new LineTo(from.X + arrNrm2X, from.Y + arrNrm2Y));
            }

            list.Add(new Stroke());
            return list;
        }

        /// <summary>
        /// Gets type of annotation.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Line;
            }
        }

        /// <summary>
        /// This method allows user to resize line annotation.
        /// </summary>
        /// <param name="transform">This is <see cref="Matrix"/> that specifies a stretching transformation for a line annotation</param>
        public override void ChangeAfterResize(Matrix transform)
        {
            // Both points go through the same matrix, and Ending is set after Starting so that it
            // pairs with the transformed start when L is rebuilt.
            Starting = transform.Transform(Starting);
            Ending = transform.Transform(Ending);

            // The appearance is regenerated so the drawn line follows the moved points.
            RefreshAppearance();
        }
    }
}
