using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Writes the legacy drawing part of a worksheet: form controls, comments, pictures and groups.
/// </summary>
internal sealed class DrawingControlWriter : PartWriterBase
{
    /// <summary>
    /// Owner of the save. It supplies Sheet, Book (for the interrupt monitor), ObjectPackage
    /// (drawing data and fill image ids) and Context, which resolves cell references for list
    /// ranges, linked cells and picture formulas.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SheetSaveWriter _sheetWriter;

    /// <summary>
    /// Same object as _sheetWriter.ObjectPackage. Its aqlg list holds the top-level drawing entries
    /// walked by WriteBody, and the constructor copies its flags and its aqlk collection into
    /// fields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DrawingData _drawingData;

    /// <summary>
    /// Checked in WriteShapes before a comment is written; a comment already in this list is
    /// skipped. The Count test only avoids a Contains scan on an empty list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList _writtenComments;

    /// <summary>
    /// Same role as _writtenComments, but for picture and OLE shapes, compared by Shape reference
    /// in WriteShapes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList _writtenPictures;

    /// <summary>
    /// Whether the drawing needs the control shape-type template. WriteBody writes it only when
    /// this is true and _hasControlShapeType is still false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _needsControlShapeType;

    /// <summary>
    /// Set by WriteStoredNode when the replayed markup already contains an element whose id matches
    /// the one WriteControlShapeType writes, so the template is not emitted twice.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _hasControlShapeType;

    /// <summary>
    /// Picture counterpart of _hasControlShapeType, matched against the id that
    /// WritePictureShapeType writes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _hasPictureShapeType;

    /// <summary>
    /// Copied from _drawingData.aqli. Paired with _hasTextShapeType to decide whether
    /// WriteTextShapeType runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _needsTextShapeType;

    /// <summary>
    /// Set during replay when the stored markup already carries the id used by WriteTextShapeType.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _hasTextShapeType;

    /// <summary>
    /// Copied from _drawingData.aqlh. Paired with _hasPictureShapeType in WriteBody.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _needsPictureShapeType;

    /// <summary>
    /// Running counter used by GetZIndex for shapes without a stored index. It starts at 0 and is
    /// pushed above each stored index it meets, so it only grows during one write.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _nextZIndex;

    /// <summary>
    /// True once a layout element is known to be in the output, either from the raw ceks string or
    /// from a replayed node whose name matches. It suppresses WriteShapeLayout.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _hasShapeLayout;

    /// <summary>
    /// Collection from _drawingData.aqlk. Only its ceks string and cekr byte array are read, both
    /// in WriteStoredShapeTypes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ShapeCollection _shapes;

    /// <summary>
    /// Null until WriteContent assigns it. Every private write method uses it, so those methods can
    /// only run inside WriteContent; WriteHeaderDefaults and WriteSignatureLine take a writer
    /// argument instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XmlStreamWriter _writer;

    /// <summary>
    /// Captures everything from sheetWriter that the write pass reads. No output happens here, and
    /// the flags keep these values until WriteBody checks them.
    /// </summary>
    internal DrawingControlWriter(SheetSaveWriter sheetWriter)
    {
        _sheetWriter = sheetWriter;
        _drawingData = sheetWriter.ObjectPackage;
        _needsControlShapeType = _drawingData.aqlj;
        _needsTextShapeType = _drawingData.aqli;
        _needsPictureShapeType = _drawingData.aqlh;
        // Both skip lists start empty.
        _writtenComments = new ArrayList();
        _writtenPictures = new ArrayList();
        _shapes = _drawingData.aqlk;
    }

    /// <summary>
    /// Entry point of the part. Everything inside WriteBody writes through _writer, so it is
    /// assigned first.
    /// </summary>
    internal override void WriteContent(XmlStreamWriter writer)
    {
        _writer = writer;
        // Set before any output, so it applies to every element written below.
        writer.keepLineBreaks = true;
        WriteBody();
        // Closes the root that WriteHeaderDefaults opened and WriteBody leaves open. This also
        // runs when WriteBody returns early on an interrupt, so the root is closed in both cases.
        writer.WriteFullEndElement();
        writer.Flush();
    }

