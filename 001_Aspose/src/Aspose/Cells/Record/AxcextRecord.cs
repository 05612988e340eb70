/*
 * Builds the 18-byte axis scaling record for a chart category axis from its settings. The
 * constructor starts with the auto flags set in byte 16 and clears one flag for each explicit
 * setting, writing that value as a 16-bit count. ConvertMValue and the ConvertTimeUnit overloads
 * turn min and max values, given as a double or a DateTime, into day serials, month counts or year
 * counts from the workbook's 1900 or 1904 base.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represnets the axcext record.
	/// </summary>
	class AxcextRecord : BIFFRecord
	{
		internal AxcextRecord(Aspose.Cells.Charts.Axis axis)
		{
			this.Identifier = 0x1062;
			this.Length = 18;
			this.data = new byte[18];

			this.data[4] = 0x01;
			this.data[8] = 0x01;
			this.data[16] = 0xef;
			// The date system sets the base year for every min and max conversion below.
			bool date1904 = axis.Chart.Sheets.Workbook.Settings.Date1904;
			bool baseUnitNotDays = false;

			if (axis.CategoryType == Aspose.Cells.Charts.CategoryType.TimeScale)
			{
				this.data[16] |= 16;
				if (!axis.IsBaseUnitAuto)
				{
					this.data[16] &= 223;
					// Only an explicit base unit other than days makes min and max be counted in
					// months or years instead of day serials.
					baseUnitNotDays = axis.BaseUnitScale != Charts.TimeUnit.Days;
				}
				switch (axis.BaseUnitScale)
				{
					case Charts.TimeUnit.Days:
						break;
					case Charts.TimeUnit.Months:
						this.data[12] = 0x01;
						break;
					case Charts.TimeUnit.Years:
						this.data[12] = 0x02;
						break;
				}
			}

			if (!axis.IsMajorUnitAuto)
			{
				this.data[16] &= 251;
				//"major_aunit" only can be set( in the code editor)  while the type 
				//is time scale or auto scale
				if (axis.CategoryType == Charts.CategoryType.TimeScale ||
					axis.CategoryType == Charts.CategoryType.AutomaticScale)
				{
					switch (axis.MajorUnitScale)
					{
						case Charts.TimeUnit.Days:
							break;

						case Charts.TimeUnit.Months:
							this.data[6] = 0x01;
							break;

						case Charts.TimeUnit.Years:
							this.data[6] = 0x02;
							break;
					}
				}

				// Cast to ushort, so fractions are dropped.
				Array.Copy(BitConverter.GetBytes((ushort)axis.MajorUnit),
					0, this.data, 4, 2);
			}

			if (!axis.IsMinorUnitAuto)
			{
				this.data[16] &= 247;

				if (axis.CategoryType == Charts.CategoryType.TimeScale ||
					axis.CategoryType == Charts.CategoryType.AutomaticScale)
				{
					switch (axis.MinorUnitScale)
					{
						case Charts.TimeUnit.Days:
							break;

						case Charts.TimeUnit.Months:
							this.data[10] = 0x01;
							break;

						case Charts.TimeUnit.Years:
							this.data[10] = 0x02;
							break;
					}
				}

				Array.Copy(BitConverter.GetBytes((ushort)axis.MinorUnit),
					0, this.data, 8, 2);
			}

			if (!axis._IsAutoMinValue)
			{
				this.data[16] &= 254;

				double d;

				// Example: a minValue of 1 March 2001 with base unit Months on the 1900 system
				// gives (2001 - 1900) * 12 + 3 - 1 = 1214.
				d = ConvertMValue(axis.minValue, baseUnitNotDays, axis.BaseUnitScale, date1904);

				Array.Copy(BitConverter.GetBytes((ushort)d),
					0, this.data, 0, 2);
			}

			if (!axis.IsMaxValueAuto)
			{
				this.data[16] &= 253;
				double d;
				d = ConvertMValue(axis.maxValue, baseUnitNotDays, axis.BaseUnitScale, date1904);
				Array.Copy(BitConverter.GetBytes((ushort)d), 0, this.data, 2, 2);
			}

			// Clears bit 7 unless the axis uses automatic scale.
			if (axis.CategoryType != Aspose.Cells.Charts.CategoryType.AutomaticScale)
				this.data[16] &= 127;

			if (axis.CrossType == Aspose.Cells.Charts.CrossType.Custom)
			{
				this.data[16] &= 191;
				Array.Copy(BitConverter.GetBytes((ushort)axis.CrossAt), 0, this.data, 14, 2);
			}

			if (axis.IsDefaultCrossAtInFile)
			{
				this.data[16] |= 0x40;
			}
		}

		/// <summary>
		/// When convertTimeUnit is false, a double passes through and a DateTime becomes a day
		/// serial; otherwise both are reduced to a unit count. A value that is neither a double nor
		/// a DateTime fails the cast.
		/// </summary>
		internal double ConvertMValue(object value, bool convertTimeUnit, Charts.TimeUnit unit, bool date1904)
		{
			double d = 0;

			if (convertTimeUnit)
			{
				if (value is double)
					d = ConvertTimeUnit((double)value, unit, date1904);
				else d = ConvertTimeUnit((DateTime)value, unit, date1904);
			}
			else
			{
				if (value is double)
					d = (double)value;
				else d = CellsHelper.GetDoubleFromDateTime((DateTime)value, date1904);
			}
			return d;
		}

		internal double ConvertTimeUnit(DateTime dt, Charts.TimeUnit unit, bool date1904)
		{
			switch (unit)
			{
				case Charts.TimeUnit.Years:
					return dt.Year - (date1904 ? 1904 : 1900);
				case Charts.TimeUnit.Months:
					return (dt.Year - (date1904 ? 1904 : 1900)) * 12 + dt.Month - 1;
			}

			return CellsHelper.GetDoubleFromDateTime(dt, date1904);
		}

		/// <summary>
		/// A double is first read back as a date so that years or months can be counted; for any
		/// other unit it is returned unchanged.
		/// </summary>
		internal double ConvertTimeUnit(double d, Charts.TimeUnit unit, bool date1904)
		{
			switch (unit)
			{
				case Charts.TimeUnit.Years:
					return CellsHelper.GetDateTimeFromDouble(d, date1904).Year - (date1904 ? 1904 : 1900);
				case Charts.TimeUnit.Months:
					DateTime dt = CellsHelper.GetDateTimeFromDouble(d, date1904);
					return (dt.Year - (date1904 ? 1904 : 1900)) * 12 + dt.Month - 1;
			}

			return d;
		}
	}
}
