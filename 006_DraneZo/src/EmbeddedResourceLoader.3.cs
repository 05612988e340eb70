/*
 * Creates one shared im runtime on demand and wraps it in a fresh Invoker on each request. On the
 * first creation it runs an initializer on a manifest resource stream that is passed through
 * hj.aehf with an ASCII key.
 */
using System.IO;

internal static class EmbeddedResourceLoader
{
    private static im runtime;

    /// <summary>
    /// ThreadStatic gives each thread its own cached stream, while runtime is shared by all
    /// threads.
    /// </summary>
    [System.ThreadStatic]
    private static Stream resourceStream;

    public static string GetResourceName()
    {
        return StringTable.bcuv(515999652);
    }

    public static Stream GetResourceStream()
    {
        if (resourceStream == null)
        {
            byte[] key = System.Text.Encoding.ASCII.GetBytes("RESOURCE_KEY_PLACEHOLDER");
            resourceStream = hj.aehf(typeof(EmbeddedResourceLoader).Assembly.GetManifestResourceStream("fc5ea7c504734c2e998db243e1eedd3e"), key, GetResourceName());
        }
        return resourceStream;
    }

    internal static void RunInitializer(Invoker invoker)
    {
        GetInstance().acoj(GetResourceStream(), ".%m?0V51#e", new object[1] { invoker });
    }

    /// <summary>
    /// Synchronized on a static method locks on the type, so two threads cannot both see runtime as
    /// null and create it twice.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public static Invoker GetInstance()
    {
        bool created = false;
        if (runtime == null)
        {
            runtime = new im();
            created = true;
        }
        Invoker invoker = new Invoker(runtime);
        if (created)
        {
            // RunInitializer calls GetInstance again on the same thread; the lock is reentrant,
            // and runtime is already set, so the initializer does not run a second time.
            RunInitializer(invoker);
        }
        return invoker;
    }
}
