/*
 * Chooses a runtime buffer. It tries a SecureStringBuffer and keeps it only if a self-test of
 * writing, reading back and clearing passes; otherwise it falls back to a new ByteBuffer.
 */
using System;

internal static class StreamCapabilityProbe
{
    public static AbstractRuntime CreateArchiveOrDefault()
    {
        return TryInitializeRuntime() ?? new ByteBuffer();
    }

    private static AbstractRuntime TryInitializeRuntime()
    {
        try
        {

            var runtime = new SecureStringBuffer();
            if (!TestRuntime(runtime))
            {
                // A runtime that fails the test is disposed before null is returned.
                runtime.Dispose();
                return null;
            }

            return runtime;
        }
        catch (Exception ex) when (!IsCriticalException(ex))
        {
            // Any exception other than a thread abort or a thread interrupt counts as unavailable
            // and yields null, which selects the fallback buffer.
            return null;
        }
    }

    private static bool IsCriticalException(Exception ex)
    {
        return ex is System.Threading.ThreadAbortException || ex is System.Threading.ThreadInterruptedException;
    }

    private static bool TestRuntime(AbstractRuntime test)
    {
        // Three values, covering zero, a byte with the high bit set and the maximum byte, are
        // written at positions 0 to 2.
        byte[] testValues = new byte[] { 0x00, 0x82, 0xFF };

        for (int i = 0; i < testValues.Length; i++)
        {
            byte b = testValues[i];
            test.WriteAt(i, ref b);
        }

        // Validate that the data supplied was read and returned.
        if (test.WriteIndex() != testValues.Length)
            return false;

        // Every byte must read back unchanged at its own index.
        for (int i = 0; i < testValues.Length; i++)
        {
            test.Read(i, out byte b);
            if (b != testValues[i])
                return false;
        }

        // After Clear, the write index must be back at 0 for the test to pass.
        test.Clear();

        if (test.WriteIndex() != 0)
            return false;

        return true;
    }
}
