/*
 * Serializes a pivot data field as record type 293. The record is a 25-byte fixed part of
 * BitConverter integers taken from the field's data settings, followed by the name when one is
 * set.
 */
using System;

internal sealed class PivotDataFieldRecord : RecordBase
{
    internal PivotDataFieldRecord(Aspose.Cells.Pivot.PivotField c)
    {
        RecordType = 293;
        int num = 25;
        byte b = 0;
        DataFieldSettings settings = c.DataSettings;
        string name = settings.Name;
        if (name != null)
        {
            // The name adds two bytes per character plus four more, so a 3-character name gives 25
            // + 6 + 4 = 35 bytes.
            num += name.Length * 2 + 4;
        }
        Data = new byte[num];
        Array.Copy(BitConverter.GetBytes(c.FieldIndex), 0, Data, 0, 4);
        Array.Copy(BitConverter.GetBytes(FormatCodeConverter.ConsolidationFunctionToCode(settings.Function)), 0, Data, 4, 4);
        Array.Copy(BitConverter.GetBytes((int)settings.DisplayFormat), 0, Data, 8, 4);
        Array.Copy(BitConverter.GetBytes(settings.BaseFieldIndex), 0, Data, 12, 4);
        Array.Copy(BitConverter.GetBytes(settings.BaseItemIndex), 0, Data, 16, 4);
        // Only the first two bytes of NumberFormatIndex are copied, and bytes 22 and 23 stay zero.
        Array.Copy(BitConverter.GetBytes(settings.NumberFormatIndex), 0, Data, 20, 2);
        int num2 = 25;
        name = settings.Name;
        if (name != null)
        {
            // Bit 0 of byte 24 marks that a name follows at offset 25; without a name, that byte
            // stays zero.
            b = (byte)(b | 1u);
            Data[24] = b;
            num2 = BinaryRecordCodec.WriteEmptyableString(Data, num2, name);
        }
    }
}
