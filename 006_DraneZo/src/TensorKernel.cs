/*
 * Implements the constructor function for one typed-array kind, fixed at construction, which
 * decides the name, element size and default prototype getter. A plain call reports an error.
 * Construction arrives through IPathCombiner.Combine and DispatchByType, which builds an
 * ArrayObject and, by argument shape, sizes it from a number, copies another typed array, views an
 * existing buffer, or fills it from an iterable or array-like object. The FillArray helpers write
 * native arrays into an existing ArrayObject.
 */
using System;
using System.Collections.Generic;

internal abstract class TensorKernel : FunctionBase, IPathCombiner
{
    private readonly TypedArrayKind arrayKind;
    private readonly rsz resultBuffer;
    /// <summary>
    /// The name comes from ihd.cktj(kind); the rsz result buffer is created with this kernel as
    /// owner and is also exposed through dgxc as a hidden value.
    /// </summary>
    internal TensorKernel(EvaluationContext2 context, CellReference cell, ReplyBuilderBase prototype, ery source, TypedArrayKind kind)
        : base(context, cell, new StringValue(ihd.cktj(kind)))
    {
        arrayKind = kind;
        doqz = prototype;
        resultBuffer = new rsz(context, source, this, kind);
        dgxd = new ValueWrapper2(NumberValue.chew, ValueKind2.NonEnumerable);
        dgxc = new ValueWrapper2(GetResultBuffer(), ValueKind2.Hidden);
    }

    public rsz GetResultBuffer()
    {
        return resultBuffer;
    }

    /// <summary>
    /// Exposes a single hidden property holding the element byte size for arrayKind, as given by
    /// ihd.ckti.
    /// </summary>
    protected override void BuildOutputs()
    {
        SymbolKey key = (SymbolKey)StringTable2.GetString2(2121114584);
        FunctionTable table = new FunctionTable(1, false)
            {[key] = new ValueWrapper2(new ValueWrapper2(NumberValue.chey(ihd.ckti(arrayKind)), ValueKind2.Hidden))};
        dork(table);
    }

    /// <summary>
    /// A plain call without construction is an error: it reports through ErrorReporter.bvpl and
    /// yields Undefined only if that call returns.
    /// </summary>
    public override ScriptValue Execute(ScriptValue thisValue, ScriptValue[] args)
    {
        ErrorReporter.bvpl(dgxk, StringTable2.GetString2(2121113806));
        return ScriptValue.Undefined;
    }

    ResultValue2 IPathCombiner.Combine(ScriptValue[] args, ScriptValue thisValue)
    {
        return DispatchByType(args, thisValue);
    }

