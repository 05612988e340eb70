/*
 * Contract that maps one byte array to another in a single call.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IByteTransform4
{
    byte[] Transform(byte[] data);
}
