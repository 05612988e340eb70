using System.IO;

/// <summary>
/// Typed representation of a sprmTDefTable, sprmPChgTabs, sprmPChgTabsPapx, sprmTTableBorders80, sprmTTableBorders,
/// sprmTBrcTopCv, sprmTBrcLeftCv, sprmTBrcBottomCv, sprmTBrcRightCv, sprmTCellPaddingDefault or sprmTDefTableShdRaw
/// </summary>
/// <remarks>
/// Make sure that the sprms have an appropriate typed representation, before you add them to this class.
/// If the typed rep isn't implemented it won't work! (I. e. reserving sprm space for correct serialisation / deserialisation).
/// This implementation is limited to the cases described above.
/// </remarks>
internal sealed class SprmEntry : BinaryRecord10
{
    private short kind;
    private byte[] data;
    private int dataLength;
    private SprmOperation2 sprm = new();

    internal SprmEntry()
    {
        SetSprm(new SprmOperation2());
        data = null;
        kind = 0;
    }

    public short GetKind() => kind;

    public void SetKind(short value) => kind = value;

    /// <summary>The data associated with this Sprm</summary>
    public byte[] GetData() => data;

    /// <summary>The data associated with this Sprm</summary>
    public void SetData(byte[] value) => data = value;

    /// <summary>The typed representation of the Sprm.</summary>
    public SprmOperation2 GetSprm() => sprm;

    /// <summary>The typed representation of the Sprm.</summary>
    public void SetSprm(SprmOperation2 value)
    {
        sprm = value;
        SetKind(0);
        if (SprmOperation2.SprmTarget.Variable == sprm.GetTarget())
        {
            SetKind(1);
            SprmOperation operation = (SprmOperation)sprm.Pack();
            if (SprmOperation.sprmTDefTable == operation)
                SetKind(2);
            else
                SetKind(1);
        }
    }

    internal byte[] ToBytes() => GetData();

    internal void LoadData(byte[] value) => SetData(value);

    internal short GetTotalSize() => (short)(GetData().Length + 2);

    protected override void ReadContent(BinaryReader br)
    {
        GetSprm().ReadFrom(br); //reads in the typed rep. The next bytes are the raw data
        switch (GetSprm().GetTarget()) /* how many bytes are uses to declare the length of the data that follows */
        {
            default:
                break;
            case SprmOperation2.SprmTarget.Toggle:
            case SprmOperation2.SprmTarget.Byte:
                dataLength = 1;
                break;
            case SprmOperation2.SprmTarget.Word:
            case SprmOperation2.SprmTarget.Word2:
            case SprmOperation2.SprmTarget.Word3:
                dataLength = 2;
                break;
            case SprmOperation2.SprmTarget.ThreeBytes:
                dataLength = 3;
                break;
            case SprmOperation2.SprmTarget.DoubleWord:
                dataLength = 4;
                break;
            case SprmOperation2.SprmTarget.Variable:
                switch ((SprmOperation)GetSprm().Pack())
                {
                    case SprmOperation.sprmTDefTable:
                        dataLength = BinaryHelper.ReadUInt16(br) - 1; //-1 cause the first byte describes the length of the total data
                        br.BaseStream.Position -= 2; //move back by two to reset the stream for reading
                        SetKind(2);
                        break;
                    case SprmOperation.sprmPChgTabs:
                    case SprmOperation.sprmPTIstdInfo:
                    case SprmOperation.sprmTTableBorders80:
                    case SprmOperation.sprmTTableBorders:
                    case SprmOperation.sprmTBrcTopCv:
                    case SprmOperation.sprmTBrcLeftCv:
                    case SprmOperation.sprmTBrcBottomCv:
                    case SprmOperation.sprmTBrcRightCv:
                    case SprmOperation.sprmTCellPaddingDefault:
                    case SprmOperation.sprmTDefTableShdRaw:
                        dataLength = BinaryHelper.ReadUInt8(br); //reads the length byte
                        br.BaseStream.Position -= 1; //move back by one to reset the stream for reading
                        SetKind(1);
                        break;
                    default:
                        dataLength = br.ReadByte();
                        br.BaseStream.Position -= 1;
                        SetKind(1);
                        break;
                }
                break;
        }
        SetData(br.ReadBytes(dataLength + GetKind()));
    }

    protected override void WriteContent(BinaryWriter bw)
    {
        SprmOperation operation = (SprmOperation)GetSprm().Pack();
        BinaryHelper.WriteInt16(bw, (int)operation);
        if (GetSprm().GetTarget() == SprmOperation2.SprmTarget.Variable)
            if (operation != SprmOperation.sprmTDefTable
                && operation != SprmOperation.sprmPChgTabs
                && operation != SprmOperation.sprmPChgTabsPapx
                && operation != SprmOperation.sprmTTableBorders80
                && operation != SprmOperation.sprmTTableBorders
                && operation != SprmOperation.sprmTBrcLeftCv
                && operation != SprmOperation.sprmTBrcTopCv
                && operation != SprmOperation.sprmTBrcRightCv
                && operation != SprmOperation.sprmTBrcBottomCv
                && operation != SprmOperation.sprmTCellPaddingDefault
                && operation != SprmOperation.sprmTDefTableShdRaw
                && operation != SprmOperation.sprmPTIstdInfo)
                BinaryHelper.WriteInt16(bw, GetTotalSize() - 2);
        if (GetData() != null)
            bw.Write(GetData());
    }

    public override bool Equals(object obj)
    {
        SprmEntry other;
        if (obj is not SprmEntry value)
            return false;
        other = value;
        if (GetSprm().Pack() != other.GetSprm().Pack())
            return false;
        if (GetData() != null && other.GetData() != null)
        {
            if (GetData().Length != other.GetData().Length)
                return false;
            for (int index = 0; index < GetData().Length; index++)
            {
                if (GetData()[index] != other.GetData()[index])
                {
                    return false;
                }
            }
        }
        else if (GetData() != null || other.GetData() != null)
            return false;
        return true;
    }
}
