/*
 * Serializes one page-frame record: a sequence number, a nested FrameBounds record with four
 * edges, six small fields packed into one 16-bit flags word, and a trailing reserved 32-bit value.
 * ReadContent and WriteContent must stay mirror images, since the field order and bit positions
 * are the whole format. The nested FrameBounds follows the same pattern with four 32-bit integers.
 */
#pragma warning disable  1591, 1574, 0067
using System.IO;

/// <summary>
/// Binary record describing a frame on a page.
/// </summary>
internal sealed class PageFrameRecord : BinaryRecord10
{
    /// <summary>
    /// Read from and written as the first 32-bit integer of the content.
    /// </summary>
    private int sequenceNumber;
    /// <summary>
    /// Takes bits 1–2 of the flags word, so only 0–3 survive a round trip; larger values spill into
    /// the neighbouring fields when written.
    /// </summary>
    private short alignX;
    private short alignY;
    /// <summary>
    /// Takes bits 5–8 of the flags word, so only 0–15 survive a round trip.
    /// </summary>
    private short spanCount;
    private short indentLevel;
    private bool isLocked;
    private bool isHidden;
    /// <summary>
    /// Created up front because ReadContent reads into this existing instance instead of replacing
    /// it.
    /// </summary>
    private FrameBounds bounds = new FrameBounds();

    public PageFrameRecord()
    {
    }

    internal int GetSequenceNumber()
    {
        return this.sequenceNumber;
    }

    internal void SetSequenceNumber(int value)
    {
        this.sequenceNumber = value;
    }

    internal FrameBounds GetBounds()
    {
        return this.bounds;
    }

    internal void SetBounds(FrameBounds value)
    {
        this.bounds = value;
    }

    internal short GetAlignX()
    {
        return this.alignX;
    }

    internal void SetAlignX(short value)
    {
        this.alignX = value;
    }

    internal short GetAlignY()
    {
        return this.alignY;
    }

    internal void SetAlignY(short value)
    {
        this.alignY = value;
    }

    internal short GetSpanCount()
    {
        return this.spanCount;
    }

    internal void SetSpanCount(short value)
    {
        this.spanCount = value;
    }

    internal short GetIndentLevel()
    {
        return this.indentLevel;
    }

    internal void SetIndentLevel(short value)
    {
        this.indentLevel = value;
    }

    internal bool GetIsLocked()
    {
        return this.isLocked;
    }

    internal void SetIsLocked(bool value)
    {
        this.isLocked = value;
    }

    internal bool GetIsHidden()
    {
        return this.isHidden;
    }

    internal void SetIsHidden(bool value)
    {
        this.isHidden = value;
    }

    /// <summary>
    /// Reads the sequence number, the bounds, the packed flags and a reserved value.
    /// </summary>
    /// <param name="reader">The reader.</param>
    protected override void ReadContent(BinaryReader reader)
    {
        // Order here must match WriteContent: sequence number, bounds, flags, reserved value.
        SetSequenceNumber(reader.ReadInt32());
        GetBounds().ReadFrom(reader);
        // Bits 0 and 13 are not decoded. For example, flags 108 gives alignX 2 (54 & 3), alignY 1
        // (13 & 3) and spanCount 3 (3 & 15).
        int flags = BinaryHelper.ReadUInt16(reader);
        SetAlignX((short)(flags >> 1 & 3));
        SetAlignY((short)(flags >> 3 & 3));
        SetSpanCount((short)(flags >> 5 & 15));
        SetIndentLevel((short)(flags >> 9 & 15));
        SetIsLocked((flags >> 14 & 1) == 1);
        SetIsHidden((flags >> 15 & 1) == 1);
        // The reserved value is read and discarded so the reader ends after the whole record.
        reader.ReadInt32();
    }

    /// <summary>
    /// Writes the sequence number, the bounds, the packed flags and a reserved value.
    /// </summary>
    /// <param name="writer">The writer.</param>
    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetSequenceNumber());
        GetBounds().WriteTo(writer);
        // Fields are shifted without masking, so each must already fit its width: two bits for
        // each alignment, four bits for span count and indent level.
        int flags = GetAlignX() << 1 | GetAlignY() << 3 | GetSpanCount() << 5 | GetIndentLevel() << 9 | (GetIsLocked() ? 16384 : 0) | (GetIsHidden() ? 32768 : 0);
        BinaryHelper.WriteInt16(writer, flags);
        // A zero fills the reserved slot that ReadContent skips.
        BinaryHelper.WriteInt32(writer, 0L);
    }

    /// <summary>
    /// Binary record holding the edges of a frame.
    /// </summary>
    internal sealed class FrameBounds : BinaryRecord10
    {
        private int left;
        private int top;
        private int right;
        private int bottom;

        internal int GetLeft()
        {
            return this.left;
        }

        internal void SetLeft(int value)
        {
            this.left = value;
        }

        internal int GetTop()
        {
            return this.top;
        }

        internal void SetTop(int value)
        {
            this.top = value;
        }

        internal int GetRight()
        {
            return this.right;
        }

        internal void SetRight(int value)
        {
            this.right = value;
        }

        internal int GetBottom()
        {
            return this.bottom;
        }

        internal void SetBottom(int value)
        {
            this.bottom = value;
        }

        protected override void ReadContent(BinaryReader reader)
        {
            // The edges go left, top, right, bottom, in the same order WriteContent uses.
            SetLeft(reader.ReadInt32());
            SetTop(reader.ReadInt32());
            SetRight(reader.ReadInt32());
            SetBottom(reader.ReadInt32());
        }

        protected override void WriteContent(BinaryWriter writer)
        {
            writer.Write(GetLeft());
            writer.Write(GetTop());
            writer.Write(GetRight());
            writer.Write(GetBottom());
        }
    }
}
