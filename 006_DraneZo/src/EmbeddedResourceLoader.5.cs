/*
 * Routes each loader operation through one shared codec. A method fetches the codec from Runtime2,
 * passes it the stream from Runtime2.bpzx(), a fixed key string for that operation and an object
 * array of arguments, then casts the result to its declared type. Value-returning methods use heuv
 * and void ones use hequ. Instance methods put the loader itself first in the argument array. A
 * static slot holds one current loader, and the constructor fills the loaded, store and entries
 * fields through a by-reference round trip.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;

sealed class EmbeddedResourceLoader
{
    /// <summary>
    /// Assigned with store and entries only through the constructor's call to InitializeFields.
    /// </summary>
    private bool loaded;
    internal static bool IsInitialized;
    internal static readonly Dictionary<string, ukq> Registry;
    internal string[] names;
    internal string label;
    internal DateTime createdAt;
    internal DateTime modifiedAt;
    internal dfs store;
    internal List<ukq> entries;
    /// <summary>
    /// A single shared slot, read by GetInstance and replaced by each SetInstance, with no locking
    /// around either access.
    /// </summary>
    private static EmbeddedResourceLoader current;
    internal static ky<string> keys;
    internal static ky<string> keyNames;
    internal static readonly NamePair[] namePairs;
    public EmbeddedResourceLoader()
    {
        // Passes the three fields by reference so InitializeFields can write the codec's values
        // back into this instance.
        InitializeFields(ref loaded, ref store, ref entries);
    }
    static EmbeddedResourceLoader()
    {
        // Runs once before the type is first used. An exception thrown here reaches later users of
        // the class as a TypeInitializationException.
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "B%PM[e^W2n", null);
    }
    /// <summary>
    /// The LoadResource overloads differ only in key and argument list; v travels unchanged as the
    /// fourth array element.
    /// </summary>
    internal void LoadResource(string file, Assembly assembly, bool v)
    {
        object[] parameters = new object[] { this, file, assembly, v };
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "f%8C!e^W2l", parameters);
    }
    internal void LoadResource(string file, Assembly assembly)
    {
        object[] parameters = new object[] { this, file, assembly };
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "\\(B*We^W2l", parameters);
    }
    internal static void InitializeStatics()
    {
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "ACo;Ye^W2k", null);
    }
    private static Stream OpenResource(string file, Assembly assembly)
    {
        object[] parameters = new object[] { file, assembly };
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "#M7GQe^W22", parameters);
    }
    internal void LoadResource(Stream strm)
    {
        object[] parameters = new object[] { this, strm };
        Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().hequ(Runtime2.bpzx(), "d+?ape^W1s", parameters);
    }
    internal static dfs CreateStore()
    {
        return (dfs)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "o?bt7e^W3u", null);
    }
    internal static dfs CreateDefaultStore()
    {
        return (dfs)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "(XUXZe^W4-", null);
    }
    internal static dfs CreateStoreFor(ukq g)
    {
        object[] parameters = new object[] { g };
        return (dfs)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ":XIS=e^W4,", parameters);
    }
    /// <summary>
    /// Unboxes the result to bool, so a null result throws NullReferenceException and a non-bool
    /// result throws InvalidCastException.
    /// </summary>
    internal bool ReadFlag(Stream strm)
    {
        object[] parameters = new object[] { this, strm };
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "IF-Hke^W4?", parameters);
    }
    internal static string ReadString(string key)
    {
        object[] parameters = new object[] { key };
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "(=:OYe^W4;", parameters);
    }
    internal static bool Compare(string nameFirst, string nameSecond)
    {
        object[] parameters = new object[] { nameFirst, nameSecond };
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "B$f#Te^W4<", parameters);
    }
    internal static bool Compare(string nameFirst, string nameSecond, xrw logger)
    {
        object[] parameters = new object[] { nameFirst, nameSecond, logger };
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "?-q'Ke^W3C", parameters);
    }
    /// <summary>
    /// The arrays go into the argument array by reference, not as copies, so the operation works on
    /// the caller's own byte arrays.
    /// </summary>
    internal static bool Compare(byte[] fontDataFirst, byte[] fontDataSecond, string typeName)
    {
        object[] parameters = new object[] { fontDataFirst, fontDataSecond, typeName };
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "3mc@(e^W3$", parameters);
    }
    /// <summary>
    /// throwInSilent is passed on as the third argument; this method does no checking of its own on
    /// a missing resource.
    /// </summary>
    private static Stream FindResourceStream(string prop, Assembly asm, bool throwInSilent)
    {
        object[] parameters = new object[] { prop, asm, throwInSilent };
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "MpTr$e^W3U", parameters);
    }
    private static string ReadField(string fieldName, Assembly assembly)
    {
        object[] parameters = new object[] { fieldName, assembly };
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), ":sd\\>e^W3^", parameters);
    }
    private static string GetAssemblyKey(Assembly assembly)
    {
        object[] parameters = new object[] { assembly };
        return (string)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "qp<g?e^W3_", parameters);
    }
    private static Stream OpenManifestStream(Assembly assembly, string resource)
    {
        object[] parameters = new object[] { assembly, resource };
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "?dR9Me^W3_", parameters);
    }
    private static Stream OpenNamedStream(string resource)
    {
        object[] parameters = new object[] { resource };
        return (Stream)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "7aTW4e^W3\\", parameters);
    }
    /// <summary>
    /// A reference cast, so a null result is returned as null, while a result of another type
    /// throws InvalidCastException.
    /// </summary>
    internal static ky<string> GetKeyList(string xml, xrw logger)
    {
        object[] parameters = new object[] { xml, logger };
        return (ky<string>)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "'[Y=We^W3J", parameters);
    }
    private static XmlNodeList SelectNodes(string node)
    {
        object[] parameters = new object[] { node };
        return (XmlNodeList)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "@*mBNe^W2N", parameters);
    }
    internal static xrw LoadConfig(string logPath)
    {
        object[] parameters = new object[] { logPath };
        return (xrw)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "=4#FEe^W2J", parameters);
    }
    private static bool MatchesFormat(string dataString)
    {
        object[] parameters = new object[] { dataString };
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "_U-c[e^W2T", parameters);
    }
    private static bool MatchesAltFormat(string dataString)
    {
        object[] parameters = new object[] { dataString };
        return (bool)Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd().heuv(Runtime2.bpzx(), "NmQ8'e^W2R", parameters);
    }
    /// <summary>
    /// Returns whatever SetInstance last stored, or null if SetInstance was never called.
    /// </summary>
    private static EmbeddedResourceLoader GetInstance()
    {
        return current;
    }
    internal static void SetInstance(EmbeddedResourceLoader value)
    {
        current = value;
    }
    /// <summary>
    /// The ref values are boxed into an object array because the codec takes object arguments. The
    /// finally block then copies the array elements back into the ref parameters.
    /// </summary>
    private static void InitializeFields(
        ref bool loaded,
        ref dfs store,
        ref List<ukq> entries)
    {
        object[] parameters = new object[] { loaded, store, entries };
        BinaryCodec codec = Runtime2.dje_zCLW5NKSTE3QL8PV62WZUWT5H926D6BKFFEQK9V7ARNWXXMXWPTKJ23DFUT9A_ejd();
        Stream stream = Runtime2.bpzx();
        // The copy-back is in finally, so values the operation put into the array reach the caller
        // even when the call throws. If the first element is null or of the wrong type, the bool
        // unboxing throws, and that exception replaces any earlier one.
        try
        {
            codec.hequ(stream, "5M+B4e^W2m", parameters);
        }
        finally
        {
            loaded = (bool)parameters[0];
            store = (dfs)parameters[1];
            entries = (List<ukq>)parameters[2];
        }
    }
    /// <summary>
    /// An immutable pair of strings, set only by its constructor, and the element type of
    /// namePairs.
    /// </summary>
    internal struct NamePair
    {
        internal readonly string Name;
        internal readonly string Alias;
        internal NamePair(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }
    }
}
