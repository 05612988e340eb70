/*
 * Builds BIFF record 0x01BA holding a name: SetName writes a 2-byte character count, an option
 * byte that is 1 when the encoded length differs from the character count, then the encoded text;
 * with no encoded data the payload is 3 zero bytes.
 */
using System;

namespace Aspose.Cells.Record
{
    internal class CodeNameRecord : BIFFRecord
    {
        internal CodeNameRecord()
        {
            Identifier = 0x01BA;
        }

        internal void SetName(string name)
        {
            byte[] strData = BiffStringHelper.GetStringData(name);

            Length = (short)((strData == null ? 0 : strData.Length) + 3);
            data = new byte[Length];
            if (strData != null)
            {
                Array.Copy(BitConverter.GetBytes(name.Length), data, 2);
                if (strData.Length != name.Length)
                    data[2] = 0x01;
                Array.Copy(strData, 0, data, 3, Length - 3);
            }
        }
    }
}
