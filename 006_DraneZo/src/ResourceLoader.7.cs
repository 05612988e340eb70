using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Every member forwards to the shared invoker with a fixed method token and a boxed argument
/// array. Instance members pass this first, so the argument order must match what the invoked
/// method expects.
/// </summary>
internal sealed class ResourceLoader
{
    private bool initialized;

    internal static bool Enabled;

    internal static readonly Dictionary<string, ResourceEntry> Registry;

    internal string[] Values;

    internal string Label;

    internal DateTime CreatedAt;

    internal DateTime UpdatedAt;

    internal Configuration Config;

    internal List<ResourceEntry> Items;

    private static ResourceLoader instance;

    internal static SharedList<string> Cache;

    internal static SharedList<string> Lookup;

    internal static readonly NamePair[] Pairs;

    public ResourceLoader()
    {
        // The three fields are filled through Initialize, which copies the values back out of its
        // argument array.
        Initialize(ref initialized, ref Config, ref Items);
    }

    static ResourceLoader()
    {
        // This runs once, before the type is first used. If the invoke throws, the type fails to
        // initialise and every later use throws TypeInitializationException.
        ResourceInvoker invoker = ResourceHost2.GetInvoker();
        Stream stream = ResourceHost2.GetStream();
        invoker.Invoke(stream, ")(7$f.Ouol", null);
    }

    internal void ExecuteWithFlag(string pProductName, Assembly pEntryAssembly, bool pFlag)
    {
        object[] args = new object[] { this, pProductName, pEntryAssembly, pFlag };
        ResourceInvoker invoker = ResourceHost2.GetInvoker();
        Stream stream = ResourceHost2.GetStream();
        invoker.Invoke(stream, "W@0;L.Ouoo", args);
    }

    internal void Execute(string pProductName, Assembly pEntryAssembly)
    {
        object[] args = new object[] { this, pProductName, pEntryAssembly };
        ResourceInvoker invoker = ResourceHost2.GetInvoker();
        Stream stream = ResourceHost2.GetStream();
        invoker.Invoke(stream, "a=&Sk.Ouoo", args);
    }

    internal static void InitStatic()
    {
        ResourceInvoker invoker = ResourceHost2.GetInvoker();
        Stream stream = ResourceHost2.GetStream();
        invoker.Invoke(stream, ")^m6h.Ouoo", null);
    }

