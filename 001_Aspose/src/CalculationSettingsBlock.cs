/*
 * Serializes workbook formula settings into a fixed 26-byte record body syg, with type code 157 in
 * syh. Each field sits at a fixed offset advanced through num, and any field whose condition fails
 * stays zero.
 */
using System;

internal sealed class CalculationSettingsBlock : RecordBase
{
    internal CalculationSettingsBlock(Aspose.Cells.WorkbookSettings ss)
    {
        Aspose.Cells.FormulaSettings settings = ss.ciuu;
        this.syh = 157;
        this.syg = new byte[26];
        int num = 0;
        // Bytes 0-3 get the converted calculation id only when cfkh() is false; when it is true,
        // flag bit 0 is set below instead.
        if (!settings.cfkh())
        {
            Array.Copy((Array)BitConverter.GetBytes(EnumStringConverter.adbk(settings.CalculationId)), 0, (Array)this.syg, num, 4);
        }
        num += 4;
        // Byte 4: Automatic writes 1, AutomaticExceptTable writes 2, and Manual or any other mode
        // leaves 0.
        switch (settings.CalculationMode)
        {
                case  Aspose.Cells.CalcModeType.Automatic:
                this.syg[num] = 1;
                break;
                case  Aspose.Cells.CalcModeType.AutomaticExceptTable:
                this.syg[num] = 2;
                break;
                case  Aspose.Cells.CalcModeType.Manual:
                default:
                break;
        }
        num += 4;
        // Bytes 8-11 take MaxIteration and bytes 12-19 take MaxChange; both stay zero when
        // iteration is off.
        if (settings.EnableIterativeCalculation)
        {
            Array.Copy((Array)BitConverter.GetBytes(settings.MaxIteration), 0, (Array)this.syg, num, 4);
            Array.Copy((Array)BitConverter.GetBytes(settings.MaxChange), 0, (Array)this.syg, num + 4, 8);
        }
        num += 12;
        this.syg[num] = 1;
        num += 4;
        // Flags go to bytes 24-25. Example: cfkk true, iteration on, precision not as displayed,
        // calculate on save, and every other test false gives 4|8|0x20 = 0x2C. Bits 0x10 and 0x80
        // are never set.
        int num2 = 0;
        if (settings.cfkh())
        {
            num2 |= 1;
        }
        if (!settings.cfkk())
        {
            num2 |= 2;
        }
        if (settings.EnableIterativeCalculation)
        {
            num2 |= 4;
        }
        if (!settings.PrecisionAsDisplayed)
        {
            num2 |= 8;
        }
        if (settings.CalculateOnSave)
        {
            num2 |= 0x20;
        }
        if (settings.cfki())
        {
            num2 |= 0x40;
        }
        if (settings.ForceFullCalculation)
        {
            num2 |= 0x100;
        }
        Array.Copy((Array)BitConverter.GetBytes(num2), 0, (Array)this.syg, num, 2);
    }
}
