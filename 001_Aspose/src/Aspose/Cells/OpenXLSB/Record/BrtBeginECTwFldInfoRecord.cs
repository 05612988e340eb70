/*
 * Serializes a text import field into record 542 as two four-byte integers: the field's data type
 * code at offset 0 and its position at offset 4.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginECTwFldInfoRecord : XlsbRecord
    { 
        internal BrtBeginECTwFldInfoRecord(Aspose.Cells.ExternalConnections.ConnectionTextField textField)
        { 
            identifier = 542;
            data = new byte[8];
            int startIndex = 0;
            Array.Copy(BitConverter.GetBytes((int)textField.DataType), 0, data, startIndex, 4);
            startIndex += 4;
            Array.Copy(BitConverter.GetBytes(textField.Position), 0, data, startIndex, 4);
        }
    }
}
