/*
 * Routes a set of resource operations through ResourceLoader7. Every method except the
 * current-instance accessors and the ResourceEntry constructor passes a fixed key string and its
 * arguments, boxed in an object array, to ResourceLoader7's invoker along with ResourceLoader7's
 * stream. Members that return nothing use Execute, and members that return a value use Evaluate,
 * with the result cast to the declared type. Instance methods put this first in the argument
 * array, so the invoked code receives the object it works on. SetCurrent can store a single shared
 * instance.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class EmbeddedResources3 {

    private bool attached;

    internal string[] Aliases;

    internal string Title;

    internal DateTime CreatedAt;
    internal DateTime ExpiresAt;

    internal SettingsBag Options;
    private static EmbeddedResources3 current;

    internal static CountedSet<string> IncludedNames;
    internal static CountedSet<string> ExcludedNames;

    internal static readonly ResourceEntry[] Entries;

    /// <summary>
    /// Runs once, before the type is first used, with no arguments; any exception thrown here
    /// surfaces as TypeInitializationException on that use and on every later one.
    /// </summary>
    static EmbeddedResources3() {

        ResourceLoader7.GetInvoker()
            .Execute(ResourceLoader7.GetStream(), "GAM#0Ci+&q", null);
    }

    /// <summary>
    /// The three Attach overloads differ only in key and arguments: a name and an assembly, with or
    /// without a flag, or a ready stream; each argument array keeps the parameter order.
    /// </summary>
    internal void Attach(string a, System.Reflection.Assembly b, bool c) {

        ResourceLoader7.GetInvoker()
            .Execute(ResourceLoader7.GetStream(), "a)#L+Ci+&p", new object[] { this, a, b, c });
    }

    internal void Attach(string a, System.Reflection.Assembly b) {

        ResourceLoader7.GetInvoker()
            .Execute(ResourceLoader7.GetStream(), "Ao)3tCi+&o", new object[] { this, a, b });
    }

    internal static void Bootstrap() {

        ResourceLoader7.GetInvoker()
            .Execute(ResourceLoader7.GetStream(), "!GlLdCi+&p", null);
    }

    private static Stream OpenStream(string a, System.Reflection.Assembly b) {

        // The result is cast to Stream, so a null result passes through as null while a result of
        // another type throws InvalidCastException.
        return (Stream)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "c\"q-1Ci+&.", new object[] { a, b });
    }

    internal void Attach(Stream a) {

        ResourceLoader7.GetInvoker()
            .Execute(ResourceLoader7.GetStream(), "DJX''Ci+&+", new object[] { this, a });
    }

    internal static SettingsBag LoadSettings() {

        return (SettingsBag)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "05PB=Ci+(D", null);
    }

    internal static SettingsBag LoadDefaultSettings() {

        return (SettingsBag)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "^hdb$Ci+(C", null);
    }

    /// <summary>
    /// Unboxing a null result to bool throws NullReferenceException, and a non-bool result throws
    /// InvalidCastException; the same applies to each Compare overload and to IsEnabled.
    /// </summary>
    internal bool IsValid(Stream a) {

        return (bool)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "@;K[oCi+(A", new object[] { this, a });
    }

    internal static string Transform(string a) {

        return (string)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "D/<s&Ci+'c", new object[] { a });
    }

    internal static bool Compare(string a, string b) {

        return (bool)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "X__`fCi+'c", new object[] { a, b });
    }

    internal static bool Compare(string a, string b, string c) {

        return (bool)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "=);VeCi+'u", new object[] { a, b, c });
    }

    internal static bool Compare(byte[] a, byte[] b, string c) {

        return (bool)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "ltgEPCi+'H", new object[] { a, b, c });
    }

    private static Stream OpenStream(string a, System.Reflection.Assembly b, bool c) {

        return (Stream)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "%;]cpCi+'^", new object[] { a, b, c });
    }

    private static string ResolveResourceName(string a, System.Reflection.Assembly b) {

        return (string)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "Hu*P5Ci+'Z", new object[] { a, b });
    }

    private static string GetAssemblyName(System.Reflection.Assembly a) {

        return (string)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "ok\\AYCi+'Z", new object[] { a });
    }

    private static Stream OpenManifestStream(System.Reflection.Assembly a, string b) {

        return (Stream)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "SSW%VCi+'Z", new object[] { a, b });
    }

    private static Stream OpenNamedStream(string a) {

        return (Stream)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "VJL!_Ci+'Y", new object[] { a });
    }

    internal static CountedSet<string> LoadNameList(string a, string b) {

        return (CountedSet<string>)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "KPYC=Ci+'X", new object[] { a, b });
    }

    private static XmlNodeList SelectNodes(string a) {

        return (XmlNodeList)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "Q>^MRCi+''", new object[] { a });
    }

    internal static bool IsEnabled(string a) {

        return (bool)ResourceLoader7.GetInvoker()
            .Evaluate(ResourceLoader7.GetStream(), "(2mr'Ci+'&", new object[] { a });
    }

    /// <summary>
    /// This is plain field access, so it returns whatever SetCurrent last stored, or null before
    /// any call; nothing here locks.
    /// </summary>
    private static EmbeddedResources3 GetCurrent() {

        return current;
    }

    internal static void SetCurrent(EmbeddedResources3 a) {

        current = a;
    }

    /// <summary>
    /// An immutable name-value pair: both fields are readonly and only the constructor sets them.
    /// </summary>
    internal struct ResourceEntry {

        internal readonly string Name;

        internal readonly string Value;

        internal ResourceEntry(string a, string b) {

            Name = a;
            Value = b;
        }
    }
}
