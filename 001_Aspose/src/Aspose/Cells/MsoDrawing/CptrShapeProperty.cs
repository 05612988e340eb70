/*
 * Orders ShapeProperty objects by the low 14 bits of Id, ignoring higher bits. The values fit in
 * 14 bits, so the subtraction cannot overflow.
 */
using System.Collections.Generic;

namespace Aspose.Cells.MsoDrawing
{
    internal class CptrShapeProperty : System.Collections.IComparer
    {
        #region IComparer

        int System.Collections.IComparer.Compare(object x, object y)
        {
            int xid = ((ShapeProperty)x).Id & 0x3FFF;
            int yid = ((ShapeProperty)y).Id & 0x3FFF;
            return xid - yid;
        }

        #endregion
    }
}
