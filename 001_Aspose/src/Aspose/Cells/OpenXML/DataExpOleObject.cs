/*
 * Holds the values exported for one OLE object: ids, relationship ids, the embedded file name and
 * a flag, with no logic of its own.
 */
using Aspose.Cells.Drawing;

namespace Aspose.Cells.OpenXML
{
    internal class DataExpOleObject
    {
        internal OleObject OleObj;
        internal string ShapeId;
        internal string RId;
        internal string ImageRId;
        internal string EmbededFileName;
        internal int SpId;
        internal bool ForceBin;
    }
}
