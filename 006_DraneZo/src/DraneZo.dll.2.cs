/*
 * Holds several small helpers that work independently of each other. A record header reads a
 * fixed-width character record, writes it back as bounded text or as a marker byte followed by two
 * most-significant-first byte fields, and can be sorted by sequence then secondary. A visitor
 * grows one rectangle over the text blocks, point paths and cubic curves it is shown. A sorted
 * table of code-point ranges is searched by bisection for a joining type. A composite filter
 * flattens values into its item list, and its parser builds one from comma-separated text; an
 * execution plan tracks a state value and can share its payload holder with another plan.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

#pragma warning restore

/// <summary>
/// Carries the numeric fields of one record; Parse and ToText handle the character form, ToBytes
/// the binary form, and valueKind plus the bigEndian flag decide which fields the binary form uses.
/// </summary>
internal sealed class RecordHeader6
{
    /// <summary>
    /// Primary number: the first ten characters in Parse, the first value in ToText, and the
    /// primary bytes in ToBytes when the record is in use and the flag is clear.
    /// </summary>
    long ticks;
    int sequence;
    int secondary;
    int tertiary;
    int quaternary;
    int quinary;
    /// <summary>
    /// Chooses the kind word in ToText, the marker byte in ToBytes and whether quinary or ticks
    /// fills the primary bytes.
    /// </summary>
    CertificateStatus valueKind;
    /// <summary>
    /// When set, ToBytes writes marker 2 and takes quaternary and tertiary instead of the usual
    /// fields; in every branch the bytes are written most significant first.
    /// </summary>
    bool bigEndian;
    /// <summary>
    /// Read and written only through GetExtra and SetExtra; no other member here uses it.
    /// </summary>
    long extra;

    /// <summary>
    /// At construction secondary is still 0, so assigning GetSecondary() to it leaves it at 0; the
    /// record starts with zero ticks and kind InUse.
    /// </summary>
    public RecordHeader6(IChannelState state)
    {
        SetSequenceValue(state.__n36ed031f86baed71a7a0b0b7());
        SetSecondary(GetSecondary());
        SetTicks(0L);
        SetValueKind(CertificateStatus.InUse);
    }

    /// <summary>
    /// valueKind is not set here, so it keeps the default value of CertificateStatus, and the other
    /// int fields stay 0.
    /// </summary>
    public RecordHeader6(int sequenceValue, int secondaryValue, long ticksValue)
    {
        SetSequenceValue(sequenceValue);
        SetSecondary(secondaryValue);
        SetTicks(ticksValue);
    }

    public long GetTicks()
    {
        return ticks;
    }

    internal void SetTicks(long value)
    {
        this.ticks = value;
    }

    public int GetSequence()
    {
        return sequence;
    }

    /// <summary>
    /// Assigns the same field as the internal SetSequenceValue below; the only difference is
    /// visibility.
    /// </summary>
    public void SetSequence(int value)
    {
        sequence = value;
    }

    internal void SetSequenceValue(int value)
    {
        sequence = value;
    }

    public int GetSecondary()
    {
        return secondary;
    }

    internal void SetSecondary(int value)
    {
        secondary = value;
    }

    public int GetTertiary()
    {
        return tertiary;
    }

    internal void SetTertiary(int value)
    {
        tertiary = value;
    }

    public int GetQuaternary()
    {
        return quaternary;
    }

    internal void SetQuaternary(int value)
    {
        quaternary = value;
    }

    public int GetQuinary()
    {
        return quinary;
    }

    internal void SetQuinary(int value)
    {
        quinary = value;
    }

    public CertificateStatus GetValueKind()
    {
        return valueKind;
    }

    internal void SetValueKind(CertificateStatus value)
    {
        this.valueKind = value;
    }

    public bool IsBigEndian()
    {
        return bigEndian;
    }

    internal void SetBigEndian(bool value)
    {
        bigEndian = value;
    }

    /// <summary>
    /// Expects at least 18 characters: positions 0–9 hold ticks, 11–15 hold secondary, 17 holds the
    /// kind letter, and positions 10 and 16 are never read. Example: "0000000123 00045 n" gives
    /// ticks 123, secondary 45 and kind InUse. A shorter array throws IndexOutOfRangeException.
    /// </summary>
    public void Parse(char[] chars, int sequenceValue)
    {
        // Both numbers are reset first so values from an earlier parse cannot carry into this one.
        ticks = 0L;
        secondary = 0;
        int index;
        // Skipping leading zeros saves work only, because a zero digit would add nothing to the
        // running total; an all-zero field leaves 0.
        for (index = 0; index < 10 && chars[index] == '0'; ++index)
        {
        }
        for (; index < 10; ++index)
        {
            // Subtracting '0' maps the digits to 0–9; any other character, such as a space or a
            // sign, falls outside that range and throws FormatException. Ten digits fit in a long,
            // so the total cannot overflow.
            int digit = chars[index] - '0';
            if (digit < 0 || digit > 9)
                throw new System.FormatException();
            ticks = ticks * 10L + digit;
        }
        for (index = 11; index < 16 && chars[index] == '0'; ++index)
        {
        }
        for (; index < 16; ++index)
        {
            int digit = chars[index] - '0';
            if (digit < 0 || digit > 9)
                throw new System.FormatException();
            // At most five digits reach this sum, so the result is at most 99999 and fits in an
            // int.
            secondary = secondary * 10 + digit;
        }
        // Only 'f' and 'n' are recognised; any other letter leaves valueKind as it was before the
        // call.
        switch (chars[17])
        {
            case 'f':
                valueKind = CertificateStatus.Free;
                break;
            case 'n':
                valueKind = CertificateStatus.InUse;
                break;
        }
        // The sequence is not part of the characters; it always comes from the caller.
        sequence = sequenceValue;
    }

    /// <summary>
    /// Fills the decoded format with ticks, secondary and a kind word; InUse gets one word and
    /// every other kind gets the second word.
    /// </summary>
    public string ToText()
    {
        string format = StringDecoder2.GetString(1581160214);
        string kind;
        if (GetValueKind() == CertificateStatus.InUse)
            kind = StringDecoder2.GetString(1580711603);
        else
            kind = StringDecoder2.GetString(1580565539);
        string text = string.Format(format, (object)ticks, (object)secondary, (object)kind);
        // Any result longer than 20 characters throws rather than being returned, so callers can
        // rely on that upper bound on the width.
        if (text.Length > 20)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581160251));
        return text;
    }

    /// <summary>
    /// Same as ToText, but the printed number is ticks plus offset and the stored ticks are left
    /// unchanged; a large offset can push the text past 20 characters and throw.
    /// </summary>
    public string ToTextAt(long offset)
    {
        string format = StringDecoder2.GetString(1581160214);
        string kind;
        if (GetValueKind() == CertificateStatus.InUse)
            kind = StringDecoder2.GetString(1580711603);
        else
            kind = StringDecoder2.GetString(1580565539);
        string text = string.Format(format, (object)(ticks + offset), (object)secondary, (object)kind);
        if (text.Length > 20)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1581160251));
        return text;
    }

    /// <summary>
    /// The result has 1 + primaryWidth + secondaryWidth bytes: a marker, then the primary field,
    /// then the secondary field, each most significant byte first. Example: in use, flag clear,
    /// ticks 0x012345, secondary 7, widths (2, 3) give 01 01 23 45 00 07. A width of 0 leaves that
    /// field out.
    /// </summary>
    public byte[] ToBytes(int secondaryWidth, int primaryWidth)
    {
        byte[] result = new byte[secondaryWidth + primaryWidth + 1];
        int position = 0;
        // Marker 2 means the flag is set; otherwise the marker is 1 for InUse and 0 for any other
        // kind.
        if (IsBigEndian())
            result[position++] = 2;
        else
            result[position++] = (byte)(GetValueKind() == CertificateStatus.InUse ? 1 : 0);
        byte[] primary = new byte[primaryWidth];
        for (int i = 0; i < primaryWidth; i++)
        {
            // Byte i takes the value shifted right by (width − i − 1)·8, so i = 0 is the highest
            // byte written. The flag picks quaternary, otherwise Free picks quinary and every
            // other kind picks ticks.
            if (bigEndian)
                primary[i] = (byte)(quaternary >> (primaryWidth - i - 1) * 8);
            else if (GetValueKind() == CertificateStatus.Free)
                primary[i] = (byte)(quinary >> (primaryWidth - i - 1) * 8);
            else
                primary[i] = (byte)(ticks >> (primaryWidth - i - 1) * 8);
        }
        // The primary bytes follow the marker, so after this loop position equals 1 +
        // primaryWidth.
        for (int i = 0; i < primary.Length; i++)
        {
            result[position] = primary[i];
            position++;
        }
        byte[] secondaryBytes = new byte[secondaryWidth];
        for (int i = 0; i < secondaryWidth; i++)
        {
            // Here only the flag changes the source: it picks tertiary, and both the Free and the
            // other branches use secondary.
            if (bigEndian)
                secondaryBytes[i] = (byte)(tertiary >> (secondaryWidth - i - 1) * 8);
            else if (GetValueKind() == CertificateStatus.Free)
                secondaryBytes[i] = (byte)(secondary >> (secondaryWidth - i - 1) * 8);
            else
                secondaryBytes[i] = (byte)(secondary >> (secondaryWidth - i - 1) * 8);
        }
        for (int i = 0; i < secondaryBytes.Length; i++)
        {
            result[position] = secondaryBytes[i];
            position++;
        }
        return result;
    }

    /// <summary>
    /// Every field is a value type, so the shallow copy shares no state with the original.
    /// </summary>
    public RecordHeader6 Clone()
    {
        return (RecordHeader6)MemberwiseClone();
    }

    internal long GetExtra()
    {
        return extra;
    }

    internal void SetExtra(long value)
    {
        this.extra = value;
    }

    /// <summary>
    /// Sorts ascending by sequence and then by secondary. Example: (2, 5) against (2, 9) returns
    /// −4, so the first sorts before the second.
    /// </summary>
    internal sealed class RecordHeaderComparer : System.Collections.Generic.IComparer<RecordHeader6>
    {
        public int Compare(RecordHeader6 first, RecordHeader6 second)
        {
            int difference = first.GetSequence() - second.GetSequence();
            if (difference != 0)
                return difference;
            return first.GetSecondary() - second.GetSecondary();
        }
    }
}

/// <summary>
/// Each visit widens one rectangle. top and left hold the smallest y and x seen, bottom and right
/// the largest.
/// </summary>
internal sealed class BoundsAccumulator : NodeVisitor8
{
    float left;
    float right;
    float top;
    float bottom;
    /// <summary>
    /// False until the first point arrives. That first point sets all four edges, so the zero
    /// defaults are not mixed into the result.
    /// </summary>
    bool hasBounds;

    /// <summary>
    /// Before anything has been visited this returns an empty rectangle at (0, 0).
    /// </summary>
    public RectangleF GetBounds()
    {
        return new RectangleF(left, top, right - left, bottom - top);
    }

    /// <summary>
    /// The anchor is the top-left corner and the anchor plus the block's Width and Height is the
    /// bottom-right corner; the block is then passed on to the base visitor.
    /// </summary>
    public override void VisitZkg(TextBlock2 block)
    {
        PointF point = block.GetAnchorPoint();
        point = block.GetAnchorPoint();
        ExtendBounds(point.X, point.Y, point.X + block.__n6af84b3f20a278ddab8c2cbc().Width, point.Y + block.__n6af84b3f20a278ddab8c2cbc().Height);
        base.VisitZkg(block);
    }

    /// <summary>
    /// Each point is added as a zero-size box, so a path with no points adds nothing.
    /// </summary>
    public override void VisitUby(PointPath path)
    {
        PointF point = default;
        foreach (PointF current in path.GetPoints())
        {
            point = current;
            ExtendBounds(point.X, point.Y, point.X, point.Y);
        }
        base.VisitUby(path);
    }

    /// <summary>
    /// The two control points are included with the end points. A cubic Bézier lies within the hull
    /// of its four points, so the box always encloses the curve, but it can be wider than the curve
    /// itself.
    /// </summary>
    public override void VisitWzo(PathShape3 shape)
    {
        CubicBezier curve = shape.GetGeometry();
        PointF point = curve.GetStartPoint();
        ExtendBounds(point.X, point.Y, point.X, point.Y);
        curve = shape.GetGeometry();
        point = curve.GetEndPoint();
        ExtendBounds(point.X, point.Y, point.X, point.Y);
        curve = shape.GetGeometry();
        point = curve.GetControlPoint1();
        ExtendBounds(point.X, point.Y, point.X, point.Y);
        curve = shape.GetGeometry();
        point = curve.GetControlPoint2();
        ExtendBounds(point.X, point.Y, point.X, point.Y);
        base.VisitWzo(shape);
    }

    /// <summary>
    /// Expects x1 ≤ x2 and y1 ≤ y2. Example: (1, 2, 1, 2) and then (5, 0, 5, 0) leave left 1, right
    /// 5, top 0, bottom 2, so GetBounds gives (1, 0, 4, 2).
    /// </summary>
    void ExtendBounds(float x1, float y1, float x2, float y2)
    {
        if (!hasBounds)
        {
            left = x1;
            right = x2;
            top = y1;
            bottom = y2;
            hasBounds = true;
        }
        else
        {
            left = System.Math.Min(left, x1);
            right = System.Math.Max(right, x2);
            top = System.Math.Min(top, y1);
            bottom = System.Math.Max(bottom, y2);
        }
    }
}

/// <summary>
/// Maps a code point to a joining type through inclusive ranges; the lookup treats each entry's
/// Start and Length as the lower and upper bounds.
/// </summary>
internal static class JoiningTypes
{
    /// <summary>
    /// Entries must stay in ascending order and must not overlap, or the binary search can miss
    /// them. Code points in the gaps between entries fall through to NON_JOINING.
    /// </summary>
    public static readonly IndexedEntry[] JoiningRanges = new IndexedEntry[]
    {
        new IndexedEntry(0x0620, 0x0620, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0622, 0x0625, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0626, 0x0626, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0627, 0x0627, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0628, 0x0628, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0629, 0x0629, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x062A, 0x062E, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x062F, 0x0632, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0633, 0x063F, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0640, 0x0640, JoiningType.JOIN_CAUSING),
        new IndexedEntry(0x0641, 0x0647, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0648, 0x0648, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0649, 0x064A, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x066E, 0x066F, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0671, 0x0673, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0675, 0x0677, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0678, 0x0687, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0688, 0x0699, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x069A, 0x06BF, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x06C0, 0x06C0, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06C1, 0x06C2, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x06C3, 0x06CB, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06CC, 0x06CC, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x06CD, 0x06CD, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06CE, 0x06CE, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x06CF, 0x06CF, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06D0, 0x06D1, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x06D2, 0x06D3, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06D5, 0x06D5, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06EE, 0x06EF, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x06FA, 0x06FC, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x06FF, 0x06FF, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x070F, 0x070F, JoiningType.TRANSPARENT),
        new IndexedEntry(0x0710, 0x0710, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0712, 0x0714, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0715, 0x0719, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x071A, 0x071D, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x071E, 0x071E, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x071F, 0x0727, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0728, 0x0728, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0729, 0x0729, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x072A, 0x072A, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x072B, 0x072B, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x072C, 0x072C, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x072D, 0x072E, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x072F, 0x072F, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x074D, 0x074D, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x074E, 0x0758, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0759, 0x075B, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x075C, 0x076A, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x076B, 0x076C, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x076D, 0x0770, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0771, 0x0771, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0772, 0x0772, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0773, 0x0774, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0775, 0x0777, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0778, 0x0779, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x077A, 0x077F, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x07CA, 0x07EA, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x07FA, 0x07FA, JoiningType.JOIN_CAUSING),
        new IndexedEntry(0x0840, 0x0840, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0841, 0x0845, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0846, 0x0847, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0848, 0x0848, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0849, 0x0849, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x084A, 0x0853, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0854, 0x0854, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0855, 0x0855, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0856, 0x0858, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0860, 0x0860, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0862, 0x0865, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0867, 0x0867, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0868, 0x0868, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0869, 0x086A, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0870, 0x0882, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x0883, 0x0885, JoiningType.JOIN_CAUSING),
        new IndexedEntry(0x0886, 0x0886, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x0889, 0x088D, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x088E, 0x088E, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x088F, 0x088F, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x08A0, 0x08A9, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x08AA, 0x08AC, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x08AE, 0x08AE, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x08AF, 0x08B0, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x08B1, 0x08B2, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x08B3, 0x08B8, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x08B9, 0x08B9, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x08BA, 0x08C8, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x1807, 0x1807, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x180A, 0x180A, JoiningType.JOIN_CAUSING),
        new IndexedEntry(0x1820, 0x1878, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x1885, 0x1886, JoiningType.TRANSPARENT),
        new IndexedEntry(0x1887, 0x18A8, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x18AA, 0x18AA, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x200D, 0x200D, JoiningType.JOIN_CAUSING),
        new IndexedEntry(0xA840, 0xA871, JoiningType.DUAL_JOINING),
        new IndexedEntry(0xA872, 0xA872, JoiningType.LEFT_JOINING),
        new IndexedEntry(0x10AC0, 0x10AC4, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10AC5, 0x10AC5, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10AC7, 0x10AC7, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10AC9, 0x10ACA, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10ACD, 0x10ACD, JoiningType.LEFT_JOINING),
        new IndexedEntry(0x10ACE, 0x10AD2, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10AD3, 0x10AD6, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10AD7, 0x10AD7, JoiningType.LEFT_JOINING),
        new IndexedEntry(0x10AD8, 0x10ADC, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10ADD, 0x10ADD, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10ADE, 0x10AE0, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10AE1, 0x10AE1, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10AE4, 0x10AE4, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10AEB, 0x10AEE, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10AEF, 0x10AEF, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10B80, 0x10B80, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10B81, 0x10B81, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10B82, 0x10B82, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10B83, 0x10B85, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10B86, 0x10B88, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10B89, 0x10B89, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10B8A, 0x10B8B, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10B8C, 0x10B8C, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10B8D, 0x10B8D, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10B8E, 0x10B8F, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10B90, 0x10B90, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10B91, 0x10B91, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10BA9, 0x10BAC, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10BAD, 0x10BAE, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10D00, 0x10D00, JoiningType.LEFT_JOINING),
        new IndexedEntry(0x10D01, 0x10D21, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10D22, 0x10D22, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10D23, 0x10D23, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10EC2, 0x10EC2, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10EC3, 0x10EC4, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10EC6, 0x10EC7, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10F30, 0x10F32, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10F33, 0x10F33, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10F34, 0x10F44, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10F51, 0x10F53, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10F54, 0x10F54, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10F70, 0x10F73, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10F74, 0x10F75, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10F76, 0x10F81, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FB0, 0x10FB0, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FB2, 0x10FB3, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FB4, 0x10FB6, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10FB8, 0x10FB8, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FB9, 0x10FBA, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10FBB, 0x10FBC, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FBD, 0x10FBD, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10FBE, 0x10FBF, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FC1, 0x10FC1, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FC2, 0x10FC3, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10FC4, 0x10FC4, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FC9, 0x10FC9, JoiningType.RIGHT_JOINING),
        new IndexedEntry(0x10FCA, 0x10FCA, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x10FCB, 0x10FCB, JoiningType.LEFT_JOINING),
        new IndexedEntry(0x1E900, 0x1E943, JoiningType.DUAL_JOINING),
        new IndexedEntry(0x1E94B, 0x1E94B, JoiningType.TRANSPARENT),
    };

    /// <summary>
    /// Bisects the table. Example: 0x0623 lands in 0x0622–0x0625 and returns RIGHT_JOINING; 0x0640
    /// returns JOIN_CAUSING; 0x0621 lies in no entry and returns NON_JOINING.
    /// </summary>
    public static JoiningType GetJoiningType(int codePoint)
    {
        int low = 0;
        int high = JoiningRanges.Length - 1;
        while (low <= high)
        {
            // + binds tighter than >>, so this computes (low + high) / 2.
            int middle = low + high >> 1;
            IndexedEntry entry = JoiningRanges[middle];
            if (codePoint < entry.Start)
                high = middle - 1;
            else if (codePoint > entry.Length)
                low = middle + 1;
            else
                return entry.Owner;
        }
        return JoiningType.NON_JOINING;
    }
}

internal sealed partial class CompositeFilter : HandlerChain
{
    /// <summary>
    /// Caches the item hash, with 0 meaning not yet computed. It is filled from the items present
    /// at the first GetHashCode call and then returned unchanged.
    /// </summary>
    int hashCode;
    /// <summary>
    /// One gate shared by all instances; every filter built by FilterParser passes through its
    /// Filter method, and the result is cast back to CompositeFilter.
    /// </summary>
    static PermissionGate sharedGate = new PermissionGate();

    /// <summary>
    /// A value that has a child collection is flattened: its items are added directly to gbte and
    /// the value itself is not. Any other value goes to the base handler.
    /// </summary>
    public override void __neef47a7b33e130ef1202d9b9(Value2 value)
    {
        if (value.__nac9ee4acfff3ae79a04f30fd() != null)
        {
            foreach (Value2 item in value.__nac9ee4acfff3ae79a04f30fd())
                gbte.Add(item);
        }
        else
        {
            base.__neef47a7b33e130ef1202d9b9(value);
        }
    }

    /// <summary>
    /// Gives the first item's text when there are items, otherwise the base result.
    /// </summary>
    public override string __n0e0ca680fc98242befd8ef07()
    {
        if (gbte.Count > 0)
            return gbte[0].__n0e0ca680fc98242befd8ef07();
        return base.__n0e0ca680fc98242befd8ef07();
    }

    /// <summary>
    /// Two distinct instances are equal only through gbte's own Equals applied to the other's list;
    /// a null list always gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if ((object)this == obj)
            return true;
        CompositeFilter other = obj as CompositeFilter;
        if (other == null)
            return false;
        if (gbte != null)
            return gbte.Equals((object)other.gbte);
        return false;
    }

    public override int GetHashCode()
    {
        if (hashCode == 0)
        {
            // Combines item hashes in order, with null counting as 0. Example: item hashes 1 and 2
            // give 37·17+1 = 630, then 37·630+2 = 23312. A result of 0 is recomputed on every
            // call.
            int hash = 17;
            foreach (Value2 item in gbte)
                hash = 37 * hash + (item == null ? 0 : item.GetHashCode());
            hashCode = hash;
        }
        return hashCode;
    }

    internal sealed class FilterParser : ResolverNode
    {
        /// <summary>
        /// Splits text at commas before looking at quotes, so commas inside quotes still split.
        /// Each piece is trimmed, unquoted, cleaned of the marker and added; empty pieces are
        /// skipped. Empty text therefore yields a filter with no items.
        /// </summary>
        public override Value2 ResolveTarget(ParseContext context, string text, TreeNodeBase node)
        {
            if (StringDecoder2.GetString(1580722336).Equals(text))
                return base.ResolveTarget(context, text, node);
            string item;
            int start, comma, escape;
            CompositeFilter filter = new CompositeFilter();
            // Reference comparison: only the exact string instance cadt, not an equal copy, adds
            // the node's value ahead of the listed pieces.
            if ((object)cadt == (object)text)
            {
                if (!string.IsNullOrEmpty(node.ajwn().fbwa()))
                    filter.__neef47a7b33e130ef1202d9b9(TextValue5.Intern(node.ajwn().fbwa()));
            }
            start = 0;
            comma = text.IndexOf(',');
            bool done = false;
            while (!done)
            {
                if (comma == -1)
                {
                    item = text.Substring(start).Trim();
                    done = true;
                }
                else
                {
                    // Takes the piece between start and the next comma, then searches for the
                    // following comma from just past this one.
                    item = StringSlicer.Slice(text, start, comma).Trim();
                    start = comma + 1;
                    comma = text.IndexOf(',', start);
                }
                int singleQuote = item.IndexOf('\'');
                int doubleQuote = item.IndexOf('"');
                if (singleQuote != -1 || doubleQuote != -1)
                {
                    // A single quote anywhere wins over a double quote. Only the last character is
                    // checked against that quote, and the first character is dropped either way.
                    // Example: 'abc' becomes abc, while '' is shorter than 3 and becomes empty.
                    char quote = singleQuote == -1 ? '"' : '\'';
                    if (item.Length < 3 || item.LastIndexOf(quote) != item.Length - 1)
                        item = string.Empty;
                    else
                        item = StringSlicer.Slice(item, 1, item.Length - 1);
                }
                if (!string.IsNullOrEmpty(item))
                {
                    // At each occurrence of the marker string one character is removed, and the
                    // search starts over from the beginning of the shortened piece.
                    escape = item.IndexOf(StringDecoder2.GetString(1580665401));
                    while (escape != -1)
                    {
                        item = string.Concat(StringSlicer.Slice(item, 0, escape), item.Substring(escape + 1));
                        escape = item.IndexOf(StringDecoder2.GetString(1580665401));
                    }
                    filter.__neef47a7b33e130ef1202d9b9(TextValue5.Intern(item));
                }
            }
            return (CompositeFilter)CompositeFilter.sharedGate.Filter(filter);
        }

        /// <summary>
        /// A value that is already composite is returned unchanged; any other value is wrapped in a
        /// new CompositeFilter.
        /// </summary>
        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
        {
            if (value is CompositeFilter)
                return value;
            return new CompositeFilter(value);
        }
    }
}

/// <summary>
/// Stores two offsets given at construction and only exposes them for reading; the base receives
/// the fixed values 4 and 5 with the name, location and index.
/// </summary>
internal sealed class Annotation4 : Primitive
{
    double offsetX;
    double offsetY;

    public Annotation4(string name, PointF location, int index, double x, double y) : base(4, 5, name, location, index)
    {
        offsetX = x;
        offsetY = y;
    }

    public double GetOffsetX()
    {
        return offsetX;
    }

    public double GetOffsetY()
    {
        return offsetY;
    }
}

/// <summary>
/// Keeps a state value that Begin, Finish, Configure and WriteStream each overwrite without
/// checking the previous state. Label and target are set only by the constructor.
/// </summary>
[ComVisibleAttribute(true)]
[ScopeAttribute(ElementKind.Type)]
internal sealed class ExecutionPlan
{
    /// <summary>
    /// Payload wrapper; CopyFrom can hand the same holder to another plan, and from then on
    /// SetPayload on either plan is seen by both.
    /// </summary>
    PlanHolder holder;
    sam state;
    Url target;
    string label;
    Url fallback;

    internal ExecutionPlan(string label, Url target)
    {
        SetLabel(label);

        holder = new PlanHolder();
        SetTarget(target);
        SetState(sam.Created);
    }

    public sam GetState()
    {
        return state;
    }

    private void SetState(sam state)
    {
        this.state = state;
    }

    public MediaType GetPayload()
    {
        return holder.GetValue();
    }

    internal void SetPayload(MediaType value)
    {
        holder.SetValue(value);
    }

    [ScopeAttribute(ElementKind.Method)]
    internal void Begin()
    {
        SetState(sam.Begun);
    }

    [ScopeAttribute(ElementKind.Method)]
    internal void Finish()
    {
        SetState(sam.Finished);
    }

    public Url GetTarget()
    {
        return target;
    }

    private void SetTarget(Url value)
    {
        target = value;
    }

    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    public Url GetFallback()
    {
        return fallback;
    }

    public void SetFallback(Url value)
    {
        fallback = value;
    }

    /// <summary>
    /// Copies state, payload holder and fallback but keeps this plan's own label and target; the
    /// holder is shared rather than copied.
    /// </summary>
    [ScopeAttribute(ElementKind.Method)]
    internal void CopyFrom(ExecutionPlan other)
    {
        SetState(other.GetState());
        holder = other.holder;
        SetFallback(other.GetFallback());
    }

    /// <summary>
    /// WithFallback must be called first. Without a fallback this throws before the state changes;
    /// otherwise it marks the plan Written, gives the stream to request.hrfi and passes hrfi along
    /// the chain reached from request.hrfj.
    /// </summary>
    public ExecutionPlan WriteStream(Stream stream, Request request)
    {
        if (GetFallback() == null)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580261440));

        SetState(sam.Written);
        request.hrfi.ahto(stream);
        request.hrfj.ceub().drmk().avjd(request.hrfi);
        return this;
    }

    /// <summary>
    /// Throws before any state change when request.fvqw() is null; otherwise it marks the plan
    /// Configured and passes request.hrfi along a chain reached from request.hrfj.
    /// </summary>
    public ExecutionPlan Configure(Request request)
    {
        if (request.fvqw() == null)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580261531));

        SetState(sam.Configured);
        request.hrfj.ceub().drml().avjd(request.hrfi);
        return this;
    }

    /// <summary>
    /// Returns this plan so the call can be chained, for example before WriteStream.
    /// </summary>
    public ExecutionPlan WithFallback(Url value)
    {
        SetFallback(value);
        return this;
    }

    private sealed class PlanHolder
    {
        MediaType value;

        public MediaType GetValue()
        {
            return value;
        }

        public void SetValue(MediaType value)
        {
            this.value = value;
        }
    }
}

internal static class ScopeFactory5
{
    /// <summary>
    /// Fetches the delegate that TypeRegistry7 holds for this function type, with int as its type
    /// argument, and invokes it with the document and flag.
    /// </summary>
    public static IDisposable CreateScope(DomDocument document, bool flag)
    {
        return TypeRegistry7<Func<DomDocument, bool, IDisposable>>.Get<int>()(document, flag);
    }
}
