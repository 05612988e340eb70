using System;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Each member but the current-loader accessors runs one entry of the embedded code, picked by its
/// token string; the token and the argument order must both match that entry.
/// </summary>
internal sealed class AssemblyLoader
{
    private bool initialized;
    internal string[] SearchPaths;
    internal string DisplayName;
    internal DateTime CreatedAt;
    internal DateTime ModifiedAt;
    internal Metadata2 Info;
    /// <summary>
    /// Shared by every thread with no locking; null until SetCurrent is called.
    /// </summary>
    private static AssemblyLoader current;
    internal static LookupTable<string> NameLookup;
    internal static LookupTable<string> AliasLookup;
    internal static readonly StringPair[] Entries;

    /// <summary>
    /// Runs once per type, before any other member of this class is reached, so this entry always
    /// precedes the others.
    /// </summary>
    static AssemblyLoader()
    {
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        Stream code = AssemblyStore.GetCodeStream();
        invoker.Invoke(code, "^edm)=&r>4", null);
    }

    internal void LoadResource(string name, Assembly assembly, bool required)
    {
        // Arguments are read by position: the instance first, then the parameters in declared
        // order. Reordering them breaks the entry.
        object[] args = new object[] { this, name, assembly, required };
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        invoker.Invoke(AssemblyStore.GetCodeStream(), "m86_W=&r=8", args);
    }

    /// <summary>
    /// Runs its own entry; it is not the three-argument overload with required set to false.
    /// </summary>
    internal void LoadResource(string name, Assembly assembly)
    {
        object[] args = new object[] { this, name, assembly };
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        invoker.Invoke(AssemblyStore.GetCodeStream(), ";c-Cg=&r>O", args);
    }

    internal static void Prepare()
    {
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        Stream code = AssemblyStore.GetCodeStream();
        invoker.Invoke(code, "*`5d2=&r==", null);
    }

    private static Stream OpenResource(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "$W0bt=&r=_", args);
    }

    internal void ReadStream(Stream stream)
    {
        object[] args = new object[] { this, stream };
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        invoker.Invoke(AssemblyStore.GetCodeStream(), "%T-)\"=&r=k", args);
    }

    internal static Metadata2 GetMetadata()
    {
        // The cast throws InvalidCastException if the entry returns another type.
        return (Metadata2)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "j&T#R=&r=\"", null);
    }

    internal static Metadata2 GetDefaultMetadata()
    {
        return (Metadata2)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "Io]EC=&r<m", null);
    }

    internal bool Validate(Stream stream)
    {
        object[] args = new object[] { this, stream };
        // Unboxing throws NullReferenceException if the entry returns null.
        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "/lkhG=&r<o", args);
    }

    internal static string ResolvePath(string path)
    {
        object[] args = new object[] { path };
        return (string)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "*EH$6=&r<8", args);
    }

    internal static bool IsSame(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "5#tNW=&r<>", args);
    }

    internal static bool IsSame(string first, string second, string key)
    {
        object[] args = new object[] { first, second, key };
        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "gK%0J=&r<W", args);
    }

    /// <summary>
    /// The byte-array variant runs its own entry, separate from the string overloads.
    /// </summary>
    internal static bool IsSame(byte[] first, byte[] second, string key)
    {
        object[] args = new object[] { first, second, key };
        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "VcHYk=&r<Q", args);
    }

    private static Stream OpenResource(string name, Assembly assembly, bool required)
    {
        object[] args = new object[] { name, assembly, required };
        return (Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "/QP_F=&r>J", args);
    }

    private static string GetResourceName(string name, Assembly assembly)
    {
        object[] args = new object[] { name, assembly };
        return (string)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "_H'N1=&r>V", args);
    }

    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (string)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "E)oh4=&r>X", args);
    }

    private static Stream FindResourceStream(Assembly assembly, string name)
    {
        object[] args = new object[] { assembly, name };
        return (Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "[T67%=&r>Y", args);
    }

    private static Stream OpenFile(string path)
    {
        object[] args = new object[] { path };
        return (Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "JlY`F=&r>D", args);
    }

    internal static LookupTable<string> CreateLookup(string first, string second)
    {
        object[] args = new object[] { first, second };
        return (LookupTable<string>)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "@TH?&=&r>o", args);
    }

    private static XmlNodeList SelectNodes(string xml)
    {
        object[] args = new object[] { xml };
        return (XmlNodeList)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "VH-Pj=&r>]", args);
    }

    internal static bool Exists(string name)
    {
        object[] args = new object[] { name };
        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "P#bFV=&r>h", args);
    }

    private static AssemblyLoader GetCurrent()
    {
        return current;
    }

    /// <summary>
    /// Replaces the process-wide instance; a later call overwrites an earlier one for all callers.
    /// </summary>
    internal static void SetCurrent(AssemblyLoader loader)
    {
        current = loader;
    }

    /// <summary>
    /// A default StringPair has null Name and Value.
    /// </summary>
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
}
