using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Every member forwards to the shared Exporter instance with a resource stream, a fixed key string
/// and its arguments; no other logic runs here.
/// </summary>
internal sealed class AssemblyLoader2 {
    private bool initialized;

    internal static bool enabled;

    internal static readonly Dictionary<string, AssemblyInfo> assemblies;

    internal string[] names;

    internal string identifier;

    internal DateTime startTime;

    internal DateTime endTime;

    internal Configuration configuration;

    private static AssemblyLoader2 instance;

    internal static ItemList2<string> entries;

    internal static ItemList2<string> extraEntries;

    internal struct NamePair {
        internal readonly string Key;
        internal readonly string Value;

        internal NamePair(string key, string value) {
            Key = key;
            Value = value;
        }
    }

    internal static readonly NamePair[] Pairs;

    static AssemblyLoader2() {
        // Runs once before the type is first used; an exception here becomes a
        // TypeInitializationException on every later access.
        Exporter.GetInstance().Invoke(Exporter.OpenResourceStream(), "=4,LFe^W3e", null);
    }

    internal void ApplyAssembly(string name, Assembly assembly, bool flag) {
        // Instance members put this first in the argument array, then the parameters in
        // declaration order.
        Exporter.GetInstance().Invoke(Exporter.OpenResourceStream(), ")q!-_e^W3q", new object[] { this, name, assembly, flag });
    }

    internal void ApplyAssembly(string name, Assembly assembly) {
        // Uses its own key; it does not forward to the three-argument overload.
        Exporter.GetInstance().Invoke(Exporter.OpenResourceStream(), "XjPVGe^W3m", new object[] { this, name, assembly });
    }

    internal static void Bootstrap() {
        Exporter.GetInstance().Invoke(Exporter.OpenResourceStream(), "WR92Ce^W3q", null);
    }

    private static Stream OpenAssemblyStream(string name, Assembly assembly) {
        // The cast throws InvalidCastException for a result of another type; a null result passes
        // through.
        return (Stream)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "K$i&qe^W30", new object[] { name, assembly });
    }

    internal void ApplyStream(Stream stream) {
        Exporter.GetInstance().Invoke(Exporter.OpenResourceStream(), "=jb^He^W3.", new object[] { this, stream });
    }

    internal static Configuration LoadConfig() {
        return (Configuration)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "QdO:1e^W2=", null);
    }

    internal static Configuration LoadSettings() {
        return (Configuration)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "@aWZQe^W2>", null);
    }

    internal bool CheckStream(Stream stream) {
        // A null result throws NullReferenceException when unboxed to bool.
        return (bool)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "n^5h6e^W2<", new object[] { this, stream });
    }

    internal static string ReadString(string value) {
        return (string)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "@F<QPe^W2l", new object[] { value });
    }

    internal static bool Verify(string first, string second) {
        return (bool)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "U!_?;e^W2i", new object[] { first, second });
    }

    internal static bool Verify(string first, string second, LoadOptions2 options) {
        return (bool)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "&CJtTe^W2`", new object[] { first, second, options });
    }

    /// <summary>
    /// A call with three null literals matches this and the string overload and does not compile;
    /// cast one argument.
    /// </summary>
    internal static bool Verify(byte[] first, byte[] second, string value) {
        return (bool)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "(=CUZe^W2c", new object[] { first, second, value });
    }

    private static Stream CreateStream(string name, Assembly assembly, bool flag) {
        return (Stream)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "Y0k_He^W1^", new object[] { name, assembly, flag });
    }

    private static string GetAssemblyText(string name, Assembly assembly) {
        return (string)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "$dmGOe^W1m", new object[] { name, assembly });
    }

    private static string GetAssemblyName(Assembly assembly) {
        return (string)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "T$c$8e^W1j", new object[] { assembly });
    }

    private static Stream GetResourceStream(Assembly assembly, string name) {
        return (Stream)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "9$u,9e^W1j", new object[] { assembly, name });
    }

    private static Stream OpenPath(string path) {
        return (Stream)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "\\^AmSe^W1k", new object[] { path });
    }

    internal static ItemList2<string> GetEntries(string value, LoadOptions2 options) {
        return (ItemList2<string>)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "^!Y<We^W1h", new object[] { value, options });
    }

    private static XmlNodeList SelectNodes(string value) {
        return (XmlNodeList)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "#1:oJe^W1[", new object[] { value });
    }

    internal static LoadOptions2 ReadOptions(string value) {
        return (LoadOptions2)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "6IF91e^W1Y", new object[] { value });
    }

    private static bool IsValid(string value) {
        return (bool)Exporter.GetInstance().Evaluate(Exporter.OpenResourceStream(), "7a]]5e^W1W", new object[] { value });
    }

    internal static AssemblyLoader2 GetInstance() {
        // Returns whatever SetInstance last stored; nothing else in this class assigns the field.
        return instance;
    }

    internal static void SetInstance(AssemblyLoader2 value) {
        instance = value;
    }

}
