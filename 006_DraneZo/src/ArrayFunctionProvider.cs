/*
 * Builds a script function object whose prototype property points at a TypedArrayPrototype host
 * created alongside it, and registers two static creation callbacks plus a symbol-keyed entry
 * whose callback returns its receiver. CreateFromSource and CreateFromItems both require the
 * receiver to be a constructor and obtain their result through AllocateArray, which constructs
 * through that receiver and validates what comes back. InvokeWithArgs lets other code build a new
 * array of the same kind as an existing one, taking the constructor from the exemplar or a default
 * for its element kind. ReportError and Evaluate reach ThrowHelper2.ThrowNotAllowed on every call.
 */
using System;
using System.Collections.Generic;

internal sealed class ArrayFunctionProvider : FunctionBase2
{
    /// <summary>
    /// The prototype object built in the constructor; it is also the value of this function's
    /// prototype descriptor.
    /// </summary>
    private TypedArrayPrototype host;

    internal ArrayFunctionProvider(Context6 context, ContextState state, ArrayObject functionPrototype, ArrayObject objectPrototype, string name)
        : base(context, state, new InternedText(name))
    {
        Prototype = functionPrototype;
        // The host must be set before the next lines, because the prototype descriptor reads it
        // back through GetHost.
        SetHost(new TypedArrayPrototype(context, objectPrototype, this));
        // The length property is zero and only configurable.
        LengthDescriptor = new ValueDescriptor((ScriptValue2)CachedNumber.Zero, BindingFlags2.Configurable);
        PrototypeDescriptor = new ValueDescriptor((ScriptValue2)GetHost(), BindingFlags2.AllForbidden);
    }

    internal TypedArrayPrototype GetHost()
    {
        return host;
    }

    private void SetHost(TypedArrayPrototype value)
    {
        host = value;
    }

