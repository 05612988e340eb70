/// <summary>
/// Reads a sheet element from an XML token stream and turns each range child into a RangeReference
/// on the worksheet, filling it from attributes and from an optional criteria child that can hold a
/// name entry. A wrong root element throws, and unknown children are skipped. The other types stand
/// on their own. ReaderException and TextOperand are small data types. PathShape3 builds a closed
/// up-down arrow outline or a triangle, plus an eight-point outline. SeriesFormula holds three
/// parts and encodes them as a DER sequence.
/// </summary>
internal sealed class ChartPartReader2
{
    [FieldFlag]
    private SheetContext3 context;

    /// <summary>
    /// Taken from the context once at construction, so every range read by this instance is added
    /// to that same worksheet.
    /// </summary>
    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;

    internal ChartPartReader2(SheetContext3 context)
    {
        this.context = context;
        worksheet = context.Worksheet;
    }

    /// <summary>
    /// Throws InvalidData unless the first content node is a begin-object node with the expected
    /// qualified name; MoveToContent first skips any non-content nodes before the check.
    /// </summary>
    private void CheckStartElement(XmlTokenReader reader)
    {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.BeginObject || reader.GetQualifiedName() != StringTable.GetString(-301154381))
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301148252));
        }
    }

    /// <summary>
    /// Walks past every attribute without reading any, then ResetToRoot puts the reader back on the
    /// element, so IsEmptyElement and Read in ReadSheet act on the element, not on its last
    /// attribute.
    /// </summary>
    [BoolFlag(true)]
    private void SkipAttributes(XmlTokenReader reader)
    {
        if (!reader.HasAttributes())
        {
            return;
        }

        do
        {
        } while (reader.MoveToNextAttribute());
        reader.ResetToRoot();
    }

    /// <summary>
    /// Entry point: validates the root, then loops over its children until the end node, handing
    /// only range elements to ReadRange.
    /// </summary>
    internal void ReadSheet(XmlTokenReader reader)
    {
        CheckStartElement(reader);
        SkipAttributes(reader);
        if (reader.IsEmptyElement())
        {
            // An empty root has no children, so the reader is moved past it and the worksheet gets
            // no ranges.
            reader.SkipElementContent();
            return;
        }

        // Steps inside the element; every branch of the loop below advances the reader, which is
        // what lets the end-node test eventually succeed.
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndArray)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.BeginObject)
            {
                // Non-element nodes such as text or whitespace are skipped too, otherwise the loop
                // would never move on.
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301154394))
            {
                ReadRange(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }

        // Consumes the closing node so the caller continues after this element.
        reader.SkipNode();
    }

    /// <summary>
    /// Creates one RangeReference per non-empty range element and fills it from attributes and
    /// criteria children, using the same child loop as ReadSheet.
    /// </summary>
    [BoolFlag(true)]
    private void ReadRange(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        // The range is registered before its attributes are read, so a range element with
        // attributes but no children still stays in the worksheet list.
        RangeReference range = new RangeReference(worksheet);
        worksheet.GetRangeReferences().Add(range);
        ReadRangeAttributes(reader, range);
        // Checked again after the attributes because ResetToRoot has returned to the element, and
        // a self-closing element has no children to loop over.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndArray)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.BeginObject)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301154422))
            {
                ReadCriteria(reader, range);
            }
            else
            {
                reader.SkipElementContent();
            }
        }

        reader.SkipNode();
    }

    /// <summary>
    /// A new ValueSlot is attached to the range each time a non-empty criteria element is met, so a
    /// later criteria element replaces an earlier one.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCriteria(XmlTokenReader reader, RangeReference range)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        range.Criteria(new ValueSlot());
        ReadCriteriaAttributes(reader, range.Criteria());
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndArray)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.BeginObject)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301154310))
            {
                // Each name child makes a fresh NameEntry2 and hands it to the slot; its
                // attributes set number, text and kind, and unknown attributes are ignored.
                NameEntry2 entry = new NameEntry2();
                range.Criteria().SetOwner(entry);
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        string name = reader.GetQualifiedName();
                        if (name == StringTable.GetString(-301156015))
                        {
                            entry.SetNumber(reader.ReadValueInt(0));
                        }
                        else if (name == StringTable.GetString(-301156019))
                        {
                            entry.SetText(reader.ReadValueString());
                        }
                        else if (name == StringTable.GetString(-301154631))
                        {
                            entry.SetKind(AlignmentCode.Parse(reader.GetValue()));
                        }
                    }

                    // Returns from the attributes to the element so that SkipElementContent skips
                    // the whole name element.
                    reader.ResetToRoot();
                }

                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }

        reader.SkipNode();
    }

    /// <summary>
    /// Copies the index and label attributes into the slot; any other attribute is passed over.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCriteriaAttributes(XmlTokenReader reader, ValueSlot slot)
    {
        if (!reader.HasAttributes())
        {
            return;
        }

        while (reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301379500))
            {
                slot.SetIndex(reader.ReadValueInt(1));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301108382))
            {
                slot.SetLabel(reader.ReadValueString());
            }
        }

        reader.ResetToRoot();
    }

    /// <summary>
    /// Sets position, area text and ordinal from attributes, ignoring others, and keeps the
    /// worksheet's MaxPosition at least as large as any position read.
    /// </summary>
    [BoolFlag(true)]
    private void ReadRangeAttributes(XmlTokenReader reader, RangeReference range)
    {
        if (!reader.HasAttributes())
        {
            return;
        }

        while (reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301379500))
            {
                range.Position(reader.ReadValueInt(1));
                // Only raises the value: with positions 3, 7 and 5 read in turn, MaxPosition
                // becomes 7 and stays there.
                if (range.Position() > worksheet.Settings.MaxPosition)
                {
                    worksheet.Settings.MaxPosition = range.Position();
                }
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301432573))
            {
                range.AreaText(reader.ReadValueString());
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301119030))
            {
                range.Ordinal2(reader.ReadValueInt(1));
            }
        }

        reader.ResetToRoot();
    }
}

