/*
 * Byte store indexed by int or long that loads from a Stream, whole or over a range, and also
 * carries ISizeInfo.
 */
using System.IO;

internal interface IByteBuffer : ISizeInfo
{
    byte this[int arg0]
    {
        get;
        set;
    }

    byte this[long arg0]
    {
        get;
        set;
    }

    void Load(Stream arg0);

    void LoadRange(Stream arg0, long arg1, long arg2);

    int ReadFrom(Stream arg0, long arg1, long arg2);
}
