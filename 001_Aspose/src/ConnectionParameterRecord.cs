/*
 * Serializes one external-connection parameter into the byte payload of a record with id 0x10b.
 * The constructor walks the same three cases twice: first to size the buffer, then to fill it. The
 * cases are a prompt, a cell source and a fixed value. It writes an 8-byte header, then the
 * parameter name, then the value for that case, so the sizing branches and the writing branches
 * must stay in step.
 */
using System;
using System.Data;
using Aspose.Cells;

internal sealed class ConnectionParameterRecord : RecordBase
{
    internal ConnectionParameterRecord(Aspose.Cells.ExternalConnections.ConnectionParameter pa)
    {

        this.syh = 0x10b;
        int index;
        // The base 12 covers the 8 header bytes plus 4 more that, like the 4 added for the other
        // strings below, go with a string of two bytes per character. Example: a 5-character name
        // with a double value gives 12 + 10 + 8 = 30 bytes.
        int len = 12 + pa.ceyz.Length * 2;
        byte grbit = 0;
        int vtype = 0;
        string sprompt = null;
        byte[] obj = null;
        if (pa.Type == Aspose.Cells.ExternalConnections.ConnectionParameterType.Prompt)
        {
            grbit = (byte)0;
            sprompt = (string)pa.Prompt;
            if (sprompt != null)
            {
                vtype = 0x1;
                len += 4 + sprompt.Length * 2;
            }
        }
        else if (pa.ceza == Aspose.Cells.ExternalConnections.ConnectionParameterSourceType.Cell)
        {
            grbit = (byte)0x2;
            obj = (byte[])pa.ceyy;
            len += obj.Length;
        }
        else
        {
            grbit = (byte)0x1;
            if (pa.Value is bool)
            {
                vtype = 0x4;
                len++;
            }
            else if (pa.Value is double)
            {
                vtype = 0x1;
                len += 8;
            }
            else if (pa.Value is int)
            {
                vtype = 0x800;
                len += 8;
            }
            else if (pa.Value is string)
            {
                vtype = 0x2;
                len += 4 + ((string)pa.Value).Length * 2;
            }
        }
        this.syg = new byte[len];
        index = 0;
        if (pa.cezb)
        {
            // Flag 8 is added on top of whichever case bit was chosen above, so it combines with
            // 0, 1 or 2.
            grbit |= (byte)8;
        }
        //0
        this.syg[index] = grbit;
        // The grbit value fills only the first byte; the second byte of this 2-byte field stays
        // zero.
        index += 2;
        //2
        Array.Copy(BitConverter.GetBytes(ConnectionFactory.whs(pa.cezd)), 0, syg, index, 2);
        index += 2;
        //4
        Array.Copy(BitConverter.GetBytes(vtype), 0, syg, index, 4);
        index += 4;
        //8
        index = BinaryRecordCodec.WriteEmptyableString(syg, index, pa.ceyz);
        if (pa.Type == Aspose.Cells.ExternalConnections.ConnectionParameterType.Prompt)
        {
            if (sprompt != null)
            {
                BinaryRecordCodec.WriteEmptyableString(syg, index, sprompt);
            }
        }
        else if (pa.ceza == Aspose.Cells.ExternalConnections.ConnectionParameterSourceType.Cell)
        {
            Array.Copy(obj, 0, this.syg, index, obj.Length);
        }
        else
        {
            if (pa.Value is bool)
            {
                // True is stored as 1 and false as 0.
                this.syg[index] = (byte)(((bool)pa.Value) ? 0x1 : 0x0);
            }
            else if (pa.Value is double)
            {
                Array.Copy(BitConverter.GetBytes((double)pa.Value), 0, syg, index, 8);
            }
            else if (pa.Value is int)
            {
                Array.Copy(BitConverter.GetBytes((int)pa.Value), 0, syg, index, 4);
            }
            else if (pa.Value is string)
            {
                BinaryRecordCodec.WriteEmptyableString(syg, index, (string)pa.Value);
            }
        }


    }
}
