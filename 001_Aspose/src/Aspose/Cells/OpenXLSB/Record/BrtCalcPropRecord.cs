/*
 * Writes workbook calculation properties from the inner formula settings as a fixed 26-byte record
 * with identifier 157. The fields are calculation id, mode, iteration limits, a constant byte set
 * to 1 at offset 20, and a 2-byte flag word at offset 24.
 */
using Aspose.Cells.OpenXML;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtCalcPropRecord : XlsbRecord
	{
		internal BrtCalcPropRecord(WorkbookSettings wbSettings)
		{
			FormulaSettings innerFormulaSettings = wbSettings.InnerFormulaSettings;
			identifier = 157;
			data = new byte[26];
			int num = 0;
			// The calculation id is written only when calculate-on-open is off; otherwise its 4
			// bytes stay zero.
			if (!innerFormulaSettings.InnerCalculateOnOpen)
			{
				Array.Copy(BitConverter.GetBytes(OpenXMLUtil.ParseInt(innerFormulaSettings.CalculationId)), 0, data, num, 4);
			}
			num += 4;
			// Automatic maps to 1 and AutomaticExceptTable to 2; any other mode leaves 0.
			switch (innerFormulaSettings.CalculationMode)
			{
			case CalcModeType.Automatic:
				data[num] = 1;
				break;
			case CalcModeType.AutomaticExceptTable:
				data[num] = 2;
				break;
			}
			num += 4;
			// The 4-byte iteration count and 8-byte max change are written only when iteration is
			// on, but the cursor skips the 12 bytes either way.
			if (innerFormulaSettings.EnableIterativeCalculation)
			{
				Array.Copy(BitConverter.GetBytes(innerFormulaSettings.MaxIteration), 0, data, num, 4);
				Array.Copy(BitConverter.GetBytes(innerFormulaSettings.MaxChange), 0, data, num + 4, 8);
			}
			num += 12;
			data[num] = 1;
			num += 4;
			int num2 = 0;
			if (innerFormulaSettings.InnerCalculateOnOpen)
			{
				num2 |= 1;
			}
			// Bits 2 and 8 are inverted: they are set when R1C1 style and precision-as-displayed
			// are off. For example, calculate-on-open with nothing else enabled gives 1|2|8 =
			// 0x0B.
			if (!innerFormulaSettings.IsR1C1ReferenceStyle)
			{
				num2 |= 2;
			}
			if (innerFormulaSettings.EnableIterativeCalculation)
			{
				num2 |= 4;
			}
			if (!innerFormulaSettings.PrecisionAsDisplayed)
			{
				num2 |= 8;
			}
			if (innerFormulaSettings.CalculateOnSave)
			{
				num2 |= 0x20;
			}
			if (innerFormulaSettings.EnableConcurrentCalculation)
			{
				num2 |= 0x40;
			}
			if (innerFormulaSettings.ForceFullCalculation)
			{
				num2 |= 0x100;
			}
			Array.Copy(BitConverter.GetBytes(num2), 0, data, num, 2);
		}
	}
}
