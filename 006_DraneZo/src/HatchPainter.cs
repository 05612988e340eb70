using System;
using System.Collections.Generic;
using DraneZo;

#pragma warning disable CS1591, CS9113, CS0169, CS0649, CS0219, CS8018, CS8019

/// <summary>
/// Painter node whose children supply the hatch pattern and the line colour.
/// </summary>
internal sealed class HatchPainter : ContainerNode2
{
    /// <summary>
    /// Converts the value of the child item found under the decoded key into the pattern enum, so
    /// the item must hold a number the enum defines.
    /// </summary>
    public EnumNameParser.HatchPattern GetHatchStyle()
    {
        return (EnumNameParser.HatchPattern)FindItem(StringDecoder2.GetString(1580698809)).ekhe();
    }

    /// <summary>
    /// Each call creates a separate, empty HatchPainter, not this instance.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new HatchPainter();
    }

    internal static string GetDisplayName()
    {
        return StringDecoder2.GetString(1580727349);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetDisplayName();
    }

    /// <summary>
    /// Child names this node accepts: the colour setting and one more entry.
    /// </summary>
    internal override string[] GetChildNames()
    {
        return new string[] { VersionSetting.DefaultName(), CharacterTable.byvy() };
    }

    /// <summary>
    /// Adds a single path to the element and puts every hatch line for the chosen pattern into it,
    /// so all lines share one paint and one width.
    /// </summary>
    internal void DrawHatch(StyledElement3 element, System.Drawing.PointF origin, System.Drawing.SizeF size, GraphicsPath2 target)
    {
        VersionSetting versionSetting;
        GraphicsPath2 path = new GraphicsPath2();
        // Without a VersionSetting child the lines stay black.
        var color = ColorValue9.Black;
        if ((versionSetting = FindChild(VersionSetting.DefaultName()) as VersionSetting) != null)
        {
            color = versionSetting.ReadVersion();
        }
        path.SetFillPaint(new StrokeStyle5(color));
        // Every hatch line is given a width of 0.75 units.
        path.__n667b7d698a93aeaba841b06a().Width(0.75f);
        // The path is attached before it has any lines; the sub-paths added afterwards still
        // belong to it.
        element.AddChild(path);
        // A pattern with no case here draws no lines, leaving an empty path on the element. The
        // two cross patterns reuse both single-direction painters.
        switch (GetHatchStyle())
        {
            case EnumNameParser.HatchPattern.Horizontal:
                DrawHorizontal(origin, size, path);
                break;
            case EnumNameParser.HatchPattern.Vertical:
                DrawVertical(origin, size, path);
                break;
            case EnumNameParser.HatchPattern.CrossHatch:
                DrawHorizontal(origin, size, path);
                DrawVertical(origin, size, path);
                break;
            case EnumNameParser.HatchPattern.DiagonalLeft:
                DrawDiagonalLeft(origin, size, path);
                break;
            case EnumNameParser.HatchPattern.DiagonalRight:
                DrawDiagonalRight(origin, size, path);
                break;
            case EnumNameParser.HatchPattern.CrossDiagonal:
                DrawDiagonalLeft(origin, size, path);
                DrawDiagonalRight(origin, size, path);
                break;
        }
    }

    /// <summary>
    /// Lines slope down to the right on screen (y grows downward) and run from the left or top edge
    /// to the bottom or right edge. With origin (0,0), size 100×50: offset 5 gives distance 7.07,
    /// so the line runs from (0,42.93) to (7.07,50); offset 45 gives 63.64, from (13.64,0) to
    /// (63.64,50); offset 85 gives 120.2, from (70.2,0) to (100,29.8).
    /// </summary>
    private static void DrawDiagonalLeft(System.Drawing.PointF origin, System.Drawing.SizeF size, GraphicsPath2 path)
    {
        int offset;
        float distance;
        System.Drawing.PointF start;
        // Lines are spaced 10 units apart measured perpendicular to the 45° stroke. Running the
        // edge distance up to the width plus the height makes the last line reach the far corner.
        float diagonal = (float)System.Math.Sqrt(size.Width * size.Width + size.Height * size.Height);
        // Dividing by cos 45° turns the 10-unit perpendicular spacing into about 14.14 units along
        // an edge.
        float cos45 = 0.7071f;
        // The loop stops once the edge distance reaches width + height; a 0×0 box draws nothing.
        for (offset = 5; offset / cos45 < size.Width + size.Height; offset += 10)
        {
            ClosedPath line = new ClosedPath();
            path.AddChild(line);
            distance = offset / cos45;
            System.Drawing.PointF end;

            // Past the width, the end point leaves the bottom edge and climbs the right edge.
            if (distance > size.Width)
            {
                end = new System.Drawing.PointF(origin.X + size.Width, origin.Y + size.Height - distance + size.Width);
            }
            else
            {
                end = new System.Drawing.PointF(origin.X + distance, origin.Y + size.Height);
            }

            // Past the height, the start point leaves the left edge and moves along the top edge.
            if (distance > size.Height)
            {
                start = new System.Drawing.PointF(origin.X + distance - size.Height, origin.Y);
            }
            else
            {
                start = new System.Drawing.PointF(origin.X, origin.Y + size.Height - distance);
            }

            line.AddLine(start, end);
        }
    }

    /// <summary>
    /// Mirror of DrawDiagonalLeft: lines slope up to the right and fan out from the top-left
    /// corner. With origin (0,0), size 100×50: distance 7.07 runs from (0,7.07) to (7.07,0); 63.64
    /// runs from (13.64,50) to (63.64,0); 120.2 runs from (70.2,50) to (100,20.2).
    /// </summary>
    private static void DrawDiagonalRight(System.Drawing.PointF origin, System.Drawing.SizeF size, GraphicsPath2 path)
    {
        int offset;
        float distance;
        System.Drawing.PointF start;
        float diagonal = (float)System.Math.Sqrt(size.Width * size.Width + size.Height * size.Height);
        float cos45 = 0.7071f;
        for (offset = 5; offset / cos45 < size.Width + size.Height; offset += 10)
        {
            ClosedPath line = new ClosedPath();
            path.AddChild(line);
            distance = offset / cos45;
            System.Drawing.PointF end;

            // Past the width, the end point moves down the right edge instead of along the top.
            if (distance > size.Width)
            {
                end = new System.Drawing.PointF(origin.X + size.Width, origin.Y + distance - size.Width);
            }
            else
            {
                end = new System.Drawing.PointF(origin.X + distance, origin.Y);
            }

            // Past the height, the start point moves along the bottom edge instead of down the
            // left edge.
            if (distance > size.Height)
            {
                start = new System.Drawing.PointF(origin.X + distance - size.Height, origin.Y + size.Height);
            }
            else
            {
                start = new System.Drawing.PointF(origin.X, origin.Y + distance);
            }

            line.AddLine(start, end);
        }
    }

    /// <summary>
    /// Places lines at x offsets 5, 15, 25 and so on while the offset is below the width; a width
    /// of 30 gives three lines, and a width of 5 or less gives none.
    /// </summary>
    private static void DrawVertical(System.Drawing.PointF origin, System.Drawing.SizeF size, GraphicsPath2 path)
    {
        for (int offset = 5; offset < size.Width; offset += 10)
        {
            ClosedPath line = new ClosedPath();
            path.AddChild(line);
            line.AddLine(new System.Drawing.PointF(origin.X + offset, origin.Y), new System.Drawing.PointF(origin.X + offset, origin.Y + size.Height));
        }
    }

    /// <summary>
    /// Same spacing as DrawVertical, applied to rows: the height bounds the offsets and each line
    /// spans the full width.
    /// </summary>
    private static void DrawHorizontal(System.Drawing.PointF origin, System.Drawing.SizeF size, GraphicsPath2 path)
    {
        for (int offset = 5; offset < size.Height; offset += 10)
        {
            ClosedPath line = new ClosedPath();
            path.AddChild(line);
            line.AddLine(new System.Drawing.PointF(origin.X, origin.Y + offset), new System.Drawing.PointF(origin.X + size.Width, origin.Y + offset));
        }
    }
}

