/*
 * Record header fixed at construction with a non-zero count, an end position and a consume flag.
 * It also carries four ushort codes and four BitPackedRun slots. The runs are cleared explicitly
 * and the codes start at zero. Every setter is private, so outside code can only read these values
 * through the getters.
 */
using System;

internal sealed class RecordHeader2 : RecordBase
{
    private readonly long doneBy;
    private readonly bool consume;
    private ushort firstCode;
    private ushort secondCode;
    private ushort thirdCode;
    private ushort fourthCode;
    private BitPackedRun primary;
    private BitPackedRun secondary;
    private BitPackedRun tertiary;
    private BitPackedRun quaternary;
    private ushort count;

    /// <summary>
    /// offset is passed to RecordBase, t becomes the count, and doneby and consume are kept in
    /// readonly fields.
    /// </summary>
    internal RecordHeader2(
        ushort t,
        long offset,
        long doneby,
        bool consume
        ) : base(offset)
    {
        SetQuaternary(null);
        SetTertiary(null);
        SetSecondary(null);
        SetPrimary(null);
        // The zero check runs before the count is stored, so no instance with a count of zero is
        // created: t = 3 stores 3, while t = 0 throws.
        if (t == 0)
            throw new ArgumentException(StringDecoder2.GetString(1580481873));
        SetCount(t);
        doneBy = doneby;
        this.consume = consume;
    }

    internal ushort GetFirstCode()
    {
        return firstCode;
    }

    private void SetFirstCode(ushort value)
    {
        firstCode = value;
    }

    internal ushort GetSecondCode()
    {
        return secondCode;
    }

    private void SetSecondCode(ushort value)
    {
        secondCode = value;
    }

    internal ushort GetThirdCode()
    {
        return thirdCode;
    }

    private void SetThirdCode(ushort value)
    {
        thirdCode = value;
    }

    internal ushort GetFourthCode()
    {
        return fourthCode;
    }

    private void SetFourthCode(ushort value)
    {
        fourthCode = value;
    }

    internal BitPackedRun GetPrimary()
    {
        return primary;
    }

    private void SetPrimary(BitPackedRun value)
    {
        primary = value;
    }

    internal BitPackedRun GetSecondary()
    {
        return secondary;
    }

    private void SetSecondary(BitPackedRun value)
    {
        secondary = value;
    }

    internal BitPackedRun GetTertiary()
    {
        return tertiary;
    }

    private void SetTertiary(BitPackedRun value)
    {
        tertiary = value;
    }

    internal BitPackedRun GetQuaternary()
    {
        return quaternary;
    }

    private void SetQuaternary(BitPackedRun value)
    {
        quaternary = value;
    }

    internal ushort GetCount()
    {
        return count;
    }

    private void SetCount(ushort value)
    {
        count = value;
    }
}