[System.Serializable]
internal sealed class ReaderException : System.Exception
{
    public ReaderException()
    {
    }

    public ReaderException(string message) : base(message)
    {
    }

    public ReaderException(string message, System.Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Serialization constructor needed by the Serializable attribute so the exception can be
    /// rebuilt from SerializationInfo.
    /// </summary>
    protected ReaderException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }
}

/// <summary>
/// A string-valued data node; GetKind always reports a string and GetValue returns the stored text.
/// </summary>
internal sealed class TextOperand : DataNode
{
    internal string text;

    /// <summary>
    /// Marks text that stands as a fixed constant; only the second constructor and Clone set it.
    /// </summary>
    internal bool isConstant;

    internal TextOperand(string text)
    {
        this.text = text;
    }

    internal TextOperand(string text, bool isConstant)
    {
        this.text = text;
        this.isConstant = isConstant;
    }

    /// <summary>
    /// One shared instance built as a constant; code that needs its own copy should go through
    /// Clone.
    /// </summary>
    internal static TextOperand Default = new TextOperand(StringTable.GetString(-301362347), true);

    internal override ValueKind2 GetKind()
    {
        return ValueKind2.IsString;
    }

    internal override object GetValue()
    {
        return text;
    }

    /// <summary>
    /// Copies both the text and the constant flag into a new node.
    /// </summary>
    internal TextOperand Clone()
    {
        return new TextOperand(text) { isConstant = isConstant };
    }

    /// <summary>
    /// A text operand is a leaf, so it returns itself as its child.
    /// </summary>
    internal override DataNode GetChild()
    {
        return this;
    }
}

internal sealed class PathShape3 : ShapeBase
{
    internal PathShape3(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
    }

