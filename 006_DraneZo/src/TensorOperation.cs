/// <summary>
/// Acts as a typed-array constructor for one element type fixed at construction. ExecuteWithArgs
/// picks a prototype getter for that type, then builds an ArrayCollection that is either empty,
/// sized from a first argument converted by ryq.ekmi, or filled from another typed array, a ufo
/// buffer, an iterable or an array-like object. CreateArray creates and links each result, and the
/// copy and fill helpers set the target's buffer, length, byte length and offset fields.
/// </summary>
internal abstract class TensorOperation : wym
{
    /// <summary>
    /// Drives the prototype choice, the element size from tiu.fadl and the type given to each
    /// ArrayCollection created.
    /// </summary>
    private readonly ArrayElementType elementType;

    private juk prototype;

    /// <summary>
    /// The juk prototype must be set before bvqc is built, because bvqc wraps GetPrototype();
    /// swapping the two steps would wrap null.
    /// </summary>
    internal TensorOperation(Host host, qri context, ers parent, vuu buffers, ArrayElementType type) : base(host, context, new bbw(tiu.fadm(type)))
    {
        elementType = type;
        gkrd = parent;
        SetPrototype(new juk(host, buffers, this, type));
        bvqd = new uts((ArrayLength)koq.cqir, (ftz)16);
        bvqc = new uts((ArrayLength)GetPrototype(), (ftz)42);
    }

    private juk GetPrototype()
    {
        return prototype;
    }

    private void SetPrototype(juk value)
    {
        prototype = value;
    }

    /// <summary>
    /// Stores one property, named by a resource string, whose value wraps koq.cqit of the element
    /// size that the copy code also uses as its byte stride.
    /// </summary>
    protected override void __n65604a29cc3019bbbef7e714()
    {
        pyp properties = new pyp(1, false);
        properties[(okr)ResourceStrings.gjzz(1337791864u)] = new uts(new uts((ArrayLength)koq.cqit(tiu.fadl(elementType)), (ftz)42));
        gkrr(properties);
    }

    /// <summary>
    /// Each getter returns the prototype of the realm's constructor for one element type;
    /// ExecuteWithArgs picks one by elementType so CreateArray can pass it to bvqt.
    /// </summary>
    private static zww GetFloat32Prototype(xpu realm)
    {
        return realm.fxbx().GetPrototype();
    }

    private static zww GetInt8Prototype(xpu realm)
    {
        return realm.fxbo().GetPrototype();
    }

    private static zww GetInt16Prototype(xpu realm)
    {
        return realm.fxbr().GetPrototype();
    }

    private static zww GetInt32Prototype(xpu realm)
    {
        return realm.fxbt().GetPrototype();
    }

    private static zww GetBigInt64Prototype(xpu realm)
    {
        return realm.fxbv().GetPrototype();
    }

    private static zww GetFloat64Prototype(xpu realm)
    {
        return realm.fxby().GetPrototype();
    }

    private static zww GetUint8Prototype(xpu realm)
    {
        return realm.fxbp().GetPrototype();
    }

    private static zww GetUint8ClampedPrototype(xpu realm)
    {
        return realm.fxbq().GetPrototype();
    }

    private static zww GetUint16Prototype(xpu realm)
    {
        return realm.fxbs().GetPrototype();
    }

    private static zww GetUint32Prototype(xpu realm)
    {
        return realm.fxbu().GetPrototype();
    }

    private static zww GetBigUint64Prototype(xpu realm)
    {
        return realm.fxbw().GetPrototype();
    }