/// <summary>
/// Tracks the clip paths of one graphics state; Clone lets a saved state diverge from the current
/// one.
/// </summary>
internal sealed class ClipPathState : ICloneable
{
    /// <summary>
    /// Each entry pairs a finished path stream with its even-odd flag.
    /// </summary>
    private List<OptionEntry> clipRegions;
    private ContentStream currentPath;

    internal ClipPathState()
    {
        this.clipRegions = new List<OptionEntry>();
        this.currentPath = new ContentStream();
    }

    /// <summary>
    /// Returns the live list, so changes made by the caller change this state.
    /// </summary>
    public List<OptionEntry> GetClipPaths()
    {
        return this.clipRegions;
    }

    public bool HasClipPaths()
    {
        return this.clipRegions.Count != 0;
    }

    /// <summary>
    /// Any operator not tested here, including the painting operators, leaves the state unchanged.
    /// </summary>
    public void ApplyOperator(Operator pdfOperator, Matrix ctm)
    {
        // W - nonzero winding
        if (pdfOperator is Operators.Clip)
        {
            ApplyClip(false, ctm);
            return;
        }

        // W* - even-odd rule
        if (pdfOperator is Operators.EOClip)
        {
            ApplyClip(true, ctm);
            return;
        }

        // Path construction operators
        if (pdfOperator is Operators.MoveTo ||
            pdfOperator is Operators.LineTo ||
            pdfOperator is Operators.CurveTo ||
            pdfOperator is Operators.CurveTo1 ||
            pdfOperator is Operators.CurveTo2 ||
            pdfOperator is Operators.Re ||
            pdfOperator is Operators.ClosePath)
        {
            this.currentPath.Append(pdfOperator);
            return;
        }

        // n - ends path
        if (pdfOperator is Operators.EndPath)
        {
            // The clip operator already starts a new path, because W and W* are followed by a
            // painting or n operator that ends it. Replacing the stream rather than clearing it
            // keeps the stream already stored in a clip region intact.
            if (this.currentPath.GetOperators().Count != 0)
            {
                this.currentPath = new ContentStream();
            }
            return;
        }
    }

