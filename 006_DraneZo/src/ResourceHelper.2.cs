using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Apart from SetCurrent and GetCurrent, every member forwards to the embedded invoker, passing the
/// embedded resource stream, an entry name and the arguments packed in a fixed order.
/// </summary>
internal sealed class ResourceHelper
{
    #region Fields
    private bool initialized;
    internal static bool isEnabled;
    internal static readonly Dictionary<string, PageLayoutMode> entryCache;

    internal string[] searchPaths;
    internal string baseDirectory;
    internal DateTime createdAt;

    internal DateTime modifiedAt;

    internal SerializationOptions options;

    internal List<PageLayoutMode> items;
    private static ResourceHelper current;

    internal static ResourceList<string> nameList;
    internal static ResourceList<string> extraNameList;

    internal static readonly StringPair[] pairs;
    #endregion

    #region Constructors

    public ResourceHelper()
    {
        // The instance fields are filled through ref parameters, so they hold whatever the invoked
        // logic leaves in the argument array.
        Initialize(ref initialized, ref options, ref items);
    }

    static ResourceHelper()
    {
        // Runs once per application domain, before the first instance is created or any static
        // member is used, and passes no arguments.
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetResourceStream(), "'1u%q8OuM.", null);
    }
    #endregion

    #region Nested Types

    internal struct StringPair
    {
        internal readonly string Name;
        internal readonly string Value;

        internal StringPair(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
    #endregion

    #region Public Methods

    internal void RegisterAssembly(string fileName, Assembly targetAssembly, bool isCloud)
    {
        // The argument order, with this instance first, must match what the named entry expects.
        object[] args = new object[] { this, fileName, targetAssembly, isCloud };
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetResourceStream(), "j%<*B8OuM/", args);
    }

    internal void RegisterAssembly(string fileName, Assembly targetAssembly)
    {
        object[] args = new object[] { this, fileName, targetAssembly };
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetResourceStream(), "5Y=gI8OuM,", args);
    }

    internal static void ClearState()
    {
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetResourceStream(), "&P>ho8OuM/", null);
    }

    internal void RegisterStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        EmbeddedResources.GetInvoker().Invoke(EmbeddedResources.GetResourceStream(), "j[r<D8OuL>", args);
    }

    internal static SerializationOptions GetDefaultOptions()
    {
        // The result is cast directly, so a result of another type throws InvalidCastException; in
        // the bool-returning members, a null result throws NullReferenceException on unboxing.
        return (SerializationOptions)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "]h;-r8OuKg", null);
    }

    internal static SerializationOptions GetCurrentOptions()
    {
        return (SerializationOptions)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "fh5+98OuKm", null);
    }

    internal static SerializationOptions GetOptionsFor(PageLayoutMode mode)
    {
        object[] args = new object[] { mode };
        return (SerializationOptions)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "+%oC)8OuKk", args);
    }

    internal bool ValidateStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        return (bool)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "#\"q`e8OuKa", args);
    }

    internal static string ResolveName(string name)
    {
        object[] args = new object[] { name };
        return (string)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), ".n`Z58OuKu", args);
    }

    internal static bool CompareNames(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), ")bWt%8OuKr", args);
    }

    internal static bool CompareNames(string first, string second, ResourceDescriptor descriptor)
    {
        object[] args = new object[] { first, second, descriptor };
        return (bool)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "AkPop8OuJY", args);
    }

    internal static bool CompareHashes(byte[] source1, byte[] source2, string secret)
    {
        object[] args = new object[] { source1, source2, secret };
        return (bool)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "a%K3'8OuJf", args);
    }

    internal static ResourceList<string> GetNameList(string name, ResourceDescriptor descriptor)
    {
        object[] args = new object[] { name, descriptor };
        return (ResourceList<string>)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "T1_sT8OuK%", args);
    }

    internal static ResourceDescriptor LoadDescriptor(string name)
    {
        object[] args = new object[] { name };
        return (ResourceDescriptor)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "!D?3`8OuLt", args);
    }

    internal static void SetCurrent(ResourceHelper helper)
    {
        // Replaces the shared instance for every caller; a null helper is stored as given.
        current = helper;
    }

    #endregion

    #region Private Methods

    private static Stream OpenStream(string name, Assembly targetAssembly)
    {
        object[] args = new object[] { name, targetAssembly };
        return (Stream)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "0M5,98OuL?", args);
    }

    private static Stream OpenStream(string name, Assembly targetAssembly, bool isCloud)
    {
        object[] args = new object[] { name, targetAssembly, isCloud };
        return (Stream)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "AkPop8OuK-", args);
    }

    private static string GetFullPath(string name, Assembly targetAssembly)
    {
        object[] args = new object[] { name, targetAssembly };
        return (string)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "+%oC)8OuJs", args);
    }

    private static string GetAssemblyDirectory(Assembly targetAssembly)
    {
        object[] args = new object[] { targetAssembly };
        return (string)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "[S'Ck8OuJs", args);
    }

    private static Stream OpenFromDirectory(Assembly targetAssembly, string name)
    {
        object[] args = new object[] { targetAssembly, name };
        return (Stream)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "&kc\"q8OuJt", args);
    }

    private static Stream OpenFile(string name)
    {
        object[] args = new object[] { name };
        return (Stream)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), ",th$/8OuK$", args);
    }

    private static XmlNodeList GetNodes(string xml)
    {
        object[] args = new object[] { xml };
        return (XmlNodeList)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "1.tD<8OuLs", args);
    }

    private static bool IsValidName(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "PY4eI8OuLu", args);
    }

    private static bool IsKnownName(string name)
    {
        object[] args = new object[] { name };
        return (bool)EmbeddedResources.GetInvoker().InvokeWithResult(EmbeddedResources.GetResourceStream(), "BM2,r8OuLl", args);
    }

    private static ResourceHelper GetCurrent()
    {
        return current;
    }

    private static void Initialize(ref bool initialized, ref SerializationOptions options, ref List<PageLayoutMode> items)
    {
        // The values are boxed into the array so the invoked logic can replace them in their
        // slots; they are read back after the call.
        object[] args = new object[] { initialized, options, items };
        ObjectInvoker invoker = EmbeddedResources.GetInvoker();
        Stream resource = EmbeddedResources.GetResourceStream();
        try
        {
            invoker.Invoke(resource, "fLeq78OuLn", args);
        }
        finally
        {
            // Runs even if Invoke throws, so the fields always take the array's current values,
            // which are the original ones if a slot was not replaced. If slot 0 holds null, the
            // unboxing throws here and that exception takes the place of any exception from
            // Invoke.
            initialized = (bool)args[0];
            options = (SerializationOptions)args[1];
            items = (List<PageLayoutMode>)args[2];
        }
    }
    #endregion

}
