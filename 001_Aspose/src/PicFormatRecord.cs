/*
 * Builds a 14-byte record with tag 4156. Byte 0 holds 1, 2 or 3 for Stretch, Stack or
 * StackAndScale, and any other type leaves it 0. Bytes 2 to 5 take the first two bytes of two
 * option values, and bytes 6 to 13 take Scale.
 */
using Aspose.Cells.Drawing;

internal sealed class PicFormatRecord : TaggedBlock
{
    // Constructors
    internal PicFormatRecord(PicFormatOption option)
    {
        this.SetTag(4156);
        this.SetSize(14);
        this.Data = new byte[this.GetSize()];
        switch (option.Type)
        {
            case FillPictureType.Stretch:
                this.Data[0] = 1;
                break;
            case FillPictureType.Stack:
                this.Data[0] = 2;
                break;
            case FillPictureType.StackAndScale:
                this.Data[0] = 3;
                break;
        }

        // BitConverter uses the machine byte order, and only the first two bytes of each value are
        // copied. Byte 1 stays zero.
        System.Array.Copy(System.BitConverter.GetBytes(option.cedb), 0, this.Data, 2, 2);
        System.Array.Copy(System.BitConverter.GetBytes(option.cedc()), 0, this.Data, 4, 2);
        System.Array.Copy(System.BitConverter.GetBytes(option.Scale), 0, this.Data, 6, 8);
    }
}
