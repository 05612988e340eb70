/*
 * Checks that the first four bytes of the array, read as ASCII, match an expected signature and
 * throws a file-format CellsException if they do not; otherwise it reads four integers, in order,
 * into the public fields.
 */
using System.Runtime.CompilerServices;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using Aspose.Cells;

internal sealed class BinaryHeader3
{
    public int FirstField;
    
    public int SecondField;
    
    public int ThirdField;
    
    public int FourthField;
    
    public BinaryHeader3(byte[] data)
    {
        if (Encoding.ASCII.GetString(data, 0, 4) != StringTable.Get(-301357597))
        {
            throw new CellsException(ExceptionType.FileFormat, StringTable.Get(-301357608));
        }
        int offset = 4;
        // ByteDecoder.ReadInt advances offset and remaining by reference, so the four reads must
        // stay in this order.
        int remaining = 20;
        ByteDecoder.ReadInt(data, ref offset, ref remaining, ref FirstField);
        ByteDecoder.ReadInt(data, ref offset, ref remaining, ref SecondField);
        ByteDecoder.ReadInt(data, ref offset, ref remaining, ref ThirdField);
        ByteDecoder.ReadInt(data, ref offset, ref remaining, ref FourthField);
    }
}
