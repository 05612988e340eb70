/*
 * Turns drawing markup read from an XmlTokenReader into worksheet drawing objects in two phases.
 * While parsing, ReadGroup and ReadShape copy each drawing's attributes into a Hashtable, wrap it
 * in a ChartPlacement2 and append it to the sheet's asmh list. Helper readers fill in text runs,
 * path geometry, image sources and fill specs by walking the same reader. CreateShapes later walks
 * that list in order, resolves linked-cell and group-relative positions, and builds auto shapes,
 * text boxes, form controls, charts, OLE objects or pictures, styled by ApplyShapeProperties and
 * ApplyStyle. The reader, geometry, text-run and path-type fields hold per-drawing state, so
 * drawings must be read one at a time.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// One instance serves a workbook context. Its reader and per-drawing fields are overwritten by
/// each ReadShape call, so the helper readers only give meaningful results while a drawing is being
/// read.
/// </summary>
internal sealed class DrawingImporter
{
    /// <summary>
    /// Reader of the drawing being read. ReadShape sets it, and ReadImageSource, ReadFillSpec,
    /// ReadPathShape, ReadParagraph, ReadSpan and the attribute loop in AppendText use it instead
    /// of taking a parameter.
    /// </summary>
    private XmlTokenReader reader;
    private WorkbookContext2 context;
    /// <summary>
    /// Geometry built for the drawing being read. ReadShape clears it on entry. The line, point and
    /// generic branches and ReadPathShape only build one while it is still null.
    /// </summary>
    private ShapeGeometry5 currentGeometry;
    /// <summary>
    /// Text runs (FontEntry items) gathered for the current drawing. Null means no text has been
    /// read yet. ReadTextContent always replaces it with a new list, and that is what stops
    /// ReadShape from reading the text a second time.
    /// </summary>
    private ArrayList plainTexts;
    /// <summary>
    /// Type attribute taken from the path element of the current drawing. ReadShape uses it in
    /// place of the element kind when it is set.
    /// </summary>
    private string pathShapeType;
    /// <summary>
    /// Stack of groups whose children are being read. ReadGroup pushes a group before its children
    /// and removes it afterwards, so ReadShape can tag each child with the innermost open group.
    /// </summary>
    private List<GroupShape> groupShapes = new List<GroupShape>();

    /// <summary>
    /// The context supplies the unit value ahzb used for length conversions, the style, text-style,
    /// font and fill lookup tables, the workbook, and the package archive used by the readers and
    /// by CreateShapes.
    /// </summary>
    internal DrawingImporter(WorkbookContext2 c)
    {
        this.context = c;
    }

    /// <summary>
    /// Reads a group element and all its children. The group is created on the sheet's cjaw()
    /// collection at the given cell and stays on groupShapes until its last child is read. Children
    /// are passed row and column 0, so their x and y attributes are stored as offsets that
    /// CreateShapes later measures from the group's origin.
    /// </summary>
    internal void ReadGroup(SheetContext2 sheet, string shapeType, int row, int column, XmlTokenReader xml)
    {
        GroupShape groupShape = new GroupShape(sheet.asmb.cjaw());
        groupShape.UpperLeftRow = row;
        groupShape.UpperLeftColumn = column;
        this.groupShapes.Add(groupShape);

        string name;
        // Only the name attribute is kept. ResetToRoot returns the reader from the attribute list
        // to the element, so the following Read steps into its content.
        if (xml.HasAttributes())
        {
            while (xml.MoveToNextAttribute())
            {
                name = xml.GetQualifiedName();
                if (name == StringTable.xjd(-301357850))
                {
                    groupShape.Name = xml.ReadValueString();
                }
            }
            xml.ResetToRoot();
        }
        xml.Read();

        // AdvanceToStart moves to the next child start tag and returns false at the group's end.
        // Nested groups recurse, and the known shape kinds go to ReadShape with a null table,
        // which ReadShape replaces with a new Hashtable.
        while (DocumentHelpers.AdvanceToStart(xml))
        {
            name = xml.GetQualifiedName();
            if (name == StringTable.xjd(-301453139))
            {
                // Nested groups recurse with this group's cell. The inner group is pushed above
                // this one, so its children are tagged with the inner group rather than this one.
                this.ReadGroup(sheet, StringTable.xjd(-301284201), row, column, xml);
                continue;
            }
            if (name == StringTable.xjd(-301286114))
            {
                this.ReadShape(sheet, StringTable.xjd(-301286114), 0, 0, xml, (Hashtable)null);
                continue;
            }
            if (name == StringTable.xjd(-301244156))
            {
                this.ReadShape(sheet, StringTable.xjd(-301244156), 0, 0, xml, (Hashtable)null);
                continue;
            }
            if (name == StringTable.xjd(-301333599))
            {
                this.ReadShape(sheet, StringTable.xjd(-301333599), 0, 0, xml, (Hashtable)null);
                continue;
            }
            if (name == StringTable.xjd(-301242167))
            {
                // This child kind is passed with a null shape type. That sends ReadShape down its
                // frame path, which reads image, fill and text children instead of building a
                // geometry.
                this.ReadShape(sheet, null, 0, 0, xml, (Hashtable)null);
                continue;
            }
            if (name == StringTable.xjd(-301333583))
            {
                this.ReadShape(sheet, StringTable.xjd(-301333583), 0, 0, xml, (Hashtable)null);
                continue;
            }
            if (name == StringTable.xjd(-301321901))
            {
                this.ReadShape(sheet, StringTable.xjd(-301321901), 0, 0, xml, (Hashtable)null);
                continue;
            }

            // Unknown children are skipped whole so the loop stays aligned on sibling start tags.
            xml.SkipElementContent();
        }
        // Removing the group here means later siblings of this group are not tagged with it.
        this.groupShapes.Remove(groupShape);
    }

    /// <summary>
    /// Positions a shape at a linked cell. Text up to the last '.' is dropped, so "Sheet1.C4"
    /// becomes "C4", giving row 3 and column 2. The shape's placement is switched to MoveAndSize
    /// while the column and offsets are written through cejb().rul(), and the original placement is
    /// restored at the end.
    /// </summary>
    private void PlaceAtLinkedCell(Shape shape, string cellName, Hashtable values)
    {
        int index = cellName.LastIndexOf('.');
        if (index != -1)
        {
            cellName = cellName.Substring(index + 1);
        }
        int row = 0;
        int column = 0;
        CellsHelper.CellNameToIndex(cellName, out row, out column);
        PlacementType placement = shape.cejl();
        string offsetX = (string)values[StringTable.xjd(-301314501)];
        string offsetY = (string)values[StringTable.xjd(-301314505)];
        shape.ceif(PlacementType.MoveAndSize);
        shape.cejb().rul().bcuh(column);
        if (offsetX != null)
        {
            // Each offset is converted to pixels with the context's ahzb value. RowColumnOffsets
            // then turns the pixels into a value relative to the column or row the shape starts
            // in, and that value is set.
            int pixels = ConversionHelper.ConvertToPixels(this.context.ahzb, offsetX);
            int offset = RowColumnOffsets.GetColumnCountForWidth(shape, column, (double)pixels);
            shape.cejb().rul().bcuk(offset);
        }
        if (offsetY != null)
        {
            int pixels2 = ConversionHelper.ConvertToPixels(this.context.ahzb, offsetY);
            int offset2 = RowColumnOffsets.GetRowCountForHeight(shape, row, (double)pixels2);
            shape.cejb().rul().bcuj(offset2);
        }
        shape.ceif(placement);
    }

    /// <summary>
    /// Reads one drawing element. Its attributes are copied into values, some under a key different
    /// from the attribute name. When shapeType is given, a geometry is built for that kind, text is
    /// read and a ChartPlacement2 is appended to sheet.asmh. With a null shapeType, the placement
    /// is appended first and the element's children fill in its image source, fill, title and
    /// alternative text. Positions are stored as pixel offsets from the given row and column.
    /// </summary>
    internal void ReadShape(SheetContext2 sheet, string shapeType, int row, int column, XmlTokenReader xml, Hashtable values)
    {
        // Resets the per-drawing state left by the previous drawing, because the branches below
        // test these fields for null.
        this.plainTexts = null;
        this.currentGeometry = null;
        if (values == null)
        {
            values = new Hashtable();
        }
        string name;
        string linkedCell = null;
        this.reader = xml;
        if (xml.HasAttributes())
        {
            // Hashtable.Add throws ArgumentException when a key is already present. A repeated
            // attribute, or a caller-supplied table that already holds one of these keys,
            // therefore ends the read with an exception.
            while (xml.MoveToNextAttribute())
            {
                name = xml.GetQualifiedName();
                // This attribute is stored under the key that ApplyShapeProperties looks up as a
                // text style name in ahzi.
                if (name == StringTable.xjd(-301306605))
                {
                    values.Add(StringTable.xjd(-301314480), xml.ReadValueString());
                    continue;
                }
                if (name == StringTable.xjd(-301314525))
                {
                    values.Add(StringTable.xjd(-301314525), xml.GetValue());
                    continue;
                }
                if (name == StringTable.xjd(-301314539))
                {
                    values.Add(StringTable.xjd(-301314539), xml.GetValue());
                    continue;
                }
                if (name == StringTable.xjd(-301357850))
                {
                    values.Add(StringTable.xjd(-301357850), xml.ReadValueString());
                    continue;
                }
                if (name == StringTable.xjd(-301357884))
                {
                    values.Add(StringTable.xjd(-301357884), xml.ReadValueString());
                    continue;
                }
                // Stored under the key that ApplyShapeProperties and CreateShapes parse with
                // NumberFormatter.apee into ZOrderPosition.
                if (name == StringTable.xjd(-301265948))
                {
                    values.Add(StringTable.xjd(-301314492), xml.GetValue());
                    continue;
                }
                if (name == StringTable.xjd(-301430434))
                {
                    values.Add(StringTable.xjd(-301430434), xml.GetValue());
                    continue;
                }
                // x, y and the two size attributes are converted to pixels at parse time with ahzb
                // and stored boxed as int. The other attributes stay raw strings.
                if (name == "x")
                {
                    values.Add(StringTable.xjd(-301208323), ConversionHelper.ConvertToPixels(this.context.ahzb, xml.GetValue()));
                    continue;
                }
                if (name == "y")
                {
                    values.Add(StringTable.xjd(-301255337), ConversionHelper.ConvertToPixels(this.context.ahzb, xml.GetValue()));
                    continue;
                }
                if (name == StringTable.xjd(-301208695))
                {
                    values.Add(StringTable.xjd(-301208695), ConversionHelper.ConvertToPixels(this.context.ahzb, xml.GetValue()));
                    continue;
                }
                if (name == StringTable.xjd(-301314501))
                {
                    values.Add(StringTable.xjd(-301314501), xml.GetValue());
                    continue;
                }
                if (name == StringTable.xjd(-301314505))
                {
                    values.Add(StringTable.xjd(-301314505), xml.GetValue());
                    continue;
                }
                // Stored under the key that ApplyShapeProperties and CreateShapes use to look up a
                // StyleEntry2 in ahzj.
                if (name == StringTable.xjd(-301333610))
                {
                    values.Add(StringTable.xjd(-301314464), xml.ReadValueString());
                    continue;
                }
                if (name == StringTable.xjd(-301208699))
                {
                    values.Add(StringTable.xjd(-301208699), ConversionHelper.ConvertToPixels(this.context.ahzb, xml.GetValue()));
                    continue;
                }
                if (name == StringTable.xjd(-301358941))
                {
                    values.Add(StringTable.xjd(-301358941), xml.GetValue());
                    continue;
                }
                // The linked-cell reference is stored in values, where ApplyLinkedCellPosition
                // later reads it.
                if (name == StringTable.xjd(-301314433))
                {
                    linkedCell = xml.GetValue();
                    values.Add(StringTable.xjd(-301314433), linkedCell);
                    continue;
                }
                // Kept only when the attribute carries the expected namespace prefix, so a
                // same-named attribute with another prefix is ignored. The value becomes the title
                // of a ShapeGeometry5 below.
                if (name == StringTable.xjd(-301379500))
                {
                    if (xml.GetPrefix() == StringTable.xjd(-301314121))
                    {
                        values.Add(StringTable.xjd(-301379500), xml.GetValue());
                    }
                    continue;
                }
            }
            xml.ResetToRoot();
        }
        // Offsets default to 0 when x or y was absent. The OLE and line branches below may replace
        // them with values from their own coordinates.
        int offsetX = 0;
        int offsetY = 0;
        if (values[StringTable.xjd(-301255337)] != null)
        {
            offsetY = (int)values[StringTable.xjd(-301255337)];
        }
        if (values[StringTable.xjd(-301208323)] != null)
        {
            offsetX = (int)values[StringTable.xjd(-301208323)];
        }
        // Children read inside ReadGroup record the innermost open group. CreateShapes uses it to
        // measure their offsets from the group's origin.
        if (this.groupShapes.Count > 0)
        {
            values[StringTable.xjd(-301284201)] = this.groupShapes[this.groupShapes.Count - 1];
        }
        FormControl formControl = null;
        // Typed path. kind starts as the element kind and may later be replaced by a path type or
        // by a form control's kind.
        if (shapeType != null)
        {
            string kind = shapeType;
            // For this kind the text is read first, because ReadTextContent is what calls
            // ReadPathShape. The path's type attribute, if present, then overrides kind.
            if (shapeType == StringTable.xjd(-301333599))
            {
                this.pathShapeType = null;
                this.ReadTextContent(values, xml);
                if (this.pathShapeType != null)
                {
                    kind = this.pathShapeType;
                }
            }
            else if (shapeType == StringTable.xjd(-301333583))
            {
                // Size comes from the two corner points of the object info. Width is |X2 - X1|
                // truncated and height is |Y2 - Y1| rounded, with the first point as the offset.
                // Points (10, 20) and (110, 70.6) give width 100, height 51 and offsets 10 and 20.
                OleObjectInfo oleObjectInfo = this.ReadOleObjectInfo(xml);
                this.currentGeometry = oleObjectInfo;
                if (oleObjectInfo != null)
                {
                    int width = (int)Math.Abs(oleObjectInfo.bveb().X - oleObjectInfo.bvea().X);
                    int height = (int)(Math.Abs(oleObjectInfo.bveb().Y - oleObjectInfo.bvea().Y) + 0.5f);
                    values[StringTable.xjd(-301208695)] = width;
                    values[StringTable.xjd(-301208699)] = height;
                    offsetX = (int)oleObjectInfo.bvea().X;
                    offsetY = (int)oleObjectInfo.bvea().Y;
                }
                else
                {
                    // Without a usable object info, the object gets zero size, and the offsets
                    // keep their x and y values.
                    values[StringTable.xjd(-301208695)] = 0;
                    values[StringTable.xjd(-301208699)] = 0;
                }
            }
            else if (shapeType == StringTable.xjd(-301321901))
            {
                if (this.currentGeometry == null)
                {
                    // The line's end points come from four coordinate attributes converted to
                    // pixels at the screen DPI. The bounding box of a path through them then sets
                    // the size and offset.
                    LineSegmentShape line = new LineSegmentShape();
                    int dpi = UnitConverter3.GetDpi();
                    // Both the x and y coordinates are converted to pixels.
                    line.SetStartPoint(new System.Drawing.PointF((float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301288831), null)), (float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301288712), null))));
                    line.SetEndPoint(new System.Drawing.PointF((float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301236449), null)), (float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301288713), null))));
                    this.currentGeometry = line;
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                    graphicsPath.AddLine(line.GetStartPoint(), line.GetEndPoint());
                    System.Drawing.RectangleF bounds = RectangleHelper.vca(graphicsPath);
                    // A horizontal or vertical line has one zero dimension, which is widened to 1
                    // so the shape keeps a nonzero size. If vca returns a 0 by 35 box at (5, 5),
                    // the result is width 1, height 35 and offsets 5 and 5.
                    if (bounds.Width == 0f)
                    {
                        bounds.Width = 1f;
                    }
                    if (bounds.Height == 0f)
                    {
                        bounds.Height = 1f;
                    }
                    // Adding 0.5 before the int cast rounds positive sizes to the nearest pixel.
                    // The offsets are truncated instead.
                    values[StringTable.xjd(-301208695)] = (int)(bounds.Width + 0.5f);
                    values[StringTable.xjd(-301208699)] = (int)(bounds.Height + 0.5f);
                    offsetX = (int)bounds.X;
                    offsetY = (int)bounds.Y;
                }
            }
            else if (shapeType == StringTable.xjd(-301288942))
            {
                if (this.currentGeometry == null)
                {
                    // A generic geometry that keeps the prefixed title attribute and an expression
                    // attribute of the element.
                    this.currentGeometry = new ShapeGeometry5();
                    this.currentGeometry.SetTitle((string)values[StringTable.xjd(-301379500)]);
                    this.currentGeometry.SetExpression(xml.GetAttributeValue(StringTable.xjd(-301457252), null));
                }
            }
            else if (shapeType == StringTable.xjd(-301241433))
            {
                if (this.currentGeometry == null)
                {
                    int dpi = UnitConverter3.GetDpi();
                    // A point shape takes its location from the two coordinate attributes stored
                    // earlier as strings, converted to pixels at the screen DPI.
                    PointShape point = new PointShape();
                    point.akhg = new System.Drawing.PointF((float)ConversionHelper.ConvertToPixels((double)dpi, (string)values[StringTable.xjd(-301314525)]), (float)ConversionHelper.ConvertToPixels((double)dpi, (string)values[StringTable.xjd(-301314539)]));
                    this.currentGeometry = point;
                }
            }
            else if (shapeType == StringTable.xjd(-301430434))
            {
                // Searches the Extras of every asmi entry for the form control whose auid matches
                // the attribute value. break ends only the inner loop, so a match in a later entry
                // replaces an earlier one. If nothing matches, formControl stays null and the
                // generic geometry below is used.
                foreach (object entry in sheet.asmi)
                {
                    foreach (FormControl control in ((EntryInfo)entry).Extras)
                    {
                        if (control.auid == (string)values[StringTable.xjd(-301430434)])
                        {
                            formControl = control;
                            kind = control.auia;
                            this.currentGeometry = formControl;
                            break;
                        }
                    }
                }
            }

            // Every typed drawing ends up with a geometry. This fallback keeps the prefixed title
            // attribute.
            if (this.currentGeometry == null)
            {
                this.currentGeometry = new ShapeGeometry5();
                this.currentGeometry.SetTitle((string)values[StringTable.xjd(-301379500)]);
            }
            values[StringTable.xjd(-301319699)] = this.currentGeometry;
            values[StringTable.xjd(-301314143)] = kind;
            // Text is read here only if no branch above has read it. ReadTextContent leaves
            // plainTexts non-null even for an empty element, so the text is read at most once per
            // drawing.
            if (this.plainTexts == null)
            {
                this.ReadTextContent(values, xml);
            }
            values[StringTable.xjd(-301314155)] = this.plainTexts;
            object shapeHeight = values[StringTable.xjd(-301208699)];
            object shapeWidth = values[StringTable.xjd(-301208695)];
            // The constructor arguments are row, y offset, column, x offset, height and width, and
            // missing sizes become 0. The placement carries the whole values table in llj, which
            // CreateShapes and ApplyShapeProperties read back by key.
            ChartPlacement2 placement = new ChartPlacement2(row, offsetY, column, offsetX, shapeHeight != null ? (int)shapeHeight : 0, shapeWidth != null ? (int)shapeWidth : 0);
            if (values[StringTable.xjd(-301357850)] != null)
            {
                placement.llk = (string)values[StringTable.xjd(-301357850)];
            }
            placement.llj = values;
            // The typed element's content has already been consumed by ReadTextContent, so the
            // method returns without reading children.
            sheet.asmh.Add(placement);
            return;
        }
        // Frame path (null shapeType). An empty element yields no placement at all.
        if (xml.IsEmptyElement())
        {
            xml.SkipElementContent();
            return;
        }
        object frameHeight = values[StringTable.xjd(-301208699)];
        object frameWidth = values[StringTable.xjd(-301208695)];
        // The placement is added before the children are read. The children below then fill llh,
        // lli, lll and llm on this same object.
        ChartPlacement2 anchor = new ChartPlacement2(row, offsetY, column, offsetX, frameHeight != null ? (int)frameHeight : 0, frameWidth != null ? (int)frameWidth : 0);
        if (values[StringTable.xjd(-301357850)] != null)
        {
            anchor.llk = (string)values[StringTable.xjd(-301357850)];
        }
        anchor.llj = values;
        sheet.asmh.Add(anchor);
        xml.Read();
        while (DocumentHelpers.AdvanceToStart(xml))
        {
            // Child names are lowercased before matching, unlike the attribute names above.
            name = xml.GetQualifiedName().ToLower();
            if (name == StringTable.xjd(-301308516))
            {
                // A text-box child resets the runs, reads them, and sets the kind to the child's
                // own name. That kind makes CreateShapes build a text box instead of a chart, OLE
                // object or picture.
                this.plainTexts = null;
                this.ReadTextContent(values, xml);
                values[StringTable.xjd(-301314155)] = this.plainTexts;
                values[StringTable.xjd(-301314143)] = StringTable.xjd(-301308516);
                continue;
            }
            if (name == StringTable.xjd(-301358052))
            {
                // Either of these two child kinds becomes the image source, and a later one
                // replaces an earlier one.
                anchor.llh = this.ReadImageSource();
                continue;
            }
            if (name == StringTable.xjd(-301314056))
            {
                anchor.llh = this.ReadImageSource();
                continue;
            }
            if (name == StringTable.xjd(-301426464))
            {
                // The fill spec supplies picture bytes, a package path and text runs for the OLE
                // and picture branches of CreateShapes.
                anchor.lli = this.ReadFillSpec();
                continue;
            }
            if (name == StringTable.xjd(-301426609))
            {
                // These two texts become the picture's Title and AlternativeText in CreateShapes.
                anchor.lll = xml.ReadElementText();
                continue;
            }
            if (name == StringTable.xjd(-301314065))
            {
                anchor.llm = xml.ReadElementText();
                continue;
            }
            xml.SkipElementContent();
        }
    }

    /// <summary>
    /// Replaces a placement's position with one derived from its linked cell, if values holds a
    /// non-empty reference; otherwise the placement is left unchanged. The result is an absolute
    /// pixel position with row and column indices 0, which CreateShapes then converts back into
    /// cell coordinates.
    /// </summary>
    internal void ApplyLinkedCellPosition(SheetContext2 sheet, ChartPlacement2 placement)
    {
        Hashtable hashtable = placement.llj;
        string text = (string)hashtable[StringTable.xjd(-301314433)];
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // Text up to the last '.' is a qualifier and is dropped, so "Sheet1.D5" is read as D5,
        // which is row 4, column 3.
        int num = text.LastIndexOf('.');
        if (num != -1)
        {
            text = text.Substring(num + 1);
        }
        int row = 0;
        int column = 0;
        CellsHelper.CellNameToIndex(text, out row, out column);
        string offsetX = (string)hashtable[StringTable.xjd(-301314501)];
        string offsetY = (string)hashtable[StringTable.xjd(-301314505)];
        // Width and height are unboxed directly, so both size entries must be present. A missing
        // one throws, and the catch in CreateShapes then skips this placement.
        int width = (int)hashtable[StringTable.xjd(-301208695)];
        int height = (int)hashtable[StringTable.xjd(-301208699)];
        int pixelsX = ConversionHelper.ConvertToPixels(this.context.ahzb, offsetX);
        int pixelsY = ConversionHelper.ConvertToPixels(this.context.ahzb, offsetY);
        // qjc is asked for columns 0 through column-1, and aicz for rows 0 through row-1: the span
        // before the linked cell.
        int columnsWidth = sheet.asmb.Cells.cbmh.qjc(0, column - 1);
        int rowsHeight = sheet.asmb.Cells.Rows.chon.aicz(0, row - 1);
        // The far edge is placed at the cell's start plus the offset. If qjc returns 128, the x
        // offset converts to 10 and the width is 30, then llb is 128 + 10 - 30 = 108.
        placement.llb = columnsWidth + pixelsX - width;
        placement.llc = rowsHeight + pixelsY - height;
        // Zero row and column indices mark the position as absolute pixels for CreateShapes.
        placement.llf = 0;
        placement.llg = 0;
    }

    /// <summary>
    /// Reads an image-source element at the shared reader into a new ImageSource: attributes first,
    /// then child elements as inline XML. The path attribute (bipt) has its leading prefix removed
    /// by StripLeadingPrefix, and two attributes are mapped through DrawingEnumConverter.
    /// </summary>
    internal ImageSource ReadImageSource()
    {
        ImageSource source = new ImageSource();
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                string a = this.reader.GetQualifiedName().ToLower();
                if (a == StringTable.xjd(-301314076))
                {
                    source.bips = this.reader.ReadValueString();
                    continue;
                }
                if (a == StringTable.xjd(-301425542))
                {
                    source.bipt = ConversionHelper.StripLeadingPrefix(this.reader.GetValue());
                    continue;
                }
                if (a == StringTable.xjd(-301314091))
                {
                    source.bipu = DrawingEnumConverter.adah(this.reader.GetValue());
                    continue;
                }
                if (a == StringTable.xjd(-301330936))
                {
                    source.bipv = DrawingEnumConverter.adai(this.reader.GetValue());
                    continue;
                }
                if (a == StringTable.xjd(-301314110))
                {
                    source.bipr = this.reader.GetValue();
                    continue;
                }
            }
            this.reader.ResetToRoot();
        }
        // An empty element has no inline content, so bipw and bipx stay unset.
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return source;
        }
        this.reader.Read();
        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            // Elements with this name are skipped. Every other child stores its prefix and
            // serialized XML, each one replacing the last.
            if (this.reader.GetQualifiedName() == StringTable.xjd(-301225878))
            {
                this.reader.SkipElementContent();
                continue;
            }
            source.bipx = this.reader.GetPrefix();
            source.bipw = this.reader.ToXmlString();
            // An empty serialization is stored as null, so GetOleData and the chart check in
            // CreateShapes treat it as missing.
            if (source.bipw == string.Empty)
            {
                source.bipw = null;
            }
        }
        return source;
    }

    /// <summary>
    /// Reads a fill element at the shared reader. Attributes give a class value, the package path
    /// (prefix stripped) and an enum value. The content gives text runs, stored in bxsg, and binary
    /// data from one child, stored in bxsi. CreateShapes prefers bxsi and falls back to the package
    /// path.
    /// </summary>
    internal FillSpec ReadFillSpec()
    {
        FillSpec fill = new FillSpec();
        string a;
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                a = this.reader.GetQualifiedName().ToLower();
                if (a == StringTable.xjd(-301314076))
                {
                    fill.bxsk(this.reader.ReadValueString());
                    continue;
                }
                if (a == StringTable.xjd(-301425542))
                {
                    fill.bxsl(ConversionHelper.StripLeadingPrefix(this.reader.GetValue()));
                    continue;
                }
                // Both of these attributes set the same value through different converters, so
                // when both appear, the later one in attribute order wins.
                if (a == StringTable.xjd(-301314091))
                {
                    fill.bxsj(DrawingEnumConverter.adah(this.reader.GetValue()));
                    continue;
                }
                if (a == StringTable.xjd(-301330936))
                {
                    fill.bxsj(DrawingEnumConverter.adai(this.reader.GetValue()));
                    continue;
                }
                if (a == StringTable.xjd(-301314271))
                {
                    fill.bxsh = this.reader.ReadValueString();
                    continue;
                }
            }
            this.reader.ResetToRoot();
        }
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return fill;
        }
        this.reader.Read();
        this.context.ahzc.Worksheets.cjfg().ajdw(0);
        ArrayList arrayList = new ArrayList();
        // Loops until the reader sits on the fill's end tag. MoveToContent first moves past nodes
        // that are not content.
        while (this.reader.GetNodeType() != NodeKind2.EndElement)
        {
            this.reader.MoveToContent();
            if (this.reader.GetNodeType() != NodeKind2.Element)
            {
                // Bare text directly inside the fill becomes a run with no font.
                if (this.reader.GetNodeType() == NodeKind2.Text)
                {
                    FontEntry entry = new FontEntry();
                    entry.Label = this.reader.ReadValueString();
                    arrayList.Add(entry);
                }
                this.reader.SkipElementContent();
                continue;
            }
            a = this.reader.GetQualifiedName().ToLower();
            if (a == StringTable.xjd(-301225878))
            {
                this.ReadParagraph(arrayList);
                continue;
            }
            // This child is read as a whole node, and its bgqs() result is kept as the fill's
            // data. Read then steps past it.
            if (a == StringTable.xjd(-301314287))
            {
                ContextState node = this.reader.ReadElementNode();
                fill.bxsi = node.bgqs();
                this.reader.Read();
                continue;
            }
            this.reader.SkipElementContent();
        }
        // SkipNode moves past the fill's end tag, so the caller's loop resumes at the next
        // sibling.
        this.reader.SkipNode();
        fill.bxsg = arrayList;
        return fill;
    }

    /// <summary>
    /// Collects the text of the current element into a new plainTexts list and picks up an embedded
    /// path, title and description. It is the only caller of ReadPathShape, so path geometry is
    /// found only inside this content.
    /// </summary>
    private void ReadTextContent(Hashtable values, XmlTokenReader xml)
    {
        this.plainTexts = new ArrayList();
        if (xml.IsEmptyElement())
        {
            xml.SkipElementContent();
            return;
        }
        xml.Read();
        while (xml.GetNodeType() != NodeKind2.EndElement)
        {
            xml.MoveToContent();
            if (xml.GetNodeType() != NodeKind2.Element)
            {
                if (xml.GetNodeType() == NodeKind2.Text)
                {
                    FontEntry entry = new FontEntry();
                    entry.Label = xml.ReadValueString();
                    this.plainTexts.Add(entry);
                }
                xml.SkipElementContent();
                continue;
            }
            string a = xml.GetQualifiedName().ToLower();
            if (a == StringTable.xjd(-301225878))
            {
                this.ReadParagraph(this.plainTexts);
                continue;
            }
            // The path child builds the geometry and may set pathShapeType, which ReadShape checks
            // after this method returns.
            if (a == StringTable.xjd(-301314297))
            {
                this.ReadPathShape();
                continue;
            }
            if (a == StringTable.xjd(-301426609))
            {
                // Title and description are stored in values for ApplyShapeProperties to copy onto
                // the shape. SkipElementContent then moves past the element.
                values[StringTable.xjd(-301426609)] = xml.ReadContentText();
                xml.SkipElementContent();
                continue;
            }
            if (a == StringTable.xjd(-301314065))
            {
                values[StringTable.xjd(-301314065)] = xml.ReadContentText();
                xml.SkipElementContent();
                continue;
            }
            xml.SkipElementContent();
        }
        xml.SkipNode();
    }

    /// <summary>
    /// Builds the object info for an embedded object from the element's attributes. An empty
    /// element gives null, and so does an element without attributes. Coordinates are converted to
    /// pixels at the screen DPI, as in the line branch of ReadShape.
    /// </summary>
    private OleObjectInfo ReadOleObjectInfo(XmlTokenReader xml)
    {
        // A geometry that is already object info is returned unchanged instead of being rebuilt.
        if (this.currentGeometry is OleObjectInfo)
        {
            return (OleObjectInfo)this.currentGeometry;
        }
        if (xml.IsEmptyElement())
        {
            return null;
        }
        OleObjectInfo oleObjectInfo = null;
        if (xml.HasAttributes())
        {
            oleObjectInfo = new OleObjectInfo(xml.GetAttributeValue(StringTable.xjd(-301357884), null));
            int dpi = UnitConverter3.GetDpi();
            oleObjectInfo.bvds(new System.Drawing.PointF((float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301288831), null)), (float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301288712), null))));
            oleObjectInfo.bvdt(new System.Drawing.PointF((float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301236449), null)), (float)ConversionHelper.ConvertToPixels((double)dpi, xml.GetAttributeValue(StringTable.xjd(-301288713), null))));
            oleObjectInfo.bvdu(xml.GetAttributeValue(StringTable.xjd(-301314193), null));
            oleObjectInfo.bvdv(xml.GetAttributeValue(StringTable.xjd(-301314211), null));
            // Two optional attributes, when non-empty, are parsed with NumberFormatter.apee and
            // passed to bvds and bvdt.
            if (!string.IsNullOrEmpty(xml.GetAttributeValue(StringTable.xjd(-301314227), null)))
            {
                oleObjectInfo.bvds(NumberFormatter.apee(xml.GetAttributeValue(StringTable.xjd(-301314227), null)));
            }
            if (!string.IsNullOrEmpty(xml.GetAttributeValue(StringTable.xjd(-301314890), null)))
            {
                oleObjectInfo.bvdt(NumberFormatter.apee(xml.GetAttributeValue(StringTable.xjd(-301314890), null)));
            }
            oleObjectInfo.SetExpression(xml.GetAttributeValue(StringTable.xjd(-301457252), null));
            oleObjectInfo.bvds(xml.GetAttributeValue(StringTable.xjd(-301357884), null));
            oleObjectInfo.bvdt(xml.GetAttributeValue(StringTable.xjd(-301255297), null));
            oleObjectInfo.Transform = ConversionHelper.ParseTransformMatrix(this.currentGeometry, xml.GetAttributeValue(StringTable.xjd(-301358941), null), (float)dpi);
        }
        return oleObjectInfo;
    }

    /// <summary>
    /// Copies the parsed values of one placement onto a created shape: style, font, name, title,
    /// alternative text, z-order and text runs, followed by adjust values, text-path font
    /// properties and 3-D settings derived from the geometry. CreateShapes calls it right after
    /// creating each typed shape.
    /// </summary>
    internal void ApplyShapeProperties(Shape shape, Hashtable values, ShapeGeometry5 geometry)
    {
        if (values[StringTable.xjd(-301314464)] != null)
        {
            StyleEntry2 styleEntry = (StyleEntry2)this.context.ahzj[values[StringTable.xjd(-301314464)]];
            if (styleEntry != null)
            {
                ApplyStyle(shape, this.context, styleEntry);
                if (geometry != null)
                {
                    geometry.Formatting = styleEntry;
                }
            }
        }
        else
        {
            // With no style reference, the shape gets neither fill nor line, so only its text
            // shows.
            shape.Fill.FillType = FillType.None;
            shape.Line.FillType = FillType.None;
        }
        // The font comes from the referenced text style. When there is no such style, or it has no
        // font, the result of cjfg().ajdw(0) is used for the text runs below.
        Aspose.Cells.Font font = null;
        if (values[StringTable.xjd(-301314480)] != null)
        {
            TextStyle textStyle = (TextStyle)this.context.ahzi[values[StringTable.xjd(-301314480)]];
            if (textStyle != null)
            {
                font = textStyle.Font;
                if (textStyle.Style != null)
                {
                    shape.TextHorizontalAlignment = textStyle.Style.axqx;
                }
            }
        }
        if (font == null)
        {
            font = this.context.ahzc.Worksheets.cjfg().ajdw(0);
        }
        if (values[StringTable.xjd(-301357850)] != null)
        {
            shape.ceia((string)values[StringTable.xjd(-301357850)]);
        }
        if (values[StringTable.xjd(-301426609)] != null)
        {
            shape.Title = (string)values[StringTable.xjd(-301426609)];
        }
        if (values[StringTable.xjd(-301314065)] != null)
        {
            shape.AlternativeText = (string)values[StringTable.xjd(-301314065)];
        }
        if (values[StringTable.xjd(-301314492)] != null)
        {
            shape.ZOrderPosition = NumberFormatter.apee((string)values[StringTable.xjd(-301314492)]);
        }
        if (values[StringTable.xjd(-301314155)] != null)
        {
            ArrayList arrayList = (ArrayList)values[StringTable.xjd(-301314155)];
            // An empty run list is skipped, so no text is written to the body.
            if (arrayList.Count != 0)
            {
                TextBodyFormatter.awfd(arrayList, shape.TextBody, font);
            }
        }
        if (geometry != null)
        {
            if (values[StringTable.xjd(-301358941)] != null)
            {
                geometry.Transform = ConversionHelper.ParseTransformMatrix(geometry, (string)values[StringTable.xjd(-301358941)], (float)this.context.ahzb);
            }
            PathShape5 pathShape = geometry as PathShape5;
            if (pathShape != null && pathShape.byir.Count > 0)
            {
                object obj = pathShape.byir[0];
                // Rounded rectangle: a single adjust value equal to byir[0] / 21600, so 5400
                // becomes 0.25.
                if (shape.AutoShapeType == AutoShapeType.RoundedRectangle)
                {
                    shape.Geometry.ShapeAdjustValues.Clear();
                    shape.Geometry.ShapeAdjustValues.Add(StringTable.xjd(-301429018), (float)obj / 21600f);
                }
                else if (shape.AutoShapeType == AutoShapeType.Pie)
                {
                    // Pie: byir[1] and byir[0] are read as angles, so at least two values are
                    // needed. A negative angle gets 360 added once, and each angle is then stored
                    // multiplied by 0.6. For example, -90 becomes 270 and then 162.
                    float num = (float)pathShape.byir[1];
                    float num2 = (float)obj;
                    if (num < 0f)
                    {
                        num += 360f;
                    }
                    if (num2 < 0f)
                    {
                        num2 += 360f;
                    }
                    shape.Geometry.ShapeAdjustValues.Add(StringTable.xjd(-301429113), (double)num * 0.6);
                    shape.Geometry.ShapeAdjustValues.Add(StringTable.xjd(-301429015), (double)num2 * 0.6);
                }
            }
            // Closed paths also get their text, font name (with the xjd(-301356183) text removed),
            // size, italic and bold written through cejb().rug(). Their adjust values are then
            // rebuilt from the path's coordinate sets.
            if (geometry.IsClosedPath())
            {
                shape.cejb().rug().axwq((ushort)49344, ColorSpace.Text, shape.Text);
                shape.cejb().rug().axwq((ushort)49349, ColorSpace.Text, font.Name.Replace(StringTable.xjd(-301356183), string.Empty));
                shape.cejb().rug().axwt((ushort)195, (float)font.Size);
                shape.cejb().rug().axwt((ushort)255, 4, font.IsItalic);
                shape.cejb().rug().axwt((ushort)255, 5, font.IsBold);
                if (pathShape != null && pathShape.byir.Count > 0)
                {
                    object obj = pathShape.byir[0];
                    // The existing adjust values are cleared first, so the branches below add to
                    // an empty list.
                    shape.Geometry.ShapeAdjustValues.Clear();
                    CoordinateSet coordinateSet = null;
                    if (pathShape.children.Count == 1)
                    {
                        coordinateSet = pathShape.children[0];
                        // A single coordinate set with no alias gives one value, byir[0] / 21600.
                        if (coordinateSet.Alias == null)
                        {
                            shape.Geometry.ShapeAdjustValues.Add(StringTable.xjd(-301429018), (float)obj / 21600f);
                        }
                        else
                        {
                            float num3 = coordinateSet.GetValues()[0];
                            float num4 = coordinateSet.GetValues()[1];
                            // With an alias, the set's second value is treated as an angle. Unless
                            // atsh is set, a negative angle gets 360 added, and the guide text is
                            // a prefix plus the angle times 65536, so 90 gives 5898240. One byir
                            // value yields one guide; more byir values also add the set's first
                            // value times 2 / 21600.
                            if (!pathShape.EnsureStyleState().atsh)
                            {
                                if (num4 < 0f)
                                {
                                    num4 += 360f;
                                }
                                string value = StringTable.xjd(-301428996) + NumberFormatter.aped((int)(num4 * 65536f));
                                if (pathShape.byir.Count == 1)
                                {
                                    ShapeGuide value2 = new ShapeGuide(StringTable.xjd(-301429018), value);
                                    shape.Geometry.ShapeAdjustValues.celm(value2);
                                }
                                else if (pathShape.byir.Count > 1)
                                {
                                    ShapeGuide value3 = new ShapeGuide(StringTable.xjd(-301429113), value);
                                    shape.Geometry.ShapeAdjustValues.celm(value3);
                                    shape.Geometry.ShapeAdjustValues.Add(StringTable.xjd(-301429015), num3 * 2f / 21600f);
                                }
                            }
                        }
                    }
                    else if (pathShape.children.Count == 2)
                    {
                        // Two coordinate sets: the first value is byir[0] / 21600, stored under a
                        // name chosen by the byir count. A second value, when present, is centered
                        // by subtracting 10800, so 16200 gives 0.25.
                        shape.Geometry.ShapeAdjustValues.Add((pathShape.byir.Count == 1) ? StringTable.xjd(-301429018) : StringTable.xjd(-301429113), (float)obj / 21600f);
                        if (pathShape.byir.Count > 1)
                        {
                            obj = pathShape.byir[1];
                            shape.Geometry.ShapeAdjustValues.Add(StringTable.xjd(-301429015), ((float)obj - 10800f) / 21600f);
                        }
                    }
                }
            }
            // Fill-disabled path geometry gets a 3-D format built from its style state: an
            // extrusion height from atsk and fixed values of 13500 and BevelType.Angle.
            if (geometry.IsFillDisabled() && pathShape != null)
            {
                RenderSettings settings = pathShape.EnsureStyleState();
                ThreeDFormat threeDFormat = shape.ceih().bhnj();
                threeDFormat.ExtrusionHeight = settings.atsk;
                threeDFormat.cewv(13500);
                threeDFormat.cewp(13500);
                threeDFormat.cews(BevelType.Angle);
                threeDFormat.cewo(13500);
                threeDFormat.cews(13500);
                threeDFormat.cewo(BevelType.Angle);
                // Each of the three atsn values is divided by 50000 and multiplied by 180. So
                // 25000 becomes 90, and -25000 becomes -90 and then 270. ToScaledInt converts each
                // result before it is set on cexb().
                if (settings.atsn != null)
                {
                    float num5 = settings.atsn[0] / 50000f * 180f;
                    float num6 = settings.atsn[1] / 50000f * 180f;
                    float num7 = settings.atsn[2] / 50000f * 180f;
                    if (num5 < 0f)
                    {
                        num5 += 360f;
                    }
                    if (num6 < 0f)
                    {
                        num6 += 360f;
                    }
                    if (num7 < 0f)
                    {
                        num7 += 360f;
                    }
                    threeDFormat.cexb().qlz(UnitConverter3.ToScaledInt((double)num5));
                    threeDFormat.cexb().qma(UnitConverter3.ToScaledInt((double)num6));
                    threeDFormat.cexb().qmb(UnitConverter3.ToScaledInt((double)num7));
                }
                float num8 = 0f;
                float num9 = 0f;
                float[] atsv = settings.atsv;
                // Rotation follows the direction of the atsv vector. X is the asin of its first
                // component over its length, and Y is the negated asin of its second, both in
                // degrees. For (1, 0, 1) the length is 1.414, so X is 45 and Y is 0.
                double num10 = Math.Sqrt((double)(atsv[0] * atsv[0] + atsv[1] * atsv[1] + atsv[2] * atsv[2]));
                num8 = (float)(180.0 * Math.Asin((double)atsv[0] / num10) / 3.1415926535897931);
                num9 = -(float)(180.0 * Math.Asin((double)atsv[1] / num10) / 3.1415926535897931);
                // The atsi angle pair, when set, is added with the axes swapped: its second entry
                // goes to X and its negated first entry to Y. Negative totals then get 360 added
                // once.
                if (settings.atsi != null)
                {
                    num8 += settings.atsi[1];
                    num9 += -settings.atsi[0];
                }
                if (num8 < 0f)
                {
                    num8 += 360f;
                }
                if (num9 < 0f)
                {
                    num9 += 360f;
                }
                threeDFormat.RotationX = (double)num8;
                threeDFormat.RotationY = (double)num9;
                threeDFormat.RotationZ = 0.0;
            }
            shape.RotationAngle = (double)geometry.LineWidth;
        }
    }

    private static void ApplyGeometry(Shape c, ShapeGeometry5 e)
    {
    }

    /// <summary>
    /// Reads a path element into a new PathShape5 and makes it the current geometry. If the drawing
    /// already has a geometry, the element is skipped, so only the first path counts. Attributes
    /// set the type, bounds, flips, fill and many style-state values. Child elements add named
    /// definitions and coordinate sets.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPathShape()
    {
        if (this.currentGeometry != null)
        {
            this.reader.SkipElementContent();
            return;
        }
        PathShape5 pathShape = new PathShape5();
        this.currentGeometry = pathShape;
        string a;
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                a = this.reader.GetQualifiedName();
                if (a == StringTable.xjd(-301357884))
                {
                    // The type is kept both on the path and in pathShapeType, so that ReadShape
                    // can use it as the shape kind.
                    this.pathShapeType = this.reader.GetValue();
                    pathShape.Title2 = this.pathShapeType;
                    continue;
                }
                if (a == StringTable.xjd(-301255297))
                {
                    // Bounds need four space-separated numbers: x, y, width and height in that
                    // order. Fewer parts throw IndexOutOfRangeException.
                    string[] array = this.reader.GetValue().Split(new char[]
                    {
                        ' '
                    });
                    pathShape.Bounds = new System.Drawing.RectangleF((float)NumberFormatter.apee(array[0]), (float)NumberFormatter.apee(array[1]), (float)NumberFormatter.apee(array[2]), (float)NumberFormatter.apee(array[3]));
                    continue;
                }
                if (a == StringTable.xjd(-301314919))
                {
                    pathShape.SetExpression(this.reader.GetValue());
                    continue;
                }
                if (a == StringTable.xjd(-301314931))
                {
                    pathShape.ParseConstants(this.reader.GetValue());
                    continue;
                }
                if (a == StringTable.xjd(-301314851))
                {
                    pathShape.FlipVertical = this.reader.ReadValueBool(false);
                    continue;
                }
                if (a == StringTable.xjd(-301315053))
                {
                    pathShape.FlipHorizontal = this.reader.ReadValueBool(false);
                    continue;
                }
                if (a == StringTable.xjd(-301314949))
                {
                    pathShape.byin = this.reader.GetValue();
                    continue;
                }
                if (a == StringTable.xjd(-301314819))
                {
                    pathShape.SetSkipFill(this.reader.ReadValueBool(false));
                    continue;
                }
                if (a == StringTable.xjd(-301314835))
                {
                    pathShape.EnsureStyleState().atsh = this.reader.ReadValueBool(false);
                    continue;
                }
                // An angle pair such as "30 45" becomes { 30, 45 }. A missing second number stays
                // 0.
                if (a == StringTable.xjd(-301314966))
                {
                    string[] array2 = this.reader.GetValue().Split(new char[]
                    {
                        ' '
                    });
                    float num = 0f;
                    float num2 = 0f;
                    if (array2.Length != 0)
                    {
                        num = (float)ConversionHelper.ParseDouble(array2[0]);
                        if (array2.Length > 1)
                        {
                            num2 = (float)ConversionHelper.ParseDouble(array2[1]);
                        }
                    }
                    pathShape.EnsureStyleState().atsi = new float[] { num, num2 };
                    continue;
                }
                if (a == StringTable.xjd(-301314873))
                {
                    pathShape.EnsureStyleState().useFixedScale = this.reader.ReadValueBool(false);
                    continue;
                }
                if (a == StringTable.xjd(-301315031))
                {
                    string[] array3 = this.reader.GetValue().Split(new char[]
                    {
                        ' '
                    });
                    // Only the first number of this list is used, converted to pixels with ahzb.
                    float num3 = 0f;
                    if (array3.Length != 0)
                    {
                        num3 = ConversionHelper.ConvertToPixels(this.context.ahzb, array3[0]);
                    }
                    pathShape.EnsureStyleState().atsk = num3;
                    continue;
                }
                if (a == StringTable.xjd(-301314997))
                {
                    string[] array4 = this.reader.GetValue().Split(new char[]
                    {
                        ' '
                    });
                    float num4 = 0f;
                    float num5 = 0f;
                    if (array4.Length != 0)
                    {
                        num4 = ConversionHelper.ConvertToPixels(this.context.ahzb, array4[0]);
                        if (array4.Length > 1)
                        {
                            num5 = ConversionHelper.ConvertToPixels(this.context.ahzb, array4[1]);
                        }
                    }
                    pathShape.EnsureStyleState().atsm = new float[] { num4, num5 };
                    continue;
                }
                if (a == StringTable.xjd(-301314628))
                {
                    string[] array5 = this.reader.GetValue().Split(new char[]
                    {
                        ' '
                    });
                    float num6 = 0f;
                    float num7 = 0f;
                    if (array5.Length != 0)
                    {
                        num6 = ConversionHelper.ConvertToPixels(this.context.ahzb, array5[0]);
                        if (array5.Length > 1)
                        {
                            num7 = ConversionHelper.ConvertToPixels(this.context.ahzb, array5[1]);
                        }
                    }
                    pathShape.EnsureStyleState().atsl = new float[] { num6, num7 };
                    continue;
                }
                // Two attributes share one parser for a parenthesized triple. '(' is trimmed from
                // the first number and ')' from the others, so "(1 2 3)" gives 1, 2 and 3, each
                // cast to int after parsing. The attribute name then decides which field receives
                // the triple.
                if (a == StringTable.xjd(-301314649) || a == StringTable.xjd(-301314567))
                {
                    string[] array6 = this.reader.GetValue().Split(new char[]
                    {
                        ' '
                    });
                    int first = 0;
                    int second = 0;
                    int third = 0;
                    if (array6.Length != 0)
                    {
                        first = (int)ConversionHelper.ParseDouble(array6[0].TrimStart(new char[]
                        {
                            '('
                        }));
                        if (array6.Length > 1)
                        {
                            second = (int)ConversionHelper.ParseDouble(array6[1].TrimEnd(new char[]
                            {
                                ')'
                            }));
                            if (array6.Length > 2)
                            {
                                third = (int)ConversionHelper.ParseDouble(array6[2].TrimEnd(new char[]
                                {
                                    ')'
                                }));
                            }
                        }
                    }
                    // The name is read again from the reader, which still sits on this attribute.
                    if (this.reader.GetQualifiedName() == StringTable.xjd(-301314649))
                    {
                        pathShape.EnsureStyleState().atsn = new int[] { first, second, third };
                        continue;
                    }
                    pathShape.EnsureStyleState().atso = new int[] { first, second, third };
                    continue;
                }
                // Values not ending with the xjd(-301423968) suffix are ignored. Otherwise the
                // suffix is removed and the number divided by 100, so 50 followed by the suffix
                // becomes 0.5.
                if (a == StringTable.xjd(-301314606))
                {
                    string text = this.reader.GetValue();
                    if (!text.EndsWith(StringTable.xjd(-301423968)))
                    {
                        continue;
                    }
                    pathShape.EnsureStyleState().atsu = (float)ConversionHelper.ParseDouble(text.Substring(0, text.Length - 1)) / 100f;
                    continue;
                }
                if (a == StringTable.xjd(-301314753))
                {
                    pathShape.EnsureStyleState().atsr = this.reader.ReadValueBool(false);
                    continue;
                }
                if (a == StringTable.xjd(-301314780))
                {
                    pathShape.EnsureStyleState().atsp = this.reader.ReadValueBool(false);
                    continue;
                }
                if (a == StringTable.xjd(-301314728))
                {
                    pathShape.EnsureStyleState().atsq = this.reader.ReadValueBool(false);
                    continue;
                }
                if (a == StringTable.xjd(-301314694))
                {
                    string text2 = this.reader.GetValue();
                    if (!text2.EndsWith(StringTable.xjd(-301423968)))
                    {
                        continue;
                    }
                    pathShape.EnsureStyleState().atss = (float)ConversionHelper.ParseDouble(text2.Substring(0, text2.Length - 1)) / 100f;
                    continue;
                }
                if (a == StringTable.xjd(-301317443))
                {
                    string text3 = this.reader.GetValue();
                    if (!text3.EndsWith(StringTable.xjd(-301423968)))
                    {
                        continue;
                    }
                    pathShape.EnsureStyleState().atst = (float)ConversionHelper.ParseDouble(text3.Substring(0, text3.Length - 1)) / 100f;
                    continue;
                }
                // An empty value leaves byil unchanged; other values are parsed with
                // NumberFormatter.apee.
                if (a == StringTable.xjd(-301317486))
                {
                    string text4 = this.reader.GetValue();
                    if (string.IsNullOrEmpty(text4))
                    {
                        continue;
                    }
                    pathShape.byil = NumberFormatter.apee(text4);
                    continue;
                }
                if (a == StringTable.xjd(-301317384))
                {
                    string text5 = this.reader.GetValue();
                    if (!string.IsNullOrEmpty(text5))
                    {
                        pathShape.byim = NumberFormatter.apee(text5);
                    }
                }
            }
        }
        // Steps into the content. If the next node is already the end tag, the path has no
        // children.
        this.reader.Read();
        if (this.reader.GetNodeType() == NodeKind2.EndElement)
        {
            return;
        }
        while (this.reader.GetNodeType() != NodeKind2.EndElement)
        {
            this.reader.MoveToContent();
            if (this.reader.GetNodeType() == NodeKind2.Element)
            {
                // A definition child adds its name and value attributes to the path.
                if (this.reader.GetQualifiedName() == StringTable.xjd(-301317402))
                {
                    pathShape.AddDefinition(this.reader.GetAttributeValue(StringTable.xjd(-301357850), null), this.reader.GetAttributeValue(StringTable.xjd(-301334521), null));
                }
                else if (this.reader.GetQualifiedName() == StringTable.xjd(-301317417))
                {
                    // Each coordinate-set child is added to children in document order, before its
                    // attributes are read. ApplyShapeProperties later picks its handling by how
                    // many sets there are.
                    CoordinateSet coordinateSet = new CoordinateSet(pathShape);
                    pathShape.children.Add(coordinateSet);
                    if (this.reader.HasAttributes())
                    {
                        while (this.reader.MoveToNextAttribute())
                        {
                            a = this.reader.GetQualifiedName();
                            if (a == StringTable.xjd(-301317244))
                            {
                                coordinateSet.RawValues = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317587))
                            {
                                coordinateSet.Label = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317624))
                            {
                                coordinateSet.Title = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317525))
                            {
                                coordinateSet.Tag = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317546))
                            {
                                coordinateSet.Key = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317138))
                            {
                                coordinateSet.Alias = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317165))
                            {
                                coordinateSet.Code = this.reader.ReadValueString();
                                continue;
                            }
                            if (a == StringTable.xjd(-301317327))
                            {
                                coordinateSet.Note = this.reader.ReadValueString();
                                continue;
                            }
                        }
                    }
                }
                // Every element child, whether handled or not, is then skipped to reach its next
                // sibling.
                this.reader.SkipElementContent();
            }
        }
        this.reader.SkipNode();
    }

    /// <summary>
    /// Reads a paragraph into items as FontEntry runs. When items already holds runs,
    /// xjd(-301373166) is appended to the last one first, which joins consecutive paragraphs with
    /// that text. Bare text takes the paragraph's text-style font, and span children are read by
    /// ReadSpan.
    /// </summary>
    [BoolFlag(true)]
    internal void ReadParagraph(ArrayList items)
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        string text = null;
        if (items.Count != 0)
        {
            FontEntry last = (FontEntry)items[items.Count - 1];
            last.Label = last.Label + StringTable.xjd(-301373166);
            items[items.Count - 1] = last;
        }
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                if (this.reader.GetQualifiedName() == StringTable.xjd(-301333610))
                {
                    text = this.reader.ReadValueString();
                }
            }
        }
        this.reader.Read();
        Aspose.Cells.Font font = null;
        // The paragraph's style name is looked up in ahzi. An unknown name leaves font null, and
        // the runs then carry no font.
        if (text != null)
        {
            TextStyle textStyle = (TextStyle)this.context.ahzi[text];
            if (textStyle != null)
            {
                font = textStyle.Font;
            }
        }
        while (this.reader.GetNodeType() != NodeKind2.EndElement)
        {
            this.reader.MoveToContent();
            if (this.reader.GetNodeType() != NodeKind2.Element)
            {
                if (this.reader.GetNodeType() == NodeKind2.Text)
                {
                    FontEntry entry = new FontEntry();
                    entry.Label = this.reader.ReadValueString();
                    entry.TextFont = font;
                    items.Add(entry);
                }
                this.reader.SkipElementContent();
            }
            else if (this.reader.GetQualifiedName().ToLower() == StringTable.xjd(-301351551))
            {
                this.ReadSpan(items, font);
            }
            else
            {
                this.reader.SkipElementContent();
            }
        }
        this.reader.SkipNode();
    }

    /// <summary>
    /// Adds one run for a span. Its font is looked up by style name in ahzh, and its label is all
    /// the text inside the span, nested elements included, gathered by AppendText. An empty span
    /// adds nothing.
    /// </summary>
    [BoolFlag(true)]
    internal void ReadSpan(ArrayList items, Aspose.Cells.Font font)
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        FontEntry entry = new FontEntry();
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                if (this.reader.GetQualifiedName() == StringTable.xjd(-301333610))
                {
                    // Hashtable returns null for an unknown key, which leaves the run with no
                    // font.
                    entry.TextFont = (Aspose.Cells.Font)this.context.ahzh[this.reader.ReadValueString()];
                }
            }
            this.reader.ResetToRoot();
        }
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }
        StringBuilder stringBuilder = new StringBuilder();
        this.AppendText(stringBuilder, this.reader);
        entry.Label = stringBuilder.ToString();
        items.Add(entry);
    }

    /// <summary>
    /// Appends all the text inside the current element to text, recursing into nested spans and
    /// paragraphs. Special elements add a run of spaces, a tab or a newline.
    /// </summary>
    [BoolFlag(true)]
    private void AppendText(StringBuilder text, XmlTokenReader xml)
    {
        if (xml.IsEmptyElement())
        {
            xml.SkipElementContent();
            return;
        }
        xml.Read();
        while (xml.GetNodeType() != NodeKind2.EndElement)
        {
            xml.MoveToContent();
            if (xml.GetNodeType() != NodeKind2.Element)
            {
                if (xml.GetNodeType() == NodeKind2.Text)
                {
                    // The node exposes its characters as a buffer, a start and a length, and only
                    // that slice is appended.
                    ContextState node = xml.GetCurrentNode();
                    text.Append(node.bgqi, node.bgqj, node.bgqk);
                }
                xml.SkipElementContent();
                continue;
            }
            string a = xml.GetQualifiedName().ToLower();
            if (a == StringTable.xjd(-301457276))
            {
                if (this.reader.HasAttributes())
                {
                    while (this.reader.MoveToNextAttribute())
                    {
                        if (this.reader.GetQualifiedName() == StringTable.xjd(-301284523))
                        {
                            // The count attribute gives the number of spaces, so 3 appends three
                            // spaces and 0 appends none.
                            int count = this.reader.ReadValueInt(0);
                            if (count != 0)
                            {
                                text.Append(' ', count);
                            }
                        }
                    }
                    this.reader.ResetToRoot();
                }
                xml.SkipElementContent();
                continue;
            }
            if (a == StringTable.xjd(-301317353))
            {
                text.Append('\t');
                xml.SkipElementContent();
                continue;
            }
            if (a == StringTable.xjd(-301307184))
            {
                text.Append('\n');
                xml.SkipElementContent();
                continue;
            }
            // Nested spans and paragraphs are flattened into the same builder, so their own
            // formatting is not kept.
            if (a == StringTable.xjd(-301351551))
            {
                this.AppendText(text, xml);
                xml.SkipElementContent();
                continue;
            }
            if (a == StringTable.xjd(-301225878))
            {
                this.AppendText(text, xml);
                xml.SkipElementContent();
                continue;
            }
            xml.SkipElementContent();
        }
        xml.SkipNode();
    }

    /// <summary>
    /// Applies one parsed style entry to a shape: text wrap, margins and alignment, fill, line,
    /// flip and further settings, then a 3-D color for fill-disabled geometry. Most properties are
    /// touched only when the style defines them, but shapes other than comments that have no line
    /// style get a solid line. It is static because CreateShapes also calls it for pictures.
    /// </summary>
    internal static void ApplyStyle(Shape shape, WorkbookContext2 context, StyleEntry2 entry)
    {
        StyleDefinition style = entry.ahix;
        if (style.baft != null)
        {
            shape.IsTextWrapped = ConversionHelper.IsNonZeroFlag(style.baft);
        }
        if (style.bagg != null && style.bagg == StringTable.xjd(-301321023))
        {
            shape.ceif(false);
        }
        // If any one margin is set, all four are written and IsAutoMargin is turned off. Absent
        // margins are passed as null to ParseLengthToPoints.
        if (style.bafu != null || style.bafv != null || style.bafw != null || style.bafx != null)
        {
            Aspose.Cells.Drawing.Texts.ShapeTextAlignment textAlignment = shape.TextBody.TextAlignment;
            textAlignment.TopMarginPt = ConversionHelper.ParseLengthToPoints(context.ahzb, style.bafu);
            textAlignment.BottomMarginPt = ConversionHelper.ParseLengthToPoints(context.ahzb, style.bafv);
            textAlignment.LeftMarginPt = ConversionHelper.ParseLengthToPoints(context.ahzb, style.bafw);
            textAlignment.RightMarginPt = ConversionHelper.ParseLengthToPoints(context.ahzb, style.bafx);
            textAlignment.IsAutoMargin = false;
        }
        if (style.bafy != null)
        {
            shape.TextBody.TextAlignment.cesi(ConversionHelper.ParseTextAlignment(style.bafy));
        }
        if (style.bafz != null)
        {
            shape.TextBody.TextAlignment.cesh(ConversionHelper.ParseHorizontalAlignment(style.bafz));
        }
        string a;
        if (style.baga != null)
        {
            a = style.baga;
            if (a == StringTable.xjd(-301317363))
            {
                shape.Fill.FillType = FillType.Texture;
            }
            else if (a == StringTable.xjd(-301364864))
            {
                shape.Fill.FillType = FillType.Solid;
                shape.Fill.SolidFill.Color = style.bagc;
                // Transparency is 1 minus bagl, so a bagl of 0.25 gives 0.75.
                shape.Fill.SolidFill.Transparency = 1.0 - (double)style.bagl;
            }
            else if (a == StringTable.xjd(-301365065))
            {
                shape.Fill.FillType = FillType.None;
            }
        }
        else if (style.bagb && shape.cehp != null)
        {
            // Without a fill type, a scroll bar control with bagb set takes bagc as its back
            // color.
            ScrollBarActiveXControl scrollBarActiveXControl = shape.cehp.ygh as ScrollBarActiveXControl;
            if (scrollBarActiveXControl != null)
            {
                // The ARGB color is repacked with red in the low byte and blue in the third byte,
                // plus the 0x02000000 bit. ARGB FF112233 becomes 0x02332211.
                int num = style.bagc.ToArgb();
                int red = num >> 16 & 255;
                int green = num >> 8 & 255;
                int blue = num & 255;
                scrollBarActiveXControl.BackOleColor = (blue << 16 | green << 8 | red | 33554432);
            }
        }
        // A named fill found in ahzk becomes a texture fill, replacing any fill type set above.
        if (context.ahzk != null && context.ahzk.Count > 0 && style.bagf != null)
        {
            FillSpec fill = (FillSpec)context.ahzk[style.bagf];
            if (fill != null)
            {
                ApplyTextureFill(shape, context, fill);
            }
        }
        LineFormat lineFormat = shape.ceih().bhng();
        // A dash value other than the none value sets the dash style, and the none value hides the
        // line. With no value at all, any shape other than a comment gets a solid line.
        if (style.bagh != null)
        {
            if (style.bagh != StringTable.xjd(-301365065))
            {
                lineFormat.DashStyle = EnumText.awfp(style.bagh, lineFormat.CapType);
            }
            else
            {
                lineFormat.FillType = FillType.None;
            }
        }
        else if (shape.MsoDrawingType != MsoDrawingType.Comment)
        {
            shape.ceih().bhng().FillType = FillType.Solid;
        }
        // A visible line is forced to solid. Its weight is bagi in pixels, or 1 by default, and
        // its color is set only when bagk is true.
        if (lineFormat.FillType != FillType.None)
        {
            lineFormat.FillType = FillType.Solid;
            lineFormat.Weight = ((style.bagi == null) ? 1 : ConversionHelper.ConvertToPixels(context.ahzb, style.bagi));
            if (style.bagk)
            {
                lineFormat.SolidFill.Color = style.bagj;
            }
            if (style.bagm != null)
            {
                lineFormat.cdqv(ConversionHelper.ParsePercentage(style.bagm));
            }
            lineFormat.CapType = EnumText.awfq(style.bagn);
            if (!string.IsNullOrEmpty(style.bagr))
            {
                // Arrowhead names are lowercased. A name that the converter maps to None still
                // gives ArrowOpen, so any non-empty value shows an arrowhead.
                lineFormat.BeginArrowheadStyle = EnumText.awfs(style.bagr.ToLower());
                if (lineFormat.BeginArrowheadStyle == MsoArrowheadStyle.None)
                {
                    lineFormat.BeginArrowheadStyle = MsoArrowheadStyle.ArrowOpen;
                }
            }
            if (!string.IsNullOrEmpty(style.bags))
            {
                lineFormat.EndArrowheadStyle = EnumText.awfs(style.bags.ToLower());
                if (lineFormat.EndArrowheadStyle == MsoArrowheadStyle.None)
                {
                    lineFormat.EndArrowheadStyle = MsoArrowheadStyle.ArrowOpen;
                }
            }
        }
        // Only one flip is applied; the value selects vertical or horizontal.
        if (style.bagt != null)
        {
            a = style.bagt;
            if (a == StringTable.xjd(-301364538))
            {
                shape.IsFlippedVertically = true;
            }
            else if (a == StringTable.xjd(-301364521))
            {
                shape.IsFlippedHorizontally = true;
            }
        }
        if (style.bagv)
        {
            shape.cejj().rzh(true);
            shape.cejj().rzh(style.bagz);
            shape.cejj().rzi((style.bagx == null) ? 1.0 : ConversionHelper.ParseLengthToPoints(context.ahzb, style.bagx));
            shape.cejj().rzi((style.bagx == null) ? 1.0 : ConversionHelper.ParseLengthToPoints(context.ahzb, style.bagx));
            if (string.IsNullOrEmpty(style.baha))
            {
                shape.cejj().rzh(0.0);
            }
            else
            {
                shape.cejj().rzh(ConversionHelper.ParsePercent(style.baha));
            }
        }
        // When the shape's cegw geometry has fill disabled and bagd is set, the 3-D format gets an
        // RGB CellColor2 from bage.
        if (shape.cegw != null && shape.cegw.IsFillDisabled() && style.bagd)
        {
            shape.ceih().bhnj().cewf = new CellColor2(true, ColorType.RGB, style.bage.ToArgb());
        }
    }

    /// <summary>
    /// Loads the package entry named by bxsl() and sets it as a texture fill, tagged as PNG, with
    /// that path.
    /// </summary>
    private static void ApplyTextureFill(Shape shape, WorkbookContext2 context, FillSpec fill)
    {
        byte[] data = PackageEntryHelper.ReadEntryBytesByName(context.ahzl, fill.bxsl(), false);
        shape.Fill.FillType = FillType.Texture;
        TextureFill textureFill = shape.Fill.TextureFill;
        textureFill.ImageData = data;
        textureFill.cevi = ImageFormat2.Png;
        textureFill.cevh = fill.bxsl();
    }

    /// <summary>
    /// Returns the embedded object's bytes. Inline XML (bipw) is encoded as UTF-8 when present.
    /// Otherwise the package content at bipt is read through ReadPackageBytes with entryOnly false.
    /// Null is returned when neither is set.
    /// </summary>
    private byte[] GetOleData(ImageSource source)
    {
        if (source.bipw != null)
        {
            return Encoding.UTF8.GetBytes(source.bipw);
        }
        if (source.bipt == null)
        {
            return null;
        }
        return ReadPackageBytes(this.context.ahzl, source.bipt, false);
    }

    /// <summary>
    /// Reads a package entry's bytes. A path ending in xjd(-301357307) is trimmed of it first. If
    /// no entry has that exact name and entryOnly is false, every entry under the path plus that
    /// string is copied into a new in-memory zip with a manifest, and those bytes are returned.
    /// Null comes back when nothing matches or entryOnly is true.
    /// </summary>
    internal static byte[] ReadPackageBytes(ZipArchive archive, string path, bool entryOnly)
    {
        if (path.EndsWith(StringTable.xjd(-301357307)))
        {
            path = path.Substring(0, path.Length - 1);
        }
        ArchiveEntry file = archive.GetEntry(path);
        byte[] result = null;
        if (file == null)
        {
            if (entryOnly)
            {
                return null;
            }
            MemoryStream memoryStream = new MemoryStream();
            ArchiveEntryStream output = new ArchiveEntryStream(memoryStream);
            // The rebuilt package is a deflate-compressed zip.
            output.SetCompressionMethod(CompressionMethod.Deflated);
            output.SetArchiveFormat(ArchiveFormat.Zip);
            ArrayList manifest = new ArrayList();
            IEnumerator entries = archive.GetEnumerator();
            bool found = false;
            while (entries.MoveNext())
            {
                ArchiveEntry item = (ArchiveEntry)entries.Current;
                string str = item.vqz();
                // Entries are matched by name prefix. The first match also adds the manifest's row
                // for the package root.
                if (str.StartsWith(path + StringTable.xjd(-301357307)))
                {
                    if (!found)
                    {
                        manifest.Add(new NamedRange(StringTable.xjd(-301400620), StringTable.xjd(-301405299)));
                        found = true;
                    }
                    // The folder's own entry only adds a manifest row and is not copied.
                    if (str == path + StringTable.xjd(-301357307))
                    {
                        manifest.Add(new NamedRange(StringTable.xjd(-301400754), StringTable.xjd(-301357307)));
                        continue;
                    }
                    // Entries for which vrh() is true are created empty, stamped with the current
                    // time. The others are copied with WriteEntryWithTimestamp. Each stored name
                    // drops the path and the character after it, so with a 5-character path the
                    // name starts at index 6.
                    if (item.vrh())
                    {
                        output.CreateEntry(item.vqz().Substring(path.Length + 1)).vqt(DateTime.Now);
                        output.Flush();
                    }
                    else
                    {
                        PackageEntryHelper.WriteEntryWithTimestamp(archive, item, output, item.vqz().Substring(path.Length + 1));
                    }
                    manifest.Add(new NamedRange(StringTable.xjd(-301400620), item.vqz().Substring(path.Length + 1)));
                }
            }
            // The manifest is written only if some entry matched. Finish and Close run either way,
            // but bytes are returned only when there were matches.
            if (manifest.Count > 0)
            {
                WriteManifest(manifest, output);
            }

            output.Finish();
            output.Close();
            if (manifest.Count > 0)
            {
                result = memoryStream.ToArray();
            }
            memoryStream.Close();
            return result;
        }

        result = PackageEntryHelper.ReadEntryBytes(archive, file);
        return result;
    }

    /// <summary>
    /// Writes a manifest entry into output: an XML declaration, a root element with one namespaced
    /// attribute, and one child per NamedRange in list order, whose Name() and Formula() become the
    /// child's two attributes.
    /// </summary>
    internal static void WriteManifest(ArrayList entries, ArchiveEntryStream output)
    {
        XmlStreamWriter writer = OdsWorkbookWriter.CreateXmlEntry(StringTable.xjd(-301405299), output, null);

        writer.WriteDeclaration();
        writer.WriteSimpleElement(StringTable.xjd(-301305462));
        writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301424889), null, StringTable.xjd(-301317256));
        for (int i = 0; i < entries.Count; i++)
        {
            NamedRange entry = (NamedRange)entries[i];
            writer.WriteSimpleElement(StringTable.xjd(-301317305));
            writer.WriteQualifiedAttribute(StringTable.xjd(-301424889), StringTable.xjd(-301424727), null, entry.Name());
            writer.WriteQualifiedAttribute(StringTable.xjd(-301424889), StringTable.xjd(-301424711), null, entry.Formula());
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.SetFormatting(IndentMode.Indented);
        writer.Flush();
    }

    /// <summary>
    /// Turns each placement collected for the sheet into drawing objects, in the order ReadShape
    /// added them. A failure in one placement is caught, so the others are still created. Each
    /// placement first gets its linked-cell position, then absolute pixel offsets are turned into
    /// row and column values. The placement then becomes a typed shape, a chart, an OLE object or a
    /// picture, tried in that order.
    /// </summary>
    internal void CreateShapes(SheetContext2 sheet)
    {
        Worksheet worksheet = sheet.asmb;
        WorkbookContext2 workbookContext = sheet.asmc;
        Aspose.Cells.Font defaultFont = workbookContext.ahzc.DefaultStyle.Font;

        for (int index = 0; index < sheet.asmh.Count; index++)
        {
            try
            {
                ChartPlacement2 placement = (ChartPlacement2)sheet.asmh[index];
                // Linked-cell placements are recomputed first, so the conversion below sees their
                // absolute pixel offsets.
                this.ApplyLinkedCellPosition(sheet, placement);

                // Grouped placements measure their pixel offsets from the group. The values from
                // cejn() start the row conversion and those from cejm() the column conversion.
                // Each shift returns an index and a remaining offset, which is rounded to a whole
                // pixel.
                GroupShape groupShape = (GroupShape)placement.llj[StringTable.xjd(-301284201)];
                if (groupShape != null && placement.llf == 0 && placement.llg == 0)
                {
                    double[] array = groupShape.cejn();
                    double[] array2 = RowColumnOffsets.ShiftRowsInShape(groupShape, (int)array[0], array[1], placement.llc);
                    placement.llf = (int)array2[0];
                    placement.llc = (int)(array2[1] + 0.5);

                    array = groupShape.cejm();
                    array2 = RowColumnOffsets.ShiftRowsInShapeDouble(groupShape, (int)array[0], array[1], placement.llb);
                    placement.llg = (int)array2[0];
                    placement.llb = (int)(array2[1] + 0.5);
                }
                else if (placement.llf == 0 && placement.llg == 0)
                {
                    Shape shape = new Shape(worksheet.cjaw(), MsoDrawingType.Unknown, worksheet.ciys);
                    double[] array2 = RowColumnOffsets.ShiftRowsInShape(shape, 0, 0.0, placement.llc);
                    placement.llf = (int)array2[0];
                    placement.llc = (int)(array2[1] + 0.5);

                    array2 = RowColumnOffsets.ShiftRowsInShapeDouble(shape, 0, 0.0, placement.llb);
                    placement.llg = (int)array2[0];
                    placement.llb = (int)(array2[1] + 0.5);
                }

                // A kind in values marks a typed drawing: a text box, an auto shape chosen by
                // DrawingEnumConverter.adak, or a form control.
                string text = (string)placement.llj[StringTable.xjd(-301314143)];
                if (text != null)
                {
                    Shape shape = null;
                    ShapeGeometry5 geometry = (ShapeGeometry5)placement.llj[StringTable.xjd(-301319699)];
                    FormControl control = geometry as FormControl;
                    if (control == null)
                    {
                        if (text == StringTable.xjd(-301308516))
                        {
                            // The Add calls take row, top, column, left, height and width, so llf,
                            // llc, llg, llb, lld and lle fill those slots in that order.
                            shape = worksheet.cjaw().AddTextBox(placement.llf, (int)placement.llc, placement.llg, (int)placement.llb, (int)placement.lld, (int)placement.lle);
                        }
                        else
                        {
                            shape = worksheet.cjaw().AddAutoShape(DrawingEnumConverter.adak(text), placement.llf, (int)placement.llc, placement.llg, (int)placement.llb, (int)placement.lld, (int)placement.lle);
                        }
                    }
                    else
                    {
                        MsoDrawingType msoDrawingType = DrawingEnumConverter.adaf(control);
                        if (msoDrawingType == MsoDrawingType.ScrollBar)
                        {
                            // AddActiveXControl receives lle before lld, that is, width before
                            // height.
                            Shape scrollBarShape = worksheet.cjaw().AddActiveXControl(ControlType.ScrollBar, placement.llf, (int)placement.llc, placement.llg, (int)placement.llb, (int)placement.lle, (int)placement.lld);
                            ScrollBarActiveXControl scrollBarActiveXControl = scrollBarShape.cehp.ygh as ScrollBarActiveXControl;
                            if (scrollBarActiveXControl != null)
                            {
                                // Max, Min and Position are set only when stv accepts the text as
                                // a number. Otherwise the control keeps its own values.
                                if (DoubleFormatter.stv(control.auil))
                                {
                                    scrollBarActiveXControl.Max = EnumStringConverter.adbk(control.auil);
                                }
                                if (DoubleFormatter.stv(control.auik))
                                {
                                    scrollBarActiveXControl.Min = EnumStringConverter.adbk(control.auik);
                                }
                                if (control.auij != null)
                                {
                                    if (DoubleFormatter.stv(control.auij))
                                    {
                                        scrollBarActiveXControl.Position = EnumStringConverter.adbk(control.auij);
                                    }
                                }
                                else if (control.auim != null)
                                {
                                    // A '.' separates a sheet name from the cell. Quotes become
                                    // spaces and are trimmed, so "'Data'.B2" reads sheet Data and
                                    // cell B2, and the link becomes "'Data'!B2". An unknown sheet
                                    // leaves the position unchanged, but the link is still set.
                                    int num = control.auim.IndexOf('.');
                                    if (num > -1)
                                    {
                                        string name = control.auim.Substring(0, num).Replace('\'', ' ').Trim();
                                        string source = control.auim.Substring(num + 1);
                                        Worksheet linkedSheet = this.context.ahzc.Worksheets[name];
                                        if (linkedSheet != null)
                                        {
                                            Cell cell = linkedSheet.Cells[source.ToUpper()];
                                            if (cell != null)
                                            {
                                                scrollBarActiveXControl.Position = cell.IntValue;
                                            }
                                        }
                                        scrollBarActiveXControl.LinkedCell = control.auim.Replace('.', '!');
                                    }
                                    else
                                    {
                                        Cell cell = worksheet.Cells[control.auim.ToUpper()];
                                        if (cell != null)
                                        {
                                            scrollBarActiveXControl.Position = cell.IntValue;
                                        }
                                        scrollBarActiveXControl.LinkedCell = control.auim;
                                    }
                                }
                                // cdhc is set to 50 and then replaced from auih when that text,
                                // after a two-character prefix and/or a one-character suffix is
                                // removed, is numeric. The number is multiplied by 100, so a
                                // middle of 0.25 gives 25. Text with neither marker is not used.
                                scrollBarActiveXControl.cdhc(50);
                                string text2 = null;
                                int length = control.auih.Length;
                                if (control.auih.StartsWith(StringTable.xjd(-301456789)) && control.auih.EndsWith(StringTable.xjd(-301452729)))
                                {
                                    text2 = control.auih.Substring(2, length - 3);
                                }
                                else if (control.auih.StartsWith(StringTable.xjd(-301456789)))
                                {
                                    text2 = control.auih.Substring(2, length - 2);
                                }
                                else if (control.auih.EndsWith(StringTable.xjd(-301452729)))
                                {
                                    text2 = control.auih.Substring(0, length - 1);
                                }
                                if (text2 != null && DoubleFormatter.stv(text2))
                                {
                                    scrollBarActiveXControl.cdhc((int)(EnumStringConverter.adbd(text2) * 100.0));
                                }
                            }
                            shape = scrollBarShape;
                        }
                        else if (!string.IsNullOrEmpty(control.auig))
                        {
                            // A form control with an image reference becomes a picture built from
                            // it, placed with the same six values.
                            Picture picture = new Picture(worksheet.ciys);
                            picture.cedr(worksheet.cjaw().ceku(picture, ImageLinker.bxpy(control.auig)));
                            picture.ceia(placement.llf, (int)placement.llc, placement.llg, (int)placement.llb, (int)placement.lld, (int)placement.lle);
                            shape = picture;
                        }
                        else
                        {
                            shape = worksheet.cjaw().AddShape(msoDrawingType, placement.llf, (int)placement.llc, placement.llg, (int)placement.llb, (int)placement.lld, (int)placement.lle);
                        }
                    }

                    // The geometry records the final position and the created shape, and the shape
                    // keeps the geometry in cegw, so each can reach the other.
                    if (geometry != null)
                    {
                        geometry.TopRow = (int)placement.llb;
                        geometry.LeftColumn = (int)placement.llc;
                        geometry.BottomRow = shape.Width;
                        geometry.RightColumn = shape.Height;
                        geometry.SourceShape = shape;
                    }
                    shape.cegw = geometry;
                    this.ApplyShapeProperties(shape, placement.llj, geometry);
                    if (control != null)
                    {
                        ImageLinker.bxpy(shape, control);
                    }
                    // Typed drawings never reach the chart, OLE or picture branches.
                    continue;
                }

                // Image sources first try to become a chart. When biqa accepts the source, the
                // path gets one of two suffixes depending on whether it ends with xjd(-301357307),
                // and the stream returned by aiae is parsed.
                if (placement.llh != null && placement.llh.bipz())
                {
                    ImageSource imageSource = placement.llh;
                    bool val = imageSource.biqa(workbookContext);
                    ChartSheetTree chartTree = null;
                    Stream stream = null;
                    if (val)
                    {
                        string reducedPath = imageSource.bipt;

                        if (reducedPath != null && reducedPath.EndsWith(StringTable.xjd(-301357307)))
                        {
                            reducedPath += StringTable.xjd(-301339549);
                        }
                        else
                        {
                            reducedPath += StringTable.xjd(-301329710);
                        }

                        stream = this.context.aiae(reducedPath);
                        if (stream != null)
                        {
                            try
                            {
                                chartTree = DocumentHelpers.ParseStream(stream, (NodeFilter)null, false);
                            }
                            catch
                            {
                                stream.Close();
                                throw;
                            }
                        }
                    }

                    // Otherwise the inline XML is parsed as the chart document when
                    // bipz(workbookContext) allows it.
                    if (chartTree == null && imageSource.bipz(workbookContext))
                    {
                        chartTree = DocumentHelpers.LoadText(imageSource.bipw);
                    }

                    // A tree whose bumy() is non-null is built into charts with ChartBuilder3, and
                    // nothing else is created for this placement.
                    if (chartTree != null && chartTree.bumy() != null)
                    {
                        ChartBuilder3 builder = new ChartBuilder3(this.context, worksheet, placement);
                        builder.BuildCharts(chartTree);
                        if (stream != null)
                        {
                            stream.Close();
                        }
                        continue;
                    }

                    // The stream is closed here on the non-chart path. After a chart is built,
                    // it is closed before `continue`.
                    if (stream != null)
                    {
                        stream.Close();
                    }

                    // Any exception in this block is caught and ignored, and the placement then
                    // falls through to the picture branch below.
                    try
                    {
                        string linkString = null;
                        byte[] oleData = null;
                        // A path with the xjd(-301439085) prefix becomes an external OLE link: an
                        // ExternalLink is registered in the workbook, and its index is written
                        // into a link formula. Any other source is read as embedded data with
                        // GetOleData.
                        if (imageSource.bipt != null && imageSource.bipt.StartsWith(StringTable.xjd(-301439085)))
                        {
                            ExternalLink link = new ExternalLink(AddInKind.OLELink);
                            string target = StringTable.xjd(-301339443);
                            string id = FormulaParser5.ltt(imageSource.bipt);
                            if (id.EndsWith(StringTable.xjd(-301357307)))
                            {
                                id = id.Substring(0, id.Length - 1);
                            }
                            link.SetLinkTarget(target, id);
                            CellFormulaRecord record = new CellFormulaRecord(link);
                            record.SetFlagBit2(true);
                            record.SetFlagBit4(true);
                            link.GetLinks().Add(record);
                            int linkIndex = worksheet.Workbook.Worksheets.cjez().anlv(link);
                            worksheet.Workbook.Worksheets.cjev().amyl((ushort)linkIndex, 65534, 65534);
                            linkString = StringTable.xjd(-301393983) + NumberFormatter.aped(linkIndex) + StringTable.xjd(-301430651);
                        }
                        else
                        {
                            oleData = this.GetOleData(imageSource);
                        }

                        // An OLE object is created only for non-empty data or a link. Its preview
                        // image comes from the fill's bytes, then from the fill's exact package
                        // entry, then from a built-in resource.
                        if ((oleData != null && oleData.Length != 0) || linkString != null)
                        {
                            byte[] bytes = placement.lli.bxsi;
                            if (bytes == null)
                            {
                                bytes = ReadPackageBytes(this.context.ahzl, placement.lli.bxsl(), true);
                            }
                            if (bytes == null)
                            {
                                bytes = ResourceLoader3.bmws(StringTable.xjd(-301294425));
                            }
                            OleObject oleObject = worksheet.cjaw().AddOleObject(placement.llf, (int)placement.llc, placement.llg, (int)placement.llb, (int)placement.lld, (int)placement.lle, bytes);
                            // Zero row and column indices mean the offsets are absolute, so the
                            // object is placed free-floating with left, top, width and height in
                            // pixels.
                            if (placement.llf == 0 && placement.llg == 0)
                            {
                                oleObject.ceia(PlacementType.FreeFloating, false, (double)((int)placement.llb), (double)((int)placement.llc), (double)((int)placement.lle), (double)((int)placement.lld));
                            }
                            if (linkString != null)
                            {
                                oleObject.cebo(linkString);
                            }
                            oleObject.cebh(oleData);
                            // A default ProgID is set when none was detected, and a class id
                            // string from the image source is parsed into a Guid.
                            if (oleObject.ProgID == null)
                            {
                                oleObject.ProgID = StringTable.xjd(-301317971);
                            }
                            if (imageSource.bips != null)
                            {
                                oleObject.cebh(new Guid(imageSource.bips));
                            }
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Picture fallback. Bytes come from the fill's bxsi, then from its exact package
                // entry, and nothing is created if both are missing.
                if (placement.lli != null)
                {
                    byte[] pictureData = placement.lli.bxsi;
                    if (pictureData == null)
                    {
                        pictureData = ReadPackageBytes(this.context.ahzl, placement.lli.bxsl(), true);
                    }
                    if (pictureData != null)
                    {
                        // The picture is added at 100 percent scale, then given the placement's
                        // name, title and alternative text.
                        Picture picture = sheet.asmb.cjaw().AddPicture(placement.llf, placement.llg, new MemoryStream(pictureData), 100, 100);
                        if (picture != null)
                        {
                            picture.ceia(placement.llk);
                            picture.Title = placement.lll;
                            picture.AlternativeText = placement.llm;
                            if (placement.llf == 0 && placement.llg == 0)
                            {
                                picture.ceia(PlacementType.FreeFloating, false, (double)((int)placement.llb), (double)((int)placement.llc), (double)((int)placement.lle), (double)((int)placement.lld));
                            }
                            else
                            {
                                // The shift helpers return index and offset pairs that replace the
                                // placement's row and column values.
                                int[] array3 = RowColumnOffsets.ShiftRowsInSheet(picture.Worksheet, placement.llf, 0, (int)placement.llc, picture.cehj);
                                int[] array4 = RowColumnOffsets.ShiftRowsWithArray(picture.Worksheet, placement.llg, 0, (int)placement.llb);
                                int num = (int)placement.lld;
                                int num2 = (int)placement.lle;
                                // Integer division compares the requested size with the picture's
                                // own. When the height or width is more than 10000 times larger,
                                // -1 is passed for both sizes instead. A height of 2,000,000 for a
                                // 100-pixel picture gives 20000.
                                if (num / picture.Height > 10000 || num2 / picture.Width > 10000)
                                {
                                    picture.ceia(array3[0], array3[1], array4[0], array4[1], -1, -1);
                                }
                                else
                                {
                                    picture.ceia(array3[0], array3[1], array4[0], array4[1], (int)placement.lld, (int)placement.lle);
                                }
                            }
                            // Text runs read inside the fill are written into the picture using
                            // the workbook's default style font.
                            if (placement.lli.bxsg != null && placement.lli.bxsg.Count != 0)
                            {
                                TextBodyFormatter.awfd(placement.lli.bxsg, picture.TextBody, defaultFont);
                            }
                        }
                        // The drawing's style, hyperlink and z-order are applied to the picture in
                        // the same way as for typed shapes.
                        if (placement.llj[StringTable.xjd(-301314464)] != null)
                        {
                            StyleEntry2 styleEntry = (StyleEntry2)this.context.ahzj[placement.llj[StringTable.xjd(-301314464)]];
                            if (picture != null && styleEntry != null)
                            {
                                ApplyStyle(picture, this.context, styleEntry);
                            }
                        }
                        if (placement.llj[StringTable.xjd(-301425542)] != null)
                        {
                            picture.AddHyperlink((string)placement.llj[StringTable.xjd(-301425542)]);
                        }
                        if (placement.llj[StringTable.xjd(-301314492)] != null)
                        {
                            picture.ZOrderPosition = NumberFormatter.apee((string)placement.llj[StringTable.xjd(-301314492)]);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
