/*
 * Wraps a buffer's bytes in a single public array field.
 */
using System.Diagnostics.CodeAnalysis;

internal sealed class ByteBuffer
{
    public byte[] Data;
}
