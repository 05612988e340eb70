/*
 * Holds a single public byte array, with no behavior or checks.
 */
using System.Resources;

internal sealed class BinaryPayload
{
    public byte[] Bytes;
}
