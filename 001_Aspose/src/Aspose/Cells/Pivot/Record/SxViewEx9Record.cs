/*
 * Builds an extended pivot view BIFF record (identifier 0x810): 16 fixed bytes followed by the
 * grand total name, or one extra zero byte when there is none. ToOption packs three print and
 * layout flags into a 4-byte word at offset 8. PivotTableFormatTypeToValue turns the auto format
 * type into the 2-byte code at offset 12, and the name's length and characters follow at 14 and
 * 16.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxViewEx9Record.
	/// </summary>
	internal class SxViewEx9Record : BIFFRecord
	{
		/// <summary>
		/// For example, print titles plus outline gives 0x2 | 4 = 0x6.
		/// </summary>
		private int ToOption(SxView sxViewEx)
		{
			int option = 0x0;
			if(sxViewEx.SetPrintTitles) option |= 0x2;
			if(sxViewEx.IsOutline) option |= 4;
			if(sxViewEx.RepeatItemsOnEachPrintedPage) option |= 32;
			
				
			return option;
		}

		internal SxViewEx9Record(SxView pivotFormat)
		{
            
            this.Identifier = 0x810;
            this.Length = 16;
			string gt = pivotFormat._grandTotalName;
			if(gt != null)
			{
				Length += (short)BiffStringHelper.StringBytesLength(gt);
			}
			else
			{
				// Without a grand total name, the body still gets one more byte, which stays zero.
				Length += 1;
			}
			this.data = new byte[Length];
			
			// Bytes 0 and 1 are fixed constants. Bytes 2 to 7 stay zero.
			data[0] = 0x10;
			data[1] = 0x08;

			int option = ToOption(pivotFormat);
			// The full 4-byte option word fills bytes 8 to 11.
			System.Array.Copy(BitConverter.GetBytes(option), 0 , data , 8 , 4);

			System.Array.Copy(BitConverter.GetBytes(PivotTableFormatTypeToValue(pivotFormat.AutoFormatType)), 0 , data ,12, 2);

			if(gt != null)
			{
				// Offset 14 holds the name's character count. Only two bytes of the int are
				// copied.
				System.Array.Copy(BitConverter.GetBytes(gt.Length), 0 , data ,14, 2);

				BiffStringHelper.WriteStringWithoutSize(data, 16, gt);
			}
		}
        /// <summary>
        /// Report1 to Report10 map to 4096 to 4105, and Table1 to Table10 map to 4106 to 4115. None
        /// maps to 4117, so no case yields 4116. For example, Table3 gives 4108.
        /// </summary>
        static int PivotTableFormatTypeToValue(PivotTableAutoFormatType type)
        {
            switch (type)
            {
                case PivotTableAutoFormatType.Report1:
                    return 4096;
                case PivotTableAutoFormatType.Report2:
                    return 4097;

                case PivotTableAutoFormatType.Report3:
                    return 4098;

                case PivotTableAutoFormatType.Report4:
                    return 4099;

                case PivotTableAutoFormatType.Report5:
                    return 4100;

                case PivotTableAutoFormatType.Report6:
                    return 4101;

                case PivotTableAutoFormatType.Report7:
                    return 4102;


                case PivotTableAutoFormatType.Report8:
                    return 4103;

                case PivotTableAutoFormatType.Report9:
                    return 4104;

                case PivotTableAutoFormatType.Report10:
                    return 4105;

                case PivotTableAutoFormatType.Table1:
                    return 4106;

                case PivotTableAutoFormatType.Table2:
                    return 4107;

                case PivotTableAutoFormatType.Table3:
                    return 4108;

                case PivotTableAutoFormatType.Table4:
                    return 4109;

                case PivotTableAutoFormatType.Table5:
                    return 4110;

                case PivotTableAutoFormatType.Table6:
                    return 4111;

                case PivotTableAutoFormatType.Table7:
                    return 4112;

                case PivotTableAutoFormatType.Table8:
                    return 4113;

                case PivotTableAutoFormatType.Table9:
                    return 4114;

                case PivotTableAutoFormatType.Table10:
                    return 4115;

                case PivotTableAutoFormatType.None:
                    return 4117;

                case PivotTableAutoFormatType.Classic:
                    return 1;

                // Any value not listed, including Classic, is written as 1.
                default:
                    return 1;//would be the 'CLASSIC'
            }

        }
	}

}
