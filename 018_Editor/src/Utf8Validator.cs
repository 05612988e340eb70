/*
 * Records whether the data holds any byte from 128 to 191, the UTF-8 continuation pattern
 * 10xxxxxx. The scan stops at the first such byte.
 */
using System.Dynamic;
using System.Security.Cryptography;
using GalnoRas.Editor;

internal sealed class Utf8Validator
{
    private bool hasContinuationBytes;
    private readonly byte[] bytes;
    private int[] offsets;

    internal Utf8Validator(byte[] data)
    {
        for (int index = 0; index < data.Length; index++)
        {
            if (data[index] >= 128 && data[index] < 192) { hasContinuationBytes = true; break; }
        }
        bytes = data;
    }
}
