/*
 * Byte-to-byte transform: takes a byte array and returns a transformed array.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo.Text;
internal interface IDataTransform
{
byte[] Transform(byte[] data);
}
