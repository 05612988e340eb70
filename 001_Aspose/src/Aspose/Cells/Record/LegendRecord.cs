/*
 * Holds a chart legend's 20-byte record: four 4-byte position and size values, then a location
 * value in byte 16 and flags in byte 18. The constructor fills defaults and SetLegendInfo replaces
 * them from a Legend. SetDatLegend and SetLegendLocation overwrite byte 16, so whichever method
 * writing it runs last decides its value.
 */
using System;
using Aspose.Cells.Charts;


namespace Aspose.Cells.Record
{
	internal class LegendRecord : BIFFRecord
	{
		internal LegendRecord()
		{
			Identifier = 0x1015;
			Length = 20;
			data = new byte[20];
			data[16] = 0x03; data[17] = 0x01;data[18] = (byte)(0x1F);
			data[0] = 0x67; data[1] = 0x0d; 
			data[4] = 0xfb;
			data[5] = 0x05;
			data[8] = 0x18;
			data[9] = 0x02;
			data[12] = 0x5e;
			data[13] = 0x02;
		}

		internal void SetDatLegend()
		{
			data[16] = 0x7;
		}
		internal void SetLegendInfo(Legend legend)
		{
			Array.Copy(BitConverter.GetBytes(legend.GetInternalX4000()),0,data, 0, 4);
			Array.Copy(BitConverter.GetBytes(legend.GetInternalY4000()),0,data, 4, 4);
            // An explicit size wins; otherwise auto-size uses the fixed 532 by 323, and a legend
            // that is neither keeps width and height at 0.
            int width = 0;
            if (legend.GetInternalWidth4000() != 0)
			{
                width = legend.GetInternalWidth4000();
			}
            else if (legend.IsAutoSize)
			{
                width = 532;
			}

            Array.Copy(BitConverter.GetBytes(width), 0, data, 8, 4);

            int height = 0;
            if (legend.GetInternalHeight4000() != 0)
			{
                height = legend.GetInternalHeight4000();
			}
            else if (legend.IsAutoSize)
			{
				
                height = 323;
			}
			Array.Copy(BitConverter.GetBytes(height),0,data, 12, 4);

            // Manual positioning replaces the constructor's flags with 0x02 and adds 0x4 or 0x8
            // for each axis still placed automatically.
            if (!legend.IsAutoPos)
			{
                data[18] = 0x02;
				data[16] = 0x7;
                if (legend.IsAutoXPos)
				{
					data[18] |= 0x4;
				}
                if (legend.IsAutoYPos)
				{
					data[18] |= 0x8;
				}
			}
			// set is vertical
            if (legend.IsVertical)
			{
				data[18] |= 0x10;
			}
		}

		internal void SetLegendLocation(byte location)
		{
			data[16] = location;
			// Locations 0 and 2 clear bit 0x10, the bit SetLegendInfo sets for a vertical legend.
			if (location == 0 || location == 2)
			{
				data[18] &= 0xEF;
			}
		}
	
	}
}