    private static Stream OpenStream(string pAssemblyLocation, Assembly pEntryAssembly)
    {
        object[] args = new object[] { pAssemblyLocation, pEntryAssembly };
        // A null result passes this cast. A result of another type throws InvalidCastException.
        return (Stream)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "GUP*p.OupS", args);
    }

    internal void ExecuteStream(Stream pPdfStream)
    {
        object[] args = new object[] { this, pPdfStream };
        ResourceInvoker invoker = ResourceHost2.GetInvoker();
        Stream stream = ResourceHost2.GetStream();
        invoker.Invoke(stream, "Y:(qR.Oup(", args);
    }

    internal static Configuration LoadConfiguration()
    {
        return (Configuration)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "8gl5B.Oupi", null);
    }

    internal static Configuration LoadDefaults()
    {
        return (Configuration)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "!A>uU.Ouo\"", null);
    }

    internal static Configuration CreateFromEntry(ResourceEntry pEntry)
    {
        object[] args = new object[] { pEntry };
        return (Configuration)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "-8-o%.Ounl", args);
    }

    internal bool CheckStream(Stream pPdfStream)
    {
        object[] args = new object[] { this, pPdfStream };
        // The result is unboxed to bool, so a null result throws here rather than reading as
        // false.
        return (bool)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "!A>uU.OunU", args);
    }

    internal static string ResolveName(string pConfiguration)
    {
        object[] args = new object[] { pConfiguration };
        return (string)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "A1oJc.OunY", args);
    }

    internal static bool AreEqual(string pFullFileName, string pConfiguration)
    {
        object[] args = new object[] { pFullFileName, pConfiguration };
        return (bool)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "'JD!h.Oun\\", args);
    }

    internal static bool AreEqualWithFormat(string pFullFileName, string pConfiguration, TextFormat2 pPdfFileStyle)
    {
        object[] args = new object[] { pFullFileName, pConfiguration, pPdfFileStyle };
        return (bool)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "+YPAu.OuoU", args);
    }

    internal static bool VerifyHash(byte[] pFileContent, byte[] pBytes, string pSuffix)
    {
        object[] args = new object[] { pFileContent, pBytes, pSuffix };
        return (bool)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "5VFZ?.Ouop", args);
    }

    private static Stream OpenStreamWithFlag(string pConfiguration, Assembly pEntryAssembly, bool pDemoMode)
    {
        object[] args = new object[] { pConfiguration, pEntryAssembly, pDemoMode };
        return (Stream)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "bqCV\".Ouo@", args);
    }

    private static string GetPath(string pConfiguration, Assembly pEntryAssembly)
    {
        object[] args = new object[] { pConfiguration, pEntryAssembly };
        return (string)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), ",VL]#.Ouo6", args);
    }

    private static string GetAssemblyPath(Assembly pEntryAssembly)
    {
        object[] args = new object[] { pEntryAssembly };
        return (string)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "SM)NG.Ouo6", args);
    }

    private static Stream OpenAssemblyStream(Assembly pEntryAssembly, string pConfiguration)
    {
        object[] args = new object[] { pEntryAssembly, pConfiguration };
        return (Stream)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "3A2p8.Ouo9", args);
    }

    private static Stream OpenFile(string pPath)
    {
        object[] args = new object[] { pPath };
        return (Stream)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "%PK@b.Ouo8", args);
    }

    internal static SharedList<string> CreateList(string pFileName, TextFormat2 pPdfFileStyle)
    {
        object[] args = new object[] { pFileName, pPdfFileStyle };
        return (SharedList<string>)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "?nX&_.Ouo:", args);
    }

    private static XmlNodeList SelectNodes(string configuration)
    {
        object[] args = new object[] { configuration };
        return (XmlNodeList)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "'JD!h.OupJ", args);
    }

    internal static TextFormat2 LoadFormat(string pFileName)
    {
        object[] args = new object[] { pFileName };
        return (TextFormat2)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "3\\N$9.OupN", args);
    }

    private static bool CheckUrl(string url)
    {
        object[] args = new object[] { url };
        return (bool)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "O\"W%9.OupA", args);
    }

    private static bool CheckValue(string v)
    {
        object[] args = new object[] { v };
        return (bool)ResourceHost2.GetInvoker().InvokeWithResult(ResourceHost2.GetStream(), "__3Pm.OupC", args);
    }

    /// <summary>
    /// The instance is a plain static field with no locking, so concurrent SetInstance calls are
    /// not ordered.
    /// </summary>
    private static ResourceLoader GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(ResourceLoader value)
    {
        instance = value;
    }

    private static void Initialize(ref bool pInitialized, ref Configuration pConfig, ref List<ResourceEntry> pItems)
    {
        // The ref values are boxed into the array, and the invoked method reports changes by
        // replacing the array slots.
        object[] args = new object[] { pInitialized, pConfig, pItems };
        ResourceInvoker invoker = ResourceHost2.GetInvoker();
        Stream stream = ResourceHost2.GetStream();
        try
        {
            invoker.Invoke(stream, "5U\\08.Ouom", args);
        }
        finally
        {
            pInitialized = (bool)args[0];
            pConfig = (Configuration)args[1];
            pItems = (List<ResourceEntry>)args[2];
        }
    }

    /// <summary>
    /// Immutable pair: Key comes from pSource and Value from pTarget.
    /// </summary>
    internal struct NamePair
    {
        internal readonly string Key;

        internal readonly string Value;

        internal NamePair(string pSource, string pTarget)
        {
            this.Key = pSource;
            this.Value = pTarget;
        }
    }
}
