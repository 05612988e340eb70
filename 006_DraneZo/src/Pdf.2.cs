/*
 * Reads and writes fixed-size numbers in a byte buffer at given offsets, in a chosen byte order.
 * Also holds a settings object whose clone swaps in a new source block, a name matcher tied to one
 * table string, and a catalog class. Every catalog member packs its arguments into an object array
 * and hands them to a ResourceInvoker. The buffer's read and write paths share one eight-byte
 * scratch array for byte reversal. A released buffer has a null array, and EnsureData checks for
 * this before a copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Wraps a byte array that numbers are read from and written to, in the manner of a typed-array
/// view, using the element size that TypeSizes.aqzy gives for each NumericType.
/// </summary>
internal sealed class TypedBuffer : BinaryBase
{
    /// <summary>
    /// Null only after Release. A zero-size buffer holds a non-null empty array, so IsEmpty tells a
    /// released buffer apart from an empty one.
    /// </summary>
    private byte[] m_Value;

    /// <summary>
    /// Eight bytes holds the largest element handled here. ReadValueAt reuses it for each
    /// byte-swapped read, and CreateBytes returns it for single-byte types, so its contents are
    /// only valid until the next read or write.
    /// </summary>
    private readonly byte[] workBuffer = new byte[8];
    /// <summary>
    /// The handle that Release compares its argument against.
    /// </summary>
    private readonly HandleBase m_handle = HandleBase.ddja;

    internal TypedBuffer(ConversionOwner owner, ulong size) : base(owner)
    {
        // A requested size of 0 skips CreateBuffer and its range check and shares the empty array.
        byte[] v = (size > 0) ? this.CreateBuffer(size) : Array.Empty<byte>();
        this.m_Value = v;
    }

    private byte[] CreateBuffer(ulong size)
    {
        // Sizes above 0x7fffffff, which is int.MaxValue, are reported through cxda before any
        // allocation is tried.
        if (size > 0x7fffffff)
        {
            ConversionErrors.cxda(Context.cpbn(), StringTable.gqox(-1694572662));
        }
        return new byte[size];
    }

    internal int GetLength()
    {
        byte[] r = this.m_Value;
        // Gives 0 after Release rather than throwing on the null array.
        return (r != null) ? r.Length : 0;
    }

    internal byte[] GetData()
    {
        return this.m_Value;
    }

    internal bool IsEmpty()
    {
        return this.m_Value == null;
    }

    internal bool IsDisposed()
    {
        // Returns false unconditionally, so ReadValue and WriteValue always take their main
        // branch.
        return false;
    }

    internal void Release(HandleBase handle)
    {
        // A null argument is treated as the default handle, so Release(null) matches the field's
        // own starting value.
        handle = handle ?? HandleBase.ddja;
        // Reports through cxcz when ddjn(m_handle, handle) is false. The array is cleared after
        // that call in either case.
        if (!HandleBase.ddjn(this.m_handle, handle))
        {
            ConversionErrors.cxcz(Context.cpbn(), null);
        }

        this.m_Value = null;
    }

    internal TypedBuffer CopyRange(DataSource source, int offset, uint length)
    {
        // The destination comes from source.dkhq with exactly length bytes, so Array.Copy fills it
        // starting from index 0.
        TypedBuffer result = source.dkhq(Context.cpbn().fggz().dhyo(), length);
        // Checked after the destination is created, so a released buffer is reported before
        // Array.Copy touches the null array.
        this.EnsureData();
        byte[] k = result.GetData();
        // Copies bytes offset through offset+length-1. For example, offset 4 and length 8 copies
        // bytes 4..11 into result[0..7].
        Array.Copy((Array)this.m_Value, (long)offset, (Array)k, 0L, (long)length);
        return result;
    }

    internal NumericValue2 ReadValue(int offset, NumericType type, bool flag, ReadOptions options, bool? isLittleEndian)
    {
        if (!this.IsDisposed())
        {
            // A null isLittleEndian falls back to the machine's own byte order. The flag and
            // options arguments play no part in this read.
            bool r = isLittleEndian.HasValue ? isLittleEndian.GetValueOrDefault() : BitConverter.IsLittleEndian;
            return this.ReadValueAt(type, offset, r);
        }

        ConversionErrors.cxdc(StringTable.gqox(-1694572569));
        return default(NumericValue2);
    }

    internal NumericValue2 ReadValueAt(NumericType type, int offset, bool isLittleEndian)
    {
        // Element width in bytes, for example 2 for Int16 and 8 for Float64.
        byte size = TypeSizes.aqzy(type);
        byte[] bitmap = this.m_Value;
        bool swap;
        // Only the float and 64-bit types are read with BitConverter, which uses machine order, so
        // only they are reversed for a big-endian read. The 8- to 32-bit integers are assembled by
        // shifting below, in either order, and need no swap.
        if (!isLittleEndian && size > 1)
        {
            swap = type == NumericType.Float32 || type == NumericType.Float64 || type == NumericType.BigInt64 || type == NumericType.BigUint64;
        }
        else
        {
            swap = false;
        }

        if (swap)
        {
            // The bytes are copied to workBuffer before reversing, so the stored data is never
            // reordered in place. The offset then becomes 0 because the value now starts at the
            // scratch array's front.
            Array.Copy((Array)bitmap, offset, (Array)this.workBuffer, 0, (int)size);
            offset = 0;
            Array.Reverse((Array)this.workBuffer, 0, (int)size);
            bitmap = this.workBuffer;
        }

        if (type == NumericType.Float32)
        {
            float f = BitConverter.ToSingle(bitmap, offset);
            // Any NaN bit pattern comes back as the standard double.NaN rather than a widened
            // float NaN with its payload.
            if (float.IsNaN(f))
            {
                return (NumericValue2)double.NaN;
            }
            return (NumericValue2)(double)f;
        }

        if (type == NumericType.Float64)
        {
            return (NumericValue2)BitConverter.ToDouble(bitmap, offset);
        }

        if (type == NumericType.BigUint64)
        {
            return (NumericValue2)BitConverter.ToUInt64(bitmap, offset);
        }

        if (type == NumericType.BigInt64)
        {
            return (NumericValue2)BitConverter.ToInt64(bitmap, offset);
        }

        NumericValue2? result;
        switch (type)
        {
            case NumericType.Int8:
                // Casting through sbyte sign-extends: the byte 0xFF reads as -1, while Uint8 below
                // reads it as 255.
                result = (NumericValue2)(short)(sbyte)bitmap[offset];
                break;
            case NumericType.Uint8:
            case NumericType.Uint8C:
                result = (NumericValue2)bitmap[offset];
                break;
            case NumericType.Int16:
                // For bytes 0x01, 0x02 at offset, little-endian gives 0x0201 = 513 and big-endian
                // gives 0x0102 = 258.
                result = (NumericValue2)(isLittleEndian ? (short)(bitmap[offset] | bitmap[offset + 1] << 8) : (short)(bitmap[offset + 1] | bitmap[offset] << 8));
                break;
            case NumericType.Uint16:
                result = (NumericValue2)(isLittleEndian ? (ushort)(bitmap[offset] | bitmap[offset + 1] << 8) : (ushort)(bitmap[offset + 1] | bitmap[offset] << 8));
                break;
            case NumericType.Int32:
                // Shifting the top byte by 24 sets the int sign bit, so bytes FF FF FF FF read as
                // -1.
                result = (NumericValue2)(isLittleEndian
                    ? bitmap[offset] | bitmap[offset + 1] << 8 | bitmap[offset + 2] << 16 | bitmap[offset + 3] << 24
                    : bitmap[offset + 3] | bitmap[offset + 2] << 8 | bitmap[offset + 1] << 16 | bitmap[offset] << 24);
                break;
            case NumericType.Uint32:
                // The same bits cast to uint, so bytes FF FF FF FF read as 4294967295 instead of
                // -1.
                result = (NumericValue2)(uint)(isLittleEndian
                    ? bitmap[offset] | bitmap[offset + 1] << 8 | bitmap[offset + 2] << 16 | bitmap[offset + 3] << 24
                    : bitmap[offset + 3] | bitmap[offset + 2] << 8 | bitmap[offset + 1] << 16 | bitmap[offset] << 24);
                break;
            default:
                // Types without a case leave result empty, which is reported below with the type
                // name.
                result = null;
                break;
        }

        if (!result.HasValue)
        {
            ConversionErrors.cxdd(StringTable.gqox(-1695764303), type.ToString());
        }

        return result.Value;
    }

    internal void WriteValue(int offset, NumericType type, NumericValue2 eValue, bool flag, ReadOptions options, bool? isLittleEndian)
    {
        // The target array is captured before the check, and the write goes straight into m_Value
        // at offset with no bounds check of its own.
        byte[] target = this.m_Value;
        if (!this.IsDisposed())
        {
            bool r = isLittleEndian.HasValue ? isLittleEndian.GetValueOrDefault() : BitConverter.IsLittleEndian;
            // CreateBytes already applies the byte order, so the copy only moves
            // TypeSizes.aqzy(type) bytes into place.
            Array.Copy((Array)this.CreateBytes(type, eValue, r), 0, (Array)target, offset, (int)TypeSizes.aqzy(type));
            return;
        }

        ConversionErrors.cxdc(StringTable.gqox(-1694572569));
    }

    /// <summary>
    /// Turns a value into its byte pattern for one element type, in the requested order. The
    /// returned array may be longer than the element, but only its first size bytes are used.
    /// </summary>
    private byte[] CreateBytes(NumericType type, NumericValue2 eValue, bool isLittleEndian)
    {
        byte[] array;
        if (type == NumericType.Float32)
        {
            array = BitConverter.GetBytes((float)eValue.cvgf());
        }
        else if (type == NumericType.Float64)
        {
            array = BitConverter.GetBytes(eValue.cvgf());
        }
        else if (type == NumericType.BigInt64)
        {
            // The 64-bit types go through cvgg and the gcow or gcox conversion rather than through
            // a double, so they keep their full integer range.
            array = BitConverter.GetBytes(TypeChecks.gcow(eValue.cvgg()));
        }
        else if (type == NumericType.BigUint64)
        {
            array = BitConverter.GetBytes(TypeChecks.gcox(eValue.cvgg()));
        }
        else
        {
            double val = eValue.cvgf();
            // NaN, both signed zeros and infinities become 0. Other values are truncated toward
            // zero, so 300.7 becomes 300 and -2.9 becomes -2.
            long long_val = (double.IsNaN(val) || val == 0.0 || double.IsInfinity(val)) ? 0L : ((long)val);
            array = this.workBuffer;
            switch (type)
            {
                case NumericType.Int8:
                    array[0] = (byte)((sbyte)long_val);
                    break;
                case NumericType.Uint8:
                    // Out-of-range values wrap by the narrowing cast. For example, 300 is stored
                    // as 44 and -1 is stored as 255.
                    array[0] = (byte)long_val;
                    break;
                case NumericType.Uint8C:
                    // Uint8C skips long_val and passes the double straight to TypeChecks.gcoq.
                    array[0] = TypeChecks.gcoq((HandleBase)eValue.cvgf());
                    break;
                case NumericType.Int16:
                    array = BitConverter.GetBytes((short)long_val);
                    break;
                case NumericType.Uint16:
                    array = BitConverter.GetBytes((ushort)long_val);
                    break;
                case NumericType.Int32:
                    // Casting to uint gives the same four bytes that an int cast would, so signed
                    // and unsigned 32-bit writes share one bit pattern.
                    array = BitConverter.GetBytes((uint)long_val);
                    break;
                case NumericType.Uint32:
                    array = BitConverter.GetBytes((uint)long_val);
                    break;
                default:
                    // Unhandled types are reported and yield null.
                    ConversionErrors.cxdd();
                    return null;
            }
        }

        byte size = TypeSizes.aqzy(type);
        // BitConverter and the single-byte cases give machine order. Reversing the first size
        // bytes produces the big-endian layout, and single bytes need nothing.
        if (!isLittleEndian && size > 1)
        {
            Array.Reverse((Array)array, 0, (int)size);
        }

        return array;
    }

    internal void EnsureData()
    {
        // A released buffer is reported through cxcz, so callers such as CopyRange check it before
        // copying.
        if (this.IsEmpty())
        {
            ConversionErrors.cxcz(Context.cpbn(), StringTable.gqox(-1694572737));
        }
    }
}

/// <summary>
/// Pairs a SourceBlock with a strictness flag. Both are set once by the constructor, since the
/// setters are private.
/// </summary>
internal sealed class SourceSettings : ICloneable
{
    private SourceBlock m_Source;

    private bool m_IsStrict;

    public SourceSettings(SourceBlock source, bool strict)
    {
        this.SetSource(source);
        this.SetStrict(strict);
    }

    public SourceBlock GetSource()
    {
        return this.m_Source;
    }

    private void SetSource(SourceBlock source)
    {
        this.m_Source = source;
    }

    public bool IsStrict()
    {
        return this.m_IsStrict;
    }

    private void SetStrict(bool strict)
    {
        this.m_IsStrict = strict;
    }

    public object Clone()
    {
        // MemberwiseClone already carries the strict flag over. Only the source reference is then
        // replaced with the result of calling ddga on the original source.
        SourceSettings impl = (SourceSettings)this.MemberwiseClone();
        impl.SetSource(this.GetSource().ddga());
        return impl;
    }
}

internal sealed class MatchingRule : MatcherBase
{
    /// <summary>
    /// True only when strName equals the table string for -1694626162. The call runs on the table
    /// string, so a null strName gives false.
    /// </summary>
    public override bool Matches(string strName)
    {
        if (!(StringTable.gqox(-1694626162).Equals(strName)))
            return false;
        else
            return true;
    }

    public override bool IsAvailable()
    {
        // Returns false unconditionally, whatever name is matched.
        return false;
    }
}

/// <summary>
/// Each method packs its arguments into an object array in declared order and passes it to the
/// ResourceInvoker from ResourceHost along with the stream from ayuq and a fixed key string.
/// Instance methods put this first. heeh is used where nothing is returned, and hejb where the
/// result is cast to the declared return type.
/// </summary>
internal sealed class ResourceCatalog
{
    private bool ready;

    internal static bool isInitialized;

    internal static readonly Dictionary<string, Descriptor> registry;

    internal string[] names;
    internal string name;
    internal DateTime createdAt;
    internal DateTime modifiedAt;
    internal Metadata info;
    internal List<Descriptor> items;

    /// <summary>
    /// A plain static slot written by SetInstance and read by GetInstance, with no locking or lazy
    /// creation.
    /// </summary>
    private static ResourceCatalog m_Instance;

    internal static LookupTable2<string> stringsPrimary;
    internal static LookupTable2<string> stringsSecondary;

    internal static readonly ResourceCatalog.NamePair[] pairs;

    public ResourceCatalog()
    {
        // The three fields are passed by ref so that Init can write back what the invoked code
        // leaves in its argument array.
        ResourceCatalog.Init(ref ready, ref info, ref items);
    }

    static ResourceCatalog()
    {
        // The type initializer makes one heeh call with no arguments, so this runs once before the
        // first use of any static member.
        ResourceInvoker codeProtectorService = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        System.IO.Stream stream = ResourceHost.ayuq();
        codeProtectorService.heeh(stream, "J*,qViS`bM", null);
    }

    internal void Execute(string type_name, System.Reflection.Assembly src_assem_bly, bool deeploaded)
    {
        object[] __fields_array = new object[4];
        __fields_array[0] = this;
        __fields_array[1] = type_name;
        __fields_array[2] = src_assem_bly;
        __fields_array[3] = deeploaded;
        ResourceInvoker __codeProtectorService = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        System.IO.Stream supressDefaultStream = ResourceHost.ayuq();
        string __method_name = "&*E';iS`bN";
        object[] args = __fields_array;
        __codeProtectorService.heeh(supressDefaultStream, __method_name, args);
    }

    internal void Execute(string type_name, System.Reflection.Assembly src_assem_bly)
    {
        object[] __fields_array = new object[3];
        __fields_array[0] = this;
        __fields_array[1] = type_name;
        __fields_array[2] = src_assem_bly;
        ResourceInvoker __codeProtectorService = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        System.IO.Stream supressDefaultStream = ResourceHost.ayuq();
        string __method_name = "XQJ^.iS`bK";
        object[] args = __fields_array;
        __codeProtectorService.heeh(supressDefaultStream, __method_name, args);
    }

    internal static void Prepare()
    {
        ResourceInvoker __codeProtectorService = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        System.IO.Stream supressDefaultStream = ResourceHost.ayuq();
        string __method_name = "IHK_TiS`bN";
        __codeProtectorService.heeh(supressDefaultStream, __method_name, null);
    }

    private static System.IO.Stream OpenStream(string path, System.Reflection.Assembly asm)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = path;
        __fields_array[1] = asm;
        // Returns whatever object hejb gives back, cast to Stream, so a result of another type
        // fails at this cast.
        System.IO.Stream __retval = (System.IO.Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ">it53iS`a.", __fields_array);
        return __retval;
    }

    internal void Execute(System.IO.Stream stream)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = this;
        __fields_array[1] = stream;
        ResourceInvoker __codeProtectorService = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        System.IO.Stream supressDefaultStream = ResourceHost.ayuq();
        string __method_name = "!TrS-iS`a-";
        object[] args = __fields_array;
        __codeProtectorService.heeh(supressDefaultStream, __method_name, args);
    }

    internal static Metadata LoadInfo()
    {
        return (Metadata)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "!TrS-iS``E", null);
    }

    internal static Metadata LoadSettings()
    {
        return (Metadata)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "D<C$DiS``K", null);
    }

    internal static Metadata LoadInfoFor(Descriptor descriptor)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = descriptor;
        Metadata __retval = (Metadata)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "UZUb%iS``I", __fields_array);
        return __retval;
    }

    internal bool Validate(System.IO.Stream stream)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = this;
        __fields_array[1] = stream;
        bool __retval = (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "g?.S\\iS``O", __fields_array);
        return __retval;
    }

    internal static string ResolveName(string name)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = name;
        string __retval = (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "^ZO_AiS``#", __fields_array);
        return __retval;
    }

    internal static bool Matches(string first, string second)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = first;
        __fields_array[1] = second;
        bool __retval = (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "YNG$1iS``$", __fields_array);
        return __retval;
    }

    internal static bool Matches(string first, string second, Schema schema)
    {
        object[] __fields_array = new object[3];
        __fields_array[0] = first;
        __fields_array[1] = second;
        __fields_array[2] = schema;
        bool __retval = (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "qW?u'iS``.", __fields_array);
        return __retval;
    }

    internal static bool Matches(byte[] first, byte[] second, string name)
    {
        object[] __fields_array = new object[3];
        __fields_array[0] = first;
        __fields_array[1] = second;
        __fields_array[2] = name;
        bool __retval = (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "S*/tsiS`bU", __fields_array);
        return __retval;
    }

    private static System.IO.Stream LoadDataFromAssembly(string assemblyPath, System.Reflection.Assembly assemblyReflection, bool throwIfNotFound)
    {
        object[] __fields_array = new object[3];
        __fields_array[0] = assemblyPath;
        __fields_array[1] = assemblyReflection;
        __fields_array[2] = throwIfNotFound;
        System.IO.Stream __retval = (System.IO.Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "qWI&(iS`ba", __fields_array);
        return __retval;
    }

    private static string GetPathLocaleProperty(string path, System.Reflection.Assembly asm)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = path;
        __fields_array[1] = asm;
        string __retval = (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "UZ^h&iS`bf", __fields_array);
        return __retval;
    }

    private static string GetFileAssemblyName(System.Reflection.Assembly asm)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = asm;
        string __retval = (string)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "$KpU7iS`bf", __fields_array);
        return __retval;
    }

    private static System.IO.Stream GetStreamFileFromAssemblyName(System.Reflection.Assembly asm, string fileName)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = asm;
        __fields_array[1] = fileName;
        System.IO.Stream __retval = (System.IO.Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "[cci9iS`bc", __fields_array);
        return __retval;
    }

    private static System.IO.Stream GetStreamFileFromAssemblyName(string fileName)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = fileName;
        System.IO.Stream __retval = (System.IO.Stream)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "\\``/<iS`bd", __fields_array);
        return __retval;
    }

    internal static LookupTable2<string> LoadMap(string name, Schema schema)
    {
        object[] __fields_array = new object[2];
        __fields_array[0] = name;
        __fields_array[1] = schema;
        LookupTable2<string> __retval = (LookupTable2<string>)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ",Nn7PiS`bi", __fields_array);
        return __retval;
    }

    private static System.Xml.XmlNodeList GetNodeListFromTableName(string table_name)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = table_name;
        System.Xml.XmlNodeList __retval = (System.Xml.XmlNodeList)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "QKRGniS`b8", __fields_array);
        return __retval;
    }

    internal static Schema LoadTemplate(string name)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = name;
        Schema __retval = (Schema)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "V<@%(iS`b=", __fields_array);
        return __retval;
    }

    private static bool IsRegistered(string name)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = name;
        bool __retval = (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), ".-KdUiS`bB", __fields_array);
        return __retval;
    }

    private static bool IsCached(string name)
    {
        object[] __fields_array = new object[1];
        __fields_array[0] = name;
        bool __retval = (bool)ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd().hejb(ResourceHost.ayuq(), "r9*8*iS`bE", __fields_array);
        return __retval;
    }

    private static ResourceCatalog GetInstance()
    {
        ResourceCatalog property = ResourceCatalog.m_Instance;
        return property;
    }

    internal static void SetInstance(ResourceCatalog propSection)
    {
        ResourceCatalog.m_Instance = propSection;
    }

    /// <summary>
    /// The ref values are copied into the array, because ref parameters cannot be boxed directly.
    /// The invoked code may replace array entries, and the array then serves as the channel back to
    /// the caller.
    /// </summary>
    private static void Init(ref bool ready, ref Metadata info, ref List<Descriptor> items)
    {
        object[] __fields_array = new object[3];
        __fields_array[0] = ready;
        __fields_array[1] = info;
        __fields_array[2] = items;
        ResourceInvoker __codeProtectorService = ResourceHost.dje_zVUJWJCABU4Y7VQ7AU7J2XB5WCWMCLCH7CDJFN8DXSZSRXWVTJXUB3MEQ3SDA_ejd();
        System.IO.Stream supressDefaultStream = ResourceHost.ayuq();
        string __method_name = "2!3u`iS`bH";
        object[] args = __fields_array;
        try
        {
            __codeProtectorService.heeh(supressDefaultStream, __method_name, args);
        }
        finally
        {
            // Reading the entries back inside finally means the caller's fields reflect whatever
            // the array holds even when heeh throws.
            ready = (bool)__fields_array[0];
            info = (Metadata)__fields_array[1];
            items = (List<Descriptor>)__fields_array[2];
        }
    }

    /// <summary>
    /// An immutable pair of strings. Both values are fixed at construction through the readonly
    /// fields.
    /// </summary>
    internal struct NamePair
    {
        internal readonly string first;
        internal readonly string second;

        internal NamePair(string first, string second)
        {
            this.first = first;
            this.second = second;
        }
    }
}
