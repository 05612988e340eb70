/*
 * Serializes a connection parameter into record 267. The constructor runs the same three-way
 * branch twice: prompt, cell reference or literal value. The first pass sizes the buffer and picks
 * the flags and value type. The second writes the payload after a fixed header of flags, SQL type,
 * value type and name. The two passes must stay in step, because the buffer is sized exactly from
 * the first one.
 */
using System;
using System.Text;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginECParamRecord : XlsbRecord
    { 
        internal BrtBeginECParamRecord(ConnectionParameter para)
        {
            identifier = 267;
            // Twelve header bytes: 2 for flags, 2 for the SQL type, 4 for the value type and 4 for
            // the name's header, plus 2 per name character.
            int len = 12 + para.name.Length * 2;
            Byte flags=0;
            int type=0;
            string prompt=null;
            Byte[] cell = null;
            // A prompt parameter keeps type 0 and adds no payload when its prompt text is null.
            if (para.Type == ConnectionParameterType.Prompt)
            {
                flags = 0;
                prompt = para.Prompt; 
                if (prompt != null)
                {
                    type = 0x1;
                    len += (4 + prompt.Length * 2); 
                }
            }
            else if (para.type == ConnectionParameterType.Cell)
            {
                flags = 0x2; 
                // Cell parameters carry pre-encoded bytes in _value, which are later copied
                // unchanged, so their length is added as is.
                cell = (Byte[])para._value;
                len += cell.Length;
            }
            else
            {
                // Literal values set flag 0x1 and pick a type code from the value's runtime type.
                // A value of any other type keeps type 0 and writes nothing after the name.
                flags = 0x1;
                if (para.Value is Boolean)
                {
                    type = 0x4;
                    len ++;
                }
                else if (para.Value is Double)
                {
                    type = 0x1;
                    len += 8;
                }
                else if (para.Value is int)
                {
                    type = 0x800;
                    len += 8; 
                }
                else if (para.Value is string)
                {
                    type = 0x2;
                    len += 4 + ((string)para.Value).Length * 2; 
                }
                
            }
            data = new byte[len];
             
            int startIndex = 0;
            // Bit 0x8 is added on top of whichever kind flag was chosen, so refresh-on-change
            // combines with all three kinds.
            if (para.refreshOnChange)
            {
                flags |= 0x8;
            }
            // Only the low byte of the two-byte flag field is written; the second byte stays zero.
            data[startIndex] = (byte)flags;
            startIndex+=2; 

            int s = ExternalConnectionUtil.SetSqlDataType(para.sqlType);
            // The SQL type code takes the first two bytes of its four-byte encoding.
            Array.Copy(BitConverter.GetBytes(s), 0, data, startIndex, 2);

            startIndex+=2;
            Array.Copy(BitConverter.GetBytes(type), 0, data, startIndex, 4);
            startIndex += 4;

            // The name header starts at offset 8. The returned offset is where the kind-specific
            // payload begins.
            startIndex = XlsbHelper.WriteXLWideString(data, startIndex, para.name);


            if (para.Type == ConnectionParameterType.Prompt)
            {
                if (prompt != null)
                {
                    XlsbHelper.WriteXLWideString(data, startIndex, prompt);
                } 
            }
            else if (para.type == ConnectionParameterType.Cell)
            {  
                Array.Copy(cell, 0, data, startIndex, cell.Length);
            }
            else
            {
                if (para.Value is Boolean)
                {
                    // True is written as 1 and false as 0.
                    data[startIndex] = (byte)(((bool)para.Value) ? 0x1 : 0x0);
                }
                else if (para.Value is Double)
                {
                    Array.Copy(BitConverter.GetBytes((double)para.Value), 0, data, startIndex, 8); 
                }
                else if (para.Value is int)
                {
                    Array.Copy(BitConverter.GetBytes((int)para.Value), 0, data, startIndex, 4);
                }
                else if (para.Value is string)
                {
                    XlsbHelper.WriteXLWideString(data, startIndex, (string)para.Value);
                } 
            }
        }
    }
}