    public override zww ExecuteWithArgs(ArrayLength[] args, ArrayLength newTarget)
    {
        // Applies the same uqp.fgrd test that InitFromBuffer uses to treat a length as omitted;
        // when newTarget passes it, Diagnostics2.cibi is called before any array is built.
        if (uqp.fgrd(newTarget))
        {
            Diagnostics2.cibi(bvqk, null);
        }
        System.Func<xpu, zww> prototypeGetter;

        switch (elementType)
        {
            case ArrayElementType.Float32:
                {
                    prototypeGetter = GetFloat32Prototype;

                    break;
                }
            case ArrayElementType.Int8:
                {
                    prototypeGetter = GetInt8Prototype;

                    break;
                }
            case ArrayElementType.Int16:
                {
                    prototypeGetter = GetInt16Prototype;

                    break;
                }
            case ArrayElementType.Int32:
                {
                    prototypeGetter = GetInt32Prototype;

                    break;
                }
            case ArrayElementType.BigInt64:
                {
                    prototypeGetter = GetBigInt64Prototype;

                    break;
                }
            case ArrayElementType.Float64:
                {
                    prototypeGetter = GetFloat64Prototype;

                    break;
                }
            case ArrayElementType.Uint8:
                {
                    prototypeGetter = GetUint8Prototype;

                    break;
                }
            case ArrayElementType.Uint8C:
                {
                    prototypeGetter = GetUint8ClampedPrototype;

                    break;
                }
            case ArrayElementType.Uint16:
                {
                    prototypeGetter = GetUint16Prototype;

                    break;
                }
            case ArrayElementType.Uint32:
                {
                    prototypeGetter = GetUint32Prototype;

                    break;
                }
            case ArrayElementType.BigUint64:
                {
                    prototypeGetter = GetBigUint64Prototype;

                    break;
                }
            // An element type that is not listed leaves the getter null, and that null reaches
            // bvqt unchanged.
            default:
                {
                    prototypeGetter = null;

                    break;
                }
        }
        int count = args.Length;
        // With no arguments the result has length 0, and CreateArray skips ceoy.
        if (count == 0)
        {
            return CreateArray(newTarget, prototypeGetter);
        }
        ArrayLength first = args[0];
        // uqp.fgrk decides whether the first argument is a source to copy or view; any other value
        // is treated as a length.
        if (uqp.fgrk(first))
        {
            ArrayCollection result = CreateArray(newTarget, prototypeGetter);
            ArrayCollection sourceArray = (object)first as ArrayCollection;
            ufo buffer = (object)first as ufo;
            if (sourceArray != null)
            {
                CopyFromTypedArray(result, sourceArray);
            }
            else
            {
                if (buffer != null)
                {
                    // Missing arguments default to ArrayLength.gogc. InitFromBuffer converts the
                    // offset through ryq.ekmi and tests the length with uqp.fgrd.
                    ArrayLength byteOffset = ((count > 1) ? args[1] : ArrayLength.gogc);
                    ArrayLength length = ((count > 2) ? args[2] : ArrayLength.gogc);
                    InitFromBuffer(result, buffer, byteOffset, length);
                }
                else
                {
                    // A non-null result from zww.gksq under xkn.fvgo selects the iterable path;
                    // otherwise the value is read by length and index as an array-like.
                    IConverter2 iterator = zww.gksq(bvqk, first, (ArrayLength)xkn.fvgo);
                    if (iterator != null)
                    {
                        // All values are gathered before the target is touched, so the target is
                        // sized once to the final count.
                        System.Collections.Generic.List<ArrayLength> values = CollectValues(bvqk, first, iterator);
                        FillFromList(result, values);
                    }
                    else
                    {
                        FillFromArrayLike(result, (zww)(object)first);
                    }
                }
            }
            return result;
        }
        // For example, if ryq.ekmi returns 3, CreateArray sizes the array to three elements
        // through ceoy.
        uint size = ryq.ekmi(bvqk, first);
        return CreateArray(newTarget, prototypeGetter, size);
    }