    /// <summary>
    /// BuildPaths returns the outline and a second, empty path; only the outline is kept, so the
    /// second is disposed here.
    /// </summary>
    internal override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.RectangleF rect)
    {
        System.Drawing.Drawing2D.GraphicsPath[] paths = BuildPaths(OwnerShape, rect);
        paths[1].Dispose();
        return paths[0];
    }

    /// <summary>
    /// Returns a two-element array: the outline first and an empty path second. Shaft width and
    /// head position come from the first two adjust values of the frame, or from a default of 50000
    /// when there are fewer.
    /// </summary>
    internal static System.Drawing.Drawing2D.GraphicsPath[] BuildPaths(ShapeObject shape, System.Drawing.RectangleF rect)
    {
        System.Drawing.PointF[] points;
        System.Drawing.Drawing2D.GraphicsPath path;
        float left, top, headHeight;
        float shaftWidth = 1f;
        headHeight = 1f;
        points = new System.Drawing.PointF[10];
        path = new System.Drawing.Drawing2D.GraphicsPath();
        float scale, aspect;
        System.Drawing.Drawing2D.GraphicsPath emptyPath = new System.Drawing.Drawing2D.GraphicsPath();
        // Adjust values are divided by this scale, so a value equal to the scale means the full
        // width or height.
        scale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        if (shape.GetFrame() != null)
        {
            if (shape.GetFrame().AdjustValues.Count > 1)
            {
                // Shaft width is the first adjust value as a fraction of the width.
                shaftWidth = rect.Width * System.Convert.ToSingle(shape.GetFrame().AdjustValues[0]) / scale;
                if (rect.Height > rect.Width)
                {
                    aspect = rect.Height / rect.Width;
                }
                else
                {
                    aspect = 1f;
                }

                // headHeight is the y offset of the lower head's base from the top; the head depth
                // H minus headHeight is the second adjust value over scale times aspect, and
                // aspect stays 1 unless the box is taller than wide.
                headHeight = rect.Height * (1f - System.Convert.ToSingle(shape.GetFrame().AdjustValues[1]) / (scale * aspect));
            }
            else
            {
                // The defaults use aspect H/W even for wide boxes. If 50000/scale is one half,
                // W=100 and H=200 give a shaft 50 wide and heads 50 deep, so headHeight is 150.
                shaftWidth = rect.Width * (50000f / scale);
                float defaultAspect = rect.Height / rect.Width;
                headHeight = rect.Height * (1f - 50000f / (scale * defaultAspect));
            }
        }
        else
        {
            shaftWidth = rect.Width * (50000f / scale);
            float noFrameAspect = rect.Height / rect.Width;
            headHeight = rect.Height * (1f - 50000f / (scale * noFrameAspect));
        }

        left = rect.X;
        top = rect.Y;
        // Zero-width shaft with headHeight equal to the width: three separate lines are added and
        // the figure is left open.
        if (shaftWidth <= 0f && headHeight == rect.Width)
        {
            points[0] = new System.Drawing.PointF(left, rect.Height / 2f + top);
            points[1] = new System.Drawing.PointF(rect.Width + left, top);
            points[2] = new System.Drawing.PointF(rect.Width + left, rect.Height / 2f + top);
            points[3] = new System.Drawing.PointF(rect.Width + left, rect.Height + top);
            path.AddLine(points[0], points[2]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
        }
        else if (shaftWidth <= 0f && headHeight <= 0f)
        {
            // Zero-width shaft and no head room: a closed triangle pointing right, with its tip at
            // mid-height on the right edge.
            points[0] = new System.Drawing.PointF(left, top);
            points[1] = new System.Drawing.PointF(rect.Width + left, rect.Height / 2f + top);
            points[2] = new System.Drawing.PointF(left, rect.Height + top);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[0]);
        }
        else
        {
            // General case: ten points go clockwise from the left base of the top head, over the
            // top apex, down the right side of the shaft, around the bottom apex and up the left
            // side, then CloseFigure joins the last point to the first.
            points[0] = new System.Drawing.PointF(left, rect.Height - headHeight + top);
            points[1] = new System.Drawing.PointF(rect.Width / 2f + left, top);
            points[2] = new System.Drawing.PointF(rect.Width + left, rect.Height - headHeight + top);
            points[3] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + left, rect.Height - headHeight + top);
            points[4] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + shaftWidth + left, headHeight + top);
            points[5] = new System.Drawing.PointF(rect.Width + left, headHeight + top);
            points[6] = new System.Drawing.PointF(rect.Width / 2f + left, rect.Height + top);
            points[7] = new System.Drawing.PointF(left, headHeight + top);
            points[8] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + left, headHeight + top);
            points[9] = new System.Drawing.PointF((rect.Width - shaftWidth) / 2f + left, rect.Height - headHeight + top);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[5]);
            path.AddLine(points[5], points[6]);
            path.AddLine(points[6], points[7]);
            path.AddLine(points[7], points[8]);
            path.AddLine(points[8], points[9]);
            path.AddLine(points[9], points[0]);
            path.CloseFigure();
        }

        return new System.Drawing.Drawing2D.GraphicsPath[] { path, emptyPath };
    }

    /// <summary>
    /// Builds eight points that go round the box: top centre, down the left edge with an inward
    /// point at mid-height, bottom centre, and up the right edge with a matching inward point.
    /// </summary>
    internal static System.Drawing.PointF[] BuildAdjustedPoints(System.Drawing.RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        System.Drawing.PointF[] points;
        float height;
        float left = rect.X;
        float top = rect.Y;
        float right = rect.X + rect.Width;
        float width, indent, notch;
        float bottom = rect.Y + rect.Height;
        float centerX = left + rect.Width / 2f;
        float centerY = top + rect.Height / 2f;
        width = rect.Width;
        height = rect.Height;
        // With no adjust values, indent is half the height and notch is half the height over
        // aspect; W=100 and H=200 give aspect 2, indent 100 and notch 50.
        float aspect = height > width ? height / width : 1f;
        indent = height / 2f;
        notch = height * 0.5f / aspect;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
        {
            // Adjust values here are used as plain fractions of the size, not divided by a scale.
            // Both indices are read once Count > 1.
            indent = width * (float)geometry.ShapeAdjustValues[0].Value;
            notch = height * (float)geometry.ShapeAdjustValues[1].Value / aspect;
        }

        points = new System.Drawing.PointF[8];
        // Points 5 and 7 reuse the y values of points 3 and 1, so the right side mirrors the left.
        points[0] = new System.Drawing.PointF(centerX, top);
        points[1] = new System.Drawing.PointF(left, top + notch);
        points[2] = new System.Drawing.PointF(left + indent / 2f, centerY);
        points[3] = new System.Drawing.PointF(left, bottom - notch);
        points[4] = new System.Drawing.PointF(centerX, bottom);
        points[5] = new System.Drawing.PointF(right, points[3].Y);
        points[6] = new System.Drawing.PointF(right - indent / 2f, centerY);
        points[7] = new System.Drawing.PointF(right, points[1].Y);
        return points;
    }
}

