/*
 * Each method except GetInstance and SetInstance forwards its work to ResourceLoader7's invoker,
 * and so do both constructors. It boxes the arguments into an object array and passes that array,
 * with ResourceLoader7's data stream and a fixed string key, to Invoke or InvokeWithResult. Any
 * result is then cast to the declared return type. Creating an instance, or touching the type for
 * the first time, therefore runs invoker code. InitializeFields also copies the array back into
 * its ref parameters, so values set by the invoker reach the caller's fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader3
{
    private bool loaded;
    internal static bool initialized;
    /// <summary>
    /// cache and namePairs are static readonly with no initializer here, so only type
    /// initialization can assign them; otherwise they stay null.
    /// </summary>
    internal static readonly Dictionary<string, ExecutionMode> cache;
    internal string[] names;
    internal string name;
    internal DateTime createdAt;
    internal DateTime modifiedAt;
    internal LicenseLevel info;
    internal List<ExecutionMode> modes;
    private static ResourceLoader3 instance;
    internal static UniqueCollection<string> paths;
    internal static UniqueCollection<string> files;
    internal static readonly NamePair[] namePairs;
    public ResourceLoader3()
    {
        // The three fields are passed by ref, so after construction they hold whatever the invoker
        // leaves in the argument array.
        InitializeFields(ref loaded, ref info, ref modes);
    }
    static ResourceLoader3()
    {
        // This runs once before the type is first used. An exception here surfaces as
        // TypeInitializationException, and the type then stays unusable.
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetDataStream(), "gMUbACi+&Q", null);
    }
    internal void InitializeWithFlag(string resourceName, Assembly assembly, bool flag)
    {
        // Instance methods put this at index 0, followed by the parameters in declaration order.
        object[] args = new object[4];
        args[0] = this;
        args[1] = resourceName;
        args[2] = assembly;
        args[3] = flag;
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetDataStream(), "CMmm&Ci+&O", args);
    }
    internal void InitializeFromAssembly(string resourceName, Assembly assembly)
    {
        object[] args = new object[3];
        args[0] = this;
        args[1] = resourceName;
        args[2] = assembly;
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetDataStream(), "$>sToCi+&O", args);
    }
    internal static void InitializeStatic()
    {
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetDataStream(), "fktP?Ci+&P", null);
    }
    private static Stream OpenResourceStream(string resourceName, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = resourceName;
        args[1] = assembly;
        // The cast lets a null result through but throws InvalidCastException for an object that
        // is not a Stream.
        return (Stream)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "\\o)7uCi+([", args);
    }
    internal void InitializeFromStream(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetDataStream(), "Q#:>PCi+(8", args);
    }
    internal static LicenseLevel LoadInfo()
    {
        // LoadInfo and LoadSettings take no arguments, so they pass null instead of an argument
        // array.
        return (LicenseLevel)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "Li-sCCi+'J", null);
    }
    internal static LicenseLevel LoadSettings()
    {
        return (LicenseLevel)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), ":haZ[Ci+''", null);
    }
    internal static LicenseLevel LoadItem(ExecutionMode mode)
    {
        object[] args = new object[1];
        args[0] = mode;
        return (LicenseLevel)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "H>.,0Ci+'$", args);
    }
    internal bool ValidateStream(Stream stream)
    {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        // Unboxing to bool throws NullReferenceException if the invoker returns null, and
        // InvalidCastException for a result of any other type.
        return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "/no'9Ci+&^", args);
    }
    internal static string ResolveText(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (string)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "$#+-iCi+&j", args);
    }
    internal static bool MatchNames(string first, string second)
    {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "3GE5DCi+&i", args);
    }
    internal static bool MatchNamesWithOptions(string first, string second, ConfigOptions options)
    {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = options;
        return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), ":2+HYCi+&;", args);
    }
    internal static bool MatchBytes(byte[] first, byte[] second, string text)
    {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = text;
        return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "m:g<NCi+&N", args);
    }
    private static Stream OpenStream(string resourceName, Assembly assembly, bool flag)
    {
        object[] args = new object[3];
        args[0] = resourceName;
        args[1] = assembly;
        args[2] = flag;
        return (Stream)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "PA+cICi+%s", args);
    }
    private static string ResolveResourceName(string resourceName, Assembly assembly)
    {
        object[] args = new object[2];
        args[0] = resourceName;
        args[1] = assembly;
        return (string)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "8ni$UCi+%m", args);
    }
    private static string GetAssemblyName(Assembly assembly)
    {
        object[] args = new object[1];
        args[0] = assembly;
        return (string)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "UM4IYCi+%m", args);
    }
    private static Stream GetManifestStream(Assembly assembly, string resourceName)
    {
        object[] args = new object[2];
        args[0] = assembly;
        args[1] = resourceName;
        return (Stream)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "7ql^RCi+%l", args);
    }
    private static Stream OpenFileStream(string path)
    {
        object[] args = new object[1];
        args[0] = path;
        return (Stream)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), ":haZ[Ci+%k", args);
    }
    internal static UniqueCollection<string> LoadPaths(string path, ConfigOptions options)
    {
        object[] args = new object[2];
        args[0] = path;
        args[1] = options;
        // The result is cast to UniqueCollection<string>, the same type as the static paths and
        // files fields.
        return (UniqueCollection<string>)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "%r#coCi+%i", args);
    }
    private static XmlNodeList LoadNodes(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (XmlNodeList)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "4DAPGCi+(W", args);
    }
    internal static ConfigOptions LoadConfig(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (ConfigOptions)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "7VQUQCi+(S", args);
    }
    private static bool IsValidName(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "dqNQ4Ci+(N", args);
    }
    private static bool IsKnownName(string text)
    {
        object[] args = new object[1];
        args[0] = text;
        return (bool)ResourceLoader7.GetInvoker().InvokeWithResult(ResourceLoader7.GetDataStream(), "DeWs%Ci+(K", args);
    }
    /// <summary>
    /// Returns whatever SetInstance or type initialization last stored; nothing here creates an
    /// instance on demand.
    /// </summary>
    private static ResourceLoader3 GetInstance()
    {
        return instance;
    }
    internal static void SetInstance(ResourceLoader3 value)
    {
        instance = value;
    }
    private static void InitializeFields(ref bool isLoaded, ref LicenseLevel level, ref List<ExecutionMode> modeList)
    {
        object[] args = new object[3];
        // Boxing copies the three values into the array, so without the copy-back below, changes
        // the invoker makes would not reach the caller's variables.
        args[0] = isLoaded;
        args[1] = level;
        args[2] = modeList;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        Stream data = ResourceLoader7.GetDataStream();
        try
        {
            invoker.Invoke(data, "Jo5==Ci+&R", args);
        }
        finally
        {
            isLoaded = (bool)args[0];
            level = (LicenseLevel)args[1];
            modeList = (List<ExecutionMode>)args[2];
        }
    }
    /// <summary>
    /// Pairs two strings; both fields are readonly and are set only by the constructor.
    /// </summary>
    internal struct NamePair
    {
        internal readonly string key;
        internal readonly string value;
        internal NamePair(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }
}
