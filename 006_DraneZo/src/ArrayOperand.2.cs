/*
 * Builds the constructor for one element type of typed array. Its construct entry point turns the
 * call's arguments into a new Tensor. The constructor's metadata section is published through
 * ebql, and InitializeAttributes adds the byte size of one element. Construction picks a prototype
 * getter for the element type and creates an empty or sized Tensor through CreateTensor. For an
 * object argument, that Tensor is then filled or backed from another Tensor, a BufferBase view,
 * the values an iterator yields, or an array-like source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal abstract class ArrayOperand : BaseOperator
{
    /// <summary>
    /// The element type is fixed at construction; it decides the byte-size attribute, the prototype
    /// getter chosen on construct and the type given to each new Tensor.
    /// </summary>
    private readonly DataType3 elementType;

    private MetadataSection metadata;

    internal ArrayOperand(ExecutionContext engine, ConverterContext context, DataSource functionPrototype, Buffer2 objectPrototype, DataType3 type)
        : base(engine, context, new PooledString(TypedArrayExtensions.GetTypeName(type)))
    {
        elementType = type;
        bobu = functionPrototype;
        // The metadata section has to exist before the next lines run, because ebql wraps the
        // value that GetMetadata returns.
        SetMetadata(new MetadataSection(engine, objectPrototype, this, type));
        ebqm = new FlaggedValue(DoubleNumber.ggaw, Mode5.Configurable);
        ebql = new FlaggedValue(GetMetadata(), Mode5.AllForbidden);
    }

    private MetadataSection GetMetadata()
    {
        return metadata;
    }

    private void SetMetadata(MetadataSection value)
    {
        metadata = value;
    }

    protected override void InitializeAttributes()
    {
        AttributeList2 attributes = new AttributeList2(1);
        // Registers a single attribute holding the byte size that TypedArrayExtensions.GetByteSize
        // reports for the element type, wrapped twice in FlaggedValue with AllForbidden on the
        // inner wrapper.
        attributes[StringTable5.Lookup(-843796552)] = new FlaggedValue(new FlaggedValue(DoubleNumber.Create(TypedArrayExtensions.GetByteSize(elementType)), Mode5.AllForbidden));
        boci(attributes);
    }

    /// <summary>
    /// Each of these getters maps a CallTarget to the metadata of the per-type constructor that the
    /// CallTarget member returns; CreateTensor hands the chosen one to ebrc together with
    /// newTarget.
    /// </summary>
    private static ArgumentNode GetFloat32Prototype(CallTarget target)
    {
        return target.emjg().GetMetadata();
    }

    private static ArgumentNode GetInt8Prototype(CallTarget target)
    {
        return target.emix().GetMetadata();
    }

    private static ArgumentNode GetInt16Prototype(CallTarget target)
    {
        return target.emja().GetMetadata();
    }

    private static ArgumentNode GetInt32Prototype(CallTarget target)
    {
        return target.emjc().GetMetadata();
    }

    private static ArgumentNode GetBigInt64Prototype(CallTarget target)
    {
        return target.emje().GetMetadata();
    }

    private static ArgumentNode GetFloat64Prototype(CallTarget target)
    {
        return target.emjh().GetMetadata();
    }

    private static ArgumentNode GetUint8Prototype(CallTarget target)
    {
        return target.emiy().GetMetadata();
    }

    private static ArgumentNode GetUint8ClampedPrototype(CallTarget target)
    {
        return target.emiz().GetMetadata();
    }

    private static ArgumentNode GetUint16Prototype(CallTarget target)
    {
        return target.emjb().GetMetadata();
    }

    private static ArgumentNode GetUint32Prototype(CallTarget target)
    {
        return target.emjd().GetMetadata();
    }

    private static ArgumentNode GetBigUint64Prototype(CallTarget target)
    {
        return target.emjf().GetMetadata();
    }

    public override ArgumentNode __neade60724acc4f1ed67bb07f(Value2[] arguments, Value2 newTarget)
    {
        // When gmnb holds for newTarget, construction is reported through Diagnostics2.dxgc before
        // any Tensor is built.
        if (BigIntegerHelper.gmnb(newTarget))
        {
            Diagnostics2.dxgc(ebqt);
        }

        // Stays null for an element type the switch does not list, and that null is then passed on
        // to CreateTensor.
        Func<CallTarget, ArgumentNode> prototypeGetter = null;
        DataType3 type = elementType;
        switch (type)
        {
            case DataType3.Float32:
                prototypeGetter = GetFloat32Prototype;
                break;
            case DataType3.Int8:
                prototypeGetter = GetInt8Prototype;
                break;
            case DataType3.Int16:
                prototypeGetter = GetInt16Prototype;
                break;
            case DataType3.Int32:
                prototypeGetter = GetInt32Prototype;
                break;
            case DataType3.BigInt64:
                prototypeGetter = GetBigInt64Prototype;
                break;
            case DataType3.Float64:
                prototypeGetter = GetFloat64Prototype;
                break;
            case DataType3.Uint8:
                prototypeGetter = GetUint8Prototype;
                break;
            case DataType3.Uint8C:
                prototypeGetter = GetUint8ClampedPrototype;
                break;
            case DataType3.Uint16:
                prototypeGetter = GetUint16Prototype;
                break;
            case DataType3.Uint32:
                prototypeGetter = GetUint32Prototype;
                break;
            case DataType3.BigUint64:
                prototypeGetter = GetBigUint64Prototype;
                break;
        }

        // With no arguments, a Tensor of length 0 is returned.
        int count = arguments.Length;
        if (count == 0)
        {
            return CreateTensor(newTarget, prototypeGetter, 0u);
        }

        Value2 first = arguments[0];
        // For values where gmni holds, an empty Tensor is made first and then filled or given a
        // backing buffer; any other value is read as an element count instead.
        if (BigIntegerHelper.gmni(first))
        {
            Tensor result = CreateTensor(newTarget, prototypeGetter, 0u);
            Tensor sourceTensor = first as Tensor;
            BufferBase buffer = first as BufferBase;
            if (sourceTensor != null)
            {
                CopyFromTensor(result, sourceTensor);
            }
            else if (buffer != null)
            {
                // Missing offset or length arguments default to Value2.dhbw; InitFromBuffer then
                // tests the length with gmnb to tell that it was omitted.
                Value2 byteOffset = ((count > 1) ? arguments[1] : Value2.dhbw);
                Value2 length = ((count > 2) ? arguments[2] : Value2.dhbw);
                InitFromBuffer(result, buffer, byteOffset, length);
            }
            else
            {
                // The iterator method is looked up under PresetEntry04. When it is found, the
                // values are collected first and the length comes from their count; otherwise the
                // value is read as an array-like through Enumerator2.
                IPathMerger iteratorMethod = ArgumentNode.bodh(ebqt, first, EntryRegistry.PresetEntry04);
                if (iteratorMethod != null)
                {
                    List<Value2> values = CollectValues(ebqt, first, iteratorMethod);
                    FillFromList(result, values);
                }
                else
                {
                    FillFromIterable(result, (ArgumentNode)first);
                }
            }

            return result;
        }

        // Converts the first argument with fnkz into the element count, so a first argument of 3
        // yields a Tensor sized through audy with 3.
        uint elementLength = NameFormatter2.fnkz(ebqt, first);
        return CreateTensor(newTarget, prototypeGetter, elementLength);
    }

    internal static List<Value2> CollectValues(ConverterContext context, Value2 items, IPathMerger method)
    {
        // Walks the cursor from dhcb in sync mode until it reports no more items, passing each
        // item through dhcj before storing it, so the list keeps the produced order.
        Cursor cursor = items.dhcb(context, pb.Sync);
        List<Value2> list = new List<Value2>();
        while (cursor.__n4d49fd146358ce48af0bdc31(out var item))
        {
            list.Add(item.dhcj(Default2.ghek));
        }

        return list;
    }

    private void CopyFromTensor(Tensor target, Tensor source)
    {
        // csjk is called on the source buffer before the element count is read from the SeqCst
        // record; a record for which bsjj holds is reported through dxgc.
        BufferBase sourceBuffer = source.audq;
        sourceBuffer.csjk();
        DataType3 targetType = target.audp;
        DataType3 sourceType = source.audp;
        byte sourceElementSize = TypedArrayExtensions.GetByteSize(sourceType);
        int sourceByteOffset = source.auds;
        Buffer2.gil record = Buffer2.bsht(source, ajp.SeqCst);
        if (record.bsjj())
        {
            Diagnostics2.dxgc(ebqt);
        }

        uint elementLength = record.bsjk();
        byte targetElementSize = TypedArrayExtensions.GetByteSize(targetType);
        // The byte length follows the target type, not the source: with a target element size of 8
        // and 3 elements it is 24 bytes.
        uint byteLength = targetElementSize * elementLength;
        Allocation allocation = ebqt.GetDocumentBuilder().emiu();
        BufferBase data;
        // With equal element types the bytes are cloned with csje from the source offset in one
        // step; otherwise each element is read and rewritten, converting its value.
        if (targetType == sourceType)
        {
            data = sourceBuffer.csje(allocation, sourceByteOffset, byteLength);
        }
        else
        {
            data = allocation.gskv(allocation, byteLength);
            sourceBuffer.csjk();
            // Different audo values on the two Tensors are reported with a message before the
            // element loop starts.
            if (source.audo != target.audo)
            {
                Diagnostics2.dxgc(ebqt, StringTable5.Lookup(-843798448));
            }

            int sourceIndex = sourceByteOffset;
            int targetIndex = 0;
            uint remaining = elementLength;
            while (remaining > 0)
            {
                // Both indices move by their own element size, so a source of 1-byte elements at
                // offset 4 is read at 4, 5, 6 while an 8-byte target is written at 0, 8, 16; reads
                // and writes are little-endian.
                NumericValue5 value = sourceBuffer.csjf(sourceIndex, sourceType, isLittleEndian: true, ajp.Unordered);
                data.csjh(targetIndex, targetType, value, isLittleEndian: true, ajp.Unordered);
                sourceIndex += sourceElementSize;
                targetIndex += targetElementSize;
                remaining--;
            }
        }

        // The target takes the new buffer, so its offset is reset to 0 whatever the source offset
        // was.
        target.audq = data;
        target.audu = elementLength;
        target.audr = byteLength;
        target.auds = 0;
    }

    private void InitFromBuffer(Tensor target, BufferBase buffer, Value2 byteOffset, Value2 length)
    {
        byte elementSize = TypedArrayExtensions.GetByteSize(target.audp);
        int offset = (int)NameFormatter2.fnkz(ebqt, byteOffset);
        // The offset must be a multiple of the element size: offset 6 with 4-byte elements leaves
        // 6 % 4 = 2 and is reported.
        if (offset % elementSize != 0)
        {
            Diagnostics2.dxgd(ebqt, StringTable5.Lookup(-843796491));
        }

        int newLength = 0;
        if (!BigIntegerHelper.gmnb(length))
        {
            newLength = (int)NameFormatter2.fnkz(ebqt, length);
        }

        bool isFixedLength = buffer.csjc();
        buffer.csjk();
        int bufferByteLength = Buffer2.bshu(buffer, ajp.SeqCst);
        int newByteLength;
        // When the length is omitted and csjc returned false, only the offset is checked against
        // the buffer's byte length, and both lengths are set to uint.MaxValue instead of computed
        // values.
        if (BigIntegerHelper.gmnb(length) && !isFixedLength)
        {
            if (offset > bufferByteLength)
            {
                Diagnostics2.dxgd(ebqt, StringTable5.Lookup(-843796491));
            }

            target.audu = uint.MaxValue;
            target.audr = uint.MaxValue;
        }
        else
        {
            if (BigIntegerHelper.gmnb(length))
            {
                // With the length omitted, the rest of the buffer after the offset is viewed, and
                // the buffer's byte length must be a multiple of the element size; 16 bytes with
                // offset 4 and 4-byte elements gives 12 bytes and 3 elements.
                if (bufferByteLength % elementSize != 0)
                {
                    Diagnostics2.dxgd(ebqt, StringTable5.Lookup(-843798411));
                }

                newByteLength = bufferByteLength - offset;
                if (newByteLength < 0)
                {
                    Diagnostics2.dxgd(ebqt, StringTable5.Lookup(-843798411));
                }
            }
            else
            {
                // With an explicit length the view must fit: offset 4, length 2 and 4-byte
                // elements give 8 bytes, and 4 + 8 = 12 must not exceed the buffer's byte length.
                newByteLength = newLength * elementSize;
                if (offset + newByteLength > bufferByteLength)
                {
                    Diagnostics2.dxgd(ebqt, StringTable5.Lookup(-843798411));
                }
            }

            target.audu = (uint)(newByteLength / elementSize);
            target.audr = (uint)newByteLength;
        }

        // The given buffer is assigned with the checked offset; no bytes are copied in this
        // method.
        target.audq = buffer;
        target.auds = offset;
    }

    private static void FillFromList(Tensor target, List<Value2> values)
    {
        int count = values.Count;
        // The length is set with audy before the indexed writes, so every index from 0 to count -
        // 1 is in range.
        target.audy((uint)count);
        for (int i = 0; i < count; i++)
        {
            target[i] = values[i];
        }
    }

    private static void FillFromIterable(Tensor target, ArgumentNode source)
    {
        // The length reported by the enumerator is set on the Tensor first, then each element is
        // read by its index.
        Enumerator2 enumerator = Enumerator2.bgcr(source, throwNonArray: false);
        ulong length = enumerator.__n0b7eafdc99bfa09e52b95db3();
        target.audy(length);
        for (uint index = 0u; index < length; index++)
        {
            target[(int)index] = enumerator.__n576b6f9dc0c6a18836183d9c(index);
        }
    }

    private Tensor CreateTensor(Value2 newTarget, Func<CallTarget, ArgumentNode> prototypeGetter, uint length)
    {
        // Prototype and context are both resolved from newTarget, through ebrc and ebrd, and the
        // Tensor is built on that context's document builder.
        ArgumentNode prototype = ebrc(newTarget, prototypeGetter);
        ConverterContext context = ebrd(newTarget);
        Tensor tensor = new Tensor(bobv, context.GetDocumentBuilder(), elementType, length);
        tensor.bobu = prototype;
        // audy runs only for a positive length; a length of 0 leaves the Tensor as constructed.
        if (length > 0)
        {
            tensor.audy(length);
        }

        return tensor;
    }

    internal static void FillFromArray<T>(Tensor target, T[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            // Each element is converted to double with the invariant culture before aued stores
            // it.
            target.aued(i, Convert.ToDouble(values[i], CultureInfo.InvariantCulture));
        }
    }

    internal static void FillFromArray(Tensor target, ulong[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            target.aued(i, values[i]);
        }
    }

    internal static void FillFromArray(Tensor target, long[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            target.aued(i, values[i]);
        }
    }
}
