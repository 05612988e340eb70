/*
 * Checks, reads and writes type identifiers wrapped in IdBox, throwing ShortCodeException with
 * code 80, 47 or 40 on rejected input. ReadRecord and WriteTypeRecord mirror each other, with a
 * marker value 3 followed by the identifier.
 */
using System.IO;

internal abstract class RecordValidation
{
    protected RecordValidation()
    {
    }

    public static IdBox ValidateAndCreate(ReadContext grbitSid, int dw)
    {
        if (CharacterTables.GetBaseCode(dw) < 1)
            throw new ShortCodeException(80);
        return new IdBox(dw);
    }

    /// <summary>
    /// Gives 1 for a supported type and 0 otherwise; a type is supported when BinaryHelper3.bhml
    /// maps it to 16 to 20, 24 or 26.
    /// </summary>
    public static int ToFlag(int grbitSid) => IsSupportedType(grbitSid) ? 1 : 0;

    public static bool IsSupportedType(int grbitSid)
    {
        switch (BinaryHelper3.bhml(grbitSid))
        {
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 24:
            case 26:
                return true;
        }
        return false;
    }

    public static void ValidateBytes(int grbitSID, byte[] vrf)
    {
        if (BinaryHelper3.bhlx<byte>(vrf))
            throw new ShortCodeException(47);

        // Identifiers 29 and 30 accept any bytes that pass the first check, while all others need
        // 4 as the first byte.
        if (grbitSID == 29 || grbitSID == 30)
            return;

        switch (vrf[0])
        {
            case 4:
                return;

            default:
                throw new ShortCodeException(47);
        }
    }

    public static IdBox ReadRecord(ReadContext grbitSID, Stream input)
    {
        if (BinaryHelper3.bhlu(input) != 3)
            throw new ShortCodeException(40);
        int data = BinaryHelper3.bhlv(input);
        if (CharacterTables.IsNamedCode(data))
        {
            int[] sids = grbitSID.mud().afmg();
            // A null allowed list accepts any named code; otherwise the value must appear in the
            // list.
            if (sids == null || ArrayCopier.acro(sids, data))
                return new IdBox(data);
        }
        throw new ShortCodeException(47);
    }

    public static void WriteRecord(IdBox sid, Stream output)
    {
        WriteTypeRecord(sid.GetId(), output);
    }

    public static void WriteTypeRecord(int dw, Stream output)
    {
        if (!CharacterTables.IsPrimaryRange(dw))
            throw new ShortCodeException(80);

        BinaryHelper3.bhlu((short)3, output);
        BinaryHelper3.bhlv(dw);
        BinaryHelper3.bhlv(dw, output);
    }
}
