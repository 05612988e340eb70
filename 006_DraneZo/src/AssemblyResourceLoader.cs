/// <summary>
/// Forwards every operation to a dispatcher obtained from ResourceLoader7, passing a fixed string
/// key and an object array of arguments. Methods with no result call hnie, and methods with a
/// result call hnhi and cast the returned object to their declared type. Instance methods put this
/// at index 0 so the dispatched routine receives the instance. Static methods put only their
/// parameters in the array, or pass null when they take none. The type initializer makes one
/// dispatch before any member runs. The loading, matching and splitting behaviour suggested by the
/// signatures is carried out by the dispatched routines, not in this class.
/// </summary>
internal sealed class AssemblyResourceLoader {
    static AssemblyResourceLoader() {
        // Runs once, before the first use of the type. There is no instance or parameter, so the
        // argument array is null.
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "88i6YCi+&P", null);
    }

    internal void Initialize(string name, System.Reflection.Assembly assembly) {
        // Array slots follow a fixed order (instance, name, assembly) that the dispatched routine
        // reads by position. Reordering them would hand it the wrong values.
        object[] array = new object[3];
        array[0] = this;
        array[1] = name;
        array[2] = assembly;
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "c#7?4Ci+&M", array);
    }

    internal void Initialize(System.IO.Stream stream) {
        // Takes a ready stream instead of a name and assembly, with the same instance-first layout
        // in two slots.
        object[] array = new object[2];
        array[0] = this;
        array[1] = stream;
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "NGiQICi+%p", array);
    }

    internal static qyw LoadConfig() {
        // Static with no parameters, so null is passed. The explicit cast raises
        // InvalidCastException if the dispatcher returns an object of another type.
        return (qyw)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "I;`k9Ci+(6", null);
    }

    internal static qyw LoadSettings() {
        return (qyw)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "$?'ZpCi+(5", null);
    }

    private bool IsValidStream(System.IO.Stream stream) {
        object[] array = new object[2];
        array[0] = this;
        array[1] = stream;
        // Casting the result to bool unboxes it, so a null result throws NullReferenceException
        // instead of giving false.
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "a)>^.Ci+(4", array);
    }

    private static string NormalizeName(string name) {
        object[] array = new object[1];
        array[0] = name;
        return (string)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "8T/?ZCi+(A", array);
    }

    private static bool Matches(string first, string second) {
        object[] array = new object[2];
        array[0] = first;
        array[1] = second;
        // Each Matches overload uses its own key, so the compiler's choice of overload decides
        // which dispatched routine runs.
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "M/R-PriviLix+(A", array);
    }

    private static bool Matches(string first, string second, string third) {
        object[] array = new object[3];
        array[0] = first;
        array[1] = second;
        array[2] = third;
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "Bl@a%Ci+'h", array);
    }

    /// <summary>
    /// Unlike the two string overloads, this one compares byte arrays and also passes a string as
    /// the third slot.
    /// </summary>
    private static bool Matches(byte[] data, byte[] signature, string key) {
        object[] array = new object[3];
        array[0] = data;
        array[1] = signature;
        array[2] = key;
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "KPtU@Ci+('", array);
    }

    private static System.IO.Stream OpenResource(string name, System.Reflection.Assembly assembly) {
        object[] array = new object[2];
        array[0] = name;
        array[1] = assembly;
        // OpenResource and OpenManifestStream take the same two values in opposite order. Each
        // array follows its own parameter list, so swapping the slots would break the call.
        return (System.IO.Stream)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "b\\q63Ci+'r", array);
    }

    private static string FindResourceName(string name, System.Reflection.Assembly assembly) {
        object[] array = new object[2];
        array[0] = name;
        array[1] = assembly;
        return (string)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "U2Od^Ci+'M", array);
    }

    private static string GetAssemblyName(System.Reflection.Assembly assembly) {
        object[] array = new object[1];
        array[0] = assembly;
        return (string)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "=)VhhCi+'L", array);
    }

    private static System.IO.Stream OpenManifestStream(System.Reflection.Assembly assembly, string name) {
        object[] array = new object[2];
        array[0] = assembly;
        array[1] = name;
        return (System.IO.Stream)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "j)8[JCi+'L", array);
    }

    private static System.IO.Stream OpenStream(string name) {
        object[] array = new object[1];
        array[0] = name;
        return (System.IO.Stream)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "bAV-2Ci+'K", array);
    }

    /// <summary>
    /// Slot 0 is the text to split and slot 1 the separator. The result is cast to
    /// UniqueSet&lt;string&gt;.
    /// </summary>
    private static UniqueSet<string> SplitToSet(string text, string separator) {
        object[] array = new object[2];
        array[0] = text;
        array[1] = separator;
        return (UniqueSet<string>)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "@W-!sCi+'I", array);
    }

    private static System.Xml.XmlNodeList SelectNodes(string xml) {
        object[] array = new object[1];
        array[0] = xml;
        // Gets back an XmlNodeList for the given XML text; the parse and selection are done by the
        // dispatched routine.
        return (System.Xml.XmlNodeList)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "P](;PCi+'Y", array);
    }

    private static bool IsMatch(string text) {
        object[] array = new object[1];
        array[0] = text;
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "k\\k3OCi+'X", array);
    }

    private string[] names;

    private string text;

    private System.DateTime startDate;

    private System.DateTime endDate;

    private bool loaded;

    private static AssemblyResourceLoader instance;

    private static UniqueSet<string> firstSet;

    private static UniqueSet<string> secondSet;

    /// <summary>
    /// Static readonly, so the language allows it to be assigned only during type initialization.
    /// </summary>
    private static readonly AssemblyResourceLoader.NameValuePair[] pairs;

    /// <summary>
    /// Immutable pair of strings whose readonly fields are set only by the constructor.
    /// </summary>
    private struct NameValuePair {
        internal NameValuePair(string name, string value) {
            this.Name = name;
            this.Value = value;
        }

        internal readonly string Name;

        internal readonly string Value;
    }
}