internal sealed partial class SeriesFormula : WritableContent
{
    private readonly ReferencePair range;

    private readonly BodyBlock valueRange;

    private readonly BodyBlock labelRange;

    /// <summary>
    /// The range and label parts must not be null, but the value part may be null, which matches
    /// how Open adds it as optional.
    /// </summary>
    public SeriesFormula(ReferencePair range, BodyBlock valueRange, BodyBlock labelRange)
    {
        this.range = range ?? throw new System.ArgumentNullException(StringTable.GetString(-301736412));
        this.valueRange = valueRange;
        this.labelRange = labelRange ?? throw new System.ArgumentNullException(StringTable.GetString(-301736431));
    }

    /// <summary>
    /// Null gives null and an existing SeriesFormula is returned as is; any other object is
    /// converted through Asn1Collection.FromObject and wrapped.
    /// </summary>
    public static SeriesFormula FromObject(object source)
    {
        if (source == null)
        {
            return null;
        }

        SeriesFormula formula = source as SeriesFormula;
        if (formula != null)
        {
            return formula;
        }

        return new SeriesFormula(Asn1Collection.FromObject(source));
    }

    /// <summary>
    /// The flag is passed on to the collection reader; this one uses FromStream, while
    /// FromRawSource below uses FromStreamOptional.
    /// </summary>
    public static SeriesFormula FromSource(CellRangeExpression source, bool explicitly)
    {
        return new SeriesFormula(Asn1Collection.FromStream(source, explicitly));
    }

    public static SeriesFormula FromRawSource(CellRangeExpression source, bool explicitly)
    {
        return new SeriesFormula(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public ReferencePair Range()
    {
        return range;
    }

    public BodyBlock ValueRange()
    {
        return valueRange;
    }

    public BodyBlock LabelRange()
    {
        return labelRange;
    }

    public override BinaryObject Open()
    {
        // The encoded order is fixed as range, then the value part tagged [0], then the label part
        // tagged [2]. The value part is added as optional, so it can be left out of the sequence.
        Asn1Vector vector = new Asn1Vector(3);
        vector.Add(range);
        vector.AddOptional(true, 0, valueRange);
        vector.Add(true, 2, labelRange);
        return new DerSequence(vector);
    }
}
