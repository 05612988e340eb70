/*
 * Picks a byte store. CreateOrDefault returns a SecureCharBuffer only after it passes a write,
 * count, read-back and clear check, and falls back to a new ByteBuffer when that check fails or
 * construction throws. A rejected buffer is disposed before the fallback.
 */
using System;
using System.Threading;

internal static class StorageProbe
{
    public static IByteReader CreateOrDefault()
    {
        return TryCreateSecure() ?? new ByteBuffer();
    }

    private static IByteReader TryCreateSecure()
    {
        SecureCharBuffer buffer = null;
        try
        {
            buffer = new SecureCharBuffer();
            if (!Verify(buffer))
            {
                buffer.Dispose();
                return null;
            }

            return buffer;
        }
        catch (Exception ex) when (!IsFatal(ex))
        {
            buffer?.Dispose();
            return null;
        }
    }

    /// <summary>
    /// Thread abort and interrupt exceptions are left to propagate; any other exception from
    /// creating or checking the buffer leads to the fallback.
    /// </summary>
    private static bool IsFatal(Exception ex)
    {
        return ex is ThreadAbortException || ex is ThreadInterruptedException;
    }

    private static bool Verify(IByteReader reader)
    {
        // Each sample byte is written at its own index and must read back unchanged at that index.
        byte[] sample = new byte[] { 0, 130, 255 };
        for (int i = 0; i < sample.Length; i++)
        {
            byte value = sample[i];
            reader.ReadByteInto(i, ref value);
        }

        if (reader.Count() != sample.Length)
        {
            return false;
        }

        for (int i = 0; i < sample.Length; i++)
        {
            byte value;
            reader.TryReadByte(i, out value);
            if (value != sample[i])
            {
                return false;
            }
        }

        // After Clear the store must report a count of zero, or it is rejected.
        reader.Clear();
        if (reader.Count() != 0)
        {
            return false;
        }

        return true;
    }
}
