/*
 * Writes an Axis's scale settings into an 18-byte tagged record with tag 4194. The constructor
 * starts from a fixed byte template, then checks cbrk, cbrl, cbpm and cbrj and whether CrossType
 * is custom; for each of these that applies it clears a bit in the flag byte at offset 16 and
 * writes a 16-bit value into its slot. ToSerialValue and its two helpers turn cbpl and cbpo, held
 * as a double or a DateTime, into a serial day number, or into a count of months or years when
 * unit conversion applies.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using System;
internal sealed class AxisPositionRecord : TaggedBlock
{
    internal AxisPositionRecord(Axis axis)
    {
        this.SetTag(4194);
        this.SetSize(18);
        // The slots are bytes 0-1 cbpl, 2-3 cbpo, 4-5 major unit, 6 its scale code, 8-9 minor
        // unit, 10 its scale code, 12 base unit code, 14-15 CrossAt, and 16 the flags.
        this.Data = new Byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 239, 0 };
		bool date1904 = axis.cbrf().cbwl().cjet().Settings.Date1904;
		bool convertUnits = false;
        // Time-scale axes set bit 0b10000 of the flag byte and write a base unit code into byte
        // 12: 1 for months, 2 for years, and the template value for days.
        if (axis.CategoryType == CategoryType.TimeScale)
        {
            this.Data[16] = (Byte)(this.Data[16] | 0b10000);
            if (!axis.cbrr())
            {
                this.Data[16] = (Byte)(this.Data[16] & 0b11011111);
                // Unit conversion applies only when cbrr is false and the base unit is not days,
                // and it changes how cbpl and cbpo are written below.
                convertUnits = (int)axis.BaseUnitScale != (int)TimeUnit.Days;
            }
            switch ((int)axis.BaseUnitScale)
            {
                case (int)TimeUnit.Days:
                    break;
                case (int)TimeUnit.Months:
                    this.Data[12] = 1;
                    break;
                case (int)TimeUnit.Years:
                    this.Data[12] = 2;
                    break;
            }
        }
        if (!axis.cbrk())
        {
            this.Data[16] = (Byte)(this.Data[16] & 0b11111011);
            if (axis.CategoryType == CategoryType.TimeScale || (int)axis.CategoryType == (int)CategoryType.AutomaticScale)
            {
                switch ((int)axis.MajorUnitScale)
                {
                    case (int)TimeUnit.Days:
                        break;
                    case (int)TimeUnit.Months:
                        this.Data[6] = 1;
                        break;
                    case (int)TimeUnit.Years:
                        this.Data[6] = 2;
                        break;
                }
            }
            // BitConverter writes in the machine's byte order, and the cast to UInt16 drops any
            // fraction, so a major unit of 2.5 is stored as 2.
            Array.Copy(BitConverter.GetBytes((UInt16)axis.MajorUnit), 0, this.Data, 4, 2);
        }
        if (!axis.cbrl())
        {
            this.Data[16] = (Byte)(this.Data[16] & 0b11110111);
            if (axis.CategoryType == CategoryType.TimeScale || (int)axis.CategoryType == (int)CategoryType.AutomaticScale)
            {
                switch ((int)axis.MinorUnitScale)
                {
                    case (int)TimeUnit.Days:
                        break;
                    case (int)TimeUnit.Months:
                        this.Data[10] = 1;
                        break;
                    case (int)TimeUnit.Years:
                        this.Data[10] = 2;
                        break;
                }
            }
            Array.Copy(BitConverter.GetBytes((UInt16)axis.MinorUnit), 0, this.Data, 8, 2);
        }
        if (!axis.cbpm)
        {
            this.Data[16] = (Byte)(this.Data[16] & 0b11111110);
			Array.Copy(BitConverter.GetBytes((UInt16)this.ToSerialValue(axis.cbpl, convertUnits, axis.BaseUnitScale, date1904)), 0, this.Data, 0, 2);
        }
        if (!axis.cbrj())
        {
            this.Data[16] = (Byte)(this.Data[16] & 0b11111101);
			Array.Copy(BitConverter.GetBytes((UInt16)this.ToSerialValue(axis.cbpo, convertUnits, axis.BaseUnitScale, date1904)), 0, this.Data, 2, 2);
        }
        if ((int)axis.CategoryType != (int)CategoryType.AutomaticScale)
        {
            this.Data[16] = (Byte)(this.Data[16] & 0b01111111);
        }
        if (axis.CrossType == CrossType.Custom)
        {
            this.Data[16] = (Byte)(this.Data[16] & 0b10111111);
            Array.Copy(BitConverter.GetBytes((UInt16)axis.CrossAt), 0, this.Data, 14, 2);
        }
        // cbpy sets bit 0b01000000 again after the custom-cross branch may have cleared it, so
        // cbpy wins when both apply.
        if (axis.cbpy)
        {
            this.Data[16] = (Byte)(this.Data[16] | 0b01000000);
        }
    }

    /// <summary>
    /// Without conversion a double passes through and a DateTime becomes its serial day number; any
    /// other non-double value fails the DateTime cast.
    /// </summary>
    internal double ToSerialValue(Object value, bool convertUnits, TimeUnit unit, bool date1904)
    {
        double result = 0;
        if (convertUnits)
        {
            if (value is double)
            {
                result = this.ToSerialDouble((double)value, unit, date1904);
            }
            else
            {
                result = this.ToSerialDate((DateTime)value, unit, date1904);
            }
        }
        else if (value is double)
        {
            result = (double)value;
        }
        else
        {
            result = CellsHelper.GetDoubleFromDateTime((DateTime)value, date1904);
        }
        return result;
    }

    /// <summary>
    /// Months count from January of the base year, 1904 when date1904 is set and 1900 otherwise:
    /// ten years after the base year, in the third month, gives 10 * 12 + 2 = 122. Days fall back
    /// to the serial number.
    /// </summary>
    internal double ToSerialDate(DateTime date, TimeUnit unit, bool date1904)
    {
        switch ((int)unit)
        {
            case (int)TimeUnit.Months:
                return (date.Year - (date1904 ? 1904 : 1900)) * 12 + date.Month - 1;
            case (int)TimeUnit.Years:
                return date.Year - (date1904 ? 1904 : 1900);
            default:
                return CellsHelper.GetDoubleFromDateTime(date, date1904);
        }
    }

    /// <summary>
    /// The double is first turned into a date, so a serial value lands on the month or year that
    /// contains it; a days unit returns the value unchanged.
    /// </summary>
    internal double ToSerialDouble(double value, TimeUnit unit, bool date1904)
    {
        switch ((int)unit)
        {
            case (int)TimeUnit.Months:
                DateTime date = CellsHelper.GetDateTimeFromDouble(value, date1904);
                return (date.Year - (date1904 ? 1904 : 1900)) * 12 + date.Month - 1;
            case (int)TimeUnit.Years:
                return CellsHelper.GetDateTimeFromDouble(value, date1904).Year - (date1904 ? 1904 : 1900);
            default:
                return value;
        }
    }
}
