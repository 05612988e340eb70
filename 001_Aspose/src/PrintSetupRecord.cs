/*
 * Tagged block 4130 with a 10-byte default payload whose byte 8 is 15.
 */
using System;

internal sealed class PrintSetupRecord : TaggedBlock
{
    internal PrintSetupRecord()
    {
        SetTag(4130);
    }

    internal void InitializeDefaults()
    {
        SetSize(10);
        Data = new byte[10];
        Data[8] = 15;
    }

    /// <summary>
    /// Writes size as 16 bits into bytes 6 and 7, so Data must already exist.
    /// </summary>
    internal void SetSizeField(int size)
    {
        Array.Copy(BitConverter.GetBytes((ushort)size), 0, Data, 6, 2);
    }
}
