/// <summary>
/// Finds one helper value type by reflection and passes it byte payloads made by XOR-ing UTF-8 text
/// with a single-byte key. InitializeInstance must run first. It builds an all-long constructor
/// signature from GetArgumentValues, scans the assembly of T for a non-public struct whose
/// constructor defaults equal those arguments, and stores a boxed default instance of that struct
/// in Instance2. ProcessText and ProcessValue then encode their text through EncodeText and hand
/// the value, the flag and the bytes to HashPayload, which passes them to that instance's Equals.
/// The file also holds small record, read-only stream, flag, option and CSS box-shadow value types.
/// </summary>
internal class ReflectiveCodecBase<TInstance> : SingletonCache<TInstance> where TInstance : class, new() {
    /// <summary>
    /// Null until InitializeInstance finds exactly one matching type. HashPayload dereferences it,
    /// so calling HashPayload earlier throws NullReferenceException.
    /// </summary>
    protected object Instance2;

    public ReflectiveCodecBase() {
    }

    /// <summary>
    /// Builds a signature of count long parameters. For example, 2 gives {long, long}, which is the
    /// shape of constructor that InitializeInstance looks for.
    /// </summary>
    private System.Type[] CreateParameterTypes(int count) {
        System.Type[] types = new System.Type[count];
        for (int i = 0; i < count; i++) {
            types[i] = typeof(long);
        }
        return types;
    }

    /// <summary>
    /// Overridden to pick the target type. The number of values sets the signature length, and each
    /// value is the default expected on the parameter at that position. The base returns none.
    /// </summary>
    protected virtual long[] GetArgumentValues() {
        return new long[0];
    }

    protected virtual void InitializeInstance<T>() where T : class {
        long[] arguments = GetArgumentValues();
        System.Type[] parameterTypes = CreateParameterTypes(arguments.Length);
        System.Collections.Generic.IEnumerable<System.Type> types;
        // If some types fail to load, the exception still carries the ones that did load, with
        // null entries for the failures. The loop skips those nulls.
        try {
            types = GetAssemblyTypes(typeof(T));
        } catch (System.Reflection.ReflectionTypeLoadException exception) {
            types = exception.Types;
        }
        foreach (System.Type type in types) {
            if (type != null && type.IsValueType && !type.IsEnum && !type.IsPublic) {
                // Only a non-public instance constructor with exactly these long parameter types
                // is returned.
                System.Reflection.ConstructorInfo constructor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, parameterTypes, null);
                if (constructor != null) {
                    System.Reflection.ParameterInfo[] parameters = constructor.GetParameters();
                    bool matches = parameters.Length == parameterTypes.Length;
                    if (matches) {
                        for (int i = 0; i < parameterTypes.Length; i++) {
                            // The boxed longs are compared by value. With arguments {5, 7}, a
                            // constructor (long a = 5, long b = 7) matches, but one with b = 8
                            // does not. A parameter with no default never matches.
                            if (!object.Equals(parameters[i].RawDefaultValue, (object)arguments[i])) {
                                matches = false;
                            }
                        }
                    }
                    if (matches) {
                        // A second matching type throws, so exactly one struct in the assembly may
                        // carry the chosen defaults.
                        if (Instance2 != null) {
                            throw new System.InvalidOperationException();
                        }
                        // The element of a new one-item array is the struct's default value.
                        // Reading it out boxes that value without running any constructor.
                        Instance2 = System.Array.CreateInstance(type, 1).GetValue(0);
                    }
                }
            }
        }
        // Finding no match at all is also an error.
        if (Instance2 == null) {
            throw new System.InvalidOperationException();
        }
    }

    /// <summary>
    /// The three inputs travel together as one object[]. The Equals result is not used, so the call
    /// is made only for what that type's Equals does with the array.
    /// </summary>
    internal virtual void HashPayload<T>(T value, bool flag, byte[] payload) where T : class {
        object[] arguments = new object[] {
            value,
            flag,
            payload
        };
        Instance2.Equals((object)arguments);
    }

    internal void ProcessText<T>(T value, bool flag, string text) where T : class {
        byte[] payload = EncodeText(text);
        this.HashPayload<T>(value, flag, payload);
    }

    internal void ProcessValue<T>(T value, bool flag, ResourceStrings text) where T : class {
        byte[] payload = EncodeValue(text);
        this.HashPayload<T>(value, flag, payload);
    }

    internal byte[] EncodeValue(ResourceStrings text) {
        return EncodeText(text.GetValue());
    }

    /// <summary>
    /// Virtual, so derived codecs can change the key. The base uses 75.
    /// </summary>
    internal virtual byte[] EncodeText(string text) {
        return ReflectiveCodecBase<TInstance>.XorEncode(75, text);
    }

    internal static byte[] EncodeWithKey(int key, ResourceStrings text) {
        return ReflectiveCodecBase<TInstance>.XorEncode(key, text.GetValue());
    }

    /// <summary>
    /// XOR-ing again with the same key restores the original bytes. Only the low 8 bits of key
    /// matter: 'A' is 0x41, and 0x41 ^ 75 (0x4B) gives 0x0A. A key of 331 gives the same result
    /// because it has the same low byte. Empty text yields an empty array, and null text throws
    /// from GetBytes.
    /// </summary>
    internal static byte[] XorEncode(int key, string text) {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        for (int i = 0; i < bytes.Length; i++) {
            bytes[i] = (byte)(bytes[i] ^ key);
        }
        return bytes;
    }

    protected System.Collections.Generic.IEnumerable<System.Type> GetAssemblyTypes(System.Type type) {
        return type.Assembly.GetTypes();
    }
}

