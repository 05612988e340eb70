/// <summary>
/// Binary record with a nonzero code, a size and a flag; the base class takes its offset. A code of
/// 0 throws ArgumentException after the base constructor has run but before any field here is set.
/// GetCode returns the code, and four numbered codes and four BitPackedRange lists each have a
/// getter.
/// </summary>
internal sealed class SegmentRecord : BinaryRecordBase {
    private ushort code;
    private long size;
    private bool flag;
    private ushort firstCode;
    private ushort secondCode;
    private ushort thirdCode;
    private ushort fourthCode;
    private BitPackedRange firstList;
    private BitPackedRange secondList;
    private BitPackedRange thirdList;
    private BitPackedRange fourthList;

    internal SegmentRecord(ushort code, long offset, long size, bool flag) : base(offset) {
        if (code == 0) {
            throw new System.ArgumentException(StringDecoder2.GetString(1580481873));
        }
        this.code = code;
        this.size = size;
        this.flag = flag;
    }

    public ushort GetFirstCode() {
        return firstCode;
    }

    public ushort GetSecondCode() {
        return secondCode;
    }

    public ushort GetThirdCode() {
        return thirdCode;
    }

    public ushort GetFourthCode() {
        return fourthCode;
    }

    public BitPackedRange GetFirstList() {
        return firstList;
    }

    public BitPackedRange GetSecondList() {
        return secondList;
    }

    public BitPackedRange GetThirdList() {
        return thirdList;
    }

    public BitPackedRange GetFourthList() {
        return fourthList;
    }

    public ushort GetCode() {
        return code;
    }
}