    internal ResultValue2 DispatchByType(ScriptValue[] args, ScriptValue object_context)
    {
        // An object_context for which ValueChecks.edpf holds is reported as an error before any
        // array is made.
        if (ValueChecks.edpf(object_context))
        {
            ErrorReporter.bvpl(dgxk, null);
        }

        Func<ServiceHub, ResultValue2> selected;
        // Each kind maps to the ServiceHub getter for its default prototype, which CreateArray
        // passes to dgxr with object_context; an unlisted kind leaves the getter null.
        switch (arrayKind)
        {
            case TypedArrayKind.Float32:
                selected = x => x.GetScopeTracker().GetResultBuffer();
                break;
            case TypedArrayKind.Int8:
                selected = x => x.GetDeltaEncoder().GetResultBuffer();
                break;
            case TypedArrayKind.Int16:
                selected = x => x.GetGeoResolver().GetResultBuffer();
                break;
            case TypedArrayKind.Int32:
                selected = x => x.GetQuotaGuard().GetResultBuffer();
                break;
            case TypedArrayKind.BigInt64:
                selected = x => x.GetWatchList().GetResultBuffer();
                break;
            case TypedArrayKind.Float64:
                selected = x => x.GetRetryPolicy().GetResultBuffer();
                break;
            case TypedArrayKind.Uint8:
                selected = x => x.GetHashIndex().GetResultBuffer();
                break;
            case TypedArrayKind.Uint8C:
                selected = x => x.GetTextNormalizer().GetResultBuffer();
                break;
            case TypedArrayKind.Uint16:
                selected = x => x.GetReportWriter().GetResultBuffer();
                break;
            case TypedArrayKind.Uint32:
                selected = x => x.GetSignalHub().GetResultBuffer();
                break;
            case TypedArrayKind.BigUint64:
                selected = x => x.GetChannelMux().GetResultBuffer();
                break;
            default:
                selected = null;
                break;
        }
        Func<ServiceHub, ResultValue2> getter = selected;

        int count = args.Length;

        if (count == 0)
        {
            return CreateArray(object_context, getter, 0);
        }

        ScriptValue arg = args[0];

        // Object arguments are tried in a fixed order: typed array, then TypedBuffer, then
        // anything with an iterator under Keys2.frrr, then any other object as array-like. The
        // array starts at length 0 and each path sets its size.
        if (arg.IsObject())
        {
            ArrayObject ret = CreateArray(object_context, getter, 0);
            ArrayObject source_array = arg as ArrayObject;
            if (source_array != null)
            {
                CopyFromTypedArray(ret, source_array);
            }
            else
            {
                TypedBuffer buffer = arg as TypedBuffer;
                if (buffer != null)
                {
                    ScriptValue byte_offset = count > 1 ? args[1] : ScriptValue.Undefined;
                    ScriptValue length = count > 2 ? args[2] : ScriptValue.Undefined;
                    InitFromBuffer(ret, buffer, byte_offset, length);
                }
                else
                {
                    IFunctionApplier iterator = ResultValue2.dosj(dgxk, arg, Keys2.frrr);
                    if (iterator != null)
                    {
                        List<ScriptValue> array = ExpandToList(dgxk, arg, iterator);
                        FillFromList(ret, array);
                    }
                    else
                    {
                        FillFromArrayLike(ret, (ResultValue2)arg);
                    }
                }
            }
            return ret;
        }


        // Any non-object argument is converted by ValueConverter.crgb to an unsigned length; for
        // example, 8 makes an array of eight elements.
        uint length2 = ValueConverter.crgb(dgxk, arg);

        return CreateArray(object_context, getter, length2);
    }

    /// <summary>
    /// Runs the iterator synchronously to exhaustion and keeps, in order, the fzqb property of each
    /// step's result.
    /// </summary>
    internal static List<ScriptValue> ExpandToList(CellReference cell, ScriptValue value, IFunctionApplier applier)
    {
        SequenceCursor cursor = value.ResolveOrThrow(cell, CallMode.Sync, null);
        List<ScriptValue> array = new List<ScriptValue>();
        ResultValue2 item;
        while (cursor.TryGetNext(out item))
        {
            array.Add(item.GetProperty(Constant.fzqb));
        }
        return array;
    }

    private void CopyFromTypedArray(ArrayObject array, ArrayObject src)
    {
        TypedBuffer src_byte_array = src.dcpj;
        src_byte_array.EnsureAllocated();

        TypedArrayKind array_type = array.dcpi;
        uint src_length = src.dcpn;
        TypedArrayKind src_type = src.dcpi;
        byte src_component_byte_size = ihd.ckti(src_type);
        int src_byte_offset = src.dcpl;
        byte target_component_byte_size = ihd.ckti(array_type);
        // Size is counted in target elements: three Int16 source elements copied into an Int32
        // array need 4 × 3 = 12 bytes.
        uint target_byte_size = target_component_byte_size * src_length;
        DefaultSource zone = dgxk.ezoz().GetRouteTable();
        TypedBuffer target_byte_array;
        // When both kinds match, the array takes a slice of the source buffer starting at the
        // source's byte offset, with no per-element conversion.
        if (array_type == src_type)
        {
            target_byte_array = src_byte_array.Slice(zone, src_byte_offset, target_byte_size);
        }
        else
        {
            target_byte_array = zone.glzv(zone, target_byte_size);
            src_byte_array.EnsureAllocated();
            // A source and target whose dcph values differ are reported as an error before
            // copying.
            if (src.dcph != array.dcph)
            {
                ErrorReporter.bvpl(dgxk, StringTable2.GetString2(2121114160));
            }

            int offset = src_byte_offset;
            int output_offset = 0;

            // Each element is read in the source kind and written in the target kind. For Int16 to
            // Int32, reads advance 2 bytes from the source offset and writes land at 0, 4 and 8.
            for (uint i = src_length; i > 0; --i)
            {

                aarg value = src_byte_array.ReadValue(offset, src_type, true, vkz.Unordered, null);

                target_byte_array.WriteValue(output_offset,
                    array_type, value, true, vkz.Unordered, null);

                offset += src_component_byte_size;
                output_offset += target_component_byte_size;
            }
        }

        array.dcpj = target_byte_array;
        array.dcpn = src_length;
        array.dcpk = target_byte_size;
        array.dcpl = 0;
    }

