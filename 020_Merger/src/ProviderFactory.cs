using System;
using System.Threading;

#pragma warning disable
internal static class ProviderFactory
{
    public static IByteStore CreateProvider()
    {
        return TryCreateSecureStore() ?? new ByteBuffer();
    }

    private static IByteStore TryCreateSecureStore()
    {
        try
        {
            var store = new SecureByteStore();
            if (!SelfTest(store))
            {
                store.Dispose();
                return null;
            }

            return store;
        }
        catch (Exception exception) when (!IsCritical(exception))
        {
            return null;
        }
    }

    private static bool IsCritical(Exception exception)
    {
        return exception is ThreadAbortException || exception is ThreadInterruptedException;
    }

    private static bool SelfTest(IByteStore store)
    {
        var expected = new byte[]
        {
            0,
            130,
            255
        };
        for (var index = 0; index < expected.Length; index++)
        {
            var value = expected[index];
            store.WriteAt(index, ref value);
        }

        if (store.Count != expected.Length) return false;
        for (var index = 0; index < expected.Length; index++)
        {
            store.ReadAt(index, out var actual);
            if (actual != expected[index]) return false;
        }

        store.Clear();
        if (store.Count != 0) return false;
        return true;
    }
}