    /// <summary>
    /// A clip with no pending path operators adds nothing. Otherwise the current matrix is stored
    /// on the stream, and a new stream replaces it so later path operators cannot change the stored
    /// entry.
    /// </summary>
    private void ApplyClip(bool isEvenOdd, Matrix ctm)
    {
        if (this.currentPath.GetOperators().Count == 0)
        {
            return;
        }

        this.currentPath.SetMatrix(ctm);
        this.clipRegions.Add(new OptionEntry(this.currentPath, isEvenOdd));
        this.currentPath = new ContentStream();
    }

    /// <summary>
    /// MemberwiseClone alone would share the list and the pending stream. Copying both lets either
    /// state add clips or path operators without affecting the other.
    /// </summary>
    public object Clone()
    {
        var dst = (ClipPathState)MemberwiseClone();
        var clonedClipRegions = new List<OptionEntry>();
        foreach (var clipRegion in GetClipPaths())
        {
            clonedClipRegions.Add((OptionEntry)clipRegion.Clone());
        }
        dst.currentPath = this.currentPath.Clone();
        dst.clipRegions = clonedClipRegions;

        return dst;
    }
}

/// <summary>
/// Read-only list of rectangles exposed through IDomRectList.
/// </summary>
internal sealed class ItemList13 : ObservableModel, IDomRectList
{
    private List<IDomRect> items;

    public ItemList13()
    {
        this.items = new List<IDomRect>();
    }

    /// <summary>
    /// Keeps the given list itself, so later changes to that list show through here.
    /// </summary>
    public ItemList13(List<IDomRect> rects)
    {
        this.items = rects;
    }

    /// <summary>
    /// Reports the interface type, not the concrete class.
    /// </summary>
    public override System.Type __n3f812deee7c3ee41e296e983()
    {
        return typeof(IDomRectList);
    }