    /// <summary>
    /// Drains the enumerator from source.gogh and keeps gogp(zjl.ghwt) of each item, in order.
    /// </summary>
    internal static System.Collections.Generic.List<ArrayLength> CollectValues(qri context, ArrayLength source, IConverter2 iterator)
    {
        poe enumerator = source.gogh(context, (ync)1, null);
        System.Collections.Generic.List<ArrayLength> values = new System.Collections.Generic.List<ArrayLength>();
        zww item;
        while (enumerator.__na7d1d25879f6910945a977ad(out item))
        {
            values.Add(item.gogp((ArrayLength)zjl.ghwt));
        }
        return values;
    }

    /// <summary>
    /// With the same element type, the target takes the buffer that febz returns for the source's
    /// range. With different types, it allocates through felw and converts element by element with
    /// feca and fecc. Either way the target ends at offset 0.
    /// </summary>
    private void CopyFromTypedArray(ArrayCollection target, ArrayCollection source)
    {
        ufo sourceBuffer = source.ceoq;
        sourceBuffer.fecf();
        ArrayElementType targetType = target.ceop;
        ArrayElementType sourceType = source.ceop;
        mix value;
        byte sourceSize = tiu.fadl(sourceType);
        uint length;
        uint byteLength;
        uhc bufferFactory;
        ufo buffer;
        int sourceOffset;
        int targetOffset;
        uint remaining;
        int startOffset = source.ceos;
        byte targetSize;
        vuu.vuv record = vuu.fmze(source, (zvp)1);
        if (record.fnau())
        {
            Diagnostics2.cibi(bvqk, null);
        }
        length = record.fnav();
        targetSize = tiu.fadl(targetType);
        // Uses the target's element size: if tiu.fadl gives 8 for the target, 4 elements need 8 *
        // 4 = 32 bytes.
        byteLength = targetSize * length;
        bufferFactory = bvqk.ecnl().fxbl();
        if (targetType == sourceType)
        {
            buffer = sourceBuffer.febz(bufferFactory, startOffset, byteLength);
        }
        else
        {
            buffer = bufferFactory.felw(bufferFactory, byteLength, null);
            sourceBuffer.fecf();
            if (source.ceoo != target.ceoo)
            {
                Diagnostics2.cibi(bvqk, ResourceStrings.gjzz(1337791760u));
            }
            sourceOffset = startOffset;
            targetOffset = 0;
            // Each side advances by its own element size: with sizes 2 and 8 and a source offset
            // of 6, reads go 6, 8, 10, 12 and writes go 0, 8, 16, 24.
            for (remaining = length; remaining > 0; remaining--)
            {
                value = sourceBuffer.feca(sourceOffset, sourceType, true, (zvp)2, null);
                buffer.fecc(targetOffset, targetType, value, true, (zvp)2, null);
                sourceOffset += sourceSize;
                targetOffset += targetSize;
            }
        }
        target.ceoq = buffer;
        target.ceou = length;
        target.ceor = byteLength;
        target.ceos = 0;
    }

