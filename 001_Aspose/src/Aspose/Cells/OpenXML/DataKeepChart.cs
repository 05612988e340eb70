/*
 * Chart-level values kept from a loaded file, with an extension list created on demand.
 */
using Aspose.Cells.Drawing;
using System.Collections;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepChart
    {
        internal string MC_AlternateContent=null;
        internal string PivotFmts = null;
        private ArrayList _ExtLst = null;

        /// <summary>
        /// Returns the list without creating it, so null means no extension list was kept; ExtLst
        /// instead creates an empty list on first read.
        /// </summary>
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

        internal DataFont ChartFontInfo=null;
    }
}
