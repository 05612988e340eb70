/*
 * Declares resource loading, validation and string-matching entry points whose bodies all forward
 * to ResourceHost. Each one packs its arguments into an object array, with this first for instance
 * members. It passes the array and a fixed integer to hcxx for void calls or to hdfq for calls
 * that return a value, then casts the result. The class also holds per-instance state (names,
 * label, date range, document, loaded flag) and static shared state (a string-keyed cache, two
 * string lists, string pairs and a single stored instance).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web;
using System.Xml;

internal sealed class AssemblyResources2
{
    internal List<HashAlgorithmKind2> items;

    public AssemblyResources2()
    {
        // The items field is passed by reference so the host call can replace the list, and
        // InitializeItems writes the result back into the field.
        InitializeItems(ref this.items);
    }

    /// <summary>
    /// The three Initialize overloads differ only in which arguments they forward and in their
    /// integer. Each puts this first so the host call acts on this instance.
    /// </summary>
    internal void Initialize(string name, Assembly assembly, bool flag)
    {
        ResourceHost.ehwc().hcxx(ResourceHost.aefp(), new object[] { this, name, assembly, flag }, 0x19d48f11);
    }

    internal void Initialize(string name, Assembly assembly)
    {
        ResourceHost.ehwc().hcxx(ResourceHost.aefp(), new object[] { this, name, assembly }, 0x151a8d4c);
    }

    internal static void Setup()
    {
        ResourceHost.ehwc().hcxx(ResourceHost.aefp(), null, 0x0d73a76b);
    }

    private static Stream OpenStream(string name, Assembly assembly)
    {
        return (Stream) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { name, assembly }, 0x1dc6557d);
    }

    internal void Initialize(Stream stream)
    {
        ResourceHost.ehwc().hcxx(ResourceHost.aefp(), new object[] { this, stream }, 0x11b55399);
    }

    /// <summary>
    /// The three loaders return fyz values. LoadFor forwards the kind, while LoadDocument and
    /// LoadDefaults forward no arguments and differ only by their integer.
    /// </summary>
    internal static fyz LoadDocument() => 
        ((fyz) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), null, 0x11bbaecd));

    internal static fyz LoadDefaults() => 
        ((fyz) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), null, 0x1d42b8ac));

    internal static fyz LoadFor(HashAlgorithmKind2 kind) => 
        ((fyz) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { kind }, 0x1999e4fc));

    /// <summary>
    /// The host result is unboxed to bool, so a null result throws at the cast instead of returning
    /// false.
    /// </summary>
    internal bool Validate(Stream stream) => 
        ((bool) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { this, stream }, 0x0da933a9));

    internal static string Translate(string text) => 
        ((string) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { text }, 0x063a65a7));

    /// <summary>
    /// The three Matches overloads each use their own integer. They take two strings, two strings
    /// plus an mvs value, or data and signature bytes plus a key.
    /// </summary>
    internal static bool Matches(string first, string second) => 
        ((bool) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { first, second }, 0x198325d0));

    internal static bool Matches(string first, string second, mvs value) => 
        ((bool) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { first, second, value }, 0x03c8d910));

    internal static bool Matches(byte[] data, byte[] signature, string key) => 
        ((bool) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { data, signature, key }, 0x27fead96));

    private static Stream FindStream(string name, Assembly assembly, bool flag) => 
        ((Stream) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { name, assembly, flag }, 0x19d3fc69));

    private static string ResolvePath(string name, Assembly assembly) => 
        ((string) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { name, assembly }, 0x1856a7a6));

    private static string GetLocation(Assembly assembly) => 
        ((string) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { assembly }, 0x1944303f));

    private static Stream OpenResource(Assembly assembly, string name) => 
        ((Stream) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { assembly, name }, 0x074f2162));

    private static Stream OpenFile(string path) => 
        ((Stream) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { path }, 0x107f6cf0));

    /// <summary>
    /// ReadList forwards the text together with an mvs value, which ParseValue below produces from
    /// a string.
    /// </summary>
    internal static pcb<string> ReadList(string text, mvs value) => 
        ((pcb<string>) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { text, value }, 0x17a85223));

    private static XmlNodeList SelectNodes(string xpath) => 
        ((XmlNodeList) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { xpath }, 0x03c9f8ea));

    internal static mvs ParseValue(string text) => 
        ((mvs) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { text }, 0x1d8efeca));

    private static bool CheckPrimary(string text) => 
        ((bool) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { text }, 0x0fbe5d70));

    private static bool CheckSecondary(string text) => 
        ((bool) ResourceHost.ehwc().hdfq(ResourceHost.aefp(), new object[] { text }, 0x07100e5e));

    /// <summary>
    /// GetInstance and SetInstance read and write one static field, so every caller sees the same
    /// stored instance.
    /// </summary>
    internal static AssemblyResources2 GetInstance() => 
        instance;

    internal static void SetInstance(AssemblyResources2 value)
    {
        instance = value;
    }

    /// <summary>
    /// The list travels in args[0] so the host call can swap it. The finally block copies args[0]
    /// back into list, so the caller's reference is updated even when the host call throws.
    /// </summary>
    private static void InitializeItems(ref List<HashAlgorithmKind2> list)
    {
        object[] args = new object[] { list };
        try
        {
            ResourceHost.ehwc().hcxx(ResourceHost.aefp(), args, 0x3afeb073);
        }
        finally
        {
            list = (List<HashAlgorithmKind2>) args[0];
        }
    }

    /// <summary>
    /// Runs once before the type is first used. Like Setup, it forwards a null argument array and
    /// assigns no field itself.
    /// </summary>
    static AssemblyResources2()
    {
        ResourceHost.ehwc().hcxx(ResourceHost.aefp(), null, 0x39b5b2c5);
    }

    bool isLoaded;
    internal static bool traceEnabled;
    internal static readonly Dictionary<string, HashAlgorithmKind2> cache;
    internal string[] names;
    internal string label;
    internal DateTime startDate;
    internal DateTime endDate;
    internal fyz document;
    static AssemblyResources2 instance;
    internal static pcb<string> primaryList;
    internal static pcb<string> secondaryList;
    internal static readonly StringPair[] pairs;
    /// <summary>
    /// Immutable pair of strings: both fields are readonly and are set only by the constructor.
    /// </summary>
    internal struct StringPair
    {
        internal readonly string First;
        internal readonly string Second;

        internal StringPair(string first, string second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
