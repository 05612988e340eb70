/*
 * Builds a record of type 558 whose 12-byte payload holds the rule code, scope code and priority
 * as 32-bit integers in platform byte order.
 */
using System;
using System.Text;

using Aspose.Cells.Pivot;

internal sealed class PivotConditionalFormatRecord : RecordBase
{
	internal PivotConditionalFormatRecord(PivotConditionalFormat c)
	{
		this.TypeCode = 558;
		this.Data = new byte[12];
		Array.Copy(BitConverter.GetBytes(FormatCodeConverter.PivotFormatRuleToCode(c.Rule)), 0, this.Data, 0, 4);
		Array.Copy(BitConverter.GetBytes(FormatCodeConverter.PivotFormatScopeToCode(c.Scope)), 0, this.Data, 4, 4);
		Array.Copy(BitConverter.GetBytes(c.GetPriority()), 0, this.Data, 8, 4);
	}
}
