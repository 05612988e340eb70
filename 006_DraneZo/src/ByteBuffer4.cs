/*
 * Holds optional byte storage with typed numeric reads and writes at byte offsets. It can be
 * detached and, when a maximum length is given, resized. Reads go from ReadNumber to
 * ReadNumberCore, and writes go from WriteNumber to EncodeNumber; both use host byte order when no
 * order is given. The 8-byte scratch array is shared by reads and writes for byte reversal and
 * single-byte encoding. Reset detaches the storage by setting data to null, and EnsureData is the
 * check that rejects a detached buffer.
 */
using System;

internal class ByteBuffer4 : ArrayObject
{
    /// <summary>
    /// Null once the buffer is detached by Reset; GetLength then reports 0 and EnsureData rejects
    /// it.
    /// </summary>
    internal byte[] data;

    /// <summary>
    /// Set only when the constructor receives a maximum; SetLength refuses to resize while it is
    /// null, and HasNoLimit reports that case.
    /// </summary>
    internal readonly int? maxLength;

    /// <summary>
    /// Eight bytes covers the widest kind. ReadNumberCore reverses big-endian float and 64-bit
    /// values here and EncodeNumber writes 1-byte kinds here, so its contents are valid only until
    /// the next read or write.
    /// </summary>
    private readonly byte[] scratch = new byte[8];

    /// <summary>
    /// Reset accepts only an argument that is SameValue with this one.
    /// </summary>
    internal readonly ScriptValue2 emptyValue = ScriptValue2.Undefined;

    internal ByteBuffer4(Context6 context, uint? maxByteLength = default(uint?))
        : base(context)
    {
        // A maximum above int.MaxValue is rejected because it is stored as int; null leaves the
        // buffer without a limit.
        uint? num = maxByteLength;
        if (num.GetValueOrDefault() > int.MaxValue && num.HasValue)
        {
            ThrowHelper2.ThrowNotAvailable(context.GetState(), StringDecoder2.GetString(1579487450));
        }

        if (maxByteLength.HasValue)
        {
            maxLength = (int)maxByteLength.Value;
        }
    }

    internal static byte[] AllocateBytes(ContextState state, ulong length)
    {
        // Byte arrays are indexed by int, so lengths past int.MaxValue are rejected before
        // allocating; the new array is zero-filled.
        if (length > int.MaxValue)
        {
            ThrowHelper2.ThrowNotAvailable(state, StringDecoder2.GetString(1579487382));
        }

        return new byte[length];
    }

    internal virtual int GetLength()
    {
        if (data != null)
        {
            return data.Length;
        }

        return 0;
    }

    internal byte[] GetBuffer()
    {
        return data;
    }

    internal bool IsNull()
    {
        return data == null;
    }

    internal bool HasNoLimit()
    {
        return !maxLength.HasValue;
    }

    internal virtual bool IsFixedSize()
    {
        return false;
    }

    /// <summary>
    /// Detaches the storage. A null argument counts as Undefined, and any argument not SameValue
    /// with emptyValue is rejected before data is cleared.
    /// </summary>
    internal void Reset(ScriptValue2 value)
    {
        if (value == null)
        {
            value = ScriptValue2.Undefined;
        }

        if (!ScriptValue2.SameValue(emptyValue, value))
        {
            ThrowHelper2.ThrowNotAllowed(Context.GetState(), null);
        }

        data = null;
    }

    /// <summary>
    /// Creates the new buffer of count bytes first, then checks that this buffer is not detached
    /// before copying count bytes from start; Array.Copy throws if start plus count runs past the
    /// source.
    /// </summary>
    internal ByteBuffer4 CopyRange(SizeFunction constructor, int start, uint count)
    {
        ByteBuffer4 copy = constructor.CreateBuffer(Context.GetState().GetConfig().GetPrototype(), count, null);
        EnsureData();
        byte[] source = data;
        byte[] target = copy.GetBuffer();
        Array.Copy(source, (long)start, target, 0L, (long)count);
        return copy;
    }

