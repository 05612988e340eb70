/*
 * Builds the display-unit record. SetDisplayUnit allocates its 16 bytes, stores a unit code and
 * the matching multiplier as a double, and sets a flag for whether the unit label is shown.
 */
using System;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents YMult record for the y-axis value settings.
	/// </summary>
	internal class YMultRecord : BIFFRecord
	{

		internal YMultRecord()
		{
			Identifier = 0x857;
		}

		/// <summary>
		/// Built-in units store their enum value at byte 4 and a fixed power of ten, so Thousands
		/// writes 1000.0 and None writes 0. Custom stores 0xFFFF at bytes 4-5 and writes t instead.
		/// </summary>
		internal void SetDisplayUnit(bool isDisplayUnitLabelShown,DisplayUnitType unit, double t)
		{
			Length = 16;
			data=new byte[16];
			data[0] = 0x57;
			data[1] = 0x08;
			data[4]=(byte)unit;
			
			double value = 0;
			switch(unit)
			{
				case DisplayUnitType.None:
					value = 0d;
					break;
				case DisplayUnitType.Hundreds:
					value = 100d;
					break;
				case DisplayUnitType.Thousands:
					value = 1000d;
					break;
				case DisplayUnitType.HundredThousands:
					value = 100000d;
					break;
				case DisplayUnitType.Millions:
					value = 1000000d;
					break;
				case DisplayUnitType.HundredMillions:
					value = 100000000d;
					break;
				case DisplayUnitType.Billions:
					value = 1000000000d;
					break;
				case DisplayUnitType.Trillions:
					value = 1000000000000d;
					break;
				case DisplayUnitType.Custom:
					value = t;
					data[4]=0xFF;
					data[5]=0xFF;
					break;
			}
			Array.Copy(BitConverter.GetBytes(value), 0, data, 6, 8);
			if(isDisplayUnitLabelShown)
				data[14] = 0x3;
			else
				data[14] = 0x1;
		}
	}
}