    protected override void RegisterFunctions()
    {
        // Two named entries, each a callback wrapped as a non-enumerable property; the numbers 1
        // and 0 passed to each callback are their declared lengths.
        ArgumentList properties = new ArgumentList(2, false);
        properties[(CachedString)StringDecoder2.GetString(1580472377)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)new CallbackFunction(GetContext(), StringDecoder2.GetString(1580472377), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(CreateFromSource), 1, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
        properties[(CachedString)StringDecoder2.GetString(1580957281)] = new ValueDescriptor(new ValueDescriptor((ScriptValue2)new CallbackFunction(GetContext(), StringDecoder2.GetString(1580957281), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(CreateFromItems), 0, BindingFlags2.Configurable), BindingFlags2.NonEnumerable));
        SetProperties(properties);
        ExportTable symbols = new ExportTable(1);
        // The symbol entry pairs a callback that returns its receiver with Undefined as its second
        // value.
        symbols[NameRegistry3.Builtin09] = new LinkedShape((ScriptValue2)new CallbackFunction(GetContext(), StringDecoder2.GetString(1579498648), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ReturnThis), 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        SetSymbols(symbols);
    }

    /// <summary>
    /// Arguments are the source, an optional map function and the value used as this for that map
    /// function; missing ones come back from ElementAt as whatever it yields for absent positions.
    /// </summary>
    private ScriptValue2 CreateFromSource(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        if (!thisObject.IsConstructor())
        {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        ScriptValue2 source = MfnArrayExtensions.ElementAt(arguments, 0);
        ScriptValue2 mapFunction = MfnArrayExtensions.ElementAt(arguments, 1);
        ScriptValue2 thisArgument = MfnArrayExtensions.ElementAt(arguments, 2);
        // Mapping is on only when a map argument was given, and a non-callable one is rejected
        // before the source is read at all.
        bool mapping = !BigNumberHelper.IsUndefined(mapFunction);
        if (mapping && !mapFunction.IsCallable())
        {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        // When the source has an iterator method, all values are collected first so the count is
        // known before allocation; for a source yielding three values the array is allocated with
        // [3] and the map is called with (value, 0), (value, 1), (value, 2).
        IColorMixer iteratorMethod = ArrayObject.GetMethod(State, source, (ScriptValue2)NameRegistry3.Builtin04);
        if (iteratorMethod != null)
        {
            List<ScriptValue2> values = TensorInitializer.CollectElements(State, source, iteratorMethod);
            int count = values.Count;
            LongArray result = AllocateArray(State, (IRequestResolver)thisObject, new ScriptValue2[] { (ScriptValue2)count });
            for (int index = 0; index < count; index++)
            {
                ScriptValue2 value = values[index];
                ScriptValue2 mapped = mapping ? ((IColorMixer)mapFunction).Mix(thisArgument, new ScriptValue2[] { value, (ScriptValue2)index }) : value;
                result[index] = mapped;
            }
            return result;
        }
        // Without an iterator the source is treated as array-like, so null or undefined is
        // rejected here.
        if (BigNumberHelper.IsNullOrUndefined(source))
        {
            ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579498685));
        }
        ArrayObject arrayLike = Checks.ToObject(State, source);
        // The length is read once; each index is then fetched with Get and written with Set.
        uint length = arrayLike.GetLength();
        ScriptValue2[] sizeArguments = new ScriptValue2[] { CachedNumber.Create(length) };
        LongArray target = AllocateArray(State, (IRequestResolver)thisObject, sizeArguments);
        // One argument array is reused for every map call, its two slots overwritten with the
        // value and its key each pass.
        ScriptValue2[] mapArguments = mapping ? new ScriptValue2[2] : null;
        for (uint position = 0u; position < length; position++)
        {
            CachedNumber key = CachedNumber.Create(position);
            ScriptValue2 value = arrayLike.Get(key);
            ScriptValue2 mapped;
            if (mapping)
            {
                mapArguments[0] = value;
                mapArguments[1] = key;
                mapped = ((IColorMixer)mapFunction).Mix(thisArgument, mapArguments);
            }
            else
            {
                mapped = value;
            }
            target.Set(key, mapped, true);
        }
        return target;
    }

    /// <summary>
    /// Each argument becomes one element in order: called with (a, b) the array is allocated with
    /// [2] and gets a at 0 and b at 1; with no arguments it is allocated with [0].
    /// </summary>
    private ScriptValue2 CreateFromItems(ScriptValue2 thisObject, ScriptValue2[] items)
    {
        int count = items.Length;
        if (!thisObject.IsConstructor())
        {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        LongArray result = AllocateArray(State, (IRequestResolver)thisObject, new ScriptValue2[] { (ScriptValue2)count });
        for (int index = 0; index < count; index++)
        {
            ScriptValue2 item = items[index];
            result[index] = item;
        }
        return result;
    }

    /// <summary>
    /// Uses the exemplar's own constructor when it has one, else the default view for its element
    /// kind, and rejects a result whose content type differs from the exemplar's.
    /// </summary>
    internal LongArray InvokeWithArgs(LongArray exemplar, ScriptValue2[] arguments)
    {
        IRequestResolver defaultConstructor = TypedArrayExtensions.GetArrayView(exemplar.ElementKind, State.GetConfig());
        IRequestResolver constructor = ArrayObject.GetConstructor(exemplar, defaultConstructor);
        LongArray result = AllocateArray(State, constructor, arguments);
        if (result.ContentType != exemplar.ContentType)
        {
            ThrowHelper2.ThrowNotAllowed(State, null);
        }
        return result;
    }

    /// <summary>
    /// Reads arguments[0] before checking the count, then checks the size only when there is
    /// exactly one argument and it is a CachedNumber: the view must not be out of bounds and its
    /// length must reach the request, so asking for 5 and getting 3 is rejected while asking for 3
    /// and getting 10 passes.
    /// </summary>
    internal static LongArray AllocateArray(ContextState state, IRequestResolver constructor, ScriptValue2[] arguments)
    {
        ArrayObject created = ArrayObject.Construct(constructor, arguments, null);
        TypedArrayPrototype.ArrayView view = ResultExtensions.Validate(created, state, AccessMode.Sequential);
        CachedNumber requestedLength = arguments[0] as CachedNumber;
        if (arguments.Length == 1 && requestedLength != null)
        {
            if (view.IsOutOfBounds())
            {
                ThrowHelper2.ThrowNotAllowed(state, null);
            }
            if (created.GetLength() < requestedLength.Value)
            {
                ThrowHelper2.ThrowNotAllowed(state, null);
            }
        }
        return view.GetArray();
    }

    private static ScriptValue2 ReturnThis(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return thisObject;
    }

    public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579511952));
        return ScriptValue2.Undefined;
    }

    public override ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 newTarget)
    {
        ThrowHelper2.ThrowNotAllowed(State, StringDecoder2.GetString(1579512670));
        return null;
    }
}
