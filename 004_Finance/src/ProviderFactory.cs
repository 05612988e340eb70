/// <summary>
/// Chooses a byte accessor: a SecureCharBuffer is used if it can be created and passes a write,
/// read and clear round trip, and otherwise a new ByteSequence is returned.
/// </summary>
internal static class ProviderFactory
{
    public static IByteAccessor CreateProvider()
    {
        return TryCreateSecureBuffer() ?? new ByteSequence();
    }

    private static IByteAccessor TryCreateSecureBuffer()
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
        catch (System.Exception ex) when (!IsCritical(ex))
        {
            // Reached for any exception except thread abort or interrupt, which IsCritical lets
            // propagate; the buffer may still be null at this point.
            buffer?.Dispose();
            return null;
        }
    }

    private static bool IsCritical(System.Exception exception)
    {
        if (!(exception is System.Threading.ThreadAbortException) && !(exception is System.Threading.ThreadInterruptedException))
        {
            return false;
        }
        return true;
    }

    private static bool Verify(IByteAccessor accessor)
    {
        byte[] pattern = new byte[3] { 0, 130, byte.MaxValue };
        for (int i = 0; i < pattern.Length; i++)
        {
            byte input = pattern[i];
            accessor.WriteByte(i, ref input);
        }
        // After the three writes, Clear must report 3 and the same bytes must read back. After one
        // more Clear, a further Clear must then report 0.
        if (accessor.Clear() != pattern.Length)
        {
            return false;
        }
        for (int j = 0; j < pattern.Length; j++)
        {
            byte output;
            accessor.ReadByte(j, out output);
            if (output != pattern[j])
            {
                return false;
            }
        }
        accessor.Clear();
        if (accessor.Clear() != 0)
        {
            return false;
        }
        return true;
    }
}
