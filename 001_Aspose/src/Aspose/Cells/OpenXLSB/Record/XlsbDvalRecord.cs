/*
 * Serializes a data validation into one record payload. The payload starts with a 32-bit option
 * word packed from the validation's type, alert style, flags, IME mode and operator. It continues
 * with the covered areas, four nullable texts and two formula blobs. SetDataValidation first sums
 * the exact size and then writes the parts in that same order, so the sizing and writing steps
 * must change together.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXLSB.Record
{
    /// <summary>
    /// BrtDVal—Data Validation Record
    /// </summary>
    internal class XlsbDvalRecord : XlsbRecord
    {
        /// <summary>
        ///  Initializes a new instance of the class.
        /// </summary> 
        internal XlsbDvalRecord()
        {
            identifier = 64; 
        }

        /// <summary>
        /// Sets the data validation.
        /// </summary>
        /// <param name="validation"> The validation.</param>
        internal void SetDataValidation(Validation validation)
        {
            // The size is 20 fixed bytes, plus 16 per area and 4 more for the area block, plus two
            // bytes per character of each non-null text. Each formula adds its length, or 8 bytes
            // when it is null. The per-text allowance matches the 4 + 2 × length sizing of
            // nullable wide strings used elsewhere in these records.
            int count = 20;
            count += validation.mAreas.Count * 16 + 4;
            if (validation.ErrorTitle != null)
            {
                count += validation.ErrorTitle.Length * 2;
            }
            if (validation.ErrorMessage != null)
            {
                count += validation.ErrorMessage.Length * 2;
            }
            if (validation.InputTitle != null)
            {
                count += validation.InputTitle.Length * 2;
            }
            if (validation.InputMessage != null)
            {
                count += validation.InputMessage.Length * 2;
            }
            byte[] binaryFormula1 = validation.BinaryFormula1;
            if (binaryFormula1 != null)
            {
                count += binaryFormula1.Length;
            }
            else
            {
                count += 8;
            }
            byte[] binaryFormula2 = validation.BinaryFormula2;
            if (binaryFormula2 != null)
            {
                count += binaryFormula2.Length;
            }
            else
            {
                count += 8;
            }
            data = new byte[count];
            uint num2 = 0;
            uint num3 = 0;
            // The validation type takes the low bits as a value from 0 to 7; any unlisted type
            // leaves 0.
            switch (validation.Type)
            {
                case ValidationType.AnyValue:
                    num3 = 0;
                    break;
                case ValidationType.WholeNumber:
                    num3 = 1;
                    break;
                case ValidationType.Decimal:
                    num3 = 2;
                    break;
                case ValidationType.List:
                    num3 = 3;
                    break;
                case ValidationType.Date:
                    num3 = 4;
                    break;
                case ValidationType.Time:
                    num3 = 5;
                    break;
                case ValidationType.TextLength:
                    num3 = 6;
                    break;
                case ValidationType.Custom:
                    num3 = 7;
                    break;
            }
            num2 |= num3;
            num3 = 0;
            // The alert style is OR-ed in as 0x10 or 0x20; Stop adds nothing.
            switch (validation.AlertStyle)
            {
                case ValidationAlertType.Stop:
                    num3 = 0;
                    break;
                case ValidationAlertType.Warning:
                    num3 = 0x10;
                    break;
                case ValidationAlertType.Information:
                    num3 = 0x20;
                    break;
            }
            num2 |= num3;
            if (validation.IgnoreBlank)
            {
                num2 |= 0x100;
            }
            // The bit is set when the drop-down is not shown, so the usual case of showing it
            // leaves 0x200 clear.
            if (!validation.InCellDropDown)
            {
                num2 |= 0x200;
            }
            num3 = 0;
            switch (validation.IMEMode)
            {
                case IMEModeType.NoControl:
                    num3 = 0;
                    break;
                case IMEModeType.On:
                    num3 = 1;
                    break;
                case IMEModeType.Off:
                    num3 = 2;
                    break;
                default:
                    num3 = 0;
                    break;
            }
            // The IME mode sits at bit 10, so On gives 0x400 and Off gives 0x800.
            num2 |= num3 << 10;
            if (validation.ShowInput)
            {
                num2 |= 0x40000;
            }
            if (validation.ShowError)
            {
                num2 |= 0x80000;
            }
            num3 = 0;
            switch (validation.Operator)
            {
                case OperatorType.Between:
                    num3 = 0;
                    break;
                case OperatorType.NotBetween:
                    num3 = 1;
                    break;
                case OperatorType.Equal:
                    num3 = 2;
                    break;
                case OperatorType.NotEqual:
                    num3 = 3;
                    break;
                case OperatorType.GreaterThan:
                    num3 = 4;
                    break;
                case OperatorType.LessThan:
                    num3 = 5;
                    break;
                case OperatorType.GreaterOrEqual:
                    num3 = 6;
                    break;
                case OperatorType.LessOrEqual:
                    num3 = 7;
                    break;
            }
            // The operator goes to bit 20. Example: List, Warning, IgnoreBlank, drop-down shown,
            // no IME control, ShowInput, ShowError and Between give 3 | 0x10 | 0x100 | 0x40000 |
            // 0x80000 = 0xC0113.
            num2 |= num3 << 20;
            Array.Copy(BitConverter.GetBytes(num2), 0, data, 0, 4); 
            XlsbHelper.WriteSQREFS(validation.mAreas, data,4);
            // The texts start after the option word and the area block, which take 4 bytes and 4 +
            // 16 × area count bytes.
            int index = validation.mAreas.Count * 16 + 4 + 4;
            index = XlsbHelper.WriteXLNullableWideString(data, index, validation.ErrorTitle);
            index = XlsbHelper.WriteXLNullableWideString(data, index, validation.ErrorMessage);
            index = XlsbHelper.WriteXLNullableWideString(data, index, validation.InputTitle);
            index = XlsbHelper.WriteXLNullableWideString(data, index, validation.InputMessage);
            if (binaryFormula1 != null)
            {
                Array.Copy(binaryFormula1, 0, data, index, binaryFormula1.Length);
                index += binaryFormula1.Length;
            }
            else
            {
                // A null first formula still advances 8 bytes, leaving those zero bytes in place
                // so the second formula lands at the offset the size count assumed.
                index += 8;
            }
            // A null second formula needs no writing, because its 8 reserved bytes are already
            // zero from the allocation.
            if (binaryFormula2 != null)
            {
                Array.Copy(binaryFormula2, 0, data, index, binaryFormula2.Length);
            }
        }
    }
}
