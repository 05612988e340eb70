/*
 * Serializes an ExternalLink into the data of a record of type 360, choosing one of three layouts
 * by the link's source kind. Each layout starts with a two-byte marker of 0, 1 or 2, followed by
 * strings written through BinaryRecordCodec, which returns the next write offset.
 */
using System;

internal sealed class DdeLinkPacket : RecordBase
{
    internal DdeLinkPacket()
    {
        this.RecordType = 360;
    }

    internal void BuildPacket(ExternalLink ddeLinkVar)
    {
        // Two bytes are reserved for the marker in every layout.
        int num = 2;
        if (ddeLinkVar.GetSourceKind() == 0)
        {
            num += 12;
            // Kind 0 uses 2 + 12 + 4 = 18 bytes: the marker, "NO_APP", then four 0xFF bytes.
            num += 4;
            this.Data = new byte[num];
            byte[] nAScode = new byte[]
            {
                byte.MaxValue,
                byte.MaxValue,
                byte.MaxValue,
                byte.MaxValue
            };

            Array.Copy(BitConverter.GetBytes((short)0), 0, this.Data, 0, 2);
            int num2 = 2;
            num2 = BinaryRecordCodec.WriteNullableString(this.Data, num2, "NO_APP");
            Array.Copy(nAScode, 0, this.Data, num2, 4);
            return;
        }
        if (ddeLinkVar.GetSourceKind() == AddInKind.DDELink)
        {
            string[] strarr = ddeLinkVar.SplitReference();
            // Strings take two bytes per character. For example, parts "ab" and "cde" give 2 + 8 +
            // 4 + 6 = 20 bytes.
            num += 8 + strarr[0].Length * 2 + strarr[1].Length * 2;
            this.Data = new byte[num];
            Array.Copy(BitConverter.GetBytes((short)1), 0, this.Data, 0, 2);
            int num2 = 2;
            num2 = BinaryRecordCodec.WriteEmptyableString(this.Data, num2, strarr[0]);
            num2 = BinaryRecordCodec.WriteEmptyableString(this.Data, num2, strarr[1]);
        }
        else
        {
            ddeLinkVar.GetLinkParts(out string text, out string str2);
            // Any other kind writes marker 2, "NO_APP" and the first link part, so its size is 18
            // plus two bytes per character of text.
            num += 16 + text.Length * 2;
            this.Data = new byte[num];
            Array.Copy(BitConverter.GetBytes((short)2), 0, this.Data, 0, 2);
            int num2 = 2;
            num2 = BinaryRecordCodec.WriteNullableString(this.Data, num2, "NO_APP");
            num2 = BinaryRecordCodec.WriteEmptyableString(this.Data, num2, text);
        }
    }
}