    /// <summary>
    /// Writes two nested elements, each with the same namespaced attribute, puts the computed
    /// drawing id on the inner one, and closes both before returning.
    /// </summary>
    private void WriteShapeLayout()
    {
        _writer.WriteStartElement(StringTable.xjd(-301133232), null);
        _writer.WriteAttributeWithNamespace(StringTable.xjd(-301133244), null, StringTable.xjd(-301428989));
        _writer.WriteStartElement(StringTable.xjd(-301132880), null);
        _writer.WriteAttributeWithNamespace(StringTable.xjd(-301133244), null, StringTable.xjd(-301428989));
        // When nsd() returns -1, the id comes from nse().buoy(); otherwise it is incremented, so
        // an nsd() of 3 is written as 4.
        int drawingId = _sheetWriter.Sheet.ciys.cekw().nsd();
        if (drawingId == -1)
        {
            drawingId = _sheetWriter.Sheet.ciys.cekw().nse().buoy();
        }
        else
        {
            drawingId++;
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301356396), EnumStringConverter.adba(drawingId));
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Opens the root element with WriteSimpleElement and adds three qualified attributes, but does
    /// not close it; the caller must write the matching end, as WriteContent does. It uses only the
    /// writer passed in and no instance state.
    /// </summary>
    internal static void WriteHeaderDefaults(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301381404));
        writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301452720), null, StringTable.xjd(-301167442));
        writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301110545), null, StringTable.xjd(-301167486));
        writer.WriteQualifiedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301208323), null, StringTable.xjd(-301167396));
    }

    /// <summary>
    /// Writes the layout and shape type markup kept from the loaded file.
    /// </summary>
    private void WriteStoredShapeTypes()
    {
        // Raw layout markup kept from the loaded file is written verbatim and counts as the
        // layout, so WriteShapeLayout is skipped later.
        if (_shapes.ceks != null)
        {
            _writer.WriteRawString(_shapes.ceks);
            _hasShapeLayout = true;
        }
        // With no stored shape-type bytes, only the raw layout (if any) comes from the loaded
        // file.
        if (_shapes.cekr == null)
        {
            return;
        }
        // The stored bytes are parsed with escape decoding, so each top-level element can be
        // rebuilt as a node tree and written again.
        XmlTokenReader reader = new HtmlTextReader((Stream)new MemoryStream(_shapes.cekr));
        reader.SetEscapeDecoding(true);
        reader.MoveToContent();
        // If the first Read fails, nothing from the bytes is written.
        if (reader.Read())
        {
            ShapeStateFactory filter = new ShapeStateFactory();
            // Each turn of the loop advances to the next start element, builds its subtree and
            // writes it through WriteStoredNode, which also sets the _has* flags. The node is
            // disposed before the next one.
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                Node node = reader.BuildTree(filter, false);
                WriteStoredNode(node);
                node.Dispose();
            }
            reader.Close();
        }
    }

    private void WriteBody()
    {
        // Order matters: the root must be open, and the stored markup must be replayed before the
        // flag checks below, because the replay is what sets _hasShapeLayout and the
        // _has*ShapeType flags.
        WriteHeaderDefaults(_writer);
        WriteStoredShapeTypes();
        // If the save has been interrupted, output stops after the header and the replayed markup;
        // WriteContent still closes the root.
        if (_sheetWriter.Book.cisg.aocx())
        {
            return;
        }
        // Default templates are written only for pieces the replay did not supply, and shape types
        // only when the drawing data also reported a need.
        if (!_hasShapeLayout)
        {
            WriteShapeLayout();
        }
        if (_needsControlShapeType && !_hasControlShapeType)
        {
            WriteControlShapeType();
        }
        if (_needsPictureShapeType && !_hasPictureShapeType)
        {
            WritePictureShapeType();
        }
        if (_needsTextShapeType && !_hasTextShapeType)
        {
            WriteTextShapeType();
        }
        // Top-level entries start with inGroup false, so their styles use absolute positions.
        WriteShapes(_drawingData.aqlg, false);
    }

    /// <summary>
    /// Writes each entry in list order, dispatching on the shape's MsoDrawingType. A nested call
    /// for a group checks the monitor on its own. A return there ends only that group's children;
    /// the caller then closes the group and checks the monitor again.
    /// </summary>
    private void WriteShapes(ArrayList entries, bool inGroup)
    {
        MsoDrawingType type;
        Shape shape;
        // Checked before the loop and after every entry.
        AbstractInterruptMonitor monitor = _sheetWriter.Book.cisg;
        if (monitor.aocx())
        {
            return;
        }
        foreach (DrawingEntry2 entry in entries)
        {
            shape = entry.azey;
            type = shape.MsoDrawingType;
            switch (type)
            {
                // Picture and OLE entries share WritePicture, and the cast needs the entry to be a
                // PictureEntry.
                case MsoDrawingType.Picture:
                case MsoDrawingType.OleObject:
                    if (_writtenPictures.Count > 0 && _writtenPictures.Contains(shape))
                    {
                        continue;
                    }
                    WritePicture((PictureEntry)entry, inGroup);
                    break;
                // A comment shape is mapped back to its Comment through cdji(). The Comment, not
                // the shape, is what WriteComment and the skip list work with.
                case MsoDrawingType.Comment:
                    Comment comment = ((CommentShape)shape).cdji();
                    if (_writtenComments.Count > 0 && _writtenComments.Contains(comment))
                    {
                        continue;
                    }
                    WriteComment(comment, inGroup);
                    break;
                // Groups recurse through WriteGroup with their own entry list.
                case MsoDrawingType.Group:
                    WriteGroup((ShapeRecord)entry, inGroup);
                    break;
                // Every other drawing type is written as a form control; ControlTypeName supplies
                // a fallback object type for kinds it does not list.
                default:
                    WriteControl(entry, inGroup);
                    break;
            }
            // aocy(10) is checked after each entry; when it returns true, the remaining entries of
            // this list are not written.
            if (monitor.aocy(10))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Opens a group element, writes its children through WriteShapes, then closes it.
    /// </summary>
    private void WriteGroup(ShapeRecord group, bool inGroup)
    {
        Shape shape = group.azey;
        _writer.WriteSimpleElement(StringTable.xjd(-301167569));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), group.azez);
        // The group's own style uses the caller's inGroup. A top-level group is therefore
        // positioned absolutely, while a nested group uses the group-relative branch of GetStyle.
        _writer.WriteEscapedAttribute(StringTable.xjd(-301208447), GetStyle(shape, inGroup));
        Bounds bounds = ((GroupShape)shape).cdsv();
        // Two attributes are built from the group bounds, each as the minimum, a separator, then
        // the maximum, all formatted by adaz. For example, minX 0 and maxX 1000 give 0, the
        // separator, then 1000; the Y pair is built the same way.
        _writer.WriteEscapedAttribute(StringTable.xjd(-301167591), EnumStringConverter.adaz(bounds.minX) + StringTable.xjd(-301353964) + EnumStringConverter.adaz(bounds.maxX));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132915), EnumStringConverter.adaz(bounds.minY) + StringTable.xjd(-301353964) + EnumStringConverter.adaz(bounds.maxY));
        // A fixed raw fragment is written before the children.
        _writer.WriteRawString(StringTable.xjd(-301167601));
        // Children are written with inGroup true, so members that report IsInGroup take their
        // positions from their group-relative data.
        WriteShapes(group.aglg, true);
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Inspects a replayed node only to set flags, then writes the node unchanged, whatever its
    /// kind.
    /// </summary>
    private void WriteStoredNode(Node node)
    {
        if (node.bcpe == NodeKind2.Element)
        {
            string name = node.bcpg;
            // For an element with this name, the id attribute is compared with the three ids used
            // by WriteControlShapeType, WritePictureShapeType and WriteTextShapeType. Any other
            // id, or no id, sets nothing.
            if (name == StringTable.xjd(-301264450))
            {
                TextAttribute idAttribute = DocumentHelpers.FindChildNode((NamedValueNode)node, StringTable.xjd(-301379500));
                if (idAttribute != null)
                {
                    string id = idAttribute.bcph;
                    if (id == StringTable.xjd(-301167529))
                    {
                        _hasControlShapeType = true;
                    }
                    else if (id == StringTable.xjd(-301132912))
                    {
                        _hasPictureShapeType = true;
                    }
                    else if (id == StringTable.xjd(-301167549))
                    {
                        _hasTextShapeType = true;
                    }
                }
            }
            else if (name == StringTable.xjd(-301167519))
            {
                _hasShapeLayout = true;
            }
        }
        // Every node, element or not, is written to the output.
        node.nmc(_writer);
    }

    /// <summary>
    /// Writes the style attribute, and the inset attribute if margins are explicit, on the element
    /// that is currently open. It writes nothing when the shape has no text body or no alignment.
    /// </summary>
    private void WriteTextboxStyle(Shape shape, XmlStreamWriter writer)
    {
        string direction, style, inset;
        FontSettingCollection text = shape.cehm;
        if (text == null)
        {
            return;
        }
        ShapeTextAlignment alignment = text.ceqm;
        if (alignment == null)
        {
            return;
        }
        // Default direction value. It is replaced only when alignment.ceso(16) is true and cesy()
        // is LeftToRight or RightToLeft, so any other direction keeps this default.
        direction = StringTable.xjd(-301210936);
        if (alignment.ceso(16))
        {
            switch (alignment.cesy())
            {
                case TextDirectionType.LeftToRight:
                    direction = StringTable.xjd(-301167169);
                    break;
                case TextDirectionType.RightToLeft:
                    direction = StringTable.xjd(-301167179);
                    break;
            }
        }
        // The style is a fixed prefix plus the direction, with a further fixed suffix when cesl()
        // is true.
        style = StringTable.xjd(-301167197) + direction;
        if (alignment.cesl())
        {
            style += StringTable.xjd(-301167222);
        }
        writer.WriteEscapedAttribute(StringTable.xjd(-301208447), style);
        inset = null;
        // With automatic margins, no inset attribute is written. Otherwise the four margins, in
        // left, top, right, bottom order, are each converted with UnitConverter3.PointsToMm,
        // joined by a separator and closed with a terminating string.
        if (!alignment.IsAutoMargin)
        {
            inset = EnumStringConverter.adaz(UnitConverter3.PointsToMm(alignment.LeftMarginPt)) + StringTable.xjd(-301167125)
                + EnumStringConverter.adaz(UnitConverter3.PointsToMm(alignment.TopMarginPt)) + StringTable.xjd(-301167125)
                + EnumStringConverter.adaz(UnitConverter3.PointsToMm(alignment.RightMarginPt)) + StringTable.xjd(-301167125)
                + EnumStringConverter.adaz(UnitConverter3.PointsToMm(alignment.BottomMarginPt)) + StringTable.xjd(-301416426);
        }
        if (inset != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301252930), inset);
        }
    }

    /// <summary>
    /// Writes a control's text box and returns its text body, which WriteClientData later reads for
    /// alignment. Only the six listed control types have one; for all others nothing is written and
    /// null is returned.
    /// </summary>
    private FontSettingCollection WriteTextbox(Shape shape)
    {
        FontSettingCollection text = null;
        FontSetting run;
        Font defaultFont;
        ArrayList runs;
        Font font;
        MsoDrawingType type = shape.MsoDrawingType;
        switch (type)
        {
            case MsoDrawingType.Button:
            case MsoDrawingType.CheckBox:
            case MsoDrawingType.RadioButton:
            case MsoDrawingType.Label:
            case MsoDrawingType.DialogBox:
            case MsoDrawingType.GroupBox:
                break;
            default:
                return null;
        }
        // Opens an outer element styled by WriteTextboxStyle and an inner one with fixed
        // attributes; both are closed at the end of the method.
        text = shape.TextBody;
        _writer.WriteSimpleElement(StringTable.xjd(-301167135));
        WriteTextboxStyle(shape, _writer);
        _writer.WriteEscapedAttribute(StringTable.xjd(-301167151), StringTable.xjd(-301285976));
        _writer.WriteSimpleElement(StringTable.xjd(-301351522));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301208447), StringTable.xjd(-301268978));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301167151), StringTable.xjd(-301285976));
        defaultFont = text.ceqy();
        runs = text.ceqr(false, false);
        // Any text before the first run uses the default font, each run uses its own font (or the
        // default when it has none), and any text after the last run uses the default font.
        // Example: Text "Hello world" with one run at StartIndex 6, Length 5 writes "Hello " in
        // the default font, then "world" in the run's font. The end is 11, so rest is 0 and no
        // tail is written.
        if (runs != null && runs.Count > 0)
        {
            int count = runs.Count;
            for (int i = 0; i < count; i++)
            {
                run = (FontSetting)runs[i];
                font = run.cfgf();
                if (font == null)
                {
                    font = defaultFont;
                }
                // isFirst is true for the leading gap and for the first run. The tail also passes
                // i == 0, so it is true there only when there is a single run.
                if (i == 0 && run.StartIndex != 0)
                {
                    WriteTextRun(defaultFont, text.Text.Substring(0, run.StartIndex), i == 0);
                }
                WriteTextRun(font, text.Text.Substring(run.StartIndex, run.Length), i == 0);
                if (i == count - 1)
                {
                    int end = run.StartIndex + run.Length;
                    int rest = text.Text.Length - end;
                    if (rest > 0)
                    {
                        WriteTextRun(defaultFont, text.Text.Substring(end, rest), i == 0);
                    }
                }
            }
        }
        else if (text.Text != null)
        {
            // Without run formatting, the whole text is one run in the default font. With no runs
            // and null text, the inner element stays empty.
            WriteTextRun(defaultFont, text.Text, true);
        }
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
        return text;
    }

    /// <summary>
    /// Writes one run element with the font's name, size and color, optionally wrapping the text in
    /// a bold element.
    /// </summary>
    private void WriteTextRun(Font font, string text, bool isFirst)
    {
        _writer.WriteSimpleElement(StringTable.xjd(-301207661));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301260918), font.Name);
        // The size is written multiplied by 20, so an 11-point font is written as 220.
        _writer.WriteEscapedAttribute(StringTable.xjd(-301266055), EnumStringConverter.adba(font.Size * 20));
        // A default color string is used unless cfew() is false, in which case the numeric color
        // from cfel is formatted; cfel's isAutomatic output is not used.
        string color = StringTable.xjd(-301210936);
        if (!font.cfew())
        {
            bool isAutomatic = false;
            color = EnumStringConverter.adba(font.cfel(false, out isAutomatic));
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301351487), color);
        // Bold adds a nested element, which is closed again at the end, just before the run
        // itself.
        if (font.IsBold)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301371544));
        }
        // For the first piece, a leading space is not passed through WriteTextOrRaw; a fixed text
        // is written in its place and the rest of the string follows. The Length check keeps an
        // empty string from being indexed.
        if (isFirst && text.Length > 0 && text[0] == ' ')
        {
            _writer.WriteText(StringTable.xjd(-301167163));
            _writer.WriteTextOrRaw(text.Substring(1, text.Length - 1), true);
        }
        else
        {
            _writer.WriteTextOrRaw(text, true);
        }
        if (font.IsBold)
        {
            _writer.WriteFullEndElement();
        }
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one form-control shape in a fixed order. The order is: the shape element and its
    /// attributes, fill, stroke, an optional element for check boxes and radio buttons, a fixed
    /// element with lock and type-specific attributes, the text box if any, then client data.
    /// </summary>
    private void WriteControl(DrawingEntry2 entry, bool inGroup)
    {
        Shape shape = entry.azey;
        MsoDrawingType type = shape.MsoDrawingType;
        _writer.WriteSimpleElement(StringTable.xjd(-301133550));
        WriteControlAttributes(entry, inGroup);
        WriteFill(shape);
        WriteStroke(shape);
        // Check boxes and radio buttons get an extra element with three attributes set to the same
        // constant.
        if (type == MsoDrawingType.CheckBox || type == MsoDrawingType.RadioButton)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301132964));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167299), StringTable.xjd(-301371552));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167314), StringTable.xjd(-301371552));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167329), StringTable.xjd(-301371552));
            _writer.WriteFullEndElement();
        }
        // This element always gets the namespaced attribute and one fixed attribute. Aspect-ratio
        // locking adds another, and five control types add one more.
        _writer.WriteSimpleElement(StringTable.xjd(-301133687));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133244), StringTable.xjd(-301428989));
        if (shape.IsAspectRatioLocked)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301133692), StringTable.xjd(-301371552));
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133590), StringTable.xjd(-301371552));
        switch (type)
        {
            case MsoDrawingType.Button:
            case MsoDrawingType.ComboBox:
            case MsoDrawingType.ListBox:
            case MsoDrawingType.ScrollBar:
            case MsoDrawingType.Spinner:
                _writer.WriteEscapedAttribute(StringTable.xjd(-301361690), StringTable.xjd(-301371552));
                break;
        }
        _writer.WriteFullEndElement();
        // The text body returned here (null for types without a text box) is what WriteClientData
        // reads for alignment, so the text box must be written first.
        FontSettingCollection text = WriteTextbox(shape);
        WriteClientData(shape, text);
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a stroke element only when cejt() is true; its attributes depend on the line's dash
    /// style.
    /// </summary>
    private void WriteStroke(Shape shape)
    {
        if (shape.cejt())
        {
            LineFormat line = shape.ceih().bhng();
            _writer.WriteSimpleElement(StringTable.xjd(-301133049));
            switch (line.DashStyle)
            {
                // RoundDot and SquareDot write the same dash value, and RoundDot adds a second
                // attribute. Any other style is formatted by EnumStringConverter, together with
                // the compound line type.
                case MsoLineDashStyle.RoundDot:
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301167350), StringTable.xjd(-301167238));
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301167248), StringTable.xjd(-301321971));
                    break;
                case MsoLineDashStyle.SquareDot:
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301167350), StringTable.xjd(-301167238));
                    break;
                default:
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301167350), EnumStringConverter.FormatLineDashStyle(line.DashStyle));
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301167261), EnumStringConverter.FormatMsoLineStyleLenient(line.CompoundType));
                    break;
            }
            _writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Writes the attributes of a control's shape element, in a fixed order, onto the element that
    /// WriteControl has just opened.
    /// </summary>
    private void WriteControlAttributes(DrawingEntry2 entry, bool inGroup)
    {
        Shape shape = entry.azey;
        MsoDrawingType type = shape.MsoDrawingType;
        LineFormat line;
        // The id and the second identifier are both optional and are omitted when null.
        string id = entry.azez;
        if (id != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), id);
        }
        string shapeId = entry.azfa;
        if (shapeId != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167277), shapeId);
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301100560));
        // Alternative text is written only when it is non-empty.
        string altText = shape.ceig();
        if (!string.IsNullOrEmpty(altText))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301266304), altText);
        }
        Hyperlink hyperlink = shape.Hyperlink;
        if (hyperlink != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301425542), hyperlink.Address);
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301208447), GetStyle(shape, inGroup));
        string stroked;
        // Buttons get a fixed attribute. List boxes and scroll bars get neither the filled flag
        // nor a fill color, which matches GetFillColor returning null for those two types.
        if (type == MsoDrawingType.Button)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167282), StringTable.xjd(-301371552));
        }
        else if (type != MsoDrawingType.ListBox && type != MsoDrawingType.ScrollBar)
        {
            string filled = shape.IsFilled ? StringTable.xjd(-301371552) : StringTable.xjd(-301285976);
            _writer.WriteEscapedAttribute(StringTable.xjd(-301133030), filled);
        }
        if (type != MsoDrawingType.ListBox && type != MsoDrawingType.ScrollBar)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301169985), GetFillColor(shape, 1));
        }
        // The stroked flag is false when the line has no fill, and in that case color and weight
        // are skipped. The weight is written with a unit suffix appended.
        line = shape.ceih().bhng();
        stroked = StringTable.xjd(-301371552);
        if (line.FillType == FillType.None)
        {
            stroked = StringTable.xjd(-301285976);
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133035), stroked);
        if (line.FillType != FillType.None)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170001), ToColorString(line.cdqu()));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170019), EnumStringConverter.adaz(line.Weight) + StringTable.xjd(-301412079));
        }
        // cekk() adds one more attribute with a fixed value.
        if (shape.cekk())
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170046), StringTable.xjd(-301210936));
        }
    }

    /// <summary>
    /// Writes a control's client-data element, in this order: object type, placement and anchor,
    /// flags, macro, alignment, state, linked cell, shadow and type-specific data. The element is
    /// closed at the end.
    /// </summary>
    private void WriteClientData(Shape shape, FontSettingCollection text)
    {
        MsoDrawingType type = shape.MsoDrawingType;
        _writer.WriteSimpleElement(StringTable.xjd(-301169936));
        string objectType = ControlTypeName(shape);
        _writer.WriteEscapedAttribute(StringTable.xjd(-301169947), objectType);
        // A shape that reports IsInGroup writes a fixed raw fragment instead of the placement and
        // anchor elements.
        if (shape.IsInGroup)
        {
            _writer.WriteRawString(StringTable.xjd(-301169964));
        }
        else
        {
            // Placement decides which empty elements appear: MoveAndSize writes both, Move only
            // the second, and any other placement neither. For shapes outside a group, the anchor
            // from GetAnchor is always written.
            if (shape.cejl() == PlacementType.MoveAndSize)
            {
                _writer.WriteElement(StringTable.xjd(-301170115), null);
            }
            if (shape.cejl() == PlacementType.MoveAndSize || shape.cejl() == PlacementType.Move)
            {
                _writer.WriteElement(StringTable.xjd(-301170137), null);
            }
            _writer.WriteElement(StringTable.xjd(-301170167), GetAnchor(shape));
        }
        // Unlocked shapes and non-printable shapes each get an element with the same fixed value.
        if (!shape.IsLocked)
        {
            _writer.WriteElement(StringTable.xjd(-301170054), StringTable.xjd(-301357534));
        }
        if (!shape.IsPrintable)
        {
            _writer.WriteElement(StringTable.xjd(-301170069), StringTable.xjd(-301357534));
        }
        // Spinners and scroll bars get neither of these two elements; list boxes and group boxes
        // get only the first.
        if (type != MsoDrawingType.Spinner && type != MsoDrawingType.ScrollBar)
        {
            _writer.WriteElement(StringTable.xjd(-301170081), StringTable.xjd(-301357534));
            if (type != MsoDrawingType.ListBox && type != MsoDrawingType.GroupBox)
            {
                _writer.WriteElement(StringTable.xjd(-301170098), StringTable.xjd(-301357534));
            }
        }
        // The macro element needs both a non-null cegv.apaj and a non-empty MacroName.
        if (shape.cegv.apaj != null)
        {
            string macroName = shape.MacroName;
            if (!string.IsNullOrEmpty(macroName))
            {
                _writer.WriteElement(StringTable.xjd(-301169731), macroName);
            }
        }
        // Group boxes skip alignment. For other types the text body may be null, in which case
        // WriteTextAlignment writes nothing.
        if (type != MsoDrawingType.GroupBox)
        {
            WriteTextAlignment(text);
        }
        if (type == MsoDrawingType.CheckBox)
        {
            WriteCheckBoxState(shape);
        }
        // A linked cell is written under one element name for buttons and group boxes, and under
        // another for all other control types.
        if (shape.cehk != null)
        {
            string linkName = StringTable.xjd(-301169757);
            if (type == MsoDrawingType.Button || type == MsoDrawingType.GroupBox)
            {
                linkName = StringTable.xjd(-301169774);
            }
            _writer.WriteElement(linkName, shape.LinkedCell);
        }
        // The shadow element comes before the type-specific data, which fixes their order in the
        // output.
        WriteNoShadow(shape);
        switch (type)
        {
            case MsoDrawingType.ComboBox:
                WriteComboBoxData(shape);
                break;
            case MsoDrawingType.Spinner:
                WriteSpinnerData(shape);
                break;
            case MsoDrawingType.ListBox:
                WriteListBoxData(shape);
                break;
            case MsoDrawingType.RadioButton:
                WriteRadioButtonData(shape);
                break;
            case MsoDrawingType.ScrollBar:
                WriteScrollBarData(shape);
                break;
            case MsoDrawingType.Button:
                // A button whose cdij is false gets an extra element.
                if (!((Button)shape).cdij)
                {
                    _writer.WriteElement(StringTable.xjd(-301169791), StringTable.xjd(-301357534));
                }
                break;
        }
        // For buttons, four independent flags on the text body each append a fixed raw fragment.
        if (shape.MsoDrawingType == MsoDrawingType.Button)
        {
            text = shape.TextBody;
            if (text.ceqv())
            {
                _writer.WriteRawString(StringTable.xjd(-301169680));
            }
            if (text.cequ())
            {
                _writer.WriteRawString(StringTable.xjd(-301169691));
            }
            if (text.ceqt())
            {
                _writer.WriteRawString(StringTable.xjd(-301169707));
            }
            if (text.ceqs())
            {
                _writer.WriteRawString(StringTable.xjd(-301169861));
            }
        }
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Unchecked radio buttons write nothing; checked ones use the same element and value as a
    /// checked check box.
    /// </summary>
    private void WriteRadioButtonData(Shape shape)
    {
        if (((RadioButton)shape).IsChecked)
        {
            _writer.WriteElement(StringTable.xjd(-301169880), StringTable.xjd(-301362082));
        }
    }

    /// <summary>
    /// Writes the current value, minimum, maximum, increment and page change in that order, under
    /// the same element names spinners and list boxes use. Horizontal bars add an empty element,
    /// and cegb follows.
    /// </summary>
    private void WriteScrollBarData(Shape shape)
    {
        ScrollBar scrollBar = (ScrollBar)shape;
        _writer.WriteElement(StringTable.xjd(-301169896), EnumStringConverter.adba(scrollBar.CurrentValue));
        _writer.WriteElement(StringTable.xjd(-301169900), EnumStringConverter.adba(scrollBar.Min));
        _writer.WriteElement(StringTable.xjd(-301169920), EnumStringConverter.adba(scrollBar.Max));
        _writer.WriteElement(StringTable.xjd(-301169796), EnumStringConverter.adba(scrollBar.IncrementalChange));
        _writer.WriteElement(StringTable.xjd(-301169816), EnumStringConverter.adba(scrollBar.PageChange));
        if (scrollBar.IsHorizontal)
        {
            _writer.WriteElement(StringTable.xjd(-301169829), null);
        }
        _writer.WriteElement(StringTable.xjd(-301169835), EnumStringConverter.adba(scrollBar.cegb));
        // A scroll bar without shadow adds an empty element, the same one WriteSpinnerData uses.
        if (!scrollBar.Shadow)
        {
            _writer.WriteElement(StringTable.xjd(-301169854), null);
        }
    }

    /// <summary>
    /// Writes the list box's numbers from cdun, cdup, cduq, cdur and PageChange under the element
    /// names scroll bars use, then range, selection, shadow and a closing element.
    /// </summary>
    private void WriteListBoxData(Shape shape)
    {
        ListBox listBox = (ListBox)shape;
        _writer.WriteElement(StringTable.xjd(-301169896), EnumStringConverter.adba(listBox.cdun()));
        _writer.WriteElement(StringTable.xjd(-301169900), EnumStringConverter.adba(listBox.cdup()));
        _writer.WriteElement(StringTable.xjd(-301169920), EnumStringConverter.adba(listBox.cduq()));
        _writer.WriteElement(StringTable.xjd(-301169796), EnumStringConverter.adba(listBox.cdur()));
        _writer.WriteElement(StringTable.xjd(-301169816), EnumStringConverter.adba(listBox.PageChange));
        _writer.WriteElement(StringTable.xjd(-301169835), EnumStringConverter.adba(listBox.cdum));
        // The source range is resolved by Context.capd from cehl and is omitted when that returns
        // null.
        string range = _sheetWriter.Context.capd((Shape)listBox, listBox.cehl);
        if (range != null)
        {
            _writer.WriteElement(StringTable.xjd(-301170509), range);
        }
        StringBuilder selection;
        // The selected index is written one-based: SelectedIndex -1 becomes 0, and SelectedIndex 2
        // becomes 3.
        int selectedIndex = listBox.SelectedIndex + 1;
        _writer.WriteElement(StringTable.xjd(-301170527), EnumStringConverter.adba(selectedIndex));
        if (!listBox.Shadow)
        {
            _writer.WriteElement(StringTable.xjd(-301170531), null);
        }
        _writer.WriteElement(StringTable.xjd(-301170557), EnumStringConverter.FormatSelectionType(listBox.SelectionType));
        // Multi-selection lists with at least one selected index also write the indices one-based,
        // joined by a separator; cduo() holding 0 and 2 gives 1, the separator, then 3. Each entry
        // is cast to ushort before 1 is added.
        if (listBox.SelectionType == SelectionType.Multi && listBox.cduo() != null && listBox.cduo().Count > 0)
        {
            selection = new StringBuilder(NumberFormatter.aped((ushort)listBox.cduo()[0] + 1));
            for (int i = 1; i < listBox.cduo().Count; i++)
            {
                selection.Append(StringTable.xjd(-301355181)).Append(NumberFormatter.aped((ushort)listBox.cduo()[i] + 1));
            }
            _writer.WriteElement(StringTable.xjd(-301170445), selection.ToString());
        }
        // Ends with an element holding a fixed value, which WriteComboBoxData also writes.
        _writer.WriteElement(StringTable.xjd(-301170462), StringTable.xjd(-301362751));
    }

    /// <summary>
    /// Writes one shared empty element for check boxes, spinners, radio buttons and group boxes
    /// whose Shadow is false; other types write nothing here. A spinner without shadow also gets
    /// the separate element that WriteSpinnerData adds.
    /// </summary>
    private void WriteNoShadow(Shape shape)
    {
        MsoDrawingType type = shape.MsoDrawingType;
        if (type == MsoDrawingType.CheckBox)
        {
            if (!((CheckBox)shape).Shadow)
            {
                _writer.WriteElement(StringTable.xjd(-301170466), null);
            }
        }
        else if (type == MsoDrawingType.Spinner)
        {
            if (!((Spinner)shape).Shadow)
            {
                _writer.WriteElement(StringTable.xjd(-301170466), null);
            }
        }
        else if (type == MsoDrawingType.RadioButton)
        {
            if (!((RadioButton)shape).Shadow)
            {
                _writer.WriteElement(StringTable.xjd(-301170466), null);
            }
        }
        else if (type == MsoDrawingType.GroupBox && !((GroupBox)shape).Shadow)
        {
            _writer.WriteElement(StringTable.xjd(-301170466), null);
        }
    }

    /// <summary>
    /// Writes the same numeric elements as a scroll bar, except that the page change comes from
    /// cepd(), cepc replaces cegb, and there is no orientation element.
    /// </summary>
    private void WriteSpinnerData(Shape shape)
    {
        Spinner spinner = (Spinner)shape;
        _writer.WriteElement(StringTable.xjd(-301169896), EnumStringConverter.adba(spinner.CurrentValue));
        _writer.WriteElement(StringTable.xjd(-301169900), EnumStringConverter.adba(spinner.Min));
        _writer.WriteElement(StringTable.xjd(-301169920), EnumStringConverter.adba(spinner.Max));
        _writer.WriteElement(StringTable.xjd(-301169796), EnumStringConverter.adba(spinner.IncrementalChange));
        _writer.WriteElement(StringTable.xjd(-301169816), EnumStringConverter.adba(spinner.cepd()));
        _writer.WriteElement(StringTable.xjd(-301169835), EnumStringConverter.adba(spinner.cepc));
        if (!spinner.Shadow)
        {
            _writer.WriteElement(StringTable.xjd(-301169854), null);
        }
    }

    /// <summary>
    /// Writes combo-box data. The increment is always 1 and the next numeric element is always 15,
    /// rather than values read from the combo box.
    /// </summary>
    private void WriteComboBoxData(Shape shape)
    {
        ComboBox comboBox = (ComboBox)shape;
        _writer.WriteElement(StringTable.xjd(-301169796), EnumStringConverter.adba(1));
        _writer.WriteElement(StringTable.xjd(-301169835), EnumStringConverter.adba(15));
        string range = _sheetWriter.Context.capd((Shape)comboBox, comboBox.cehl);
        if (range != null)
        {
            _writer.WriteElement(StringTable.xjd(-301170509), range);
        }
        // One-based selection clamped at zero: SelectedIndex -1 gives 0, 0 gives 1, and anything
        // below -1 also gives 0.
        int selectedIndex = Math.Max(0, comboBox.SelectedIndex + 1);
        _writer.WriteElement(StringTable.xjd(-301170527), EnumStringConverter.adba(selectedIndex));
        if (!comboBox.Shadow)
        {
            _writer.WriteElement(StringTable.xjd(-301170531), null);
        }
        _writer.WriteElement(StringTable.xjd(-301170462), StringTable.xjd(-301362751));
        // Each string in cdiw becomes its own element, in array order; a null array writes none.
        if (comboBox.cdiw != null)
        {
            int count = comboBox.cdiw.Length;
            for (int i = 0; i < count; i++)
            {
                string item = comboBox.cdiw[i];
                _writer.WriteElement(StringTable.xjd(-301170483), item);
            }
        }
        // Two trailing elements follow: one with a fixed value, then DropDownLines.
        _writer.WriteElement(StringTable.xjd(-301170628), StringTable.xjd(-301103175));
        _writer.WriteElement(StringTable.xjd(-301170654), EnumStringConverter.adba(comboBox.DropDownLines));
    }

    /// <summary>
    /// UnChecked writes nothing, Mixed writes its own value, and any other state writes the same
    /// checked value radio buttons use.
    /// </summary>
    private void WriteCheckBoxState(Shape shape)
    {
        CheckBox checkBox = (CheckBox)shape;
        if (checkBox.cdip() != CheckValueType.UnChecked)
        {
            string value = StringTable.xjd(-301362082);
            if (checkBox.cdip() == CheckValueType.Mixed)
            {
                value = StringTable.xjd(-301377800);
            }
            _writer.WriteElement(StringTable.xjd(-301169880), value);
        }
    }

    /// <summary>
    /// Writes the vertical, then the horizontal alignment element for a control's text. Null text
    /// (control types without a text box), General alignment or an unmapped value from
    /// AlignmentToString each leave that element out.
    /// </summary>
    private void WriteTextAlignment(FontSettingCollection text)
    {
        if (text != null)
        {
            ShapeTextAlignment alignment = text.TextAlignment;
            if (alignment.cesw() != TextAlignmentType.General)
            {
                string vertical = EnumStringConverter.AlignmentToString(alignment.cesw());
                if (vertical != null)
                {
                    _writer.WriteElement(StringTable.xjd(-301170672), vertical);
                }
            }
            if (alignment.cesv() != TextAlignmentType.General)
            {
                string horizontal = EnumStringConverter.AlignmentToString(alignment.cesv());
                if (horizontal != null)
                {
                    _writer.WriteElement(StringTable.xjd(-301170683), horizontal);
                }
            }
        }
    }

    /// <summary>
    /// Maps a control's MsoDrawingType to the object-type string written in its client data. Types
    /// not listed, such as other kinds reaching WriteControl through the default case in
    /// WriteShapes, get one fallback string; comments and pictures write their own object types.
    /// </summary>
    internal static string ControlTypeName(Shape shape)
    {
        switch (shape.MsoDrawingType)
        {
            case MsoDrawingType.CheckBox:
                return StringTable.xjd(-301401288);
            case MsoDrawingType.Label:
                return StringTable.xjd(-301379226);
            case MsoDrawingType.Button:
                return StringTable.xjd(-301379123);
            case MsoDrawingType.ComboBox:
                return StringTable.xjd(-301103575);
            case MsoDrawingType.Spinner:
                return StringTable.xjd(-301103384);
            case MsoDrawingType.ListBox:
                return StringTable.xjd(-301103402);
            case MsoDrawingType.RadioButton:
                return StringTable.xjd(-301103609);
            case MsoDrawingType.GroupBox:
                return StringTable.xjd(-301103421);
            case MsoDrawingType.ScrollBar:
                return StringTable.xjd(-301103363);
            case MsoDrawingType.DialogBox:
                return StringTable.xjd(-301170582);
            default:
                return StringTable.xjd(-301170587);
        }
    }

    /// <summary>
    /// Writes a comment as a shape element followed by fill, stroke, an optional shadow, a text box
    /// and client data, which includes the comment's row, column and visibility.
    /// </summary>
    private void WriteComment(Comment comment, bool inGroup)
    {
        CommentShape shape = comment.CommentShape;
        _writer.WriteSimpleElement(StringTable.xjd(-301133550));
        string alignment;
        LineFormat line;
        CommentAnchor shadow;
        // The id comes from GetShapeId, which prefers a stored property over the saved identifier
        // and falls back to the shape name.
        string id = GetShapeId(shape);
        if (id != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), id);
        }
        if (shape.cegq != null && shape.cegq.byat != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167277), shape.cegq.byat);
        }
        Hyperlink hyperlink;
        string address, altText;
        PlacementType placement;
        // Computed before any attribute is written, but written only after the style and the size
        // flag.
        string fillColor = GetFillColor(shape, 1);
        // The type attribute differs from the one controls write.
        _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301170607));
        hyperlink = shape.Hyperlink;
        if (hyperlink != null)
        {
            // Comments use hyperlink.cfpr and skip an empty value, whereas controls and pictures
            // write Address without that check.
            address = hyperlink.cfpr;
            if (!string.IsNullOrEmpty(address))
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301425542), address);
            }
        }
        altText = comment.CommentShape.ceig();
        if (!string.IsNullOrEmpty(altText))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301266304), altText);
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301208447), GetStyle(shape, inGroup));
        if (comment.CommentShape.RelativeToOriginalPictureSize)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301132842), StringTable.xjd(-301371552));
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301169985), fillColor);
        line = shape.ceih().bhng();
        // Same stroke rule as for controls: color and weight are written only when the line has a
        // fill.
        if (line.FillType != FillType.None)
        {
            string strokeColor = ToColorString(line.cdqu());
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170001), strokeColor);
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170019), EnumStringConverter.adaz(line.Weight) + StringTable.xjd(-301412079));
        }
        if (shape.cekk())
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170046), StringTable.xjd(-301210936));
        }
        WriteFill(shape);
        WriteStroke(shape);
        // When cekj() is true, a shadow element is written. It holds a fixed flag, the color from
        // cejj().rzj(), rzl() formatted by adaz, and an extra attribute when saa() is true.
        if (shape.cekj())
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301170612));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301417433), StringTable.xjd(-301371552));
            shadow = shape.cejj();
            string shadowColor = ToColorString(shadow.rzj());
            _writer.WriteEscapedAttribute(StringTable.xjd(-301351487), shadowColor);
            _writer.WriteEscapedAttribute(StringTable.xjd(-301321658), EnumStringConverter.adaz(shadow.rzl()));
            if (shadow.saa())
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301170243), StringTable.xjd(-301371552));
            }
            _writer.WriteFullEndElement();
        }
        // Aspect-ratio locking is written as the same raw fragment that WritePictureShapeType ends
        // with.
        if (shape.IsAspectRatioLocked)
        {
            _writer.WriteRawString(StringTable.xjd(-301170258));
        }
        _writer.WriteSimpleElement(StringTable.xjd(-301132964));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133659), StringTable.xjd(-301365065));
        _writer.WriteFullEndElement();
        // The outer text-box element is styled by WriteTextboxStyle. The inner one gets a style of
        // a fixed prefix plus the horizontal alignment, which defaults to a fixed string when the
        // comment's alignment is General.
        _writer.WriteSimpleElement(StringTable.xjd(-301167135));
        WriteTextboxStyle(shape, _writer);
        _writer.WriteSimpleElement(StringTable.xjd(-301351522));
        alignment = StringTable.xjd(-301364575);
        if (comment.TextHorizontalAlignment != TextAlignmentType.General)
        {
            alignment = EnumStringConverter.AlignmentToString(comment.TextHorizontalAlignment);
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301208447), StringTable.xjd(-301170183) + alignment);
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
        // Client data uses the comment object type. Placement is written as raw fragments:
        // FreeFloating writes both, Move only the second, and MoveAndSize neither.
        _writer.WriteSimpleElement(StringTable.xjd(-301169936));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301169947), StringTable.xjd(-301224219));
        placement = shape.cejl();
        switch (placement)
        {
            case PlacementType.FreeFloating:
                _writer.WriteRawString(StringTable.xjd(-301170193));
                _writer.WriteRawString(StringTable.xjd(-301170218));
                break;
            case PlacementType.Move:
                _writer.WriteRawString(StringTable.xjd(-301170218));
                break;
        }
        // A comment always writes its anchor, even when it reports IsInGroup.
        _writer.WriteElement(StringTable.xjd(-301170167), GetAnchor(shape));
        // alignment still holds the horizontal string computed above. It is reused here, then
        // overwritten with the vertical alignment when that is not General.
        if (comment.TextHorizontalAlignment != TextAlignmentType.General)
        {
            _writer.WriteElement(StringTable.xjd(-301170683), alignment);
        }
        if (comment.TextVerticalAlignment != TextAlignmentType.General)
        {
            alignment = EnumStringConverter.AlignmentToString(comment.TextVerticalAlignment);
            _writer.WriteElement(StringTable.xjd(-301170672), alignment);
        }
        // Row and Column are written as stored on the Comment, with no offset added.
        _writer.WriteElement(StringTable.xjd(-301170371), EnumStringConverter.adba(comment.Row));
        _writer.WriteElement(StringTable.xjd(-301170391), EnumStringConverter.adba(comment.Column));
        // Visible comments and shapes with cehw set each append a fixed raw fragment.
        if (comment.IsVisible)
        {
            _writer.WriteRawString(StringTable.xjd(-301170406));
        }
        if (shape.cehw)
        {
            _writer.WriteRawString(StringTable.xjd(-301170417));
        }
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Returns a prefix plus the color formatted by EnumStringConverter.adba. Unlike
    /// ToColorStringOrDefault, it has no separate case for an empty color.
    /// </summary>
    private string ToColorString(System.Drawing.Color color)
    {
        return StringTable.xjd(-301351107) + EnumStringConverter.adba(color);
    }

    /// <summary>
    /// Gets the fill color of a shape; 1 selects the first color, any other value the second.
    /// </summary>
    private string GetFillColor(Shape shape, int colorIndex)
    {
        // List boxes and scroll bars return null before the fill is examined.
        string result = null;
        MsoDrawingType type = shape.MsoDrawingType;
        if (type == MsoDrawingType.ListBox || type == MsoDrawingType.ScrollBar)
        {
            return null;
        }
        // Solid fills ignore colorIndex. Gradient fills pick cdsa() for 1 and cdsb() otherwise;
        // pattern fills pick ForegroundColor for 1 and BackgroundColor otherwise. Example:
        // WriteFill passes 2 for an OLE gradient, which gives cdsb().
        switch (shape.Fill.FillType)
        {
            case FillType.Solid:
                return ToColorStringOrDefault(shape.Fill.SolidFill.Color);
            case FillType.Gradient:
                GradientFill gradient = shape.Fill.GradientFill;
                return ToColorStringOrDefault(colorIndex == 1 ? gradient.cdsa() : gradient.cdsb());
            case FillType.Pattern:
                PatternFill pattern = shape.Fill.PatternFill;
                return ToColorStringOrDefault(colorIndex == 1 ? pattern.ForegroundColor : pattern.BackgroundColor);
            // Any other fill type returns a constant: one for buttons, and for every other shape
            // the same string ToColorStringOrDefault uses for an empty color.
            default:
                if (type == MsoDrawingType.Button)
                {
                    result = StringTable.xjd(-301170318);
                }
                else
                {
                    result = StringTable.xjd(-301170332);
                }
                return result;
        }
    }

    /// <summary>
    /// An empty color yields the fixed default; any other color yields the prefix plus the
    /// adba-formatted color, the same string ToColorString builds.
    /// </summary>
    private static string ToColorStringOrDefault(System.Drawing.Color color)
    {
        string result = null;
        if (color.IsEmpty)
        {
            result = StringTable.xjd(-301170332);
        }
        else
        {
            result = StringTable.xjd(-301351107) + EnumStringConverter.adba(color);
        }
        return result;
    }

    /// <summary>
    /// Resolves a shape's id in this order: cegq.byas when cegq exists, overridden by a non-empty
    /// stored property keyed 50048, then shape.Name for non-OLE shapes when both are missing. An
    /// OLE object returns before the name fallback, so its id can be null. The result is passed
    /// through HtmlEntityCodec.Identity.
    /// </summary>
    private string GetShapeId(Shape shape)
    {
        string id = null;
        if (shape.cegq != null)
        {
            id = shape.cegq.byas;
        }
        string storedId = shape.cejb().rug().axww((ushort)50048);
        if (!string.IsNullOrEmpty(storedId))
        {
            id = storedId;
        }
        if (shape.MsoDrawingType == MsoDrawingType.OleObject)
        {
            return HtmlEntityCodec.Identity(id);
        }
        if (id == null)
        {
            id = shape.Name;
        }
        return HtmlEntityCodec.Identity(id);
    }

    /// <summary>
    /// Writes the fill child element. OLE objects, comments and buttons always get one, each with
    /// its own set of attributes; other shapes get one only when an image id exists or the opacity
    /// is not 1.
    /// </summary>
    private void WriteFill(Shape shape)
    {
        // imageId is non-null only when ObjectPackage.aqln has an image for this fill; opacity
        // comes from cdqx().
        string imageId = _sheetWriter.ObjectPackage.aqln(shape.Fill);
        double opacity = shape.Fill.cdqx();
        if (shape.MsoDrawingType == MsoDrawingType.OleObject)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301170358));
            if (imageId != null)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133454), imageId);
            }
            // OLE gradient and pattern fills write a type, the second color from
            // GetFillColor(shape, 2) and a fixed flag; gradients add cdro and one more fixed
            // attribute. Other OLE fills write a default second color and, when there is an image,
            // the image type.
            if (shape.Fill.FillType == FillType.Gradient)
            {
                GradientFill gradient = shape.Fill.GradientFill;
                _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301308432));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301170363), GetFillColor(shape, 2));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301168976), StringTable.xjd(-301371552));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301305026), gradient.cdro ? StringTable.xjd(-301371552) : StringTable.xjd(-301285976));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301168990), StringTable.xjd(-301257938));
            }
            else if (shape.Fill.FillType == FillType.Pattern)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301286054));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301170363), GetFillColor(shape, 2));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301168976), StringTable.xjd(-301371552));
            }
            else
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301170363), StringTable.xjd(-301170332));
                if (imageId != null)
                {
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301242167));
                }
            }
            _writer.WriteFullEndElement();
            return;
        }
        if (shape.MsoDrawingType == MsoDrawingType.Comment)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301170358));
            if (imageId != null)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133454), imageId);
            }
            // Opacity is written only when it differs from exactly 1.
            if (opacity != 1d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301321658), EnumStringConverter.adaz(opacity));
            }
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170363), GetFillColor(shape, 1));
            // A comment with an image adds a size flag when RelativeToOriginalPictureSize is true,
            // then the image type.
            if (imageId != null)
            {
                if (shape.RelativeToOriginalPictureSize)
                {
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301168976), StringTable.xjd(-301371552));
                }
                _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301242167));
            }
            _writer.WriteFullEndElement();
            return;
        }
        // Buttons always get the same fixed color and flag, whatever their fill.
        if (shape.MsoDrawingType == MsoDrawingType.Button)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301170358));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170363), StringTable.xjd(-301170318));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301168994), StringTable.xjd(-301371552));
            _writer.WriteFullEndElement();
            return;
        }
        // Example: opacity 0.5 with no image gives an element holding only the opacity; opacity 1
        // with no image writes nothing.
        if (imageId != null || opacity != 1d)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301170358));
            if (imageId != null)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133454), imageId);
            }
            if (opacity != 1d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301321658), EnumStringConverter.adaz(opacity));
            }
            if (imageId != null)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301242167));
            }
            _writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Writes a picture or OLE shape in this order: the shape element and its attributes, fill,
    /// stroke, image data with crop and adjustment values, an optional signature line, an optional
    /// lock element, then client data.
    /// </summary>
    private void WritePicture(PictureEntry picture, bool inGroup)
    {
        Shape shape = picture.azey;
        _writer.WriteSimpleElement(StringTable.xjd(-301133550));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), picture.azez);
        if (picture.azfa != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301167277), picture.azfa);
        }
        // The type attribute comes from the entry's azfc.
        _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), picture.azfc);
        double value;
        string reference;
        LineFormat line;
        string altText = shape.AlternativeText;
        if (!string.IsNullOrEmpty(altText))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301266304), altText);
        }
        Hyperlink hyperlink = shape.Hyperlink;
        if (hyperlink != null)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301425542), hyperlink.Address);
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301208447), GetStyle(shape, inGroup));
        // The size flag is written only when false; a true value is not written.
        if (!shape.RelativeToOriginalPictureSize)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301132842), StringTable.xjd(-301285976));
        }
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133030), shape.IsFilled ? StringTable.xjd(-301371552) : StringTable.xjd(-301285976));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301169985), GetFillColor(shape, 1));
        line = shape.ceih().bhng();
        // Stroked is written only when the line has a fill, and the weight only when
        // LineFlag.Weight is set on the line.
        if (line.FillType != FillType.None)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301133035), StringTable.xjd(-301371552));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301170001), ToColorString(line.cdqu()));
            if (line.cdua(LineFlag.Weight))
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301170019), EnumStringConverter.adaz(line.Weight) + StringTable.xjd(-301412079));
            }
        }
        // A fixed attribute is written on every picture.
        _writer.WriteEscapedAttribute(StringTable.xjd(-301170046), StringTable.xjd(-301210936));
        WriteFill(shape);
        WriteStroke(shape);
        // Image data is written only when bqxo is non-null. bqxo goes under the same attribute
        // WriteFill uses for an image id.
        if (picture.bqxo != null)
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301133556));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301133454), picture.bqxo);
            _writer.WriteEscapedAttribute(StringTable.xjd(-301169019), string.Empty);
            // Crop fractions are scaled by 65536 and truncated: TopCrop 0.25 gives 16384 and 0.1
            // gives 6553, each followed by a fixed suffix. A crop of exactly 0 is omitted.
            value = shape.FormatPicture.TopCrop;
            if (value != 0d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133460), NumberFormatter.aped((int)(value * 65536d)) + StringTable.xjd(-301285976));
            }
            value = shape.FormatPicture.BottomCrop;
            if (value != 0d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133474), NumberFormatter.aped((int)(value * 65536d)) + StringTable.xjd(-301285976));
            }
            value = shape.FormatPicture.LeftCrop;
            if (value != 0d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133491), NumberFormatter.aped((int)(value * 65536d)) + StringTable.xjd(-301285976));
            }
            value = shape.FormatPicture.RightCrop;
            if (value != 0d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301132098), NumberFormatter.aped((int)(value * 65536d)) + StringTable.xjd(-301285976));
            }
            // cdzj() is written only when it is not 65536, and cdzk() only when it is non-zero,
            // with two decimals.
            if (shape.FormatPicture.cdzj() != 65536)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301132114), NumberFormatter.aped(shape.FormatPicture.cdzj()) + StringTable.xjd(-301285976));
            }
            value = shape.FormatPicture.cdzk();
            if (value != 0d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301132133), NumberFormatter.aped(value, 2));
            }
            if (shape.FormatPicture.IsGray)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301132150), StringTable.xjd(-301371552));
            }
            if (shape.FormatPicture.IsBiLevel)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301132038), StringTable.xjd(-301371552));
            }
            // Gamma is omitted at exactly 1 and otherwise written with two decimals.
            if (shape.FormatPicture.Gamma != 1d)
            {
                _writer.WriteEscapedAttribute(StringTable.xjd(-301160421), NumberFormatter.aped(shape.FormatPicture.Gamma, 2));
            }
            _writer.WriteFullEndElement();
        }
        // A signature line is written for pictures whose cedo is set.
        if (shape.MsoDrawingType == MsoDrawingType.Picture && ((Picture)shape).cedo != null)
        {
            WriteSignatureLine(_writer, ((Picture)shape).cedo);
        }
        // Pictures and OLE objects whose aspect ratio is not locked get a small element with the
        // namespaced attribute and a fixed value.
        if (shape.MsoDrawingType == MsoDrawingType.Picture || shape.MsoDrawingType == MsoDrawingType.OleObject)
        {
            if (!shape.GetLockedProperty(ShapeLockType.AspectRatio))
            {
                _writer.WriteSimpleElement(StringTable.xjd(-301133687));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133244), StringTable.xjd(-301428989));
                _writer.WriteEscapedAttribute(StringTable.xjd(-301133692), StringTable.xjd(-301285976));
                _writer.WriteFullEndElement();
            }
        }
        _writer.WriteSimpleElement(StringTable.xjd(-301169936));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301169947), StringTable.xjd(-301168905));
        // Placement and anchor follow the same rules as for controls, and both are skipped for
        // shapes in a group.
        if (!picture.azey.IsInGroup)
        {
            if (shape.cejl() == PlacementType.MoveAndSize)
            {
                _writer.WriteElement(StringTable.xjd(-301170115), null);
            }
            if (shape.cejl() == PlacementType.MoveAndSize || shape.cejl() == PlacementType.Move)
            {
                _writer.WriteElement(StringTable.xjd(-301170137), null);
            }
            _writer.WriteElement(StringTable.xjd(-301170167), GetAnchor(shape));
        }
        if (shape.cegv.apaj != null)
        {
            string macroName = shape.MacroName;
            if (!string.IsNullOrEmpty(macroName))
            {
                _writer.WriteElement(StringTable.xjd(-301169731), macroName);
            }
        }
        // When ceho is set, an element holds its reference as resolved by Context.capd, and a
        // further empty element is added after the locking and image-type elements.
        if (shape.ceho != null)
        {
            _writer.WriteElement(StringTable.xjd(-301168916), _sheetWriter.Context.capd(shape, shape.ceho));
        }
        // When cehp is set, linked-cell and range references from cdjc() and cehl are each written
        // if capd resolves them, under the same element names controls use.
        if (shape.cehp != null)
        {
            reference = _sheetWriter.Context.capd(shape, shape.cdjc());
            if (reference != null)
            {
                _writer.WriteElement(StringTable.xjd(-301169757), reference);
            }
            reference = _sheetWriter.Context.capd(shape, shape.cehl);
            if (reference != null)
            {
                _writer.WriteElement(StringTable.xjd(-301170509), reference);
            }
        }
        if (!shape.IsLocked)
        {
            _writer.WriteElement(StringTable.xjd(-301170054), StringTable.xjd(-301357534));
        }
        // One of two elements records whether image data was written above.
        if (picture.bqxo != null)
        {
            _writer.WriteElement(StringTable.xjd(-301168941), StringTable.xjd(-301168905));
        }
        else
        {
            _writer.WriteElement(StringTable.xjd(-301168952), null);
        }
        if (shape.ceho != null)
        {
            _writer.WriteElement(StringTable.xjd(-301168956), null);
        }
        // Auto-sized OLE objects get one more empty element.
        if (shape.MsoDrawingType == MsoDrawingType.OleObject && ((OleObject)shape).IsAutoSize)
        {
            _writer.WriteElement(StringTable.xjd(-301169099), null);
        }
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
    }

    private string GetAnchor(Shape shape)
    {
        StringBuilder anchor;
        int[] position;
        int left, top;
        int dpi = UnitConverter3.GetDpi();
        anchor = new StringBuilder();
        // When cejd() is true, the anchor is left, top, right and bottom from the in-shape values,
        // with right as left plus width and bottom as top plus height. Left 10, top 20, width 100
        // and height 50 give 10, 20, 110, 70 joined by a separator, followed by a terminating
        // string.
        if (shape.cejd())
        {
            left = shape.LeftInShape;
            anchor.Append(NumberFormatter.aped(left));
            anchor.Append(StringTable.xjd(-301169116));
            top = shape.TopInShape;
            anchor.Append(NumberFormatter.aped(top));
            anchor.Append(StringTable.xjd(-301169116));
            anchor.Append(NumberFormatter.aped(left + shape.WidthInShape));
            anchor.Append(StringTable.xjd(-301169116));
            anchor.Append(NumberFormatter.aped(top + shape.HeightInShape));
            anchor.Append(StringTable.xjd(-301452665));
        }
        else
        {
            // Otherwise the position array from ceiw() is clamped, then written comma-separated.
            // Entry 0 and every even entry are written as they are; odd entries are converted by
            // UnitConverter3.EmuToPixelsInt at the current dpi, so index 1 is converted and index
            // 2 is not.
            position = shape.ceiw();
            ClampToLastColumn(position, shape);
            anchor.Append(EnumStringConverter.adba(position[0]));
            for (int i = 1; i < position.Length; i++)
            {
                anchor.Append(',');
                if (i % 2 == 1)
                {
                    anchor.Append(NumberFormatter.aped(UnitConverter3.EmuToPixelsInt((double)position[i], dpi)));
                }
                else
                {
                    anchor.Append(NumberFormatter.aped(position[i]));
                }
            }
        }
        return anchor.ToString();
    }

    /// <summary>
    /// Entries 0 and 4 are treated as columns, with their offsets in 1 and 5. A column above 16383
    /// is set to 16383, so 16400 becomes 16383, and its offset becomes the GetRowSpanSizeInSheet
    /// size from 16383 to 16384, converted by ToEmuFromScale at CellsHelper.DPI. The array is
    /// changed in place.
    /// </summary>
    private void ClampToLastColumn(int[] position, Shape shape)
    {
        if (position[0] > 16383)
        {
            position[0] = 16383;
            int size = RowColumnOffsets.GetRowSpanSizeInSheet(shape.Worksheet, 16383, 0, 16384, 0);
            position[1] = UnitConverter3.ToEmuFromScale((double)size, (int)CellsHelper.DPI);
        }
        if (position[4] > 16383)
        {
            position[4] = 16383;
            int size = RowColumnOffsets.GetRowSpanSizeInSheet(shape.Worksheet, 16383, 0, 16384, 0);
            position[5] = UnitConverter3.ToEmuFromScale((double)size, (int)CellsHelper.DPI);
        }
    }

    /// <summary>
    /// Converts value with UnitConverter3.ScaleToPoints at the current dpi and formats it with two
    /// decimals.
    /// </summary>
    private string FormatPoints(int value)
    {
        return NumberFormatter.aped(UnitConverter3.ScaleToPoints((double)value, (double)UnitConverter3.GetDpi()), 2);
    }

    /// <summary>
    /// Builds the style attribute: position and size, the z-index from GetZIndex, then visibility
    /// and a button suffix.
    /// </summary>
    private string GetStyle(Shape shape, bool inGroup)
    {
        string style = null;
        DrawingObjectPosition position;
        // cejd() and the final else build the same string from the corner position and size
        // through FormatPoints. Only a shape that reports IsInGroup and is being written inside a
        // group uses its group-relative position from cejb().rul(), with different separators and
        // two decimals.
        if (shape.cejd())
        {
            int left = shape.LeftToCorner;
            int top = shape.TopToCorner;
            int width = shape.Width;
            int height = shape.Height;
            style = StringTable.xjd(-301132044) + FormatPoints(left) + StringTable.xjd(-301132081) + FormatPoints(top) + StringTable.xjd(-301259262) + FormatPoints(width) + StringTable.xjd(-301259150) + FormatPoints(height) + StringTable.xjd(-301209792) + NumberFormatter.aped(GetZIndex(shape)) + StringTable.xjd(-301351693);
        }
        else if (shape.IsInGroup && inGroup)
        {
            position = shape.cejb().rul();
            style = StringTable.xjd(-301132044) + NumberFormatter.aped(position.GetLeft(), 2) + StringTable.xjd(-301169134) + NumberFormatter.aped(position.GetTop(), 2) + StringTable.xjd(-301169145) + NumberFormatter.aped(position.GetWidth(), 2) + StringTable.xjd(-301257742) + NumberFormatter.aped(position.GetHeight(), 2) + StringTable.xjd(-301169039) + NumberFormatter.aped(GetZIndex(shape)) + StringTable.xjd(-301351693);
        }
        else
        {
            style = StringTable.xjd(-301132044) + FormatPoints(shape.LeftToCorner) + StringTable.xjd(-301132081) + FormatPoints(shape.TopToCorner) + StringTable.xjd(-301259262) + FormatPoints(shape.Width) + StringTable.xjd(-301259150) + FormatPoints(shape.Height) + StringTable.xjd(-301209792) + NumberFormatter.aped(GetZIndex(shape)) + StringTable.xjd(-301351693);
        }
        // Each branch above calls GetZIndex once, so every GetStyle call can advance _nextZIndex.
        // Comments always get a visibility suffix chosen by IsVisible; other shapes get the hidden
        // suffix only when IsHidden, using the same string as an invisible comment.
        if (shape.MsoDrawingType == MsoDrawingType.Comment)
        {
            if (((CommentShape)shape).cdji().IsVisible)
            {
                style += StringTable.xjd(-301169055);
            }
            else
            {
                style += StringTable.xjd(-301169074);
            }
        }
        else if (shape.IsHidden)
        {
            style += StringTable.xjd(-301169074);
        }
        // Buttons get one more fixed suffix.
        if (shape.MsoDrawingType == MsoDrawingType.Button)
        {
            style += StringTable.xjd(-301168716);
        }
        return style;
    }

    /// <summary>
    /// Returns the stored index when cegq has one other than -1, raising _nextZIndex past it;
    /// otherwise returns the counter and increments it. Example: with the counter at 2 and a stored
    /// index of 5, it returns 5 and the counter becomes 6, so the next shape without an index gets
    /// 6. A later stored index of 3 leaves the counter unchanged.
    /// </summary>
    private int GetZIndex(Shape shape)
    {
        if (shape.cegq != null && shape.cegq.byaw != -1)
        {
            if (_nextZIndex <= shape.cegq.byaw)
            {
                _nextZIndex = shape.cegq.byaw + 1;
            }
            return shape.cegq.byaw;
        }
        return _nextZIndex++;
    }

    /// <summary>
    /// Writes the control shape-type template. Its id is the one WriteStoredNode looks for, so a
    /// replayed copy sets _hasControlShapeType and prevents this call.
    /// </summary>
    private void WriteControlShapeType()
    {
        _writer.WriteSimpleElement(StringTable.xjd(-301132894));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301167529));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132915), StringTable.xjd(-301132803));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132829), StringTable.xjd(-301168751));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301288942), StringTable.xjd(-301168753));
        _writer.WriteSimpleElement(StringTable.xjd(-301133049));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132944), StringTable.xjd(-301132960));
        _writer.WriteFullEndElement();
        _writer.WriteSimpleElement(StringTable.xjd(-301132964));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133645), StringTable.xjd(-301371552));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133659), StringTable.xjd(-301286114));
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the picture shape-type template: fixed attributes, a stroke element, a formulas
    /// element with twelve entries through WriteFormula, and two raw fragments. The second fragment
    /// is the same one comments use when they lock their aspect ratio.
    /// </summary>
    private void WritePictureShapeType()
    {
        _writer.WriteSimpleElement(StringTable.xjd(-301132894));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301132912));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132915), StringTable.xjd(-301132803));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132829), StringTable.xjd(-301132833));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132842), StringTable.xjd(-301371552));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301288942), StringTable.xjd(-301132993));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133030), StringTable.xjd(-301285976));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133035), StringTable.xjd(-301285976));
        _writer.WriteSimpleElement(StringTable.xjd(-301133049));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132944), StringTable.xjd(-301132960));
        _writer.WriteFullEndElement();
        // The twelve formulas are written in this order.
        _writer.WriteSimpleElement(StringTable.xjd(-301133605));
        WriteFormula(StringTable.xjd(-301133622));
        WriteFormula(StringTable.xjd(-301133778));
        WriteFormula(StringTable.xjd(-301133795));
        WriteFormula(StringTable.xjd(-301133812));
        WriteFormula(StringTable.xjd(-301133710));
        WriteFormula(StringTable.xjd(-301133741));
        WriteFormula(StringTable.xjd(-301133389));
        WriteFormula(StringTable.xjd(-301133406));
        WriteFormula(StringTable.xjd(-301133424));
        WriteFormula(StringTable.xjd(-301133327));
        WriteFormula(StringTable.xjd(-301133340));
        WriteFormula(StringTable.xjd(-301133372));
        _writer.WriteFullEndElement();
        _writer.WriteRawString(StringTable.xjd(-301168657));
        _writer.WriteRawString(StringTable.xjd(-301170258));
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the text shape-type template, with the id that WriteStoredNode checks for, followed
    /// by stroke, a fixed-attribute element and a lock element.
    /// </summary>
    private void WriteTextShapeType()
    {
        _writer.WriteSimpleElement(StringTable.xjd(-301132894));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301167549));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132915), StringTable.xjd(-301132803));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132829), StringTable.xjd(-301168860));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301288942), StringTable.xjd(-301168753));
        _writer.WriteSimpleElement(StringTable.xjd(-301133049));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132944), StringTable.xjd(-301132960));
        _writer.WriteFullEndElement();
        _writer.WriteSimpleElement(StringTable.xjd(-301132964));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301167299), StringTable.xjd(-301285976));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301132977), StringTable.xjd(-301285976));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301167314), StringTable.xjd(-301285976));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301167329), StringTable.xjd(-301285976));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133659), StringTable.xjd(-301286114));
        _writer.WriteFullEndElement();
        _writer.WriteSimpleElement(StringTable.xjd(-301133687));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133244), StringTable.xjd(-301428989));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301264450), StringTable.xjd(-301371552));
        _writer.WriteFullEndElement();
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one child element whose single attribute holds the equation string.
    /// </summary>
    private void WriteFormula(string equation)
    {
        _writer.WriteSimpleElement(StringTable.xjd(-301133522));
        _writer.WriteEscapedAttribute(StringTable.xjd(-301133532), equation);
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the signature-line element on the writer passed in. Optional text values are written
    /// only when non-null; AllowComments writes a flag only when true, and ShowSignedDate only when
    /// false.
    /// </summary>
    private void WriteSignatureLine(XmlStreamWriter writer, SignatureLine signatureLine)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301168878));
        if (signatureLine.ceny != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301168892), signatureLine.ceny);
        }
        if (signatureLine.AllowComments)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301168778), StringTable.xjd(-301371552));
        }
        if (signatureLine.cenq != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301133244), signatureLine.cenq);
        }
        // The id and the second identifier are the byte arrays from ceod() and ceoe(), encoded by
        // Base64Helper2.bvvb.
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), Base64Helper2.bvvb(signatureLine.ceod().ToByteArray()));
        // IsLine is always written, as one of two fixed strings.
        writer.WriteEscapedAttribute(StringTable.xjd(-301168806), signatureLine.IsLine ? StringTable.xjd(-301371552) : StringTable.xjd(-301285976));
        writer.WriteEscapedAttribute(StringTable.xjd(-301168820), Base64Helper2.bvvb(signatureLine.ceoe().ToByteArray()));
        // Instructions, when set, add a fixed flag as well as the text itself.
        if (signatureLine.Instructions != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301169473), StringTable.xjd(-301371552));
            writer.WriteEscapedAttribute(StringTable.xjd(-301169510), signatureLine.Instructions);
        }
        // ShowSignedDate is written only when false.
        if (!signatureLine.ShowSignedDate)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301169530), StringTable.xjd(-301285976));
        }
        if (signatureLine.Signer != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301169429), signatureLine.Signer);
        }
        if (signatureLine.Title != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301169453), signatureLine.Title);
        }
        if (signatureLine.Email != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301169606), signatureLine.Email);
        }
        if (signatureLine.cent != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301169627), signatureLine.cent);
        }
        writer.WriteFullEndElement();
    }
}
