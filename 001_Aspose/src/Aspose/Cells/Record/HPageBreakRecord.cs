/*
 * Serializes a sheet's horizontal page breaks as a 2-byte count followed by 6 bytes per break
 * (row, start column, end column), in the order HBreakCompare sorts them.
 */
using System;
using System.Collections;

namespace Aspose.Cells.Record
{
	internal class HPageBreakRecord : BIFFRecord
	{
		internal HPageBreakRecord()
		{
			Identifier = XlsRecordConstants.TYPE_HORIZONTALPAGEBREAKS;
		}

        internal void AddHPageBreaks(HorizontalPageBreakCollection hPageBreaks)
		{                
			int count = hPageBreaks.Count;			            

            Length = (short)(2 + 6 * count);

			data = new byte[Length];

			// Only the low two bytes of the count are copied.
			Array.Copy(BitConverter.GetBytes((int)count), 0, data, 0, 2);

			// Each break is its own key, so two breaks the comparer treats as equal make
			// SortedList.Add throw. Example: three breaks give 2 + 18 = 20 bytes, with the second
			// sorted break at offsets 8 to 13.
			SortedList breaks = new SortedList(new HBreakCompare());

            int i = 0;

            for (; i < count; i++)
			{
                HorizontalPageBreak hBreak = hPageBreaks[i];
                breaks.Add(hBreak, hBreak);
			}

			i = 0;
            foreach (HorizontalPageBreak hBreak in breaks.Values)
			{
				Array.Copy(BitConverter.GetBytes((ushort)hBreak.Row), 0, data, 6 * i + 2, 2);
                Array.Copy(BitConverter.GetBytes((ushort)hBreak.StartColumn), 0, data, 6 * i + 4, 2);
                Array.Copy(BitConverter.GetBytes((ushort)hBreak.EndColumn), 0, data, 6 * i + 6, 2);                
				i++;
			}
		}		
	}
}
