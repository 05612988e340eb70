/*
 * Implements a script-visible typed array whose elements live in a byte buffer at byteOffset, each
 * element taking GetByteSize(kind) bytes. Property lookups, reads, writes, definitions, deletions
 * and key listing first try to read the key as a numeric index through Checks.gapo. Such keys are
 * served from the buffer, and all other keys fall through to the base object. Every bounds check
 * builds a fresh view with TypedArrayPrototype.CreateView and uses its element count, so the live
 * length is not taken from the arrayLength field. Writes convert the value first and only then
 * check the index, so out-of-range writes still run conversion but store nothing.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Runtime.CompilerServices;
internal sealed class LongArray : ArrayObject
{
    /// <summary>
    /// 1 marks the two 64-bit BigInt kinds and selects BigInteger conversion on writes; 0 covers
    /// every other kind.
    /// </summary>
    internal readonly mdq contentType;
    internal readonly TypedArrayKind kind;
    internal ByteBuffer4 buffer;
    internal uint byteLength;
    internal int byteOffset;
    private readonly ServiceFactory4 services;
    internal uint arrayLength;
    /// <summary>
    /// Starts with an empty byte array rather than a null buffer; d is recorded as the length but
    /// nothing is allocated until Allocate runs.
    /// </summary>
    internal LongArray(Context6 a, ServiceFactory4 b, TypedArrayKind c, uint d) : base(a)
    {
        services = b;
        buffer = new ByteBuffer4(a);
        buffer.eits = System.Array.Empty<byte>();
        kind = c;
        contentType = (c == TypedArrayKind.BigInt64 || c == TypedArrayKind.BigUint64) ? (mdq)1 : (mdq)0;
        arrayLength = d;
    }
    internal ScriptValue2 this[int a]
    {
        get => GetElement(a);
        set => SetElement(a, value);
    }
    /// <summary>
    /// Unsigned indices go through the double overloads, so values above int.MaxValue reach the
    /// double range checks instead of wrapping negative.
    /// </summary>
    internal ScriptValue2 this[uint a]
    {
        get => GetElement((double)a);
        set => SetElement((double)a, value);
    }
    internal uint GetLength()
    {
        return __nd648bcfb2af5b26097544f09();
    }
    public override uint __nd648bcfb2af5b26097544f09()
    {
        return TypedArrayPrototype.CreateView(this, (AccessMode)2).GetElementCount();
    }
    internal override bool __nea8b3fe260157dc86749db89()
    {
        return true;
    }
    /// <summary>
    /// Byte length is element size times count, for example 8 bytes × 10 elements = 80. The new
    /// buffer replaces the old one without copying its contents.
    /// </summary>
    internal void Allocate(ulong a)
    {
        var c = TypedArrayExtensions.GetByteSize(kind) * a;
        byteLength = (uint)c;
        arrayLength = (uint)a;
        buffer = services.GetSettingsService().cbfz(services.GetSettingsService(), c, null);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool HasIndex(long a)
    {
        return IsValidIndex(a);
    }
    /// <summary>
    /// Numeric keys answer by bounds alone, so an index past the end reports absent instead of
    /// falling back to the base object's own properties.
    /// </summary>
    public override bool ezfb(ScriptValue2 a)
    {
        if (BigNumberHelper.exah(a))
        {
            var v = Checks.gapo(a);
            if (v.HasValue)
            {
                return IsValidIndex(v.Value);
            }
        }
        return base.ezfb(a);
    }
    public override ValueDescriptor __ncc3c5445c9127686522c6719(ScriptValue2 a)
    {
        var v = Checks.gapo(a);
        if (v.HasValue)
        {
            var r = GetElement(v.Value);
            // ewzz decides whether the read result counts as empty; if so, the default descriptor
            // is returned, otherwise the value with flag set 21.
            return BigNumberHelper.ewzz(r) ? ValueDescriptor.Default : new ValueDescriptor(r, (BindingFlags2)21);
        }
        return base.__ncc3c5445c9127686522c6719(a);
    }
    public override ScriptValue2 __n262aba43d16d80bf256e52cd(ScriptValue2 a, ScriptValue2 b)
    {
        var v = Checks.gapo(a);
        if (v.HasValue)
        {
            return GetElement(v.Value);
        }
        return base.__n262aba43d16d80bf256e52cd(a, b);
    }
    /// <summary>
    /// Always reports success for numeric keys, even when SetElement ignored the write because the
    /// index was out of range.
    /// </summary>
    public override bool __nc239d03755d7e512f8a26332(ScriptValue2 a, ScriptValue2 b, ScriptValue2 c)
    {
        var v = Checks.gapo(a);
        if (v.HasValue)
        {
            SetElement(v.Value, b);
            return true;
        }
        return base.__nc239d03755d7e512f8a26332(a, b, c);
    }
    /// <summary>
    /// A definition at a numeric key is refused if the index is invalid, if any present frozen,
    /// enabled or visible flag is false, or if the descriptor has any source. Otherwise it becomes
    /// a plain element write of the resolved value.
    /// </summary>
    public override bool __nec5afcaac3bd708e81c40557(ScriptValue2 a, ValueDescriptor b)
    {
        if (BigNumberHelper.exah(a))
        {
            var v = Checks.gapo(a);
            if (v.HasValue)
            {
                if (!IsValidIndex(v.Value))
                {
                    return false;
                }
                if (b.HasFrozenState() && !b.IsFrozen())
                {
                    return false;
                }
                if (b.HasEnabledState() && !b.IsEnabled())
                {
                    return false;
                }
                if (b.HasAnySource())
                {
                    return false;
                }
                if (b.HasVisibleState() && !b.IsVisible())
                {
                    return false;
                }
                SetElement(v.Value, b.ResolveValue());
                return true;
            }
        }
        return base.__nec5afcaac3bd708e81c40557(a, b);
    }
    /// <summary>
    /// Order is index keys 0..length-1 (skipped when the view is out of bounds), then fkmf entries,
    /// then fkmg entries.
    /// </summary>
    public override List<ScriptValue2> __n48de7ce9d54eebee10586190(JsValueType a = JsValueType.String | JsValueType.Symbol)
    {
        var c = new List<ScriptValue2>();
        if (!TypedArrayPrototype.CreateView(this, (AccessMode)1).IsOutOfBounds())
        {
            var u = __nd648bcfb2af5b26097544f09();
            for (uint i = 0; i < u; i++)
            {
                c.Add(InternedText.FromUInt(i));
            }
        }
        if (fkmf != null)
        {
            foreach (var i in fkmf)
            {
                c.Add(i.Key.Value);
            }
        }
        if (fkmg != null)
        {
            using (var e = fkmg.CreateEnumerator())
            {
                while (e.MoveNext())
                {
                    c.Add(e.Current.Key);
                }
            }
        }
        return c;
    }
    /// <summary>
    /// Deleting a numeric key succeeds only when it is not a live index; existing elements cannot
    /// be removed.
    /// </summary>
    public override bool __n155dbc7e984e94610add201b(ScriptValue2 a)
    {
        var v = Checks.gapo(a);
        if (v.HasValue)
        {
            return !IsValidIndex(v.Value);
        }
        return base.__n155dbc7e984e94610add201b(a);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private ScriptValue2 GetElement(int a)
    {
        if (!IsValidIndex(a))
        {
            return ScriptValue2.dpwy;
        }
        return ReadElement(a);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private ScriptValue2 GetElement(double a)
    {
        if (!IsValidIndex(a))
        {
            return ScriptValue2.dpwy;
        }
        return ReadElement((int)a);
    }
    private ScriptValue2 ReadElement(int a)
    {
        // Byte position is index × element size + byteOffset; with byteOffset 16, 4-byte elements
        // and index 3, reading starts at byte 28.
        var c = byteOffset;
        var t = kind;
        var i = TypedArrayExtensions.GetByteSize(t);
        var o = a * i + c;
        var v = buffer.ReadNumber(o, t, true, (AccessMode)2);
        if (v.GetKind() == JsValueType.Number)
        {
            // Integer kinds are returned as int-valued numbers, other number kinds as doubles; any
            // non-Number result is taken as a BigInt.
            return TypedArrayExtensions.IsIntegerKind(kind) ? CachedNumber.Create((int)v.GetReal()) : CachedNumber.Create(v.GetReal());
        }
        return BigIntValues.dkke(v.GetInteger());
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal void SetElement(int a, ScriptValue2 b)
    {
        // Conversion happens before the index check, so any error or side effect of converting b
        // occurs even when the write is then dropped.
        NumericValue6 v = contentType != (mdq)1 ? (NumericValue6)Checks.gaop(b) : (NumericValue6)BigNumberHelper.excg(b, fkmi);
        if (!IsValidIndex(a))
        {
            return;
        }
        WriteElement(a, v);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void SetElement(double a, ScriptValue2 b)
    {
        if (contentType != (mdq)1)
        {
            var v = Checks.gaop(b);
            if (IsValidIndex(a))
            {
                WriteElement((int)a, (NumericValue6)v);
            }
            return;
        }
        // BigInt conversion errors of type ErrorContextException are re-raised through
        // ThrowHelper2 with the same message.
        try
        {
            BigInteger v2 = Checks.gapf(b);
            if (!IsValidIndex(a)) return;
            WriteElement((int)a, (NumericValue6)v2);
        }
        catch (ErrorContextException bt) { ThrowHelper2.ThrowError(fkmi.fiuc(), bt.Message); }
    }
    internal void WriteElement(int a, NumericValue6 b)
    {
        var c = byteOffset;
        var t = kind;
        var i = TypedArrayExtensions.GetByteSize(t);
        var o = a * i + c;
        buffer.WriteNumber(o, t, b, true, (AccessMode)2);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsValidIndex(double a)
    {
        if (buffer.IsNull())
        {
            return false;
        }
        if (!Checks.gapx(a))
        {
            return false;
        }
        if (NumberNode.IsNegativeZero(a))
        {
            return false;
        }
        return IsValidIndex((int)a);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool IsValidIndex(int a)
    {
        if (buffer.IsNull())
        {
            return false;
        }
        // The view is rebuilt on every call, so bounds follow the buffer's current state rather
        // than a cached length.
        var u = TypedArrayPrototype.CreateView(this, (AccessMode)2);
        if (u.IsOutOfBounds())
        {
            return false;
        }
        var l = u.GetElementCount();
        if (a < 0 || a >= l)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads every element with the machine's byte order and converts each to T with
    /// Convert.ChangeType under invariant culture, so T must be convertible from the read value.
    /// </summary>
    internal T[] ToArray<T>()
    {
        var g = typeof(T);
        var m = TypedArrayExtensions.GetByteSize(kind);
        var b = byteOffset;
        var W = buffer;
        var a = new T[__nd648bcfb2af5b26097544f09()];
        for (int i = 0; i < a.Length; i++)
        {
            var offset = i * m + b;
            var val = W.ReadNumberCore(kind, offset, System.BitConverter.IsLittleEndian);
            a[i] = (T)System.Convert.ChangeType(val, g, System.Globalization.CultureInfo.InvariantCulture);
        }
        return a;
    }
}
