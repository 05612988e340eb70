/*
 * Tagged record whose payload is built from one or two cell indices written into a fixed byte
 * template.
 */
using Aspose.Cells.Charts;
using System;
namespace Aspose.Cells
{
    internal sealed class DisplayUnitLabelFontRecord : TaggedBlock
    {
        internal DisplayUnitLabelFontRecord()
        {
            base.SetTag(2138);
        }

        /// <summary>
        /// With both arguments set (not -1), the payload is 16 bytes with first at offset 10 and
        /// second at offset 14. Otherwise it is 12 bytes with the one that is set at offset 10.
        /// Each value is cast to ushort, so only its low 16 bits are kept; if both are -1 the
        /// stored value is 65535.
        /// </summary>
        internal void SetCellReference(int first, int second)
        {
            if (first != -1 && second != -1)
            {
                base.SetSize(16);
                this.Data = new byte[]
                {
                    90,
                    8,
                    0,
                    0,
                    9,
                    0,
                    2,
                    0,
                    1,
                    0,
                    0,
                    0,
                    1,
                    0,
                    0,
                    0
                };
                global::System.Array.Copy(global::System.BitConverter.GetBytes((ushort)first), 0, this.Data, 10, 2);
                global::System.Array.Copy(global::System.BitConverter.GetBytes((ushort)second), 0, this.Data, 14, 2);
                return;
            }
            // For example, first = -1 and second = 7 stores 7 in the short form.
            int value = (first == -1) ? second : first;
            base.SetSize(12);
            this.Data = new byte[]
            {
                90,
                8,
                0,
                0,
                9,
                0,
                1,
                0,
                1,
                0,
                5,
                0
            };
            global::System.Array.Copy(global::System.BitConverter.GetBytes((ushort)value), 0, this.Data, 10, 2);
        }
    }
}
