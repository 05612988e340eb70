/*
 * Holds the bytes behind a typed-array buffer and reads or writes single elements in either byte
 * order. ReadValue and WriteValue choose the byte order, defaulting to the machine's, and hand off
 * to DecodeValue and EncodeValue, which size each element through ihd.ckti. Detach drops the
 * array, after which GetLength is 0, IsEmpty is true and EnsureAllocated reports an error. scratch
 * is shared working space for byte reversal and one-byte encodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class TypedBuffer : ResultValue2
{
#region 字段
private byte[] data;
private readonly byte[] scratch = new byte[8];
/// <summary>
/// This field is readonly and left Undefined, so Detach accepts only a null or undefined key.
/// </summary>
private readonly ScriptValue detachKey = ScriptValue.Undefined;
#endregion
#region 构造
internal TypedBuffer(EvaluationContext2 context, ulong length) : base(context) {
    // A zero length gets an empty array rather than null, so the buffer does not count as
    // detached.
    byte[] bytes = length > 0 ? AllocateData(length) : new byte[0];
    this.data = bytes;
}
private byte[] AllocateData(ulong length) {
    // Lengths above int.MaxValue are reported through ErrorReporter before the array is created.
    if (length > int.MaxValue) {
        ErrorReporter.bvpm(
            CompilationHost.fvnw(),
            StringTable2.GetString2(2121108766)
        );
    }
    return new byte[length];
}
#endregion
#region 属性
internal int GetLength() {
    if (this.data == null) {
        return 0;
    }
    return this.data.Length;
}
internal byte[] GetData() {
    return this.data;
}
internal bool IsEmpty() {
    return (this.data == null);
}
internal bool IsReadOnly() {
    return false;
}
internal void Detach(ScriptValue key) {
    key = key ?? ScriptValue.Undefined;
    if (!ScriptValue.SameValue(this.detachKey, key)) {
        ErrorReporter.bvpl(
            CompilationHost.fvnw(),
            null
        );
    }
    this.data = null;
}
#endregion
#region 方法
internal TypedBuffer Slice(DefaultSource source, int start, uint count) {
    byte[] target;
    TypedBuffer result;
    byte[] sourceData;
    byte[] resultData;
    result = source.glzv(CompilationHost.fvnw().ezoz().feyv(), count);
    // Copies count bytes starting at start in this buffer into the new buffer from index 0, after
    // EnsureAllocated has checked that this buffer still has data.
    EnsureAllocated();
    sourceData = this.data;
    resultData = result.GetData();
    target = resultData;
    System.Array.Copy(sourceData, (long)start, target, 0L, (long)count);
    return result;
}
internal aarg ReadValue(int index, TypedArrayKind kind, bool flag, vkz options, bool? littleEndian) {
    bool? endian = null;
    // IsReadOnly returns false, so the decode branch is taken, and a null littleEndian means
    // machine byte order.
    if (!IsReadOnly()) {
        endian = littleEndian;
        return DecodeValue(kind, index, ((endian == null) ? System.BitConverter.IsLittleEndian : endian.GetValueOrDefault()));
    }
    ErrorReporter.bvpo(
        StringTable2.GetString2(2121108835)
    );
    return default(aarg);
}
internal aarg DecodeValue(TypedArrayKind kind, int offset, bool littleEndian) {
    byte size;
    byte[] bytes;
    bool reverse;
    float floatValue;
    aarg? result;
    size = ihd.ckti(kind);
    bytes = this.data;
    // Only floats and 64-bit integers are read through BitConverter, so only they need reversal;
    // narrower integers handle byte order in their own shifts below.
    reverse = !littleEndian && (size > 1) && ((kind == TypedArrayKind.Float32) || (kind == TypedArrayKind.Float64) || (kind == TypedArrayKind.BigInt64) || (kind == TypedArrayKind.BigUint64));
    // For a big-endian Float64 at offset 8, bytes 8 to 15 are copied to scratch, reversed there
    // and read from offset 0, leaving the buffer unchanged.
    if (reverse) {
        System.Array.Copy(bytes, offset, this.scratch, 0, size);
        offset = 0;
        System.Array.Reverse(this.scratch, 0, size);
        bytes = this.scratch;
    }
    if (kind == TypedArrayKind.Float32) {
        floatValue = System.BitConverter.ToSingle(bytes, offset);
        if (float.IsNaN(floatValue)) {
            return double.NaN;
        }
        return (double)floatValue;
    }
    if (kind == TypedArrayKind.Float64) {
        return System.BitConverter.ToDouble(bytes, offset);
    }
    if (kind == TypedArrayKind.BigUint64) {
        return System.BitConverter.ToUInt64(bytes, offset);
    }
    if (kind == TypedArrayKind.BigInt64) {
        return System.BitConverter.ToInt64(bytes, offset);
    }
    switch (kind) {
    case TypedArrayKind.Int8:
        // Casting through sbyte sign-extends, so byte 0xFF reads as -1.
        result = (short)((sbyte)bytes[offset]);
        break;
    case TypedArrayKind.Uint8:
        result = bytes[offset];
        break;
    case TypedArrayKind.Uint8C:
        result = bytes[offset];
        break;
    case TypedArrayKind.Int16:
        // Little-endian bytes 0x34 and 0x12 give 0x1234, which is 4660; big-endian swaps which
        // byte is shifted.
        result = littleEndian ? (short)(bytes[offset] | (bytes[offset + 1] << 8)) : (short)(bytes[offset + 1] | (bytes[offset] << 8));
        break;
    case TypedArrayKind.Uint16:
        result = littleEndian ? (ushort)(bytes[offset] | (bytes[offset + 1] << 8)) : (ushort)(bytes[offset + 1] | (bytes[offset] << 8));
        break;
    case TypedArrayKind.Int32:
        result = littleEndian ? (bytes[offset] | (bytes[offset + 1] << 8) | (bytes[offset + 2] << 16) | (bytes[offset + 3] << 24)) : (bytes[offset + 3] | (bytes[offset + 2] << 8) | (bytes[offset + 1] << 16) | (bytes[offset] << 24));
        break;
    case TypedArrayKind.Uint32:
        // The int assembly is reinterpreted as unsigned, so bytes FF FF FF FF read as 4294967295
        // rather than -1.
        result = (uint)(littleEndian ? (bytes[offset] | (bytes[offset + 1] << 8) | (bytes[offset + 2] << 16) | (bytes[offset + 3] << 24)) : (bytes[offset + 3] | (bytes[offset + 2] << 8) | (bytes[offset + 1] << 16) | (bytes[offset] << 24)));
        break;
    default:
        result = null;
        break;
    }
    if (result == null) {
        var kindName = kind.ToString();
        ErrorReporter.bvpp(
            StringTable2.GetString2(2122313866),
            kindName
        );
    }
    return result.Value;
}
internal void WriteValue(int index, TypedArrayKind kind, aarg value, bool flag, vkz options, bool? littleEndian) {
    bool? endian = null;
    var target = this.data;
    if (!IsReadOnly()) {
        endian = littleEndian;
        // EncodeValue may return scratch, so its bytes are copied into data at once, and only the
        // element's size in bytes is copied.
        System.Array.Copy(EncodeValue(kind, value, ((endian == null) ? System.BitConverter.IsLittleEndian : endian.GetValueOrDefault())), 0, target, index, (int)ihd.ckti(kind));
        return;
    }
    ErrorReporter.bvpo(
        StringTable2.GetString2(2121108835)
    );
}
private byte[] EncodeValue(TypedArrayKind kind, aarg value, bool littleEndian) {
    byte[] bytes;
    double number;
    long integer;
    if (kind == TypedArrayKind.Float32) {
        bytes = System.BitConverter.GetBytes((float)value.gtzd());
    }
    else if (kind == TypedArrayKind.Float64) {
        bytes = System.BitConverter.GetBytes(value.gtzd());
    }
    else if (kind == TypedArrayKind.BigInt64) {
        bytes = System.BitConverter.GetBytes(ValueConverter.crfx(value.gtze()));
    }
    else if (kind == TypedArrayKind.BigUint64) {
        bytes = System.BitConverter.GetBytes(ValueConverter.crfy(value.gtze()));
    }
    else {
        number = value.gtzd();
        // NaN, zero and infinities store 0. Other numbers truncate toward zero and the casts below
        // wrap, so 300 as Uint8 stores 44 and -1 as Uint16 stores 65535.
        integer = (double.IsNaN(number) || (number == 0d || double.IsInfinity(number)) ? 0L : (long)number);
        // One-byte kinds write into scratch, while wider integer kinds replace bytes with a new
        // BitConverter array.
        bytes = this.scratch;
        switch (kind) {
        case TypedArrayKind.Int8:
            bytes[0] = (byte)((sbyte)integer);
            break;
        case TypedArrayKind.Uint8:
            bytes[0] = (byte)(integer);
            break;
        case TypedArrayKind.Uint8C:
            // Uint8C converts the original number through ValueConverter.crfr instead of using the
            // wrapping cast.
            bytes[0] = ValueConverter.crfr((ScriptValue)value.gtzd());
            break;
        case TypedArrayKind.Int16:
            bytes = System.BitConverter.GetBytes((short)(integer));
            break;
        case TypedArrayKind.Uint16:
            bytes = System.BitConverter.GetBytes((ushort)(integer));
            break;
        case TypedArrayKind.Int32:
            bytes = System.BitConverter.GetBytes((int)(integer));
            break;
        case TypedArrayKind.Uint32:
            bytes = System.BitConverter.GetBytes((uint)(integer));
            break;
        default:
            ErrorReporter.bvpp();
            return null;
        }
    }
    byte size;
    size = ihd.ckti(kind);
    // When big-endian output is requested, the first size bytes are reversed; one-byte kinds are
    // skipped by the size check.
    if (!littleEndian && (size > 1)) {
        System.Array.Reverse(bytes, 0, size);
    }
    return bytes;
}
internal void EnsureAllocated() {
    if (IsEmpty()) {
        ErrorReporter.bvpl(
            CompilationHost.fvnw(),
            StringTable2.GetString2(2121108811)
        );
    }
}
#endregion
}