    /// <summary>
    /// The byte offset must be a multiple of the element size: with a size of 4, an offset of 6
    /// fails because 6 % 4 is 2.
    /// </summary>
    private void InitFromBuffer(ArrayCollection target, ufo buffer, ArrayLength byteOffsetValue, ArrayLength lengthValue)
    {
        int byteOffset;
        int byteLength;
        byte elementSize = tiu.fadl(target.ceop);
        byteOffset = (int)ryq.ekmi(bvqk, byteOffsetValue);
        if (byteOffset % elementSize != 0)
        {
            Diagnostics2.cibj(bvqk, ResourceStrings.gjzz(1337791927u));
        }
        int bufferLength;
        int length = 0;
        // The length is converted only when present; otherwise it stays 0 and the buffer size
        // decides the view.
        if (!uqp.fgrd(lengthValue))
        {
            length = (int)ryq.ekmi(bvqk, lengthValue);
        }
        bool resizable = buffer.febx();
        buffer.fecf();
        bufferLength = vuu.fmzf(buffer, (zvp)1);
        // When the length is omitted and febx() is false, the code only checks that the offset
        // lies within the buffer, then sets both length fields to uint.MaxValue instead of
        // computing them.
        if (uqp.fgrd(lengthValue) && !resizable)
        {
            if (byteOffset > bufferLength)
            {
                Diagnostics2.cibj(bvqk, ResourceStrings.gjzz(1337791927u));
            }
            target.ceou = uint.MaxValue;
            target.ceor = uint.MaxValue;
        }
        else
        {
            if (uqp.fgrd(lengthValue))
            {
                // When the length is omitted, the buffer must divide evenly into elements and the
                // view runs to its end: a 16-byte buffer with offset 8 and size 4 gives byteLength
                // 8 and length 2.
                if (bufferLength % elementSize != 0)
                {
                    Diagnostics2.cibj(bvqk, ResourceStrings.gjzz(1337791799u));
                }
                byteLength = bufferLength - byteOffset;
                if (byteLength < 0)
                {
                    Diagnostics2.cibj(bvqk, ResourceStrings.gjzz(1337791799u));
                }
            }
            else
            {
                // When a length is given, the view must fit: length 3, size 4 and offset 8 need 20
                // bytes, so a 16-byte buffer fails.
                byteLength = length * elementSize;
                if (byteOffset + byteLength > bufferLength)
                {
                    Diagnostics2.cibj(bvqk, ResourceStrings.gjzz(1337791799u));
                }
            }
            target.ceou = (uint)(byteLength / elementSize);
            target.ceor = (uint)byteLength;
        }
        target.ceoq = buffer;
        target.ceos = byteOffset;
    }

    private static void FillFromList(ArrayCollection target, System.Collections.Generic.List<ArrayLength> values)
    {
        int count = values.Count;
        target.ceoy((uint)count);
        for (int index = 0; index < count; index++)
        {
            target[index] = values[index];
        }
    }

    private static void FillFromArrayLike(ArrayCollection target, zww source)
    {
        // Reads the length once before copying, then reads each element by index through the pke
        // wrapper; indexes are cast to int for the target.
        pke arrayLike = pke.dusz(source, false);
        ulong length = arrayLike.__n11e7672aeba5c599e41d351c();
        target.ceoy(length);
        for (uint index = 0u; index < length; index++)
        {
            target[(int)index] = arrayLike.__nbc16772e77064e1ad8e845b6(index);
        }
    }

    /// <summary>
    /// Resolves the prototype via bvqt and the context via bvqu from newTarget, and calls ceoy only
    /// for a positive length.
    /// </summary>
    private ArrayCollection CreateArray(ArrayLength newTarget, System.Func<xpu, zww> prototypeGetter, uint length = 0u)
    {
        zww arrayPrototype = bvqt(newTarget, prototypeGetter);
        qri context = bvqu(newTarget);
        ArrayCollection array = new ArrayCollection(gkre, context.ecnl(), elementType, length);
        array.gkrd = arrayPrototype;
        if (length > 0u)
        {
            array.ceoy(length);
        }
        return array;
    }

    /// <summary>
    /// Converts each value to double with the invariant culture, so T must be convertible by
    /// System.Convert; the target is not resized, and only positions 0 through values.Length - 1
    /// are written through cepd.
    /// </summary>
    internal static void FillFromArray<T>(ArrayCollection target, T[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            target.cepd(i, (mix)System.Convert.ToDouble(values[i], System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// C# prefers these exact overloads over the generic one for ulong and long arrays; they pass
    /// each value straight to mix instead of through double, which cannot hold every 64-bit integer
    /// exactly.
    /// </summary>
    internal static void FillFromArray(ArrayCollection target, ulong[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            target.cepd(i, (mix)values[i]);
        }
    }

    internal static void FillFromArray(ArrayCollection target, long[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            target.cepd(i, (mix)values[i]);
        }
    }
}