    private void InitFromBuffer(ArrayObject array, TypedBuffer buffer, ScriptValue byte_offset_obj, ScriptValue length_obj)
    {
        byte element_size = ihd.ckti(array.dcpi);
        int byte_offset = (int)ValueConverter.crgb(dgxk, byte_offset_obj);
        // The offset must be a multiple of the element size: offset 6 with four-byte elements
        // leaves 6 % 4 = 2 and is reported through bvpm.
        if (byte_offset % element_size != 0)
        {
            ErrorReporter.bvpm(dgxk, StringTable2.GetString2(2121114440));
        }

        int length2;
        int length = 0;
        if (!ValueChecks.edpf(length_obj))
        {
            length = (int)ValueConverter.crgb(dgxk, length_obj);
        }

        buffer.EnsureAllocated();
        int byte_length = buffer.GetLength();

        // With no length (DispatchByType passes Undefined when the third argument is missing), the
        // view runs from the offset to the buffer end, and the whole buffer must be a multiple of
        // the element size. A 16-byte buffer with four-byte elements and offset 4 gives 12 bytes,
        // which is 3 elements.
        if (ValueChecks.edpf(length_obj))
        {
            if (byte_length % element_size != 0)
            {
                ErrorReporter.bvpm(dgxk, StringTable2.GetString2(2121114155));
            }
            length2 = byte_length - byte_offset;
            if (length2 < 0)
            {
                ErrorReporter.bvpm(dgxk, StringTable2.GetString2(2121114155));
            }
        }
        else
        {
            // An explicit length counts elements: length 2 with four-byte elements needs 8 bytes,
            // and offset 4 + 8 = 12 must not pass the buffer end.
            length2 = length * element_size;
            if (byte_offset + length2 > byte_length)
            {
                ErrorReporter.bvpm(dgxk, StringTable2.GetString2(2121114155));
            }
        }

        // The array views the passed buffer directly rather than a copy, keeping the given byte
        // offset.
        array.dcpj = buffer;
        array.dcpn = (uint)(length2 / element_size);
        array.dcpk = (uint)length2;
        array.dcpl = byte_offset;
    }

    private static void FillFromList(ArrayObject array, List<ScriptValue> src)
    {
        int length = src.Count;
        array.dcpq((uint)length);
        for (int i = 0; i < length; i++)
        {
            array[i] = src[i];
        }
    }

    private static void FillFromArrayLike(ArrayObject array, ResultValue2 src)
    {
        ArrayBuffer src_array = ArrayBuffer.dcus(src);
        ulong length = src_array.__n230a9959ac80b5c0111d24b6();
        array.dcpq(length);
        for (uint i = 0; i < length; i++)
        {
            array[(int)i] = src_array.__n446a5c196ec094da9a61ec12(i);
        }
    }

    private ArrayObject CreateArray(ScriptValue object_context, Func<ServiceHub, ResultValue2> ctor, uint length)
    {
        // The prototype comes from dgxr using the kind's getter, and dcpq is called only for a
        // non-zero length.
        ResultValue2 prototype = dgxr(object_context, ctor);
        CellReference global = dgxs(object_context);
        ArrayObject ret = new ArrayObject(dora, global.ezoz(), arrayKind, length);
        ret.doqz = prototype;
        if (length > 0)
        {
            ret.dcpq(length);
        }
        return ret;
    }

    internal static void FillArray<T>(ArrayObject array, T[] src)
    {
        for (int i = 0; i < src.Length; i++)
        {
            array.dcpv(i, Convert.ToDouble(src[i]));
        }
    }

    /// <summary>
    /// For ulong and long arrays these overloads are chosen over the generic one, so values reach
    /// dcpv without passing through double, which cannot hold every integer above 2^53.
    /// </summary>
    internal static void FillArray(ArrayObject array, ulong[] src)
    {
        for (int i = 0; i < src.Length; i++)
        {
            array.dcpv(i, src[i]);
        }
    }

    internal static void FillArray(ArrayObject array, long[] src)
    {
        for (int i = 0; i < src.Length; i++)
        {
            array.dcpv(i, src[i]);
        }
    }

}
