/*
 * Builds bodies for record 0x0851, either from fixed byte tables selected by an index or, for a
 * font, from a header followed by the font name in UTF-16. Every builder replaces both Length and
 * data and starts the body with the identifier in little-endian order. In each one, bytes 6-7 hold
 * the body length minus 8, so keep them in step if a size changes.
 */
using System;
using System.Text;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Record
{
    /// <summary>
    /// Defines the structure and locale-specific clear text of the visible part of the axis language-specific settings group
    /// </summary>
    internal class DconRefRecord : BIFFRecord
    {
        internal DconRefRecord()
        {
            Identifier = 0x0851;
        }
        internal void SetDisplayUnitLabel()
        {
            // Example of the length rule: this 10-byte body carries 2 at offset 6.
            this.Length = 10;
            this.data = new byte[10];
            this.data[0] = 0x51;
            this.data[1] = 8;
            this.data[4] = 0x26;
            this.data[5] = 0x10;
            this.data[6] = 2;
            this.data[8] = 9;
        }
        [JavaThrows(true)]
        internal void SetDisplayUnitLabelFont(Font font)
        {
            // A null name makes Encoding.GetBytes throw. Characters in the Basic Multilingual
            // Plane take two bytes each.
            byte[] bytes = Encoding.Unicode.GetBytes(font.Name);

            // Example: a 5-character name gives 10 bytes, Length 34, and 26 at offsets 6-7.
            this.Length = (short)(24 + bytes.Length);
            this.data = new byte[this.Length];
            this.data[0] = 0x51;
            this.data[1] = 8;
            this.data[4] = 0x31;
            Array.Copy(BitConverter.GetBytes((short)(Length - 8)), 0, data, 6, 2);

            this.data[8] = 200;
            this.data[10] = 1;
            this.data[12] = byte.MaxValue;
            this.data[13] = 0x7f;
            this.data[14] = 0xbc;
            this.data[15] = 2;
            this.data[19] = 2;
            // Byte 22 holds the character count as one byte, so a name longer than 255 characters
            // keeps only the low 8 bits of its count. Byte 23 is set to 1 ahead of the UTF-16
            // bytes at offset 24.
            this.data[22] = (byte)font.Name.Length;
            this.data[23] = 1;
            Array.Copy(bytes, 0, this.data, 24, bytes.Length);
        }
        /// <summary>
        /// Picks a complete fixed body for index 1 to 6, 10 or 11; only indexes 1 and 3 depend on
        /// isDisplayUnitLabelShown. Any other index returns without touching Length or data, so
        /// whatever an earlier call left stays in place.
        /// </summary>
        internal void SetDisplayUnit(int index, bool isDisplayUnitLabelShown)
        {
            switch (index)
            {
                case 1:
                    this.Length = 40;
                    // The two index-1 tables share their first 16 bytes and differ from offset 16
                    // on.
                    if (isDisplayUnitLabelShown)
                    {
                        this.data = new byte[] { 
                    0x51, 8, 0, 0, 0x25, 0x10, 0x20, 0, 2, 2, 1, 0, 
                    0, 0, 0, 0, 0x3f, 0, 0, 0, 0xeb, 1, 0, 0, 120, 
                    0, 0, 0, 3, 2, 0, 0, 0x91, 4, 0x4d, 0, 0x80, 0x16, 
                    0xfe, 0
                 };
                        // The break and the return statements both leave the method, since no code
                        // follows the switch.
                        break;
                    }
                    this.data = new byte[] { 
                    0x51, 8, 0, 0, 0x25, 0x10, 0x20, 0, 2, 2, 1, 0, 
                    0, 0, 0, 0, 0xd6, 0xff, 0xff, 0xff, 0xb9, 0xff, 0xff, 0xff, 
                    0, 0, 0, 0, 0, 0, 0, 0, 0xd1, 0, 0x4d, 0, 0x80, 0x16, 
                    0, 0
                 };
                    return;

                case 2:
                    this.Length = 8;
                    this.data = new byte[] { 0x51, 8, 0, 0, 0x33, 0x10, 0, 0 };
                    return;

                case 3:
                    this.Length = 0x1c;
                    this.data = new byte[0x1c];
                    this.data[0] = 0x51;
                    this.data[1] = 8;
                    this.data[4] = 0x4f;
                    this.data[5] = 0x10;
                    this.data[6] = 20;
                    this.data[8] = 2;
                    this.data[10] = 2;
                    // Only bytes 20 and 24 change when the label is shown; otherwise they stay
                    // zero.
                    if (isDisplayUnitLabelShown)
                    {
                        this.data[20] = 0x13;
                        this.data[0x18] = 20;
                    }
                    return;

                case 4:
                    this.Length = 0x10;
                    this.data = new byte[0x10];
                    this.data[0] = 0x51;
                    this.data[1] = 8;
                    this.data[4] = 0x51;
                    this.data[5] = 0x10;
                    this.data[6] = 8;
                    this.data[9] = 1;
                    return;

                case 5:
                    this.Length = 0x0e;
                    this.data = new byte[0x0e];
                    this.data[0] = 0x51;
                    this.data[1] = 8;
                    this.data[4] = 0x27;
                    this.data[5] = 0x10;
                    this.data[6] = 6;
                    this.data[8] = 12;
                    return;

                case 6:
                    this.Length = 8;
                    this.data = new byte[8];
                    this.data[0] = 0x51;
                    this.data[1] = 8;
                    this.data[4] = 0x34;
                    this.data[5] = 0x10;
                    return;

                case 10:
                    this.Length = 0x1c;
                    this.data = new byte[] { 
                    0x51, 8, 0, 0, 0x31, 0, 20, 0, 200, 0, 1, 0, 
                    0xff, 0x7f, 0xbc, 2, 0, 0, 0, 0, 0x86, 0, 2, 1, 0x8b, 0x5b, 0x53, 0x4f
                 };
                    return;

                case 11:
                    this.Length = 0x12;
                    this.data = new byte[] { 
                    0x51, 8, 0, 0, 0x60, 0x10, 10, 0, 0xf9, 0x24, 5, 10, 200, 0, 1, 0, 
                    5, 0
                 };
                    return;
            }
        }
    }
}