    public UInt32 Length
    {
        get
        {
            return (uint)this.items.Count;
        }
    }

    /// <summary>
    /// Out-of-range indexes return null instead of throwing; with three items, index 3 gives null.
    /// The long comparison is done before the int cast.
    /// </summary>
    public IDomRect GetItem(UInt32 i)
    {
        if ((long)i >= this.items.Count)
        {
            return null;
        }
        else
        {
            return this.items[(int)i];
        }
    }
}

/// <summary>
/// Reads the component records of a composite glyph. Only record offsets are stored; each field is
/// read from the stream when asked for.
/// </summary>
internal sealed class CompositeGlyph : ProfileBlock
{
    /// <summary>
    /// Offset where the instruction bytes start; set only when the last component has the
    /// instructions flag.
    /// </summary>
    int tableSize;
    /// <summary>
    /// Number of instruction bytes; stays 0 if there are none.
    /// </summary>
    int offsetParameterSize;
    /// <summary>
    /// Start offset of each component record, in stream order.
    /// </summary>
    List<int> entryOfsets = new List<int>();

    internal CompositeGlyph(
        BigEndianTable stream,
        int flags,
        int nentries) : base(stream, flags, nentries, ProfileBlock.xal.Composite)
    {
        Prepare();
    }

    internal CompositeGlyph(
        BigEndianTable stream
    ) : base(stream, ProfileBlock.xal.Composite)
    {
        Prepare();
    }

    public static int FlagWordArgs = 0x0001;
    public static int FlagXyValues = 0x0002;
    public static int FlagRoundXy = 0x0004;
    public static int FlagScale = 0x0008;
    public static int FlagReserved16 = 0x0010;
    public static int FlagMoreComponents = 0x0020;

    public static int FlagXyScale = 0x0040;
    public static int FlagTwoByTwo = 0x0080;
    public static int FlagInstructions = 0x0100;
    public static int FlagUseMetrics = 0x0200;
    public static int FlagOverlap = 0x0400;
    public static int FlagScaledOffset = 0x0800;
    public static int FlagUnscaledOffset = 0x1000;

    /// <summary>
    /// Parses the records after the 10-byte glyph header. Seeding the flags with FlagMoreComponents
    /// makes the first record always read. Each record is 2 bytes of flags and 2 of glyph index,
    /// then arguments of 4 or 2 bytes, then 2, 4 or 8 bytes of transform. Example: flags 0x0021 at
    /// offset 10 moves to 14, then 18, where the next record starts.
    /// </summary>
    protected override void Prepare()
    {
        if (IsCancelled)
            return;
        if (IsCancelled)
            return;

        int ofs = 10;

        int bFlags = FlagMoreComponents;
        while ((bFlags & FlagMoreComponents) == FlagMoreComponents)
        {
            entryOfsets.Add(ofs);
            bFlags = gamf.ReadUInt16(ofs);
            ofs += 4;

            if ((bFlags & FlagWordArgs) == FlagWordArgs)
                ofs += 4;
            else
                ofs += 2;

            if ((bFlags & FlagScale) == FlagScale)
                ofs += 2;
            else if ((bFlags & FlagXyScale) == FlagXyScale)
                ofs += 4;
            else if ((bFlags & FlagTwoByTwo) == FlagTwoByTwo)
                ofs += 8;
        }

        // Without instructions, the data ends right after the last record.
        int tableSizeOfs = ofs;

        // Only the flags of the last record decide whether instructions follow.
        if ((bFlags & FlagInstructions) == FlagInstructions)
        {
            offsetParameterSize = gamf.ReadUInt16(ofs);
            ofs += 2;

            tableSize = ofs;

            tableSizeOfs = ofs + offsetParameterSize;
        }

        // Passes gami() minus the end offset of the parsed data to fhfe.
        fhfe(gami() - tableSizeOfs);
    }

    public int GetFlags(int ind)
    {
        return gamf.ReadUInt16(entryOfsets[ind]);
    }

    public int GetComponentCount()
    {
        return entryOfsets.Count;
    }

