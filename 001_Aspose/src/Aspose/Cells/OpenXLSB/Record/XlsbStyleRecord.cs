/*
 * Writes a cell style record (type 48): the XF id, a built-in flag, the built-in id, a level byte
 * and the full style name.
 */
using Aspose.Cells.OpenXML;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbStyleRecord : XlsbRecord
    {
        internal XlsbStyleRecord()
        {
            identifier = 48;
        }
        internal void SetStyle(DataCellStyle style)
		{
			String name = style.Name;
			this.data = new byte[12 + name.Length * 2];
			int tmp = 0;
			// A suffix after the last '_' that is at most 3 characters, numeric and without '.'
			// becomes the level and is cut off for the built-in lookup. For example, "Name_12"
			// gives level 12 and looks up "Name". An underscore at position 0 is ignored.
			int index = name.LastIndexOf('_');
			if(index != -1  && index != 0)
			{
				String iLevel = name.Substring(index + 1);
				if(name.Length - index - 1 < 4 && NumberHelper.IsInvariantCultureNumber(iLevel))
				{
					if(iLevel.IndexOf('.') == -1)
					{
						tmp = int.Parse(iLevel);
						name = name.Substring(0, index);
					}
				}
			}
			int builtIn = XlsbUtil.ToStyleBuiltId(name);
			Array.Copy(BitConverter.GetBytes(style.XfId), 0, this.data, 0, 4);
			int grbit = 0;
			if(builtIn != -1)
			{
				grbit |= 1;
			}
			this.data[4] = (byte)grbit;
			if(builtIn != -1)
			{
				this.data[6] = (byte)builtIn;
			}
			this.data[7] = (byte)tmp;
			int offset = 8;
			// The name written here is the original style.Name, with any suffix included.
			offset = XlsbHelper.WriteXLNullableWideString(this.data, offset, style.Name);
		}
    }
}
