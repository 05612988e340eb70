/*
 * Wraps a spreadsheet serial date number as an operand. The raw double is kept as given and
 * GetNumber returns it unchanged. GetValue and ToDateTime convert it through CellsHelper, using
 * the caller's 1904 date-system flag.
 */
using System;
using Aspose.Cells;

internal sealed class SerialDateValue : Operand2
{
	internal double Value;

	internal SerialDateValue(double value)
	{
		this.Value = value;
	}

	internal override object GetValue(bool date1904)
	{
		return CellsHelper.GetDateTimeFromDouble(this.Value, date1904);
	}

	internal override double GetNumber()
	{
		return this.Value;
	}

	internal System.DateTime ToDateTime(bool date1904)
	{
		return CellsHelper.GetDateTimeFromDouble(this.Value, date1904);
	}

	internal override ValueKind7 GetKind()
	{
		return ValueKind7.Date;
	}

	internal override void CopyFrom(Operand2 other)
	{
		base.CopyFrom(other);
		// The base state is copied first; the cast throws if other is not a SerialDateValue.
		this.Value = ((SerialDateValue)other).Value;
	}

	internal override bool IsSameAs(Operand2 other)
	{
		// && short-circuits, so the cast runs only after the base comparison succeeds; the doubles
		// must be exactly equal.
		return base.IsSameAs(other) && this.Value == ((SerialDateValue)other).Value;
	}
}
