/*
 * Wraps a date serial held as a double, returning it as-is from GetNumber, as a DateTime via
 * CellsHelper.GetDateTimeFromDouble from GetObjectValue, and as kind ValueKind7.bkaf.
 */
using System;
using Aspose.Cells;
internal sealed class DateCellValue : FormulaValue3
{
    internal double serial;
    internal DateCellValue(double value)
    {
        this.serial = value;
    }
    internal override object GetObjectValue(bool date1904)
    {
        return CellsHelper.GetDateTimeFromDouble(this.serial, date1904);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override double GetNumber()
    {
        return this.serial;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override ValueKind7 GetKind()
    {
        return ValueKind7.bkaf;
    }
    internal override void CopyFlagsFrom(FormulaValue3 other)
    {
        base.CopyFlagsFrom(other);
        this.serial = ((DateCellValue)other).serial;
    }
    /// <summary>
    /// Once base.IsEqualTo passes, serials match if identical, or if their whole parts agree and
    /// their day fractions round to the same second: 45000.5 and 45000.500001 give 43200 and
    /// 43200.086, both 43200.
    /// </summary>
    internal override bool IsEqualTo(FormulaValue3 other)
    {
        if (base.IsEqualTo(other))
        {
            double otherSerial = ((DateCellValue)other).serial;
            if (this.serial == otherSerial)
            {
                return true;
            }
            if ((int)this.serial == (int)otherSerial)
            {
                return System.Math.Round((this.serial - (int)this.serial) * 86400) == System.Math.Round((otherSerial - (int)otherSerial) * 86400);
            }
        }
        return false;
    }
}
