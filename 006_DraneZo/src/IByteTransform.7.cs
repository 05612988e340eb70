/*
 * A single method that maps one byte array to another byte array.
 */
using System.Drawing.Imaging;

internal interface IByteTransform
{
    byte[] Transform(byte[] data);
}