    public int GetGlyphIndex(int ind)
    {
        return gamf.ReadUInt16(2 + entryOfsets[ind]);
    }

    /// <summary>
    /// Word arguments are signed only when FlagXyValues is set and unsigned otherwise; byte
    /// arguments are always read as signed.
    /// </summary>
    public int GetArgument1(int ind)
    {
        int offset = 4 + entryOfsets[ind];

        if ((GetFlags(ind) & FlagWordArgs) == FlagWordArgs)
        {
            return (GetFlags(ind) & FlagXyValues) == FlagXyValues ? (short)gamf.ReadUInt16(offset) : gamf.ReadUInt16(offset);
        }
        else
        {
            return gamf.ReadSignedByte(offset);
        }
    }

    /// <summary>
    /// Reads the second argument of the same record, 2 bytes past the first for word arguments and
    /// 1 byte past it otherwise.
    /// </summary>
    public int GetArgument2(int ind)
    {
        int offset = 4 + entryOfsets[ind];

        if ((GetFlags(ind) & FlagWordArgs) == FlagWordArgs)
        {
            return (GetFlags(ind) & FlagXyValues) == FlagXyValues ? (short)gamf.ReadUInt16(offset + 2) : gamf.ReadUInt16(offset + 2);
        }
        else
        {
            return gamf.ReadSignedByte(offset + 1);
        }
    }

    /// <summary>
    /// FlagScale takes precedence over FlagXyScale, which takes precedence over FlagTwoByTwo; 0
    /// means the record has no transform.
    /// </summary>
    public int GetScaleLength(int ind)
    {
        int bitMask = GetFlags(ind);

        if ((bitMask & FlagScale) == FlagScale)
            return 2;
        else if ((bitMask & FlagXyScale) == FlagXyScale)
            return 4;
        else if ((bitMask & FlagTwoByTwo) == FlagTwoByTwo)
            return 8;
        return 0;
    }

    /// <summary>
    /// The transform follows the arguments: with word arguments it starts 8 bytes after the record
    /// start, otherwise 6. The result is empty when GetScaleLength returns 0.
    /// </summary>
    public byte[] GetScaleData(int ind)
    {
        int offset;

        int bitMask = GetFlags(ind);

        int digitOffset = 4 + entryOfsets[ind];

        if ((bitMask & FlagWordArgs) != FlagWordArgs)
            offset = digitOffset + 2;
        else
            offset = digitOffset + 4;

        int nBytes = GetScaleLength(ind);
        var code = new byte[nBytes];
        gamf.ReadBytes(offset, code, 0, nBytes);
        return code;
    }

    /// <summary>
    /// Instruction byte count, 0 for a glyph without instructions.
    /// </summary>
    public override int ComputeLength()
    {
        return offsetParameterSize;
    }

    /// <summary>
    /// Slice of the instruction bytes, using the start and length found by Prepare.
    /// </summary>
    public override BigEndianTable GetSource()
    {
        return (BigEndianTable)gamf.Skip(tableSize, ComputeLength());
    }

    /// <summary>
    /// Writes the record count, the instruction size and the record offsets, then one line per
    /// component with its glyph index and both arguments.
    /// </summary>
    public override string ToString()
    {
        var dst = new System.Text.StringBuilder(base.ToString());
        dst.Append(StringDecoder2.GetString(1580485869));
        dst.Append(entryOfsets.Count);
        dst.Append(StringDecoder2.GetString(1580485874));
        dst.Append(offsetParameterSize);
        dst.Append(StringDecoder2.GetString(1580485780));
        for (int i = 0; i < entryOfsets.Count; i++)
        {
            if (i != 0)
            {
                dst.Append(StringDecoder2.GetString(1580704150));
            }

            dst.Append(entryOfsets[i]);
        }
        dst.Append(StringDecoder2.GetString(1580473218));

        for (int i = 0; i < entryOfsets.Count; i++)
        {
            dst.Append(StringDecoder2.GetString(1580709212) + i.ToString() + StringDecoder2.GetString(1580485822) + GetGlyphIndex(i).ToString() + StringDecoder2.GetString(1580486473) + GetArgument1(i).ToString() + StringDecoder2.GetString(1580486489) + GetArgument2(i).ToString() + StringDecoder2.GetString(1580473218));
        }

        return dst.ToString();
    }

