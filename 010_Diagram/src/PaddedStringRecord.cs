/*
 * Builds a five-byte record header and formats its text by joining all arguments into one
 * template.
 */
using System;
using System.Text;

using Aspose.Diagram;

//---------------------------
// Resource Header (5 bytes)
//---------------------------
// uint8	-	code
// uint32	-	cbSize
internal sealed class PaddedStringRecord : RecordBase
{
    /// <summary>
    /// Only the single byte at iStart + 1 becomes the base code.
    /// </summary>
    public PaddedStringRecord(byte[] arrData, int iStart)
        : base(arrData[iStart + 1], 5)
    {
    }

    public PaddedStringRecord()
        : base(0, 5)
    {
    }

    public override string FormatText(params string[] v)
    {
        string text = string.Empty;

        foreach (string s in v)
        {
            text += s;
        }

        string result = string.Format(StringTable.GetString2(-231419979), StringTable.GetString2(-231453884), text);

        return result;
    }

    public override byte[] SerializeBytes()
    {
        byte[] data = new byte[GetLength()];

        data[0] = (byte)0x92;

        // Bytes 1 to 4 take the first four bytes of BitConverter output for GetCode, in machine
        // byte order.
        Array.Copy(BitConverter.GetBytes(GetCode()), 0, data, 1, 4);

        return data;
    }
}
