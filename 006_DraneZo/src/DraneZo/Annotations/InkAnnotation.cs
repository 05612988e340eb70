/*
 * Stores freehand strokes as a list of point arrays, kept in the annotation dictionary as nested
 * numeric arrays of alternating x and y values, and turns them into drawing operators, an
 * appearance form and XML. InkList is the only route between the dictionary and callers. Its
 * getter builds new arrays on every call and its setter replaces the whole stored entry, so
 * changes to returned arrays take effect only when the list is assigned back, as ChangeAfterResize
 * and PlaceOnPage do. GetBounds reads through InkList, so ink must be stored before bounds are
 * asked for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DraneZo.Operators;
using Operator = DraneZo.Operators.Operator;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents an ink annotation - a sequence of points added by the user, representing freehand lines.
    /// </summary>
    public sealed class InkAnnotation : MarkupAnnotation
    {
        /// <summary>
        /// Cached cap style. The getter returns it when there is no dictionary or no cap entry, and
        /// refreshes it whenever the entry is read.
        /// </summary>
        private CapStyle _capStyle = CapStyle.Rectangular;

        /// <summary>
        /// Wraps an existing dictionary as it is; unlike the public constructors, it writes no
        /// entries.
        /// </summary>
        internal InkAnnotation(IChannelState dict, Document doc)
            : base(dict, doc) {}

        /// <summary>
        /// The constructor creates an ink annotation without referencing to some particular page
        /// </summary>
        /// <param name="document">An instance of Document class</param>
        /// <param name="inkList">An instance of IList interface, containing an array of points of Point[] type</param>
        public InkAnnotation(Document document, IList<Point[]> inkList) : base(document)
        {
            // Each public constructor writes this same fixed entry before storing the ink.
            Dict.SetChild(MessageLookup.DecodeString(1580230355), new PathReference(MessageLookup.DecodeString(1581218890)));
            // Copies the caller's strokes into a new list. The arrays are shared by reference, but
            // the setter serialises their coordinates into the dictionary anyway.
            IList<Point[]> tmp = new List<Point[]>();
            foreach (Point[] points in inkList)
            {
                tmp.Add(points);
            }
            inkList = tmp;
            InkList = inkList;

            // Bounds are read back from the stored ink, so this must come after the InkList
            // assignment. For points (10,5) and (30,25) the box runs from (10,5) to (30,25), and
            // Width and Height take its size; with no points the box is all zero.
            var bbox = GetBounds();

            this.Width = bbox.Width;
            this.Height = bbox.Height;
        }
        
        /// <summary>
        /// The constructor creates an ink annotation referencing to some particular page
        /// Sizes and locations of the annotation could never be changed further by use of corresponding properties/methods
        /// </summary>
        /// <param name="page">An instance of Page class</param>
        /// <param name="rect">An instance of Rectangle class</param>
        /// <param name="inkList">An instance of IList interface, containing an array of points of Point[] type</param>
        [Obsolete("InkAnnotation constructor #ctor(Page page, Rectangle rect, IList<Point[]> inkList) should be used instead.")]
        public InkAnnotation(Page page, Rectangle rect, IList inkList) : base(page, rect)
        {
            Dict.SetChild(MessageLookup.DecodeString(1580230355), new PathReference(MessageLookup.DecodeString(1581218890)));
            // The foreach casts each element of the untyped list to Point[], so an element of any
            // other type throws InvalidCastException. Unlike the document constructor, this one
            // does not set Width and Height.
            IList<Point[]> tmp = new List<Point[]>();
            foreach (Point[] points in inkList)
            {
                tmp.Add(points);
            }
            InkList = tmp;
        }

        /// <summary>
        /// The constructor creates an ink annotation referencing to some particular page
        /// Sizes and locations of the annotation could never be changed further by use of corresponding properties/methods
        /// </summary>
        /// <param name="page">An instance of Page class</param>
        /// <param name="rect">An instance of Rectangle class</param>
        /// <param name="inkList">An instance of IList interface, containing an array of points of Point[] type</param>
        public InkAnnotation(Page page, Rectangle rect, IList<Point[]> inkList) : base(page, rect)
        {
            Dict.SetChild(MessageLookup.DecodeString(1580230355), new PathReference(MessageLookup.DecodeString(1581218890)));
            InkList = inkList;
        }

        /// <summary>
        /// Represents the ink style capping.
        /// </summary>
        public CapStyle CapStyle
        {
            get
            {
                if(Dict == null)
                {
                    return _capStyle;
                }
                // The stored integer is cast directly to CapStyle. A missing entry or a
                // non-numeric value leaves the cached value unchanged.
                if (Dict.ContainsKey(MessageLookup.DecodeString(1581203668)))
                {
                    INumericValue ar = Dict[MessageLookup.DecodeString(1581203668)].GetSm();
                    if (ar != null)
                    {
                        _capStyle = (CapStyle) ar.IntValue();
                    }
                }
                return _capStyle;
            }
            set
            {
                // The cache is updated even without a dictionary. With a dictionary, the value is
                // also stored as a number and the appearance is rebuilt, because
                // BuildAppearanceOperators reads the cap style.
                _capStyle = value;
                if (Dict != null)
                {
                    Dict.AddChild(MessageLookup.DecodeString(1581203668), new NumericValue4((double) (int) _capStyle));
                    ResetAppearance();
                }
            }
        }

        /// <summary>
        /// Writes one XML element: the shared attributes, the border when its entry exists, a
        /// container with one child per stroke holding that stroke's points as text, and then the
        /// shared child elements.
        /// </summary>
        internal override void WriteXfdfData(XmlWriter writer)
        {
            writer.WriteStartElement(MessageLookup.DecodeString(1580409241));

            WriteXfdfAttributes(writer);

            if (Dict.ContainsKey(MessageLookup.DecodeString(1581216291)))
            {
                Border.WriteXml(writer);
            }

            // Ink is required: without this entry a PdfException is thrown, and nothing after the
            // attributes is written.
            if (Dict.ContainsKey(MessageLookup.DecodeString(1581203501)))
            {
                writer.WriteStartElement(MessageLookup.DecodeString(1581203491));
                
                foreach (Point[] inkListItem in InkList)
                {
                    writer.WriteStartElement(MessageLookup.DecodeString(1581203505));

                    StringBuilder builder = new StringBuilder();
                    foreach (Point p in inkListItem)
                    {
                        // Each point adds its x and y through one format string with
                        // FormatProvider, so the text matches what ReadXfdfData parses with the
                        // same provider.
                        builder.AppendFormat(FormatProvider, MessageLookup.DecodeString(1581203655), p.X, p.Y);
                    }
                    // Removes the one trailing character left after the last point. A stroke with
                    // no points leaves the builder empty, and nothing is removed.
                    if (builder.Length > 0)
                    {
                        builder.Remove(builder.Length - 1, 1);
                    }

                    writer.WriteString(builder.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            else
            {
                throw new PdfException(MessageLookup.DecodeString(1581216684));
            }

            WriteXfdfElements(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Mirrors WriteXfdfData: it reads the attributes, a new Border from the same reader, and
        /// then the named child elements as strings.
        /// </summary>
        internal override void ReadXfdfData(XmlReader reader)
        {
            ReadXfdfAttributes(reader);

            this.Border = new Border(this);
            this.Border.ReadXml(reader);

            Dictionary<string, string> elements = XfdfReader.GetElements(reader);

            if (elements.ContainsKey(MessageLookup.DecodeString(1581203491)))
            {
                // The container's content is parsed again as a separate XML fragment with DTD
                // processing prohibited. The first Read moves onto the container element, so the
                // loop sees only what follows it.
                XmlTextReader xReader=new XmlTextReader(new System.IO.StringReader(elements[MessageLookup.DecodeString(1581203491)]));                
                xReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                xReader.Read();
                const char pointSplitter = ';';

                List<Point[]> list = new List<Point[]>();
                while (xReader.Read())
                {
                    // Each stroke's text is split on ';' into points, and each point is split on
                    // CommaSplitter into x and y, parsed with FormatProvider. The stroke array
                    // gets one entry per ';'-separated item.
                    if (xReader.NodeType == XmlNodeType.Element && xReader.Name == MessageLookup.DecodeString(1581203505))
                    {
                        var array = xReader.ReadString().Split(pointSplitter);
                        var points = new Point[array.Length];
                        for (var i = 0; i < array.Length; i++)
                        {
                            var tuple = array[i].Split(CommaSplitter);
                            points[i] = new Point(
                                double.Parse(tuple[0], FormatProvider),
                                double.Parse(tuple[1], FormatProvider));
                        }
                        list.Add(points);
                    }
                }
                // Replaces the stored ink entirely; a container with no stroke elements yields an
                // empty list.
                this.InkList = list;
            }
            else
            {
                // Ink is required when reading too: without the container a PdfException is thrown
                // before the shared elements are read.
                throw new PdfException(MessageLookup.DecodeString(1581204512));
            }

            ReadXfdfElements(elements);
        }

        /// <summary>
        /// Implements a method for calling the visitor corresponding to this annotation
        /// </summary>
        /// <param name="visitor">AnnotationSelector class instance containing the calling visitor</param>
        public override void Accept(AnnotationSelector visitor)
        {
            // Double dispatch: this picks the Visit overload for InkAnnotation.
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns the box around every point of every stroke. The first point seeds both corners
        /// and later points widen them; for example, (10,5), (30,25) and (20,40) give lower-left
        /// (10,5) and upper-right (30,40). With no points at all, the box stays at (0,0,0,0).
        /// </summary>
        Rectangle GetBounds()
        {
            double minX = 0;
            double minY = 0;
            double maxX = 0;
            double maxY = 0;
            bool first = true;
            foreach (Point[] arcs in InkList)
            {
                foreach (Point p in arcs)
                {
                    if(first)
                    {
                        maxX = minX = p.X;
                        maxY = minY = p.Y;
                    }
                    else
                    {
                        minX = Math.Min(minX, p.X);
                        minY = Math.Min(minY, p.Y);

                        maxX = Math.Max(maxX, p.X);
                        maxY = Math.Max(maxY, p.Y);
                    }
                    first = false;
                }
            }
            return new Rectangle(minX, minY, maxX, maxY, true);
        }

        /// <summary>
        /// Moves the ink so that its bounding box's lower-left corner lands on the lower-left
        /// corner of val, and makes the annotation rectangle the whole page rectangle. For example,
        /// bounds starting at (10,5) and val at (100,200) give an offset of (90,195), so (30,25)
        /// moves to (120,220). The size of val is not used.
        /// </summary>
        internal override void PlaceOnPage(Page page, Rectangle val)
        {
            this.Rect = new Rectangle(page.Rect.LLX, page.Rect.LLY, page.Rect.URX, page.Rect.URY, true);
            Rectangle old = GetBounds();

            double x = val.LLX - old.LLX;
            double y = val.LLY - old.LLY;

            var newInk = new List<Point[]>();
            foreach(var arc in InkList)
            {
                Point[] points = new Point[arc.Length];
                int i = 0;
                foreach (Point p in arc)
                {
                    points[i] = new Point(arc[i].X + x, arc[i].Y + y);
                    i++;
                }
                newInk.Add(points);
            }
            // New arrays are built and assigned back, because the getter hands out copies and
            // editing them alone would not change the stored ink.
            InkList = newInk;
            ResetAppearance();
        }

        /// <summary>
        /// Gets or sets the list of points forming ink annotation.
        /// </summary>
        public IList<Point[]> InkList
        {
            get
            {
                if (!Dict.ContainsKey(MessageLookup.DecodeString(1581203501)))
                {
                    return null;
                }
                List<Point[]> list = new List<Point[]>();
                foreach (IStreamObject el in Dict.GetChild(MessageLookup.DecodeString(1581203501)).GetSdl())
                {
                    IMutableNodeList si = el.GetSdl();
                    // Each inner array holds alternating x and y numbers. n is count/2, so an odd
                    // trailing number is dropped; for example, [10, 20, 30, 40, 50] gives (10,20)
                    // and (30,40).
                    int n = si.GetCount()/2;
                    Point[] points = new Point[n];
                    for (int j = 0; j < n; j++)
                    {
                        points[j] = new Point(si[2*j].GetSm().DoubleValue(),
                            si[2*j + 1].GetSm().DoubleValue());
                    }
                    list.Add(points);
                }
                return list;
            }
            set
            {
                // A null value is ignored and leaves the stored ink unchanged. Otherwise the whole
                // entry is replaced, with each point adding x then y.
                if (value != null)
                {
                    IMutableNodeList ar1 = new JsonArrayNode((DocumentContext)Dict);
                    foreach (Point[] p in value)
                    {
                        JsonArrayNode ar2 = new JsonArrayNode((DocumentContext)Dict);
                        for (int i = 0; i < p.Length; i++)
                        {
                            Point pn = p[i];
                            ar2.Add(new NumericValue4(pn.X));
                            ar2.Add(new NumericValue4(pn.Y));
                        }
                        ar1.Add(ar2);
                    }
                    Dict.AddChild(MessageLookup.DecodeString(1581203501), ar1);
                }
            }
        }

        internal override bool CanHaveAppearance()
        {
           return true;
        }

        /// <summary>
        /// Builds one stroked path for all strokes between a graphics-state save and restore. It
        /// sets the stroke colour from Color, an optional line width from the border dictionary, a
        /// named state when Opacity is below 1, and round caps and joins for CapStyle.Rounded.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceStateKey stampInfo, Annotation owner)
        {
            List<Operator> content = new List<Operator>();
            
            content.Add(new GSave());
            content.Add(new SetRGBColorStroke(this.Color.ToRgb()));
            
            if (Dict.ContainsKey(MessageLookup.DecodeString(1581216291)))
            {
                // The width is used only when the border entry is a dictionary holding a numeric
                // width; otherwise no width operator is emitted.
                if (Dict[MessageLookup.DecodeString(1581216291)].GetDictionary() != null &&
                    Dict[MessageLookup.DecodeString(1581216291)].GetDictionary().ContainsKey(MessageLookup.DecodeString(1580565906)) &&
                    Dict[MessageLookup.DecodeString(1581216291)].GetDictionary()[MessageLookup.DecodeString(1580565906)].GetSm() != null)
                {
                    content.Add(new SetLineWidth(Dict[MessageLookup.DecodeString(1581216291)].GetDictionary()[MessageLookup.DecodeString(1580565906)].
                        GetSm().DoubleValue()));
                }
            }

            if (Opacity < 1)
            {
                content.Add(new GS(MessageLookup.DecodeString(1581216715)));
            }
            if (CapStyle == CapStyle.Rounded)
            {
                content.Add(new SetLineCap(LineCap.RoundCap));//круглая
                content.Add(new SetLineJoin(LineJoin.RoundJoin));//округленные изгибы
            }

            if (InkList != null)
            {
                foreach (Point[] arc in InkList)
                {
                    // A stroke becomes a move to its first point followed by lines to the rest;
                    // empty strokes add nothing.
                    if (arc.Length > 1)
                    {
                        content.Add(new MoveTo(arc[0].X, arc[0].Y));
                        for (uint i = 1; i < arc.Length; i++)
                        {
                            content.Add(new LineTo(arc[i].X, arc[i].Y));
                        }
                    }
                    else
                    {
                        if (arc.Length == 1)
                        {
                            content.Add(new MoveTo(arc[0].X, arc[0].Y));
                            // A single point becomes a short diagonal segment, so it still leaves
                            // a mark; for example, (50,60) draws to (51,61).
                            content.Add(new LineTo(arc[0].X + 1, arc[0].Y + 1));
                        }
                    }
                }
            }                
            
            // One Stroke paints every subpath built above.
            content.Add(new Stroke());
            content.Add(new GRestore());

            return content;
        }

        /// <summary>
        /// Represents the type of annotation
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.Ink; }
        }

        /// <summary>
        /// Starts from the base form and, when there is ink, fits the form to it. The box around
        /// all points is widened by the border width on every side, united with Rect, and then
        /// becomes both the form's BBox and the annotation's Rect. For example, points spanning
        /// (10,5)-(30,40), border width 2 and Rect (15,10)-(25,20) give (8,3)-(32,42).
        /// </summary>
        internal override XForm CreateAppearance(string stampName, Annotation owner)
        {
            XForm xForm = base.CreateAppearance(stampName, owner);

            Rectangle bbox = null;
            if (InkList != null)
            {
                foreach (Point[] points in InkList)
                {
                    for (int i = 0; i < points.Length; i++)
                    {
                        Point p = points[i];
                        if (bbox == null)
                        {
                            bbox = new Rectangle(p.X, p.Y, p.X, p.Y, true);
                        }
                        else
                        {
                            double m1 = Math.Min(bbox.LLX, p.X);
                            double m2 = Math.Min(bbox.LLY, p.Y);

                            double m3 = Math.Max(bbox.URX, p.X);
                            double m4 = Math.Max(bbox.URY, p.Y);

                            bbox.LLX = m1;
                            bbox.LLY = m2;
                            bbox.URX = m3;
                            bbox.URY = m4;
                        }
                    }
                }

                // No points in any stroke: the base form is returned, and its box and Rect stay
                // untouched.
                if (bbox == null)
                {
                    return xForm;
                }

                if (Border != null)
                {
                    bbox = new Rectangle(bbox.LLX - Border.Width, bbox.LLY - Border.Width, bbox.URX + Border.Width,
                        bbox.URY + Border.Width, true);
                }

                bbox = new Rectangle(Math.Min(bbox.LLX, Rect.LLX), Math.Min(bbox.LLY, Rect.LLY),
                    Math.Max(bbox.URX, Rect.URX), Math.Max(bbox.URY, Rect.URY), true);
                
                xForm.BBox = bbox;
                this.Rect = bbox;
                // Translates by minus the box's lower-left corner, so that corner maps to the
                // origin; in the example above, the shift is (-8,-3).
                xForm.Matrix = new Matrix(1, 0, 0, 1, -bbox.LLX, -bbox.LLY);
            }
            return xForm;
        }

        /// <summary>
        /// Apply transform to annotation
        /// </summary>
        /// <param name="transform">Transform</param>
        public override void ChangeAfterResize(Matrix transform)
        {
            // The getter returns new arrays, so points are transformed in place in those copies,
            // and the list is written back before the appearance is reset.
            var ink = InkList;
            foreach(var points in ink)
            {
                for (uint i = 0; i < points.Length; ++i)
                {
                    points[i] = transform.Transform(points[i]);
                }
            }
            InkList = ink;
            ResetAppearance();
        }
    }
}
