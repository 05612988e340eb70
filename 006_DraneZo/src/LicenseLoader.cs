/// <summary>
/// Holds license state, and apart from the field accessors routes each operation through one
/// mechanism. The arguments are packed into an object array, with the instance first for instance
/// methods. The array and a key string for that method are passed to the invoker and code stream
/// from ResourceLoader7. Methods that return a value call InvokeFunction and cast the result, so
/// the invoked code must return the matching type. The static constructor makes one such call with
/// no arguments when the type is first used. The static instance slot and the license field are
/// only read or written through plain accessors.
/// </summary>
internal sealed class LicenseLoader {
    private bool isApplied;
    internal static bool IsLoaded;
    internal static readonly System.Collections.Generic.Dictionary<string, DocumentFlag> flagsByName;
    internal string[] EntryNames;
    internal string ResourcePath;
    internal System.DateTime StartTime;
    internal System.DateTime ExpiresAt;
    internal LicenseSettings settingsData;
    private DraneZo.LicenseInfo licenseInfo;
    private static LicenseLoader instance;
    internal static UniqueSet2<string> primaryNames;
    internal static UniqueSet2<string> secondaryNames;
    internal static readonly LicenseLoader.ResourceEntry[] resourceEntries;
    /// <summary>
    /// If the invoked code throws here, type initialization fails and every later use of
    /// LicenseLoader throws TypeInitializationException.
    /// </summary>
    static LicenseLoader() {
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream code = ResourceLoader7.GetCodeStream();
        string key = "l\"XsKCi+($";
        invoker.Invoke(code, key, null);
    }
    internal void ApplyLicense(string licenseName, System.Reflection.Assembly assembly, bool searchAll) {
        // The array is positional, so the order this, name, assembly, flag is part of the contract
        // with the invoked code.
        object[] args = new object[4];
        args[0] = this;
        args[1] = licenseName;
        args[2] = assembly;
        args[3] = searchAll;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream code = ResourceLoader7.GetCodeStream();
        string key = "5\\b%LCi+'t";
        invoker.Invoke(code, key, args);
    }
    /// <summary>
    /// Same as the overload above, but without the search flag and with its own key. The three
    /// entries are the instance, the name and the assembly.
    /// </summary>
    internal void ApplyLicense(string licenseName, System.Reflection.Assembly assembly) {
        object[] args = new object[3];
        args[0] = this;
        args[1] = licenseName;
        args[2] = assembly;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream code = ResourceLoader7.GetCodeStream();
        string key = "mqQTQCi+'t";
        invoker.Invoke(code, key, args);
    }
    /// <summary>
    /// Static, so no instance is passed and the argument array is null.
    /// </summary>
    internal static void ApplyDefaultLicense() {
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream code = ResourceLoader7.GetCodeStream();
        string key = "^1qCuCi+'u";
        invoker.Invoke(code, key, null);
    }
    /// <summary>
    /// Returns whatever stream the invoked code produces for the name and assembly. The cast lets a
    /// null result through as null.
    /// </summary>
    private static System.IO.Stream OpenLicenseStream(string licenseName, System.Reflection.Assembly assembly) {
        object[] args = new object[2];
        args[0] = licenseName;
        args[1] = assembly;
        return (System.IO.Stream)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "#]4<lCi+'7", args);
    }
    /// <summary>
    /// The caller supplies the stream. This method neither reads nor closes it itself.
    /// </summary>
    internal void ApplyLicense(System.IO.Stream stream) {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
        System.IO.Stream code = ResourceLoader7.GetCodeStream();
        string key = "rG?:bCi+'5";
        invoker.Invoke(code, key, args);
    }
    /// <summary>
    /// Both settings loaders pass no arguments, and a null result comes back as null because the
    /// cast is to a class type.
    /// </summary>
    internal static LicenseSettings LoadSettings() {
        return (LicenseSettings)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "\\SZ(sCi+&R", null);
    }
    internal static LicenseSettings LoadDefaultSettings() {
        return (LicenseSettings)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "<c)SeCi+&P", null);
    }
    /// <summary>
    /// The result is unboxed to bool, so a null result throws NullReferenceException instead of
    /// returning false.
    /// </summary>
    internal bool IsValidLicense(System.IO.Stream stream) {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        return (bool)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "_ej.(Ci+&O", args);
    }
    internal static string ProcessText(string text) {
        object[] args = new object[1];
        args[0] = text;
        return (string)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "[V]bpCi+%q", args);
    }
    /// <summary>
    /// Returns a bool from the invoked code for the two strings, which are passed in order first,
    /// second.
    /// </summary>
    internal static bool CompareValues(string first, string second) {
        object[] args = new object[2];
        args[0] = first;
        args[1] = second;
        return (bool)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "p2+P[Ci+%p", args);
    }
    /// <summary>
    /// Same as CompareValues, with a LicenseDefinition as the third argument.
    /// </summary>
    internal static bool CompareValuesWith(string first, string second, LicenseDefinition definition) {
        object[] args = new object[3];
        args[0] = first;
        args[1] = second;
        args[2] = definition;
        return (bool)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "LM^dACi+&0", args);
    }
    /// <summary>
    /// Data, signature and key text are passed in that order, and the boolean result is unboxed.
    /// </summary>
    internal static bool VerifyHash(byte[] data, byte[] signature, string keyText) {
        object[] args = new object[3];
        args[0] = data;
        args[1] = signature;
        args[2] = keyText;
        return (bool)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "SS`+WCi+&%", args);
    }
    /// <summary>
    /// Like OpenLicenseStream, but with the searchAll flag passed as a third argument.
    /// </summary>
    private static System.IO.Stream FindLicenseStream(string licenseName, System.Reflection.Assembly assembly, bool searchAll) {
        object[] args = new object[3];
        args[0] = licenseName;
        args[1] = assembly;
        args[2] = searchAll;
        return (System.IO.Stream)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "`GK@*Ci+(Q", args);
    }
    private static string ResolveLicensePath(string licenseName, System.Reflection.Assembly assembly) {
        object[] args = new object[2];
        args[0] = licenseName;
        args[1] = assembly;
        return (string)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "?u9XoCi+(M", args);
    }
    private static string GetAssemblyPath(System.Reflection.Assembly assembly) {
        object[] args = new object[1];
        args[0] = assembly;
        return (string)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "'l@]$Ci+(M", args);
    }
    private static System.IO.Stream OpenResourceStream(System.Reflection.Assembly assembly, string resourceName) {
        object[] args = new object[2];
        args[0] = assembly;
        args[1] = resourceName;
        return (System.IO.Stream)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "Tl\"O[Ci+(M", args);
    }
    private static System.IO.Stream OpenFile(string path) {
        object[] args = new object[1];
        args[0] = path;
        return (System.IO.Stream)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "rbZCcCi+(L", args);
    }
    /// <summary>
    /// Builds a UniqueSet2 of strings from the text and the definition.
    /// </summary>
    internal static UniqueSet2<string> CreateStringList(string text, LicenseDefinition definition) {
        object[] args = new object[2];
        args[0] = text;
        args[1] = definition;
        return (UniqueSet2<string>)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "nni,WCi+(K", args);
    }
    /// <summary>
    /// Returns an XmlNodeList produced by the invoked code from the given XML text.
    /// </summary>
    private static System.Xml.XmlNodeList SelectNodes(string xml) {
        object[] args = new object[1];
        args[0] = xml;
        return (System.Xml.XmlNodeList)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "YAJ#iCi+(\\", args);
    }
    internal static LicenseDefinition ParseDefinition(string text) {
        object[] args = new object[1];
        args[0] = text;
        return (LicenseDefinition)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "#]4<lCi+([", args);
    }
    private static bool CheckValue(string text) {
        object[] args = new object[1];
        args[0] = text;
        return (bool)ResourceLoader7.GetInvoker().InvokeFunction(ResourceLoader7.GetCodeStream(), "$uK`pCi+(9", args);
    }
    internal DraneZo.LicenseInfo GetLicense() {
        return licenseInfo;
    }
    internal void SetLicense(DraneZo.LicenseInfo value) {
        licenseInfo = value;
    }
    /// <summary>
    /// Returns whatever was last stored with SetInstance, including null.
    /// </summary>
    internal static LicenseLoader GetInstance() {
        return instance;
    }
    /// <summary>
    /// A single static slot, so setting it replaces the instance for every caller.
    /// </summary>
    internal static void SetInstance(LicenseLoader value) {
        instance = value;
    }
    /// <summary>
    /// An immutable pair of strings. The fields are readonly and assigned only in the constructor,
    /// so default(ResourceEntry) has both null.
    /// </summary>
    internal struct ResourceEntry {
        internal readonly string Key;
        internal readonly string Value;
        internal ResourceEntry(string key, string value) {
            Key = key;
            Value = value;
        }
    }
}