    /// <summary>
    /// Factory that builds a CompositeGlyph from a stream.
    /// </summary>
    internal sealed class CompositeGlyphFactory : ElementBase4
    {
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable stream)
        {
            return new CompositeGlyph(stream);
        }
    }
}

/// <summary>
/// Copies a ratio from the context into the state as a float.
/// </summary>
internal sealed class StrokeWidthUpdater : GuardedOperation
{
    protected override void Execute()
    {
        // The as cast gives null when the context is not a bjj.
        bjj ratioSource = GetContext() as bjj;

        GetState().bcol((float)ratioSource.GetRatio());
    }
}

/// <summary>
/// List of Pair6 items that also caches the first item of two specific kinds.
/// </summary>
internal sealed class ElementCollection4 : System.Collections.Generic.IList<Pair6>
{
    private List<Pair6> children;

    private LineSegment3 image;

    private CounterWrapper segment;

    /// <summary>
    /// Starts with room for 1000 items to reduce reallocations.
    /// </summary>
    public ElementCollection4()
    {
        this.children = new List<Pair6>(1000);
    }

    /// <summary>
    /// Copies the array into a new list.
    /// </summary>
    protected ElementCollection4(Pair6[] items)
    {
        this.children = new List<Pair6>(items);
    }

    /// <summary>
    /// Searches the items in order and goes depth-first into ElementGroup3 members. A match is kept
    /// and returned on later calls without a new search, even after the list changes; if nothing
    /// matches, every call searches again.
    /// </summary>
    public LineSegment3 FindFirstResource()
    {
        if (this.image == null)
        {
            foreach (Pair6 item in this)
            {
                LineSegment3 lineSegment;
                if ((lineSegment = item as LineSegment3) != null)
                {
                    this.image = lineSegment;
                    break;
                }

                ElementGroup3 group = item as ElementGroup3;
                if (group != null)
                {
                    this.image = new ElementCollection4(group.GetItems()).FindFirstResource();
                    if (this.image != null)
                    {
                        break;
                    }
                }
            }
        }

        return this.image;
    }

    /// <summary>
    /// Looks only at top-level items and does not enter groups; caches the result the same way as
    /// FindFirstResource.
    /// </summary>
    public CounterWrapper FindFirstAaymItem()
    {
        if (this.segment == null)
        {
            foreach (Pair6 item in this)
            {
                CounterWrapper counter;
                if ((counter = item as CounterWrapper) != null)
                {
                    this.segment = counter;
                    break;
                }
            }
        }

        return this.segment;
    }

    public void Clear()
    {
        this.children.Clear();
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public void RemoveAt(int index)
    {
        this.children.RemoveAt(index);
    }

    public void Add(Pair6 item)
    {
        this.children.Add(item);
    }

    public bool Contains(Pair6 item)
    {
        return this.children.Contains(item);
    }

    public int IndexOf(Pair6 item)
    {
        return this.children.IndexOf(item);
    }

    public void Insert(int index, Pair6 item)
    {
        this.children.Insert(index, item);
    }

    public bool Remove(Pair6 item)
    {
        return this.children.Remove(item);
    }

    public Pair6 this[int index]
    {
        get
        {
            return this.children[index];
        }
        set
        {
            this.children[index] = value;
        }
    }

    public void CopyTo(Pair6[] array, int arrayIndex)
    {
        this.children.CopyTo(array, arrayIndex);
    }

    public int Count
    {
        get
        {
            return this.children.Count;
        }
    }

    /// <summary>
    /// Uses the list's enumerator, so changing the collection during a foreach throws
    /// InvalidOperationException.
    /// </summary>
    public System.Collections.Generic.IEnumerator<Pair6> GetEnumerator()
    {
        return this.children.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
