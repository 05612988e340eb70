/*
 * Holds one cell descriptor packed into a 16-bit word and converts it both ways. ReadFields splits
 * the word read by BinaryHelper into fields, and WriteFields shifts them back to the same
 * positions: bits 0–1 flags, 2–4 direction, 5–6 merge kind, 7–8 alignment, 9–11 width type, and
 * 12–14 the three boolean flags. Bit 15 is neither read nor written. CellSpan.ReadSprms uses the
 * direction, merge kind, alignment, width type and the first two booleans.
 */
using System.IO;

/// <summary>
/// Packed cell descriptor: direction, merge, alignment, width type and flags.
/// </summary>
internal sealed partial class ParagraphBorders : RecordBase
{
    private byte flags;
    private CellTextFlow direction;
    private CellMergeKind mergeKind;
    private CellVerticalAlignment alignment;
    private CellWidthKind widthType;
    private bool hasTopBorder;
    private bool hasBottomBorder;
    private bool hasLeftBorder;

    internal ParagraphBorders(byte flags, CellTextFlow direction, CellMergeKind mergeKind, CellVerticalAlignment alignment, CellWidthKind widthType, bool hasTopBorder, bool hasBottomBorder, bool hasLeftBorder)
    {
        this.flags = flags;
        this.direction = direction;
        this.mergeKind = mergeKind;
        this.alignment = alignment;
        this.widthType = widthType;
        this.hasTopBorder = hasTopBorder;
        this.hasBottomBorder = hasBottomBorder;
        this.hasLeftBorder = hasLeftBorder;
    }

    internal byte GetFlags()
    {
        return this.flags;
    }

    internal void SetFlags(byte value)
    {
        this.flags = value;
    }

    internal CellTextFlow GetDirection()
    {
        return this.direction;
    }

    internal void SetDirection(CellTextFlow value)
    {
        this.direction = value;
    }

    internal CellMergeKind GetMergeKind()
    {
        return this.mergeKind;
    }

    internal void SetMergeKind(CellMergeKind value)
    {
        this.mergeKind = value;
    }

    internal CellVerticalAlignment GetAlignment()
    {
        return this.alignment;
    }

    internal void SetAlignment(CellVerticalAlignment value)
    {
        this.alignment = value;
    }

    internal CellWidthKind GetWidthType()
    {
        return this.widthType;
    }

    internal void SetWidthType(CellWidthKind value)
    {
        this.widthType = value;
    }

    internal bool GetHasTopBorder()
    {
        return this.hasTopBorder;
    }

    internal void SetHasTopBorder(bool value)
    {
        this.hasTopBorder = value;
    }

    internal bool GetHasBottomBorder()
    {
        return this.hasBottomBorder;
    }

    internal void SetHasBottomBorder(bool value)
    {
        this.hasBottomBorder = value;
    }

    internal bool GetHasLeftBorder()
    {
        return this.hasLeftBorder;
    }

    internal void SetHasLeftBorder(bool value)
    {
        this.hasLeftBorder = value;
    }

    protected override void ReadFields(BinaryReader reader)
    {
        // Example: the word 0x1234 gives flags 0, direction 5, merge kind 1, alignment 0, width
        // type 1, top flag set and the other two clear; WriteFields rebuilds 0x1234 from these.
        int value = BinaryHelper.ReadWord(reader);
        SetFlags((byte)(value & 3));
        SetDirection((CellTextFlow)(value >> 2 & 7));
        SetMergeKind((CellMergeKind)(value >> 5 & 3));
        SetAlignment((CellVerticalAlignment)(value >> 7 & 3));
        SetWidthType((CellWidthKind)(value >> 9 & 7));
        SetHasTopBorder((value >> 12 & 1) == 1);
        SetHasBottomBorder((value >> 13 & 1) == 1);
        SetHasLeftBorder((value >> 14 & 1) == 1);
    }

    protected override void WriteFields(BinaryWriter writer)
    {
        // Values must fit their bit widths, since they are ORed in without masking: a flags value
        // of 4 would set the lowest direction bit.
        int value = GetFlags()
            | (int)GetDirection() << 2
            | (int)GetMergeKind() << 5
            | (int)GetAlignment() << 7
            | (int)GetWidthType() << 9
            | (GetHasTopBorder() ? 4096 : 0)
            | (GetHasBottomBorder() ? 8192 : 0)
            | (GetHasLeftBorder() ? 16384 : 0);
        BinaryHelper.WriteWord(writer, value);
    }
}
