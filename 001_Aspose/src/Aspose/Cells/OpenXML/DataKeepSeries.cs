/*
 * Holds a lazily created list. GetInternalExtLst returns it as is, possibly null, while ExtLst
 * creates it on first read so callers can always add to it.
 */
using System.Collections;
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
	internal class DataKeepSeries
	{
        private ArrayList _ExtLst = null;

        internal ArrayList GetInternalExtLst()
        {
            return _ExtLst;
        }
        internal ArrayList ExtLst
        {
            get
            {
                if (_ExtLst == null)
                {
                    _ExtLst = new ArrayList();
                }
                return _ExtLst;
            }
        }
	}
}
