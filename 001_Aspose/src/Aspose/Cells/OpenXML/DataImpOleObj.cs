/*
 * Extends the imported object record with the settings read for an embedded or linked OLE object,
 * its parsed formula bytes and a slot for the resulting OleObject.
 */
using Aspose.Cells.Diagram;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.OpenXML
{
    internal class DataImpOleObj : DataImpObject
    {
        internal string ProgId = null;

        internal string Link = null;

        internal bool OleUpdate = false;

        internal bool DvAspect = false;

        internal bool AutoLoad = false;

        internal bool isLink = false;

        internal byte[] formula = null;

        internal OleObject OleObject = null;

        internal DataImpOleObj(bool alternate)
            : base(alternate)
        {

        }
    }
}