internal sealed class CountedValue : BaseRecordKind {
    /// <summary>
    /// Passes the constant 1 to the base. The counting constructor chains through the parameterless
    /// one, so that base call always runs.
    /// </summary>
    private int count;

    public CountedValue() : base(1) {
    }

    public CountedValue(int count) : this() {
        this.count = count;
    }
}

/// <summary>
/// Exposes reading only over an inner stream: Read forwards unchanged and CanWrite reports false.
/// The byte-array constructor first wraps the data in a MemoryStream.
/// </summary>
internal sealed class ReadOnlyStreamWrapper : StreamWrapper {
    public ReadOnlyStreamWrapper(byte[] data) : this((System.IO.Stream)new System.IO.MemoryStream(data)) {
    }

    public ReadOnlyStreamWrapper(System.IO.Stream stream) : base(stream) {
    }

    public override int Read(byte[] buffer, int offset, int count) {
        return innerStream.Read(buffer, offset, count);
    }

    public override bool CanRead {
        get {
            return true;
        }
    }

    public override bool CanWrite {
        get {
            return false;
        }
    }
}

internal sealed partial class ComponentList : IKey, System.IEquatable<ComponentList> {
    private readonly NonEmptyList<Border> items;

    private ComponentList(NonEmptyList<Border> items) {
        this.items = items;
    }

    public override string ToString() {
        return Serialize();
    }

    /// <summary>
    /// Both Equals overloads and both operators go through AreEqual, so they cannot disagree.
    /// </summary>
    public bool Equals(ComponentList other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object other) {
        return AreEqual(this, other);
    }

    public static bool operator ==(ComponentList left, ComponentList right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(ComponentList left, ComponentList right) {
        return !AreEqual(left, right);
    }
}

/// <summary>
/// A two-state flag stored as a byte, 0 for Disabled and 1 for Enabled. Equality and hash use only
/// that byte, so a default BoolFlag equals Disabled.
/// </summary>
internal struct BoolFlag : IFlag, IFlagValue, System.IEquatable<IFlagValue>, System.IEquatable<BoolFlag> {
    private readonly byte value;

    private BoolFlag(byte value) {
        this.value = value;
    }

    internal static readonly BoolFlag Disabled = new BoolFlag(0);
    internal static readonly BoolFlag Enabled = new BoolFlag(1);

    public bool Equals(BoolFlag other) {
        return value == other.value;
    }

    public bool Equals(IFlagValue other) {
        // A null or non-BoolFlag argument fails the type test and yields false.
        return (object)other is BoolFlag && Equals((BoolFlag)(object)other);
    }

    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }
        return other is BoolFlag && Equals((BoolFlag)other);
    }

    public override int GetHashCode() {
        return value.GetHashCode();
    }
}

internal sealed class ValueOptions {
    private string name;
    private string value;
    private bool isEnabled;
    private bool isSet;

    public ValueOptions() {
    }

    public ValueOptions(bool isEnabled) {
        this.isEnabled = isEnabled;
    }
}

internal sealed partial class BoxShadowValue : System.IEquatable<BoxShadowValue>, IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2> {
    public const string Name = "box-shadow";
    /// <summary>
    /// 0 is none, 1 is an explicit shadow list, 2 is inherit, 3 is initial and 4 is unset. Only
    /// kind 1 has shadows; the keyword singletons leave it null.
    /// </summary>
    private readonly byte kind;
    private readonly NonEmptyList<BoxStyle> shadows;

    private BoxShadowValue(byte kind) {
        this.kind = kind;
    }

    public BoxShadowValue(BoxStyle shadow) {
        kind = 1;
        shadows = new NonEmptyList<BoxStyle>(shadow);
    }

    public BoxShadowValue(System.Collections.Generic.IList<BoxStyle> shadows) {
        kind = 1;
        // NonEmptyList skips null entries in the list and throws ArgumentException if the list is
        // empty or all null.
        this.shadows = new NonEmptyList<BoxStyle>((System.Collections.Generic.IEnumerable<BoxStyle>)shadows);
    }

    public static readonly BoxShadowValue None = new BoxShadowValue((byte)0);
    public static readonly BoxShadowValue Inherit = new BoxShadowValue((byte)2);
    public static readonly BoxShadowValue Initial = new BoxShadowValue((byte)3);
    public static readonly BoxShadowValue Unset = new BoxShadowValue((byte)4);

    public bool Equals(BoxShadowValue other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }
        // A non-BoxShadowValue becomes null here, so AreEqual receives null rather than a foreign
        // type.
        BoxShadowValue value = other as BoxShadowValue;
        return AreEqual(this, value);
    }

    public static bool operator ==(BoxShadowValue left, BoxShadowValue right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(BoxShadowValue left, BoxShadowValue right) {
        return !AreEqual(left, right);
    }
}
