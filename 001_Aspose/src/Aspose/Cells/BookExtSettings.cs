/*
 * Holds a workbook extension settings record made of four fields: an Options bit field, two
 * optional single-byte settings and a body length Cb. LoadBinary reads a record body, while
 * ToBinary writes a four-byte header followed by a body that uses the same field offsets. Copy
 * duplicates all four fields from one instance to another.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
    internal class BookExtSettings
    {
        internal int Options;

        internal byte Conditional11Option = 0x1e;

        internal byte Conditional12Option;

        internal int Cb = 0x15;

        internal void Copy(BookExtSettings source)
        {
            this.Options = source.Options;
            this.Conditional11Option = source.Conditional11Option;
            this.Conditional12Option = source.Conditional12Option;
            this.Cb = source.Cb;
        }

        /// <summary>
        /// Expects the body without its header: Cb at byte 12 and Options at byte 16. The byte at
        /// 20 or 21 is read only when Cb exceeds that offset.
        /// </summary>
        internal void LoadBinary(byte[] record)
        {
            this.Cb = (int) record[12];
            this.Options = BitConverter.ToInt32(record, 0x10);
            if (this.Cb > 20)
            {
                this.Conditional11Option = record[20];
            }
            if (this.Cb > 0x15)
            {
                this.Conditional12Option = record[0x15];
            }
        }

        internal byte[] ToBinary()
        {
            // The default Cb of 21 gives 25 bytes: the header at 0 to 3, Options at 20 to 23 and
            // Conditional11Option at 24. Conditional12Option is left out because 21 is not above
            // 21.
            byte[] dst = new byte[this.Cb + 4];
            dst[0] = 0x63;
            dst[1] = 8;
            dst[2] = (byte) this.Cb;
            int num = 4;
            dst[num] = 0x63;
            dst[num + 1] = 8;
            dst[num + 12] = (byte) this.Cb;
            Array.Copy(BitConverter.GetBytes(this.Options), 0, dst, num + 0x10, 4);
            if (this.Cb > 20)
            {
                dst[num + 20] = this.Conditional11Option;
            }
            if (this.Cb > 0x15)
            {
                dst[num + 0x15] = this.Conditional12Option;
            }
            return dst;
        }

        internal bool HidePivotList
        {
            get
            {
                return ((this.Options & 2) != 0);
            }
            set
            {
                if (value)
                {
                    this.Options |= 2;
                }
                else
                {
                    // -3 is ~2, so this clears only bit 1.
                    this.Options &= -3;
                }
            }
        }

        internal bool FilterPrivacy
        {
            get
            {
                return ((this.Options & 4) != 0);
            }
            set
            {
                if (value)
                {
                    this.Options |= 4;
                }
                else
                {
                    // -5 is ~4, so this clears only bit 2.
                    this.Options &= -5;
                }
            }
        }
        
    }
}