    internal NumericValue6 ReadNumber(int index, TypedArrayKind kind, bool isShared, AccessMode order, bool? littleEndian)
    {
        // A null order means host byte order, taken from BitConverter.IsLittleEndian.
        bool? flag = littleEndian;
        if (flag.HasValue)
        {
            return ReadNumberCore(kind, index, flag.GetValueOrDefault());
        }

        return ReadNumberCore(kind, index, BitConverter.IsLittleEndian);
    }

    internal NumericValue6 ReadNumberCore(TypedArrayKind kind, int index, bool littleEndian)
    {
        byte size = TypedArrayExtensions.GetByteSize(kind);
        byte[] array = data;
        bool reverse;
        // Only float and 64-bit kinds are reversed into scratch, because BitConverter reads them;
        // 2- and 4-byte integers apply the requested order in their own shifts below.
        if (!littleEndian && size > 1)
        {
            reverse = kind == TypedArrayKind.Float32 || kind == TypedArrayKind.Float64 || kind == TypedArrayKind.BigInt64 || kind == TypedArrayKind.BigUint64;
        }
        else
        {
            reverse = false;
        }

        if (reverse)
        {
            Array.Copy(array, index, scratch, 0, size);
            index = 0;
            Array.Reverse(scratch, 0, size);
            array = scratch;
        }

        if (kind == TypedArrayKind.Float32)
        {
            float value = BitConverter.ToSingle(array, index);
            // Any NaN payload comes back as the single double.NaN value.
            if (float.IsNaN(value))
            {
                return (NumericValue6)double.NaN;
            }

            return (NumericValue6)(double)value;
        }

        if (kind == TypedArrayKind.Float64)
        {
            return (NumericValue6)BitConverter.ToDouble(array, index);
        }

        if (kind == TypedArrayKind.BigUint64)
        {
            return (NumericValue6)BitConverter.ToUInt64(array, index);
        }

        if (kind == TypedArrayKind.BigInt64)
        {
            return (NumericValue6)BitConverter.ToInt64(array, index);
        }

        NumericValue6? result;
        switch (kind)
        {
            case TypedArrayKind.Int8:
                // Sign-extends through sbyte, so byte 0xFF reads as -1.
                result = (NumericValue6)(short)(sbyte)array[index];
                break;
            case TypedArrayKind.Uint8:
            case TypedArrayKind.Uint8C:
                result = (NumericValue6)array[index];
                break;
            case TypedArrayKind.Int16:
                // Example: bytes 0x12, 0x34 give 0x3412 little-endian and 0x1234 (4660)
                // big-endian.
                result = (NumericValue6)(littleEndian ? (short)(array[index] | (array[index + 1] << 8)) : (short)(array[index + 1] | (array[index] << 8)));
                break;
            case TypedArrayKind.Uint16:
                result = (NumericValue6)(littleEndian ? (ushort)(array[index] | (array[index + 1] << 8)) : (ushort)(array[index + 1] | (array[index] << 8)));
                break;
            case TypedArrayKind.Int32:
                result = (NumericValue6)(littleEndian ? (array[index] | (array[index + 1] << 8) | (array[index + 2] << 16) | (array[index + 3] << 24)) : (array[index + 3] | (array[index + 2] << 8) | (array[index + 1] << 16) | (array[index] << 24)));
                break;
            case TypedArrayKind.Uint32:
                // The bytes are assembled as a signed int and then reinterpreted, so FF FF FF FF
                // reads as 4294967295, not -1.
                result = (NumericValue6)(uint)(littleEndian ? (array[index] | (array[index + 1] << 8) | (array[index + 2] << 16) | (array[index + 3] << 24)) : (array[index + 3] | (array[index + 2] << 8) | (array[index + 1] << 16) | (array[index] << 24)));
                break;
            default:
                result = null;
                break;
        }

        // Kinds outside the handled set end in an out-of-range error that names the kind.
        if (!result.HasValue)
        {
            ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1580698809), kind.ToString());
        }

        return result.Value;
    }

    internal void WriteNumber(int index, TypedArrayKind kind, NumericValue6 value, bool isShared, AccessMode order, bool? littleEndian)
    {
        byte[] array = data;
        bool? flag = littleEndian;
        // Null falls back to host order as in ReadNumber. Exactly GetByteSize(kind) bytes are
        // copied to index, so a longer encoded array is only partly written.
        bool hostByteOrder = (flag.HasValue ? flag.GetValueOrDefault() : BitConverter.IsLittleEndian);
        Array.Copy(EncodeNumber(kind, value, hostByteOrder), 0, array, index, TypedArrayExtensions.GetByteSize(kind));
    }

    private byte[] EncodeNumber(TypedArrayKind kind, NumericValue6 value, bool littleEndian)
    {
        byte[] array;
        if (kind == TypedArrayKind.Float32)
        {
            array = BitConverter.GetBytes((float)value.GetReal());
        }
        else if (kind == TypedArrayKind.Float64)
        {
            array = BitConverter.GetBytes(value.GetReal());
        }
        else if (kind == TypedArrayKind.BigInt64)
        {
            array = BitConverter.GetBytes(Checks.ToBigInt64(value.GetInteger()));
        }
        else if (kind == TypedArrayKind.BigUint64)
        {
            array = BitConverter.GetBytes(Checks.ToBigUint64(value.GetInteger()));
        }
        else
        {
            double num = value.GetReal();
            // NaN, zero and infinities map to 0; other values truncate toward zero and wrap in the
            // casts below. For example, 300.7 becomes 300 and then byte 44 for Uint8, and -1.5
            // becomes -1 and then byte 0xFF for Int8.
            long integer = (double.IsNaN(num) || num == 0.0 || double.IsInfinity(num)) ? 0L : (long)num;
            // The 1-byte kinds write into scratch and return it, so WriteNumber copies the byte
            // out before anything else touches scratch.
            array = scratch;
            switch (kind)
            {
                case TypedArrayKind.Int8:
                    array[0] = (byte)(sbyte)integer;
                    break;
                case TypedArrayKind.Uint8:
                    array[0] = (byte)integer;
                    break;
                case TypedArrayKind.Uint8C:
                    // Uint8C clamps the real value through Checks.ToUint8Clamp instead of wrapping
                    // it.
                    array[0] = Checks.ToUint8Clamp((ScriptValue2)value.GetReal());
                    break;
                case TypedArrayKind.Int16:
                    array = BitConverter.GetBytes((short)integer);
                    break;
                case TypedArrayKind.Uint16:
                    array = BitConverter.GetBytes((ushort)integer);
                    break;
                case TypedArrayKind.Int32:
                    // Int32 and Uint32 share the uint cast; the four bytes produced are the same
                    // either way.
                    array = BitConverter.GetBytes((uint)integer);
                    break;
                case TypedArrayKind.Uint32:
                    array = BitConverter.GetBytes((uint)integer);
                    break;
                default:
                    ThrowHelper2.ThrowOutOfRangeDefault();
                    return null;
            }
        }

        byte b = TypedArrayExtensions.GetByteSize(kind);
        // BitConverter produced host order, so big-endian output is reversed in place; 1-byte
        // kinds never need it.
        if (!littleEndian && b > 1)
        {
            Array.Reverse(array, 0, b);
        }

        return array;
    }

    /// <summary>
    /// Resizing needs a maximum: a buffer without one is rejected, and so is a length above it. The
    /// new zero-filled array keeps the first min(new, old) bytes: growing 4 to 8 keeps 4 bytes plus
    /// 4 zeros, and shrinking 8 to 3 keeps 3. A detached buffer reads as empty and ends up attached
    /// to the new array.
    /// </summary>
    internal void SetLength(uint length)
    {
        if (!maxLength.HasValue)
        {
            ThrowHelper2.ThrowNotAllowed(Context.GetState(), null);
        }

        if (length > maxLength)
        {
            ThrowHelper2.ThrowNotAvailable(Context.GetState(), null);
        }

        byte[] source = data;
        if (source == null)
        {
            source = Array.Empty<byte>();
        }

        byte[] array = AllocateBytes(Context.GetState(), length);
        long num = Math.Min((long)length, (long)GetLength());
        Array.Copy(source, array, num);
        data = array;
    }

    /// <summary>
    /// Rejects a buffer whose data was cleared by Reset; CopyRange calls it before reading data.
    /// </summary>
    internal void EnsureData()
    {
        if (IsNull())
        {
            ThrowHelper2.ThrowNotAllowed(Context.GetState(), StringDecoder2.GetString(1579488077));
        }
    }
}
