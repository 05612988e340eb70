/*
 * Writes a Validation into the record buffer syg and sets syh to 64. WriteValidation works out the
 * exact byte length first. It then writes a 32-bit flag word, the cell areas, four nullable
 * strings and two formula blocks, in that order.
 */
using Aspose.Cells;
using System;

internal sealed class ValidationSerializer : RecordBase
{
    internal ValidationSerializer()
    {
        this.syh = 64;
    }

    internal void WriteValidation(Validation validation)
    {
        // The fixed part is 24 bytes plus 16 per cell area. Each non-null string adds two bytes
        // per character, and each formula adds its length, or 8 when missing. Example: one area,
        // no strings and no formulas gives 20+16+4+8+8 = 56 bytes.
        int length = 20 + validation.cils.bzle() * 16 + 4;
        if (validation.ErrorTitle != null)
            length += validation.ErrorTitle.Length * 2;
        if (validation.ErrorMessage != null)
            length += validation.ErrorMessage.Length * 2;
        if (validation.InputTitle != null)
            length += validation.InputTitle.Length * 2;
        if (validation.InputMessage != null)
            length += validation.InputMessage.Length * 2;
        byte[] formula1 = validation.cilt;
        if (formula1 != null)
            length += formula1.Length;
        else
            length += 8;
        byte[] formula2 = validation.cilu;
        if (formula2 != null)
            length += formula2.Length;
        else
            length += 8;
        this.syg = new byte[length];
        uint flags = 0U;
        uint value = 0U;
        switch (validation.Type)
        {
            case ValidationType.AnyValue:
                value = 0U;
                break;
            case ValidationType.WholeNumber:
                value = 1U;
                break;
            case ValidationType.Decimal:
                value = 2U;
                break;
            case ValidationType.List:
                value = 3U;
                break;
            case ValidationType.Date:
                value = 4U;
                break;
            case ValidationType.Time:
                value = 5U;
                break;
            case ValidationType.TextLength:
                value = 6U;
                break;
            case ValidationType.Custom:
                value = 7U;
                break;
        }
        // Flag layout: type in bits 0-2, alert style in bits 4-5, ignore blank in bit 8, drop-down
        // hidden in bit 9, cimo() value from bit 10, show input in bit 18, show error in bit 19,
        // operator from bit 20. Example: List, Warning, IgnoreBlank, ShowInput and ShowError with
        // Between give 786707.
        flags |= value;
        value = 0U;
        switch (validation.AlertStyle)
        {
            case ValidationAlertType.Stop:
                value = 0U;
                break;
            case ValidationAlertType.Warning:
                value = 16U;
                break;
            case ValidationAlertType.Information:
                value = 32U;
                break;
        }
        flags |= value;
        if (validation.IgnoreBlank)
            flags |= 256U;
        // The bit is inverted: it is set when the in-cell drop-down is off.
        if (!validation.InCellDropDown)
            flags |= 512U;
        value = 0U;
        switch (validation.cimo())
        {
            case DataValidationFlag.NoControl:
                value = 0U;
                break;
            case DataValidationFlag.On:
                value = 1U;
                break;
            case DataValidationFlag.Off:
                value = 2U;
                break;
            default:
                value = 0U;
                break;
        }
        flags |= value << 10;
        if (validation.ShowInput)
            flags |= 262144U;
        if (validation.ShowError)
            flags |= 524288U;
        value = 0U;
        switch (validation.Operator)
        {
            case OperatorType.Between:
                value = 0U;
                break;
            case OperatorType.NotBetween:
                value = 1U;
                break;
            case OperatorType.Equal:
                value = 2U;
                break;
            case OperatorType.NotEqual:
                value = 3U;
                break;
            case OperatorType.GreaterThan:
                value = 4U;
                break;
            case OperatorType.LessThan:
                value = 5U;
                break;
            case OperatorType.GreaterOrEqual:
                value = 6U;
                break;
            case OperatorType.LessOrEqual:
                value = 7U;
                break;
        }
        flags |= value << 20;
        // BitConverter writes the flag word in the machine's byte order.
        Array.Copy(BitConverter.GetBytes(flags), 0, this.syg, 0, 4);
        BinaryRecordCodec.WriteCellAreaCollection((CellAreaList)validation.cils, this.syg, 4);
        // The strings start after the 4-byte flags, 4 more bytes and 16 bytes per area.
        int offset = validation.cils.bzle() * 16 + 4 + 4;
        // Each call returns the offset just past what it wrote, which chains the four strings.
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, validation.ErrorTitle);
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, validation.ErrorMessage);
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, validation.InputTitle);
        offset = BinaryRecordCodec.WriteNullableString(this.syg, offset, validation.InputMessage);
        if (formula1 != null)
        {
            Array.Copy(formula1, 0, this.syg, offset, formula1.Length);
            offset += formula1.Length;
        }
        else
        {
            // A missing first formula leaves 8 zero bytes, because a new byte array starts zeroed.
            offset += 8;
        }
        // A missing second formula likewise leaves the last 8 bytes zero.
        if (formula2 == null)
            return;
        Array.Copy(formula2, 0, this.syg, offset, formula2.Length);
    }
}
