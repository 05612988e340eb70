/*
 * Records a number format as the format number in 16 bits at offset 0, then the custom text as a
 * wide string from offset 2. The payload is sized 6 + 2 × length bytes, so custom must not be
 * null.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    using Aspose.Cells;
    using System;

    internal class XlsbFmtRecord : XlsbRecord
    {
        internal XlsbFmtRecord()
        {
            this.identifier = 0x2c;
        }

        internal void SetFormat(int number, string custom)
        {
            int length = 6 + (2 * custom.Length);
            this.data = new byte[length];
            Array.Copy(BitConverter.GetBytes((ushort) number), 0, this.data, 0, 2);
            int startIndex = 2;
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, custom);
        }
    }
}
