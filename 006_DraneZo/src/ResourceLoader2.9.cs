/*
 * Every method here packs its arguments into an object array and hands it, with a fixed string key
 * and the code stream from AssemblyStore, to the invoker from AssemblyStore; the work itself is
 * done by what the invoker runs. Methods with no result call Run, the rest call Invoke and cast
 * what comes back to their declared type. Instance methods put this first in the array, so the
 * invoked code gets the loader itself along with the other arguments. No method here reads or
 * writes the fields directly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader2
{
    private string[] entries;

    private string currentName;

    private DateTime createdTime;

    private DateTime modifiedTime;

    private bool loaded;

    private static ResourceLoader2 instance;

    private static ObservableList<string> primaryList;

    private static ObservableList<string> secondaryList;

    private static readonly KeyValue[] keyValues;

    static ResourceLoader2()
    {
        // Runs once, before the first use of the type, and passes no arguments.
        AssemblyStore.GetInvoker().Run(AssemblyStore.GetCodeStream(), "SQAZb=&r=O", null);
    }

    internal void Load(string marker, Assembly assembly)
    {
        // The array order, this, marker, assembly, is the order in which the invoked code receives
        // them.
        object[] args = { this, marker, assembly };
        AssemblyStore.GetInvoker().Run(AssemblyStore.GetCodeStream(), "Ro`H`=&r=]", args);
    }

    internal void Load(Stream stream)
    {
        object[] args = { this, stream };
        AssemblyStore.GetInvoker().Run(AssemblyStore.GetCodeStream(), "k#YDV=&r>3", args);
    }

    /// <summary>
    /// Static, so no instance is passed; the result must be a ResultHandle or the cast throws
    /// InvalidCastException.
    /// </summary>
    internal static ResultHandle GetPrimary()
    {
        return (ResultHandle)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "E)]\\2=&r=K", null);
    }

    internal static ResultHandle GetSecondary()
    {
        return (ResultHandle)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "YuFRs=&r=L", null);
    }

    private bool Verify(Stream stream)
    {
        object[] args = { this, stream };
        // Unboxing to bool throws NullReferenceException if the invoker returns null and
        // InvalidCastException for any other type; the same holds for each Matches overload and
        // IsKnown.
        return (bool)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "bZ%G9=&r<E", args);
    }

    private static string ResolvePath(string path)
    {
        object[] args = { path };
        return (string)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "DcBS1=&r>Y", args);
    }

    private static bool Matches(string condition, string contrast)
    {
        object[] args = { condition, contrast };
        return (bool)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "N)WYN=&r=i", args);
    }

    private static bool Matches(
        string condition,
        string contrast,
        string position
    )
    {
        object[] args = { condition, contrast, position };
        return (bool)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), ">?\"Hr=&r=Z", args);
    }

    /// <summary>
    /// Takes two byte arrays and a string, unlike the string-only overloads, and goes through its
    /// own key.
    /// </summary>
    private static bool Matches(byte[] val, byte[] item, string threadName)
    {
        object[] args = { val, item, threadName };
        return (bool)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "`)KT1=&r>3", args);
    }

    private static Stream OpenResource(string key, Assembly source)
    {
        object[] args = { key, source };
        return (Stream)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "0iV\"H=&r>'", args);
    }

    private static string GetResourceName(string key, Assembly source)
    {
        object[] args = { key, source };
        return (string)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "n5W=^=&r<j", args);
    }

    private static string GetAssemblyName(Assembly source)
    {
        object[] args = { source };
        return (string)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), ">?+Ns=&r<d", args);
    }

    private static Stream OpenAssemblyResource(Assembly source, string key)
    {
        object[] args = { source, key };
        return (Stream)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "H<!g==&r=E", args);
    }

    private static Stream OpenStream(string idkey)
    {
        object[] args = { idkey };
        return (Stream)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "o2SXa=&r=3", args);
    }

    private static ObservableList<string> GetList(
        string path,
        string target
    )
    {
        object[] args = { path, target };
        return (ObservableList<string>)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "qc-Ki=&r=8", args);
    }

    private static XmlNodeList SelectNodes(string id)
    {
        object[] args = { id };
        return (XmlNodeList)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "P#Y@U=&r<+", args);
    }

    private static bool IsKnown(string key)
    {
        object[] args = { key };
        return (bool)
            AssemblyStore.GetInvoker().Invoke(AssemblyStore.GetCodeStream(), "]i@p+=&r<$", args);
    }

    /// <summary>
    /// Immutable name and value pair; both fields are set only by the constructor, scope to Name
    /// and contrast to Value.
    /// </summary>
    private struct KeyValue
    {
        internal readonly string Name;

        internal readonly string Value;

        internal KeyValue(string scope, string contrast)
        {
            Name = scope;
            Value = contrast;
        }
    }
}
