/*
 * Decrypts an embedded manifest resource with a key taken from ResourceStrings and caches the
 * stream on first use. It hands that stream to a HandlerTable loader the first time a table is
 * acquired.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class ResourceLoader
{
    private static ProfileSettings settings;
    /// <summary>
    /// Marked ThreadStatic, so each thread decrypts and keeps its own stream, while settings is
    /// shared by all threads.
    /// </summary>
    [ThreadStatic]
    private static Stream resourceStream;

    public static string GetResourceKey()
    {
        return ResourceStrings.dgc(1061112572);
    }

    public static Stream GetResourceStream()
    {
        if (resourceStream == null)
        {
            resourceStream = StreamDecryptor.DecryptStream(
                typeof(ResourceLoader).Assembly.GetManifestResourceStream("19f8a98bdf754feec1e11dea4b28dd30"),
                new byte[]{ },
                GetResourceKey());
        }
        return resourceStream;
    }

    internal static void InvokeLoader(HandlerTable handlers)
    {
        AcquireLoader().doq(GetResourceStream(), "", new object[] { handlers });
    }

    /// <summary>
    /// Synchronized on the type. The first call creates settings and runs InvokeLoader. Its nested
    /// AcquireLoader call finds settings already set, so it returns a second table without
    /// recursing, and the first table is passed to doq.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static HandlerTable AcquireLoader()
    {
        bool init = false;
        if (settings == null)
        {
            settings = new ProfileSettings();
            init = true;
        }
        HandlerTable result = new HandlerTable(settings);
        if (init)
        {
            InvokeLoader(result);
        }
        return result;
    }
}
