//BIFF文档相关属性

using System;
using System.Text;

namespace Aspose.Cells.Record
{

	internal class Window1Record : BIFFRecord
	{
		/// <summary>
		/// Builds an 18-byte workbook window body from the WorkbookView. Window position and size
		/// go as 16-bit values at 0 to 6 and option flags in byte 8. The active tab goes at 10, the
		/// first visible tab at 12 and the tab bar width at 16.
		/// </summary>
		internal Window1Record(WorkbookView v)
		{
			this.Identifier = 0x003D;
			this.Length = 18;
			this.data = new byte[18] ;

			Array.Copy(BitConverter.GetBytes((ushort)v.m_WindowLeft),0,this.data,0,2);
			Array.Copy(BitConverter.GetBytes((ushort)v.m_WindowTop),0,this.data,2,2);
			Array.Copy(BitConverter.GetBytes((ushort)v.m_WindowWidth),0,this.data,4,2);
			Array.Copy(BitConverter.GetBytes((ushort)v.m_WindowHeight),0,this.data,6,2);
			this.data[14] = 0x01;
			this.data[16] = 0x58;
			this.data[17] = 0x02;
			Array.Copy(BitConverter.GetBytes((ushort)(v.m_activeTab)),0,this.data,10,2);
			Array.Copy(BitConverter.GetBytes((ushort)v.m_FirstVisibleTab),0,this.data,12,2);
			Array.Copy(BitConverter.GetBytes((ushort)v.m_tabWidth),0,this.data,16,2);

            // Byte 8 flags are 0x01 for any visibility other than 0, 0x02 minimized, 0x08 and 0x10
            // for the horizontal and vertical scroll bars, and 0x20 for sheet tabs. The setters
            // below toggle the same bits.
            if((int)v.m_Visibility != 0)//xlsHidden=1
				this.data[8] |= 0x01;

			if(v.m_isMinimized)
				this.data[8] |= 0x02;// fMinimized

            if (v.m_showHScrollBar)
                this.data[8] |= 0x08;

            if (v.m_showVScrollBar)
                this.data[8] |= 0x10;

            if (v.m_IsSheetTabsShown)
                this.data[8] |= 0x20;
		}

		/// <summary>
		/// Replaces the active tab index stored at 10.
		/// </summary>
		internal void SetSelect(ushort i)
		{
			Array.Copy(BitConverter.GetBytes(i), 0, this.data, 10, 2);
		}

        internal void SetHScrollBar(bool showHScrollBar)
        {
            if (showHScrollBar)
                this.data[8] |= 0x08;
            else
                this.data[8] &= 0xf7;
        }

        internal void SetVScrollBar(bool showVScrollBar)
        {
            if (showVScrollBar)
                this.data[8] |= 0x010;
            else
                this.data[8] &= 0xef;
        }

        /// <summary>
        /// Also rewrites the first visible tab at 12 from the low 2 bytes of the int.
        /// </summary>
        internal void SetSheetTab(bool isTabShown, int firstVisibleTab)
        {
            if (isTabShown)
                this.data[8] |= 0x020;
            else
                this.data[8] &= 0xdf;

            Array.Copy(BitConverter.GetBytes(firstVisibleTab), 0, this.data, 12, 2);
        }
	}
}
