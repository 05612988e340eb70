/*
 * Models a line annotation whose geometry and styling live in the annotation's PDF dictionary,
 * with each property reading or writing one dictionary entry and falling back to a default when
 * the entry is missing or malformed. WriteXfdf and ReadXfdf move the same properties to and from
 * XFDF attributes, and ReadXfdfElements re-parses the measure carried as a nested element. For
 * appearance generation, FitToRect and CreateAppearanceForm size the rectangle and bounding box
 * from the two endpoints plus an outline margin, and BuildAppearanceOperators emits the stroked
 * segment and its line-ending shapes. Starting and Ending share one four-number array, so each
 * setter rebuilds the whole array from the other point's current value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using DraneZo.Operators;
namespace DraneZo.Annotations
{
    /// <summary>
    /// 	<para>Represents line annotation on the page of a PDF document. Class can be used to add Line
    /// shape on any page of the PDF file. Line annonation is a child class of <see cref="T:DraneZo.Annotations.MarkupAnnotation" />,
    /// therefore it inherits members of its parent.</para>
    /// </summary>
    public sealed class LineAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cache behind the Measure property, built on first read from the dictionary or replaced
        /// by the setter.
        /// </summary>
        private Measure measure;
        /// <summary>
        /// Starting is assigned first. Its setter copies Ending, which has no array yet and reads
        /// as Point.Trivial, and the Ending setter then fills in the second pair. Width and Height
        /// are the absolute coordinate differences, so start (10,20) and end (40,5) give Width 30
        /// and Height 15.
        /// </summary>
        public LineAnnotation(Document document, Point start, Point end) : base(document)
        {
            GetDictionary().Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844767433)));
            Starting = start;
            Ending = end;
            this.Width = Math.Abs(Starting.X - Ending.X);
            this.Height = Math.Abs(Starting.Y - Ending.Y);
        }
        /// <summary>
        /// The rectangle goes to the base constructor, so unlike the document overload this one
        /// leaves Width and Height to the base.
        /// </summary>
        public LineAnnotation(Page page, Rectangle rect, Point start, Point end) : base(page, rect)
        {
            GetDictionary().Add(StringTable5.Lookup(-845039016), new PdfName(StringTable5.Lookup(-844767433)));
            Starting = start;
            Ending = end;
        }
        /// <summary>
        /// Writes one element: base attributes first, then each optional attribute only when its
        /// dictionary entry exists, so getter defaults are never emitted. Child content comes last
        /// because XmlWriter accepts no attributes after a child element has started.
        /// </summary>
        internal override void WriteXfdf(XmlWriter a)
        {
            double b;
            a.WriteStartElement(StringTable5.Lookup(-844749298));
            WriteXfdfAttributes(a);
            // Without the coordinate array there are no endpoints to write, so serialization stops
            // with an exception before any point attribute is emitted.
            if (!GetDictionary().Contains(StringTable5.Lookup(-844881995)))
            {
                throw new PdfException(StringTable5.Lookup(-844188093));
            }
            // ReadXfdf splits this value on a comma into x and y, so the format string has to keep
            // the two numbers comma-separated.
            a.WriteAttributeString(StringTable5.Lookup(-844727532), string.Format(FormatProvider, StringTable5.Lookup(-845075600), Starting.X, Starting.Y));
            a.WriteAttributeString(StringTable5.Lookup(-844711993), string.Format(FormatProvider, StringTable5.Lookup(-845075600), Ending.X, Ending.Y));
            // Both ending styles share one two-name array, so a single presence check guards both
            // attributes.
            if (GetDictionary().Contains(StringTable5.Lookup(-844929328)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844871654), LineEndingConverter.ToSymbol(StartingStyle));
                a.WriteAttributeString(StringTable5.Lookup(-844187316), LineEndingConverter.ToSymbol(EndingStyle));
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844186339)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844186332), this.InteriorColor.ToString());
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844829662)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844184919), (b = LeaderLine).ToString(FormatProvider));
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844184762)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844184756), (b = LeaderLineExtension).ToString(FormatProvider));
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844184743)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-845015640), ShowCaption ? StringTable5.Lookup(-845107701) : StringTable5.Lookup(-844686815));
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844187476)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844187386), LineIntentConverter.ToXfdfString(Intent));
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844184721)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844184715), (b = LeaderLineOffset).ToString(FormatProvider));
            }
            if (GetDictionary().Contains(StringTable5.Lookup(-844203932)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844184831), CaptionPositionConverter.ToSymbol(this.CaptionPosition));
            }
            // The caption offset is split into two attributes, one for X and one for Y. ReadXfdf
            // restores it only when both are present.
            if (GetDictionary().Contains(StringTable5.Lookup(-844184803)))
            {
                a.WriteAttributeString(StringTable5.Lookup(-844184796), (b = CaptionOffset.X).ToString(FormatProvider));
                a.WriteAttributeString(StringTable5.Lookup(-844184771), (b = CaptionOffset.Y).ToString(FormatProvider));
            }
            // Border attributes are written here, still before any child element, which the
            // XmlWriter ordering requires.
            if (GetDictionary().Contains(StringTable5.Lookup(-844187946)))
            {
                this.Border.WriteBorderAttributes(a);
            }
            // The measure becomes a nested element whose content Measure.WriteXfdf writes.
            // ReadXfdfElements later finds it by the same name.
            if (GetDictionary().Contains(StringTable5.Lookup(-844196029)))
            {
                a.WriteStartElement(StringTable5.Lookup(-844184618));
                this.Measure.WriteXfdf(a);
                a.WriteEndElement();
            }
            WriteXfdfElements(a);
            a.WriteEndElement();
        }
        /// <summary>
        /// Reads attributes in the same order WriteXfdf writes them. Only attributes present on the
        /// element overwrite a property, and anything absent keeps its current dictionary value.
        /// </summary>
        internal override void ReadXfdf(XmlReader a)
        {
            ReadXfdfAttributes(a);
            if (a.MoveToAttribute(StringTable5.Lookup(-844727532)))
            {
                // Expects "x,y". A value without a comma makes h[1] throw
                // IndexOutOfRangeException, and a non-numeric part makes double.Parse throw
                // FormatException.
                string[] h = a.GetAttribute(StringTable5.Lookup(-844727532)).Split(new char[] { ',' });
                double c = double.Parse(h[0], FormatProvider);
                double e = double.Parse(h[1], FormatProvider);
                // The Starting setter copies the current Ending into the new array. The Ending
                // setter below then replaces the second pair.
                Starting = new Point(c, e);
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844711993)))
            {
                string[] k = a.GetAttribute(StringTable5.Lookup(-844711993)).Split(new char[] { ',' });
                double f = double.Parse(k[0], FormatProvider);
                double g = double.Parse(k[1], FormatProvider);
                Ending = new Point(f, g);
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844871654)))
            {
                StartingStyle = LineEndingConverter.FromSymbol(a.GetAttribute(StringTable5.Lookup(-844871654)));
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844187316)))
            {
                EndingStyle = LineEndingConverter.FromSymbol(a.GetAttribute(StringTable5.Lookup(-844187316)));
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844186332)))
            {
                InteriorColor = DraneZo.Color.Parse(a.GetAttribute(StringTable5.Lookup(-844186332)));
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844184919)))
            {
                LeaderLine = double.Parse(a.GetAttribute(StringTable5.Lookup(-844184919)), FormatProvider);
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844184756)))
            {
                LeaderLineExtension = double.Parse(a.GetAttribute(StringTable5.Lookup(-844184756)), FormatProvider);
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-845015640)))
            {
                // Only an exact match with the string table's true symbol gives true. Any other
                // value, including different casing, gives false.
                ShowCaption = a.GetAttribute(StringTable5.Lookup(-845015640)) == StringTable5.Lookup(-845107701) ? true : false;
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844187386)))
            {
                Intent = LineIntentConverter.FromString(a.GetAttribute(StringTable5.Lookup(-844187386)));
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844184715)))
            {
                LeaderLineOffset = double.Parse(a.GetAttribute(StringTable5.Lookup(-844184715)), FormatProvider);
            }
            if (a.MoveToAttribute(StringTable5.Lookup(-844184831)))
            {
                this.CaptionPosition = CaptionPositionConverter.FromSymbol(a.GetAttribute(StringTable5.Lookup(-844184831)));
            }
            // Both attributes must be present. These two are parsed with the invariant culture
            // rather than FormatProvider.
            if (a.MoveToAttribute(StringTable5.Lookup(-844184796)) && a.MoveToAttribute(StringTable5.Lookup(-844184771)))
            {
                double l = double.Parse(a.GetAttribute(StringTable5.Lookup(-844184796)), CultureInfo.InvariantCulture);
                double m = double.Parse(a.GetAttribute(StringTable5.Lookup(-844184771)), CultureInfo.InvariantCulture);
                CaptionOffset = new Point(l, m);
            }
            // A new Border always replaces the existing one, even when the element carries no
            // border attributes.
            this.Border = new Border(this);
            this.Border.ReadBorderAttributes(a);
            // Child elements are collected as name-to-XML strings and handed to ReadXfdfElements.
            ReadXfdfElements(XfdfReader.GetElements(a));
        }
        /// <summary>
        /// Lets the base handle its elements first, then rebuilds the measure from its stored XML
        /// fragment if one is present.
        /// </summary>
        protected internal override void ReadXfdfElements(Dictionary<string, string> table)
        {
            base.ReadXfdfElements(table);
            if (table.ContainsKey(StringTable5.Lookup(-844184618)))
            {
                // The fragment is parsed on its own with DTD processing prohibited.
                XmlTextReader a = new XmlTextReader(new StringReader(table[StringTable5.Lookup(-844184618)]))
                {
                    DtdProcessing = DtdProcessing.Prohibit
                };
                // Assigning through the Measure setter also stores the new measure in the
                // annotation dictionary.
                this.Measure = new Measure(this);
                // Advances to the measure start element. If none is found the reader is at end of
                // input when Measure.ReadXfdf runs.
                while (a.Read())
                {
                    if (a.NodeType == XmlNodeType.Element && a.Name == StringTable5.Lookup(-844184618))
                    {
                        break;
                    }
                }
                this.Measure.ReadXfdf(a);
                // Moves past the matching end element so the reader finishes in a consistent
                // position.
                while (a.Read())
                {
                    if (a.NodeType == XmlNodeType.EndElement && a.Name == StringTable5.Lookup(-844184618))
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets starting point of the line annotation.
        /// </summary>
        /// <value>Starting point of the line annotaion.</value>
        public Point Starting
        {
            // Reads indexes 0 and 1 of the coordinate array. Any failure, such as a missing entry,
            // a short array or a non-number, is caught and returns Point.Trivial.
            get
            {
                try
                {
                    IItemList3 arrayCollection = GetDictionary().Get(StringTable5.Lookup(-844881995)).ToArray();
                    return new Point(arrayCollection[0].ToNumber().ToDouble(), arrayCollection[1].ToNumber().ToDouble());
                }
                catch (Exception)
                {
                    return Point.Trivial;
                }
            }
            // Writes a fresh four-number array of this point followed by the current Ending. For
            // example, setting (5,6) while Ending is (7,8) stores [5 6 7 8].
            set
            {
                IItemList3 arrayCollection = new PdfArray2((INodeContainer)GetOwnerContainer());
                arrayCollection.Append(new PdfNumber(value.X));
                arrayCollection.Append(new PdfNumber(value.Y));
                arrayCollection.Append(new PdfNumber(Ending.X));
                arrayCollection.Append(new PdfNumber(Ending.Y));
                GetDictionary().Set(StringTable5.Lookup(-844881995), (PdfObject)arrayCollection);
            }
        }
        /// <summary>
        /// Gets or sets the line ending style of starting point of line annotation.
        /// </summary>
        /// <value>One of the <see cref="T:DraneZo.LineEnding" /> values which specifies line ending style of starting point, default
        /// value is LineEnding.None.</value>
        public LineEnding StartingStyle
        {
            // The first name of the endings array. LineEnding.None comes back when the entry is
            // missing or is not an array.
            get
            {
                if (GetDictionary().Contains(StringTable5.Lookup(-844929328)) && GetDictionary()[StringTable5.Lookup(-844929328)].ToArray() != null)
                {
                    return LineEndingConverter.FromSymbol(GetDictionary().Get(StringTable5.Lookup(-844929328)).ToArray()[0].ToName().ToString());
                }
                return LineEnding.None;
            }
            // Reuses the existing endings array only if it has exactly two items. Otherwise it
            // builds a new one from two copies of a placeholder name, then swaps index 0. On a
            // fresh annotation, setting OpenArrow yields [OpenArrow, placeholder].
            set
            {
                IItemList3 arrayCollection = null;
                if (GetDictionary().Contains(StringTable5.Lookup(-844929328)))
                {
                    arrayCollection = GetDictionary().Get(StringTable5.Lookup(-844929328)).ToArray();
                    if (arrayCollection.Count() != 2)
                    {
                        arrayCollection = null;
                    }
                }
                if (arrayCollection == null)
                {
                    arrayCollection = new PdfArray2((INodeContainer)GetDictionary());
                    arrayCollection.Append(new PdfName(StringTable5.Lookup(-844767642)));
                    arrayCollection.Append(new PdfName(StringTable5.Lookup(-844767642)));
                    GetDictionary().Set(StringTable5.Lookup(-844929328), (PdfObject)arrayCollection);
                }
                // Removing and then inserting at 0 keeps the array at two items and leaves the
                // ending entry at index 1 untouched.
                arrayCollection.RemoveAt(0);
                arrayCollection.Insert(new PdfName(LineEndingConverter.ToSymbol(value)), 0);
                NotifyChanged();
            }
        }
        /// <summary>
        /// Gets or sets ending point of the line annotation.
        /// </summary>
        /// <value>Ending point of the line annotation.</value>
        public Point Ending
        {
            // Reads indexes 2 and 3 of the coordinate array, and returns Point.Trivial when the
            // entry is absent or not an array.
            get
            {
                if (GetDictionary().Contains(StringTable5.Lookup(-844881995)) && GetDictionary()[StringTable5.Lookup(-844881995)].ToArray() != null)
                {
                    IItemList3 arrayCollection = GetDictionary().Get(StringTable5.Lookup(-844881995)).ToArray();
                    return new Point(arrayCollection[2].ToNumber().ToDouble(), arrayCollection[3].ToNumber().ToDouble());
                }
                return Point.Trivial;
            }
            // Mirrors the Starting setter: it keeps the current Starting pair and replaces the
            // last two numbers.
            set
            {
                IItemList3 arrayCollection = new PdfArray2((INodeContainer)GetOwnerContainer());
                arrayCollection.Append(new PdfNumber(Starting.X));
                arrayCollection.Append(new PdfNumber(Starting.Y));
                arrayCollection.Append(new PdfNumber(value.X));
                arrayCollection.Append(new PdfNumber(value.Y));
                GetDictionary().Set(StringTable5.Lookup(-844881995), (PdfObject)arrayCollection);
            }
        }
        /// <summary>
        /// Gets or sets the line ending style of ending point of line annotation.
        /// </summary>
        /// <value>One of the <see cref="T:DraneZo.LineEnding" /> values which specifies line ending style of ending point, default
        /// value is LineEnding.None.</value>
        public LineEnding EndingStyle
        {
            get
            {
                if (GetDictionary().Contains(StringTable5.Lookup(-844929328)) && GetDictionary()[StringTable5.Lookup(-844929328)].ToArray() != null)
                {
                    return LineEndingConverter.FromSymbol(GetDictionary().Get(StringTable5.Lookup(-844929328)).ToArray()[1].ToName().ToString());
                }
                return LineEnding.None;
            }
            // Same as StartingStyle's setter but replaces index 1, leaving the starting style at
            // index 0.
            set
            {
                IItemList3 arrayCollection = null;
                if (GetDictionary().Contains(StringTable5.Lookup(-844929328)))
                {
                    arrayCollection = GetDictionary().Get(StringTable5.Lookup(-844929328)).ToArray();
                    if (arrayCollection.Count() != 2)
                    {
                        arrayCollection = null;
                    }
                }
                if (arrayCollection == null)
                {
                    arrayCollection = new PdfArray2((INodeContainer)GetDictionary());
                    arrayCollection.Append(new PdfName(StringTable5.Lookup(-844767642)));
                    arrayCollection.Append(new PdfName(StringTable5.Lookup(-844767642)));
                    GetDictionary().Set(StringTable5.Lookup(-844929328), (PdfObject)arrayCollection);
                }
                arrayCollection.RemoveAt(1);
                arrayCollection.Insert(new PdfName(LineEndingConverter.ToSymbol(value)), 1);
                NotifyChanged();
            }
        }
        /// <summary>
        /// Gets or sets the interior color of the line annotation.
        /// </summary>
        /// <value>Color of the interior of the line annotation.</value>
        public DraneZo.Color InteriorColor
        {
            // One double per array item, so the colour gets as many components as the stored array
            // has. Null means no interior colour entry.
            get
            {
                if (GetDictionary().Contains(StringTable5.Lookup(-844186339)))
                {
                    IItemList3 arrayCollection = GetDictionary().Get(StringTable5.Lookup(-844186339)).ToArray();
                    double[] array = new double[arrayCollection.Count()];
                    for (int i = 0; i < arrayCollection.Count(); i++)
                    {
                        array[i] = arrayCollection[i].ToNumber().ToDouble();
                    }
                    return new DraneZo.Color(array);
                }
                return null;
            }
            // Replaces the entry with an array built from value.Data in order.
            set
            {
                IItemList3 arrayCollection = new PdfArray2((INodeContainer)GetDictionary());
                double[] data = value.Data;
                foreach (double value2 in data)
                {
                    arrayCollection.Append(new PdfNumber(value2));
                }
                GetDictionary().Set(StringTable5.Lookup(-844186339), (PdfObject)arrayCollection);
            }
        }
        /// <summary>
        /// Any failure to read the entry, including its absence, yields 0.0.
        /// </summary>
        public double LeaderLine
        {
            get
            {
                try
                {
                    return GetDictionary().Get(StringTable5.Lookup(-844829662)).ToNumber().ToDouble();
                }
                catch (Exception)
                {
                    return 0.0;
                }
            }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844829662), new PdfNumber(value));
            }
        }
        /// <summary>
        /// Defaults to 0.0 when the entry is absent.
        /// </summary>
        public double LeaderLineExtension
        {
            get
            {
                return PdfUtilities.ReadDoubleItem(GetDictionary(), StringTable5.Lookup(-844184762), 0.0);
            }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844184762), new PdfNumber(value));
            }
        }
        /// <summary>
        /// Defaults to false when the entry is absent.
        /// </summary>
        public bool ShowCaption
        {
            get
            {
                return PdfUtilities.ReadBoolItem(GetDictionary(), StringTable5.Lookup(-844184743), false);
            }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844184743), new PdfBoolean(value));
            }
        }
        /// <summary>
        /// Defaults to 0.0 when the entry is absent.
        /// </summary>
        public double LeaderLineOffset
        {
            get
            {
                return PdfUtilities.ReadDoubleItem(GetDictionary(), StringTable5.Lookup(-844184721), 0.0);
            }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844184721), new PdfNumber(value));
            }
        }
        /// <summary>
        /// Reads the first two numbers of the offset array, and returns Point.Trivial on any read
        /// failure.
        /// </summary>
        public Point CaptionOffset
        {
            get
            {
                try
                {
                    IItemList3 arrayCollection = GetDictionary().Get(StringTable5.Lookup(-844184803)).ToArray();
                    return new Point(arrayCollection[0].ToNumber().ToDouble(), arrayCollection[1].ToNumber().ToDouble());
                }
                catch (Exception)
                {
                    return Point.Trivial;
                }
            }
            set
            {
                IItemList3 arrayCollection = new PdfArray2((INodeContainer)GetDictionary());
                arrayCollection.Append(new PdfNumber(value.X));
                arrayCollection.Append(new PdfNumber(value.Y));
                GetDictionary().Set(StringTable5.Lookup(-844184803), (PdfObject)arrayCollection);
            }
        }
        /// <summary>
        /// Stored as a PDF name and converted through the same symbol mapping used by the XFDF
        /// code.
        /// </summary>
        public CaptionPosition CaptionPosition
        {
            get
            {
                return CaptionPositionConverter.FromSymbol(PdfUtilities.ReadTextItem(GetDictionary(), StringTable5.Lookup(-844203932)));
            }
            set
            {
                GetDictionary().Set(StringTable5.Lookup(-844203932), new PdfName(CaptionPositionConverter.ToSymbol(value)));
            }
        }
        /// <summary>
        /// The getter builds the measure once from the dictionary entry and caches it. A null value
        /// removes the entry, any other value stores value.ToPdfObject(), and the cache is updated
        /// in both cases.
        /// </summary>
        public Measure Measure
        {
            get
            {
                if (measure == null && GetDictionary().Contains(StringTable5.Lookup(-844196029)) && GetDictionary()[StringTable5.Lookup(-844196029)].ToDictionary() != null)
                {
                    measure = new Measure(GetDictionary()[StringTable5.Lookup(-844196029)].ToDictionary());
                }
                return measure;
            }
            set
            {
                if (value == null)
                {
                    GetDictionary().Remove(StringTable5.Lookup(-844196029));
                }
                else
                {
                    GetDictionary().Set(StringTable5.Lookup(-844196029), (PdfObject)value.ToPdfObject());
                }
                measure = value;
            }
        }
        /// <summary>
        /// Double dispatch: the selector's Visit overload for LineAnnotation receives this
        /// instance.
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }
        /// <summary>
        /// Setting LineIntent.Undefined is ignored and leaves any existing entry as it was. It does
        /// not remove the entry.
        /// </summary>
        public LineIntent Intent
        {
            get
            {
                return LineIntentConverter.FromString(PdfUtilities.ReadTextItem(GetDictionary(), StringTable5.Lookup(-844187476)));
            }
            set
            {
                if (value != LineIntent.Undefined)
                {
                    GetDictionary().Set(StringTable5.Lookup(-844187476), new PdfName(LineIntentConverter.ToSymbol(value)));
                }
            }
        }
        /// <summary>
        /// Tells the base that this annotation builds its own appearance via the methods below.
        /// </summary>
        internal override bool SupportsAppearanceGeneration()
        {
            return true;
        }
        /// <summary>
        /// Five times the line width factor, so a factor of 2 gives a margin of 10 on every side.
        /// </summary>
        private double GetOutlineMargin()
        {
            double result = GetLineWidthFactor() * 5.0;
            return result;
        }
        /// <summary>
        /// Shifts both endpoints so the lower-left of their bounding box lands on rect's
        /// lower-left, then grows Rect by the outline margin. For example, Starting (10,50), Ending
        /// (30,20) and rect lower-left (100,200) give a shift of (90,180), so Starting becomes
        /// (100,230) and Ending (120,200).
        /// </summary>
        internal override void FitToRect(Page page, Rectangle rect)
        {
            // The minimums are taken before any point moves, because updating Starting first would
            // change them.
            double num = Math.Min(Starting.X, Ending.X);
            double num2 = Math.Min(Starting.Y, Ending.Y);
            num = rect.LowerLeftX - num;
            num2 = rect.LowerLeftY - num2;
            Starting = new Point(Starting.X + num, Starting.Y + num2);
            Ending = new Point(Ending.X + num, Ending.Y + num2);
            double num3 = GetOutlineMargin();
            Rect = new Rectangle(rect.LowerLeftX - num3, rect.LowerLeftY - num3, rect.UpperRightX + num3, rect.UpperRightY + num3, true);
        }
        /// <summary>
        /// The bounding box is the endpoints' box grown by the margin. The matrix translates its
        /// lower-left to the origin, and the annotation's Rect is set to the same box. Starting
        /// (10,20), Ending (40,5) and margin 5 give BBox (5,0,45,25) and a translation of (-5,0).
        /// </summary>
        internal override XForm CreateAppearanceForm(string resourceName, Annotation a)
        {
            XForm xForm = base.CreateAppearanceForm(resourceName, a);
            double num = GetOutlineMargin();
            xForm.BBox = new Rectangle(Math.Min(Starting.X, Ending.X) - num, Math.Min(Starting.Y, Ending.Y) - num, Math.Max(Starting.X, Ending.X) + num, Math.Max(Starting.Y, Ending.Y) + num, true);
            xForm.Matrix = new Matrix(1.0, 0.0, 0.0, 1.0, 0.0 - xForm.BBox.LowerLeftX, 0.0 - xForm.BBox.LowerLeftY);
            a.Rect = xForm.BBox;
            return xForm;
        }
        /// <summary>
        /// Everything is wrapped in GSave/GRestore so colour, width and dash changes stay inside
        /// this appearance. Fill and stroke both use Color.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext annotation, Annotation forForm)
        {
            List<Operator> list = new List<Operator>();
            list.Add(new GSave());
            list.Add(new DraneZo.Operators.SetRGBColor(Color.ToRgb()));
            list.Add(new DraneZo.Operators.SetRGBColorStroke(Color.ToRgb()));
            // A named graphics state is referenced only when opacity is below 1.
            if (Opacity < 1.0)
            {
                list.Add(new GS(StringTable5.Lookup(-844188178)));
            }
            // Builds the unit direction from start to end. Coincident endpoints give a length of
            // zero, and 0/0 makes both components NaN.
            double num = Ending.X - Starting.X;
            double num2 = Ending.Y - Starting.Y;
            double num3 = Math.Sqrt(num * num + num2 * num2);
            num /= num3;
            num2 /= num3;
            // Scales the step to the border width. Start (0,0), end (30,40) and width 2 give
            // length 50, unit (0.6,0.8) and step (1.2,1.6).
            if (Border != null)
            {
                num *= Border.Width;
                num2 *= Border.Width;
            }
            // Each end that has a style is pulled inward by one step before the segment is
            // stroked. With the example above, the start becomes (1.2,1.6).
            Point point = Starting;
            if (StartingStyle != LineEnding.None)
            {
                point = new Point(Starting.X + num, Starting.Y + num2);
            }
            Point point2 = Ending;
            if (EndingStyle != LineEnding.None)
            {
                point2 = new Point(Ending.X - num, Ending.Y - num2);
            }
            // The anchors for the ending shapes sit one further step inward, so (2.4,3.2) in the
            // example.
            Point p1 = new Point(point.X + num, point.Y + num2);
            Point p2 = new Point(point2.X - num, point2.Y - num2);
            // Width and dash are set before the path so they apply to the main stroke. The arrow
            // shapes later inherit the same width.
            if (Border != null)
            {
                list.Add(new SetLineWidth(Border.Width));
                if (Border.Dash != null)
                {
                    list.Add(new SetDash(Border.Dash.Pattern, 0.0));
                }
            }
            list.Add(new MoveTo(point.X, point.Y));
            list.Add(new LineTo(point2.X, point2.Y));
            list.Add(new Stroke());
            // Open and closed arrows are built locally. Other styles except None come from
            // GetLineEndingOperators, and None draws nothing.
            switch (StartingStyle)
            {
                case LineEnding.OpenArrow:
                    list.AddRange(BuildArrowOperators(p1, p2, isClosed: false));
                    break;
                case LineEnding.ClosedArrow:
                    list.AddRange(BuildArrowOperators(p1, p2, isClosed: true));
                    break;
                default:
                    list.AddRange(GetLineEndingOperators(p1, p2, StartingStyle));
                    break;
                case LineEnding.None:
                    break;
            }
            // Arguments are swapped for the end, so each shape's direction runs from its own end
            // toward the other.
            switch (EndingStyle)
            {
                case LineEnding.OpenArrow:
                    list.AddRange(BuildArrowOperators(p2, p1, isClosed: false));
                    break;
                case LineEnding.ClosedArrow:
                    list.AddRange(BuildArrowOperators(p2, p1, isClosed: true));
                    break;
                default:
                    list.AddRange(GetLineEndingOperators(p2, p1, EndingStyle));
                    break;
                case LineEnding.None:
                    break;
            }
            list.Add(new GRestore());
            return list;
        }
        /// <summary>
        /// Draws an arrowhead at start whose tip points away from end. The tip sits 0.16 of the
        /// scaled direction behind start, with two wings either side. Closed arrows return to the
        /// first wing to form a triangle, which is stroked but not filled.
        /// </summary>
        internal List<Operator> BuildArrowOperators(Point start, Point end, bool isClosed)
        {
            List<Operator> list = new List<Operator>();
            // The wing angle in radians, passed to Cos and Sin below.
            double num = 0.3839724354387525;
            double num2 = end.X - start.X;
            double num3 = end.Y - start.Y;
            double num4 = Math.Sqrt(num2 * num2 + num3 * num3);
            // The wing length is 2.1 times the line width factor. With a factor of 1 and direction
            // along +x, the scaled vector is (2.1,0) and the tip lies 0.336 behind start.
            double num5 = GetLineWidthFactor() * 2.1;
            num2 = num5 * num2 / num4;
            num3 = num5 * num3 / num4;
            // The scaled direction rotated by the angle one way and then the other, which gives
            // the two wing offsets from start.
            double num6 = num2 * Math.Cos(num) + num3 * Math.Sin(num);
            double num7 = (0.0 - num2) * Math.Sin(num) + num3 * Math.Cos(num);
            double num8 = num2 * Math.Cos(0.0 - num) + num3 * Math.Sin(0.0 - num);
            double num9 = (0.0 - num2) * Math.Sin(0.0 - num) + num3 * Math.Cos(0.0 - num);
            // The dash pattern is reapplied here but the line width is not, so the width comes
            // from whatever graphics state the caller has set.
            if (Border != null)
            {
                if (Border.Dash != null)
                {
                    list.Add(new SetDash(Border.Dash.Pattern, 0.0));
                }
            }
            list.Add(new MoveTo(start.X + num8, start.Y + num9));
            list.Add(new LineTo(start.X - 0.16 * num2, start.Y - 0.16 * num3));
            list.Add(new LineTo(start.X + num6, start.Y + num7));
            if (isClosed)
            {
                list.Add(new LineTo(start.X + num8, start.Y + num9));
            }
            list.Add(new Stroke());
            return list;
        }
        public override AnnotationType AnnotationType => AnnotationType.Line;
        /// <summary>
        /// Both endpoints are mapped through the transform. Starting is updated first, and the
        /// Ending setter then reads the new Starting when rebuilding the array.
        /// </summary>
        public override void ChangeAfterResize(Matrix transform)
        {
            Starting = transform.Transform(Starting);
            Ending = transform.Transform(Ending);
            NotifyChanged();
        }
    }
}
