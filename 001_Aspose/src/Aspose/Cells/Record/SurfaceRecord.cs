/*
 * Holds the two-byte option body of a surface chart record. Byte 0 starts at 1, SetSurfaceInfo
 * clears it for the two wireframe surface types, then ORs in 0x02 when the group has 3D shading,
 * so it ends as 0, 1, 2 or 3.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Xls;
using Aspose.Cells.Utility;
using Aspose.Cells.Crypto;
using Aspose.Cells.Errors;
using Aspose.Cells.Internal.Core;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.Services;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// Summary description for SurfaceRecord.
    /// </summary>
    internal class SurfaceRecord : BIFFRecord
    {
        internal SurfaceRecord()
        {
            this.Identifier = 0x103F;
            Length = 0x02;
            data = new byte[2];
            data[0] = 0x01;
        }

        internal void SetSurfaceInfo(ChartType type, ChartGroup group)
        {
            switch (type)
            {
                case ChartType.SurfaceWireframe3D:
                case ChartType.SurfaceContourWireframe:
                    data[0] = 0x00;
                    break;
            }
            if (group.Has3DShading)
                data[0] |= 0x02;
        }
    }
}
