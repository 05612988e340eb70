/*
 * Groups the rich format property keys, the rich styles and the differential styles of a
 * workbook's rich data. The constructor creates all three lists empty, so a new sheet can be
 * indexed and iterated at once. FormattedNumberValue looks its style up by position in the rich
 * style list.
 */
using System.Collections.Generic;

namespace Aspose.Cells.RichDatas
{
	internal class RichStyleSheet
	{
		internal List<RichValueKey> _RichFormatProperties;
        internal List<RichStyle> _richStyles;
        internal List<Style> _dxfs;
        internal RichStyleSheet()
        {
            _RichFormatProperties = new List<RichValueKey>();
            _richStyles = new List<RichStyle>();
            _dxfs = new List<Style>();
        }

        internal int AddCopy(int index)
        {

            return index;
        }

        internal void Copy(RichStyleSheet source, CopyOptions options)
        {
            foreach (var item in source._RichFormatProperties)
            {
            }
            foreach (var item in source._dxfs)
            {
            }
            foreach (var item in source._richStyles)
            {
            }
        }
    }
}
