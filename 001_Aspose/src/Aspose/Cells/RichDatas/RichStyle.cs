/*
 * A rich style holding a differential format index, where -1 means none, and a list of format
 * property values that starts empty.
 */
using System.Collections.Generic;

namespace Aspose.Cells.RichDatas
{
	internal class RichStyle
    {
        internal int _dxfid;
        internal List<RichFormatPropertyValue> _properties;
        internal RichStyle()
        {
            _dxfid = -1;
            _properties = new List<RichFormatPropertyValue>();
        }
        internal void Copy(RichStyle source, CopyOptions copyOptions)
        {

        }
    }
}
