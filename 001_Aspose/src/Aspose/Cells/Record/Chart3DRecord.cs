/*
 * Builds the 14-byte BIFF record 0x103A holding a chart's 3D view settings: six unsigned 16-bit
 * values at offsets 0 to 10, then an option byte at 12. The constructor writes default values and
 * each setter overwrites one field. SetChart copies all fields from a Chart and rebuilds the
 * option byte.
 */
using System;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
    internal class Chart3DRecord:BIFFRecord
    {
        internal Chart3DRecord()
        {
            Identifier = 0x103A;
            Length = 14;
            data = new byte[Length];
            data[0] = 20;
            data[2] = 15;
            data[4] = 30;
            data[6] = 100;
            data[8] = 100;
            data[10] = 150;
        }

        /// <summary>
        /// Each setter writes the low 16 bits of its argument, so a negative value wraps; for
        /// example, -10 becomes 65526.
        /// </summary>
        internal void SetRotation(int rotation)
        {
            Array.Copy(BitConverter.GetBytes((ushort)rotation), 0, data, 0, 2);
        }
        internal void SetElevation(int elevation)
        {
            Array.Copy(BitConverter.GetBytes((ushort)elevation), 0, data, 2, 2);
        }

        internal void SetPerspective(int perspective)
        {
            Array.Copy(BitConverter.GetBytes((ushort)perspective), 0, data, 4, 2);
        }

        internal void SetHeight(int height)
        {
            Array.Copy(BitConverter.GetBytes((ushort)height), 0, data, 6,2);
        }

        internal void SetDepthPercent(int depthPercent)
        {
            Array.Copy(BitConverter.GetBytes((ushort)depthPercent), 0, data, 8,2);
        }

        internal void SetGap(int gap)
        {
            Array.Copy(BitConverter.GetBytes((ushort)gap), 0, data, 10,2);
        }

        /// <summary>
        /// Starts the option byte at 20, with bits 0x04 and 0x10 set. It then clears 0x04 when auto
        /// scaling is off, sets 0x01 without right-angle axes, and sets 0x02 for the listed
        /// clustered and shaped bar and column types. It clears 0x10 for 3D pie types and sets 0x20
        /// for 2D walls and gridlines. For example, a Pie3D chart with auto scaling off and
        /// right-angle axes ends with 0.
        /// </summary>
        internal void SetChart(Chart chart)
        {
            byte flags=20;
            SetRotation(chart.RotationAngle);
            SetElevation(chart.Elevation);
            // The chart's perspective value is stored doubled.
            SetPerspective(chart.Perspective * 2);
            SetHeight(chart.HeightPercent);
            SetDepthPercent(chart.DepthPercent);
            SetGap(chart.GapDepth);

            flags = 20;
            if (!chart.AutoScaling)
            {
                flags &= 0xFB;
            }
            if (!chart.RightAngleAxes)
            {
                flags |= 1;
            }

            switch (chart.Type)
            {
                case Aspose.Cells.Charts.ChartType.Bar3DClustered:
                case Aspose.Cells.Charts.ChartType.Column3DClustered:
                case Aspose.Cells.Charts.ChartType.Cone:
                case Aspose.Cells.Charts.ChartType.ConicalBar:
                case Aspose.Cells.Charts.ChartType.Cylinder:
                case Aspose.Cells.Charts.ChartType.CylindricalBar:
                case Aspose.Cells.Charts.ChartType.Pyramid:
                case Aspose.Cells.Charts.ChartType.PyramidBar:
                    flags |= 2;
                    break;
                case Aspose.Cells.Charts.ChartType.Pie3D:
                case Aspose.Cells.Charts.ChartType.Pie3DExploded:
                    flags &= 0xEF;
                    break;
            }
            if (chart.WallsAndGridlines2D)
            {
                flags |= 0x20;
            }
            this.data[12] = flags;
        }
    }
}
