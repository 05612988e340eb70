/*
 * Decrypts an embedded resource into a per-thread stream and, once per process, creates a shared
 * ResourceKeyTable and runs an initializer over that stream.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;

internal static class ResourceLoader2
{
    public static string ResourceName()
    {
        return StringTable.Get(-301358362);
    }

    public static System.IO.Stream OpenResourceStream()
    {
        // The stream field is ThreadStatic, so each thread decrypts once and then reuses its own
        // stream.
        if (independentTempaltestream == null)
        {
            independentTempaltestream = ResourceDecryptor.Decrypt(typeof(ResourceLoader2).Assembly.GetManifestResourceStream("aa8f855fdf0c47ff8e5612cc37054087"), Encoding.ASCII.GetBytes("RESOURCE-KEY-PLACEHOLDER"), ResourceName());
        }
        return independentTempaltestream;
    }

    static ResourceKeyTable independenttemplatevaluerule;
    [ThreadStatic]
    static System.IO.Stream independentTempaltestream;

    internal static void RunInitializer(Context2 context)
    {
        object[] args = new object[1];
        args[0] = context;
        GetInstance().Invoke(OpenResourceStream(), "hWa=km-X6/", args);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static Context2 GetInstance()
    {
        bool flag = false;
        if (independenttemplatevaluerule == null)
        {
            independenttemplatevaluerule = new ResourceKeyTable();
            flag = true;
        }
        Context2 g = new Context2(independenttemplatevaluerule);
        // Only the creating call runs RunInitializer, which calls GetInstance again. The
        // Synchronized lock is reentrant and the table already exists, so that inner call just
        // returns a new Context2.
        if (flag)
        {
            RunInitializer(g);
        }
        return g;
    }
}
