/*
 * Models a PDF ink annotation whose freehand strokes are kept in the annotation dictionary's
 * "InkList" entry, one flat number array per gesture, which the InkList property converts to and
 * from Point arrays. The other members work through that property. The constructors fill it, and
 * XFDF export and import write and parse it as "x,y;x,y" gesture text. FitToRect and
 * ChangeAfterResize rewrite it after moving or transforming the points. Appearance building turns
 * each gesture into stroked path segments, and CreateFormXObject widens the annotation rectangle
 * to cover all points plus the border.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Facades;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Shows application canvas annotation. Ink annotation contains a list of lines that you can specify. 
    /// </summary>
    public sealed class InkAnnotation : MarkupAnnotation
    {
        #region Fields

        /// <summary>
        /// Cached cap style that defaults to Rectangular; it is returned when there is no
        /// dictionary, and the getter refreshes it from the "S" entry.
        /// </summary>
        private CapStyle capStyle = CapStyle.Rectangular;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation" /> class.
        /// </summary>
        internal InkAnnotation(IFlowNode dict, Document doc)
            : base(dict, doc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation" /> class.
        /// </summary>
        /// <param name="document">PDF document object.</param>
        /// <param name="inkList">Ink list of points to highlight.</param>
        public InkAnnotation(Document document, IList<Point[]> inkList)
            : base(document)
        {
            GetDictionary().Add("Subtype", new PdfName("Ink"));
            // Copies the caller's list into a new one before storing it; the setter then writes
            // the numbers into the dictionary at once.
            IList<Point[]> pointsList = new List<Point[]>();
            foreach (Point[] points in inkList)
            {
                pointsList.Add(points);
            }
            InkList = pointsList;
            // The bounding box is computed from the InkList just written, and Width and Height
            // come from it. With no points at all the box stays at (0,0)-(0,0).
            var r = Calculate_InkList_Rectangular();
            Width = r.Width;
            Height = r.Height;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation" /> class.
        /// </summary>
        /// <param name="page">Annotated page.</param>
        /// <param name="rect">Rectangle that defines where annotation will be placed on the page.</param>
        /// <param name="inkList">Ink list of points to highlight.</param>
        [Obsolete("InkAnnotation constructor #ctor(Page page, Rectangle rect, IList<Point[]> inkList) should be used instead.")]
        public InkAnnotation(Page page, Rectangle rect, IList inkList)
            : base(page, rect)
        {
            GetDictionary().Add("Subtype", new PdfName("Ink"));
            IList<Point[]> pointsList = new List<Point[]>();
            // foreach casts each element of the non-generic list to Point[], so an element of any
            // other type throws InvalidCastException.
            foreach (Point[] points in inkList)
            {
                pointsList.Add(points);
            }
            InkList = pointsList;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation" /> class.
        /// </summary>
        /// <param name="page">Annotated page.</param>
        /// <param name="rect">Rectangle that defines where annotation will be placed on the page</param>
        /// <param name="inkList">Ink list of points to highlight.</param>
        public InkAnnotation(Page page, Rectangle rect, IList<Point[]> inkList)
            : base(page, rect)
        {
            GetDictionary().Add("Subtype", new PdfName("Ink"));
            // The setter copies the numbers into the dictionary, so later changes to the caller's
            // list have no effect on the annotation.
            InkList = inkList;
        }
        #endregion

        /// <summary>
        /// Writes the object to Fdf file
        /// </summary>
        /// <param name="writer"></param>
        internal override void WriteXfdf(XmlWriter writer)
        {
            writer.WriteStartElement("ink");
            WriteXfdfAttributes(writer);
            // Border attributes are written only when a "BS" border style entry is present.
            if (GetDictionary().Contains("BS"))
            {
                this.Border.WriteBorderAttributes(writer);
            }

            if (GetDictionary().Contains("InkList"))
            {
                writer.WriteStartElement("inklist");
                foreach (var ink in InkList)
                {
                    writer.WriteStartElement("gesture");
                    StringBuilder sb = new StringBuilder();
                    // Each point becomes "x,y;" formatted with FormatProvider. For example,
                    // (1,2),(3.5,4) gives "1,2;3.5,4;", and the trim below makes it "1,2;3.5,4".
                    foreach (var point in ink)
                    {
                        sb.AppendFormat(FormatProvider, "{0},{1};", point.X, point.Y);
                    }
                    // Guards the trim for a gesture with no points, which is written as an empty
                    // gesture element.
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                    writer.WriteString(sb.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            else
            {
                // Export requires an InkList entry; an annotation without one fails here instead
                // of producing an ink element with no gestures.
                throw new PdfException("der is no ink list in ink annotation");
            }

            // The shared child elements follow the inklist inside the same ink element, which is
            // closed last.
            this.WriteXfdfElements(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets or sets cap style of the line ends. 
        /// </summary>
        public CapStyle CapStyle
        {
            get
            {
                // Without a dictionary, the cached field is the only source.
                if (GetDictionary() == null)
                {
                    return capStyle;
                }

                if (GetDictionary().Contains("S"))
                {
                    var number = GetDictionary()["S"].ToPdfNumber();
                    if (number != null)
                    {
                        // The stored number is read as the enum's integer value and also cached,
                        // so a later read where "S" is absent returns the last value seen.
                        capStyle = (CapStyle)number.GetInt();
                    }
                }

                return capStyle;
            }

            set
            {
                capStyle = value;
                if (GetDictionary() != null)
                {
                    // Stored as a PDF number holding the enum's integer value, which the getter
                    // casts back. The cache flush makes the appearance be rebuilt with the new
                    // cap.
                    this.GetDictionary().Set("S", new PdfNumber((double)(int)capStyle));
                    FlushAppearanceCache();
                }
            }
        }

        /// <summary>
        /// Reads the object from the specified reader for its subclasses
        /// </summary>
        /// <param name="reader">The reader.</param>
        internal override void ReadXfdf(XmlReader reader)
        {
            this.ReadXfdfAttributes(reader);
            // A fresh Border is attached before reading, so its attributes come from this XFDF
            // element.
            this.Border = new Border(this);
            this.Border.ReadBorderAttributes(reader);
            // Child elements are collected as raw XML strings keyed by element name; the "inklist"
            // one is parsed separately below.
            var elements = XfdfReader.GetElements(reader);

            // Read vertices
            if (elements.ContainsKey("inklist"))
            {
                // DTD processing is prohibited while this inklist fragment is parsed.
                XmlTextReader xmlReader = new XmlTextReader(new StringReader(elements["inklist"]))
                {
                    DtdProcessing = DtdProcessing.Prohibit
                };
                // The first Read moves onto the inklist element itself, so the loop below only
                // looks for gesture children.
                xmlReader.Read();
                string[] pointsRaw;

                List<Point[]> pointsList = new List<Point[]>();

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "gesture")
                    {
                        // Parses the format WriteXfdf produces. "1,2;3.5,4" splits on ';' into
                        // "1,2" and "3.5,4", and each of those splits on ',' into the X and Y of
                        // one point, parsed with FormatProvider.
                        pointsRaw = xmlReader.ReadString().Split(';');
                        var points = new Point[pointsRaw.Length];
                        for (int i = 0; i < pointsRaw.Length; i++)
                        {
                            var point = pointsRaw[i].Split(',');
                            points[i] = new Point(double.Parse(point[0], FormatProvider), double.Parse(point[1], FormatProvider));
                        }

                        pointsList.Add(points);
                    }
                }

                // The parsed gestures replace any existing InkList entry.
                this.InkList = pointsList;
            }
            else
            {
                // As with export, an ink element without an inklist child is rejected.
                throw new PdfException("there is no ink list in ink annotation");
            }

            // The shared child elements are read from the same collected map after the points.
            this.ReadXfdfElements(elements);
        }

        /// <summary>
        /// Accepts selector to visit object.
        /// </summary>
        /// <param name="visitor">The object that visita ink annotation object.</param>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns actual annotation rect
        /// </summary>
        /// <returns></returns>
        private Rectangle Calculate_InkList_Rectangular()
        {
            // All bounds start at zero and are overwritten by the first point found, so an empty
            // list, or one with only empty gestures, gives a (0,0)-(0,0) box. For example, points
            // (5,7) and (2,9) give minX 2, minY 7, maxX 5 and maxY 9.
            double minX = 0;
            double minY = 0;
            double maxX = 0;
            double maxY = 0;
            bool isFirst = true;
            foreach (var gesture in this.InkList)
            {
                foreach (var point in gesture)
                {
                    if (isFirst)
                    {
                        maxX = minX = point.X;
                        maxY = minY = point.Y;
                    }
                    else
                    {
                        minX = Math.Min(minX, point.X);
                        minY = Math.Min(minY, point.Y);
                        maxX = Math.Max(maxX, point.X);
                        maxY = Math.Max(maxY, point.Y);
                    }
                    isFirst = false;
                }
            }
            return new Rectangle(minX, minY, maxX, maxY, true);
        }

        /// <summary>
        /// Sets annotation rectangle
        /// </summary>
        /// <param name="newRect"></param>  
        internal override void FitToRect(Page page, Rectangle newRect)
        {
            // The annotation rectangle is set to the whole page box before the ink is moved.
            Rect = new Rectangle(page.Rect.LowerLeftX, page.Rect.LowerLeftY, page.Rect.UpperRightX, page.Rect.UpperRightY, true);
            // Calculate annotation rectangle as a bounding box for all ink points
            var InkBBox = Calculate_InkList_Rectangular();

            // Calculate translation offsets
            var tx = newRect.LowerLeftX - InkBBox.LowerLeftX;
            // The move is a pure translation. The ink's bounding box keeps its size, and its
            // lower-left corner goes to newRect's lower-left. For example, a box corner of (10,20)
            // and a newRect corner of (100,50) give tx 90 and ty 30, so (15,25) becomes (105,55).
            // newRect's upper-right corner is not used.
            var ty = newRect.LowerLeftY - InkBBox.LowerLeftY;
            // Apply offsets to annotation coordinates
            var InkListCopy = new List<Point[]>();
            foreach (var ink in this.InkList)
            {
                var newInk = new Point[ink.Length];
                int idx = 0;
                foreach (var pt in ink)
                {
                    // idx advances with the foreach, so each new point is the original at the same
                    // index plus the offsets.
                    newInk[idx] = new Point(ink[idx].X + tx, ink[idx].Y + ty);
                    idx++;
                }

                InkListCopy.Add(newInk);
            }
            // New arrays are written back through the setter; the dictionary changes only at this
            // assignment.
            InkList = InkListCopy;

            //Actually, reset flattened annotation cache
            FlushAppearanceCache();
        }

        /// <summary>
        /// Gets or sets the ink list to highlight. 
        /// </summary>
        public IList<Point[]> InkList
        {
            get
            {
                // Returns null, not an empty list, when the entry is absent, and
                // CreateAppearanceOperators and CreateFormXObject check for that.
                if (!GetDictionary().Contains("InkList"))
                {
                    return null;
                }

                int i;
                IList<Point[]> list = new List<Point[]>();
                foreach (PdfObject item in GetDictionary().Get("InkList").ToPdfArray())
                {
                    IItemList3 array = item.ToPdfArray();
                    // Each gesture is a flat array x0 y0 x1 y1 and so on; for example, [1 2 3 4]
                    // gives (1,2) and (3,4). Because of the integer division, an odd count leaves
                    // the last number unread.
                    int pointsCount = array.Count() / 2;
                    Point[] points = new Point[pointsCount];
                    for (i = 0; i < pointsCount; i++)
                    {
                        points[i] = new Point(array[2 * i].ToPdfNumber().GetDouble(), array[(2 * i) + 1].ToPdfNumber().GetDouble());
                    }

                    list.Add(points);
                }

                // The list and its arrays are new on each call, so changing them does not touch
                // the dictionary until the setter is used.
                return list;
            }

            set
            {
                // A null value leaves any existing InkList entry untouched.
                if (value != null)
                {
                    int i;
                    IItemList3 inkList = new PdfArray2((INodeContainer)this.GetDictionary());
                    foreach (Point[] points in value)
                    {
                        // Each gesture becomes one flat array with X and Y appended in turn, the
                        // inverse of the getter.
                        IItemList3 pointsList = new PdfArray2((INodeContainer)this.GetDictionary());
                        for (i = 0; i < points.Length; i++)
                        {
                            Point point = points[i];
                            pointsList.Append(new PdfNumber(point.X));
                            pointsList.Append(new PdfNumber(point.Y));
                        }

                        inkList.Append((PdfObject)pointsList);
                    }

                    // Set replaces the whole entry, so gestures not in value are dropped.
                    this.GetDictionary().Set("InkList", (PdfObject)inkList);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether to print the annotation when the page is printed.
        /// </summary>
        internal override bool CanPrint()
        {
            return true;
        }

        /// <summary>
        /// Creates the appearance operators for the annotation state.
        /// </summary>
        /// <param name="normal">State Name.</param>
        /// <param name="doc">Current document.</param>
        /// <returns>Appearance operators.</returns>
        internal override List<Operator> CreateAppearanceOperators(Annotation.AppearanceContext normal, Annotation doc)
        {
            Point[] point;
            List<Operator> operators = new List<Operator>();
            // GSave and GRestore wrap everything, so the colour, width, cap and join set here do
            // not carry over into later content.
            operators.Add(new GSave());

            operators.Add(new SetRGBColorStroke(this.Color.ToRgb()));

            if (GetDictionary().Contains("BS"))
            {
                // The width is set only when BS is a dictionary holding a numeric W; otherwise the
                // current line width applies.
                if (GetDictionary()["BS"].ToPdfDictionary() != null && GetDictionary()["BS"].ToPdfDictionary().Contains("W") && GetDictionary()["BS"].ToPdfDictionary()["W"].ToPdfNumber() != null)
                {
                    operators.Add(new SetLineWidth(GetDictionary()["BS"].ToPdfDictionary()["W"].ToPdfNumber().GetDouble()));
                }
            }

            if (this.Opacity < 1.0d)
            {
                // Opacity below 1 selects the graphics state resource named GS0 by name.
                operators.Add(new GS("GS0"));
            }

            if (this.CapStyle == CapStyle.Rounded)
            {
                // Rounded caps also switch to round joins; other cap styles leave cap and join
                // unchanged.
                operators.Add(new SetLineCap(LineCap.RoundCap));
                operators.Add(new SetLineJoin(LineJoin.RoundJoin));
            }

            if (this.InkList != null)
            {
                foreach (Point[] inkList in this.InkList)
                {
                    point = inkList;
                    // Each gesture with two or more points becomes its own subpath of straight
                    // segments.
                    if (point.Length > 1)
                    {
                        operators.Add(new MoveTo(point[0].X, point[0].Y));
                        for (uint i = 1; i < point.Length; i++)
                        {
                            operators.Add(new LineTo(point[i].X, point[i].Y));
                        }
                    }
                    else
                    {
                        if (point.Length == 1)
                        {
                            operators.Add(new MoveTo(point[0].X, point[0].Y));
                            // A lone point is drawn as a 1-unit diagonal segment so that it leaves
                            // a mark; gestures with no points add nothing.
                            operators.Add(new LineTo(point[0].X + 1, point[0].Y + 1));
                        }
                    }
                }
            }

            // One Stroke paints all the subpaths built above at once.
            operators.Add(new Stroke());
            operators.Add(new GRestore());
            return operators;
        }

        /// <summary>
        /// Gets annotation type.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Ink;
            }
        }

        internal override XForm CreateFormXObject(string normal, Annotation doc)
        {

            // The base form is returned unchanged when InkList is absent or holds no points.
            XForm form = base.CreateFormXObject(normal, doc);
            Rectangle rect = null;
            if (InkList != null)
            {

                foreach (Point[] point in InkList)
                {
                    for (int i = 0; i < point.Length; i++)
                    {
                        Point p = point[i];
                        // The first point seeds a zero-size box, and each later point widens it.
                        // For example, (10,10), (50,40) and (30,5) give (10,5)-(50,40).
                        if (rect == null)
                        {
                            rect = new Rectangle(p.X, p.Y, p.X, p.Y, true);
                        }
                        else
                        {
                            double LLX = Math.Min(rect.LowerLeftX, p.X);
                            double LLY = Math.Min(rect.LowerLeftY, p.Y);
                            double URX = Math.Max(rect.UpperRightX, p.X);
                            double URY = Math.Max(rect.UpperRightY, p.Y);

                            rect.LowerLeftX = LLX;
                            rect.LowerLeftY = LLY;
                            rect.UpperRightX = URX;
                            rect.UpperRightY = URY;
                        }
                    }
                }
                if (rect == null)
                {
                    return form;
                }

                if (this.Border != null)
                {
                    // Grows the box by the border width on every side; for example, width 2 turns
                    // (10,5)-(50,40) into (8,3)-(52,42).
                    rect = new Rectangle(rect.LowerLeftX - this.Border.Width, rect.LowerLeftY - this.Border.Width, rect.UpperRightX + this.Border.Width, rect.UpperRightY + this.Border.Width, true);
                }

                // The box is unioned with the current Rect, so it never shrinks below it. For
                // example, (8,3)-(52,42) with Rect (0,0)-(30,30) becomes (0,0)-(52,42), which
                // becomes both the form's BBox and the new Rect.
                rect = new Rectangle(Math.Min(rect.LowerLeftX, Rect.LowerLeftX), Math.Min(rect.LowerLeftY, Rect.LowerLeftY), Math.Max(rect.UpperRightX, Rect.UpperRightX), Math.Max(rect.UpperRightY, Rect.UpperRightY), true);
                form.BBox = rect;
                Rect = rect;
                // Translates by the negative lower-left corner, so the box's lower-left maps to
                // the form's origin; for a box at (0,0)-(52,42) this is the identity.
                form.Matrix = new Matrix(1, 0, 0, 1, -rect.LowerLeftX, -rect.LowerLeftY);
            }

            return form;
        }

        /// <summary>
        /// <see cref="DraneZo.Annotations.InkAnnotation">InkAnnotation</see> specific implementation to apply transformation matrix to annotation data.
        /// </summary>
        /// <param name="transform"></param>
        public override void ChangeAfterResize(Matrix transform)
        {
            // The getter returns fresh arrays, so the points are transformed in place and the list
            // is then written back to update the dictionary.
            var points = InkList;
            foreach (var point in points)
            {
                for (uint j = 0; j < point.Length; j++)
                {
                    point[j] = transform.Transform(point[j]);
                }
            }

            InkList = points;
            // Flushing the cache makes the appearance be regenerated from the transformed points.
            FlushAppearanceCache();
        }
    }
}
