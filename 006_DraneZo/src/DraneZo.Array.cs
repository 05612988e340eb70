/*
 * Implements the prototype object shared by typed arrays. RegisterFunctions binds script-visible
 * methods and getters to the private handlers below, then installs symbol-keyed members. Most
 * handlers first call ResultExtensions.ValidateTypedArray to get an ArrayView, read its element
 * count, and then work on the LongArray either element by element through its indexers or byte by
 * byte through its ByteBuffer4. ArrayView pairs an array with a byte limit taken from its buffer,
 * where -1 means the buffer is null, and from that pair it computes bounds, element counts and
 * byte counts. Callback-driven handlers rent one argument array from AppHost.ValuePool, refill it
 * for each element and return it when they finish. Sorting goes through SortElements and
 * ElementComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#region Array Intrinsics

/// <summary>
/// Prototype that all typed arrays inherit from. Its members are installed by RegisterFunctions,
/// and lookups that miss here fall through to the object prototype given to the constructor.
/// </summary>
internal sealed class TypedArrayPrototype : ProxyBase2
{
    /// <summary>
    /// Constructor function stored at construction. RegisterFunctions installs it as the value of a
    /// data property whose flags also carry EnumerableSet.
    /// </summary>
    private readonly ArrayFunctionProvider constructorFunction;
    /// <summary>
    /// Callback bound to Values that is created in RegisterFunctions and installed under
    /// NameRegistry3.Builtin04. It stays null until RegisterFunctions has run.
    /// </summary>
    private CallbackFunction valuesFunction;

    /// <summary>
    /// Passes the context and its state to the base class, then sets the prototype link and keeps
    /// the constructor for RegisterFunctions.
    /// </summary>
    internal TypedArrayPrototype(Context6 context, ArrayObject objectPrototype, ArrayFunctionProvider constructorFunction) : base(context, context.GetState())
    {
        PrototypeObject = objectPrototype;
        this.constructorFunction = constructorFunction;
    }

    /// <summary>
    /// Builds one table of string-keyed descriptors, applies it with SetProperties, then builds a
    /// second table for symbol keys and applies it with SetProperties' counterpart SetSymbols.
    /// Ordinary methods get a ValueDescriptor flagged Writable and Configurable. Getters use a
    /// LinkedShape holding the getter callback, Undefined in the setter slot, and only the
    /// Configurable flag.
    /// </summary>
    protected override void RegisterFunctions()
    {
        // Capacity 36 matches the 36 entries added below.
        var members = new ArgumentList(36, false);

        // Each CallbackFunction gets a host, an encoded name, a handler and a number that is 1 for
        // callback or value-taking methods and 0 for getters and no-argument methods.
        members[(CachedString)StringDecoder2.GetString(1580565787)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580565787), At, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // This getter and the next are built with AppHost rather than GetHost(). Their names come
        // from different encoded ids than their property keys.
        members[(CachedString)StringDecoder2.GetString(1580726585)] = new LinkedShape(new CallbackFunction(AppHost, StringDecoder2.GetString(1579484272), GetBuffer, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580448207)] = new LinkedShape(new CallbackFunction(AppHost, StringDecoder2.GetString(1579497958), GetByteLength, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580434087)] = new LinkedShape(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579484163), GetByteOffset, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        // The constructor is exposed as a plain data property, not through a getter.
        members[(CachedString)StringDecoder2.GetString(1580891039)] = new ValueDescriptor(constructorFunction, BindingFlags2.EnumerableSet | BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499434)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499434), CopyWithin, 2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499445)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499445), Entries, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499083)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499083), Every, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580674877)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580674877), Fill, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580726249)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580726249), Filter, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499103)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499103), Find, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499088)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499088), FindIndex, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // These two entries pass forward: true, so FindCore scans from the last index down to 0.
        // The first returns the matching element (Value) and the second its index (Key).
        members[(CachedString)StringDecoder2.GetString(1579499104)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499104), (thisObject, arguments) => FindCore(thisObject, arguments, forward: true).Value, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499121)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499121), (thisObject, arguments) => FindCore(thisObject, arguments, forward: true).Key, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580888538)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580888538), ForEach, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // Membership test over the elements. It compares with IsSameOrBothNaN, so a NaN search
        // value matches a NaN element, unlike IndexOf below.
        members[(CachedString)StringDecoder2.GetString(1579499027)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499027), (thisObject, arguments) =>
        {
            var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
            var array = view.GetArray();
            uint count = view.GetElementCount();
            // An empty array returns false before the fromIndex argument is converted, so that
            // conversion never runs when the array is empty.
            if (count == 0)
                return (ScriptValue2)false;
            ScriptValue2 searchElement = MfnArrayExtensions.ElementAt(arguments, 0);
            // fromIndex defaults to 0 when it is not given.
            double doubleIndex = Checks.ToIntegerOrInfinity(MfnArrayExtensions.ElementAtOrDefault(arguments, 1, (ScriptValue2)0));
            // A +Infinity start can never reach an element, so the lambda answers false at once. A
            // -Infinity start is treated as 0.
            if (double.IsPositiveInfinity(doubleIndex))
                return CachedBoolean.False;
            else if (double.IsNegativeInfinity(doubleIndex))
                doubleIndex = 0;
            // A negative start counts back from the end. With count 5, -2 gives index 3, and -10
            // gives -5, which the next check clamps to 0.
            long index = doubleIndex < 0
                ? (System.Int64)(count + doubleIndex)
                : (System.Int64)doubleIndex;
            if (0 > index)
                index = 0;
            // index is below count here, so it fits in Int32 for the indexer.
            for (; index < count; index++)
                if (NodeEqualityComparer2.IsSameOrBothNaN(array[(System.Int32)index], searchElement))
                    return CachedBoolean.True;
            return CachedBoolean.False;
        }, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580888378)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580888378), IndexOf, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580916795)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580916795), Join, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580225753)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580225753), Keys, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580888520)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580888520), LastIndexOf, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580726757)] = new LinkedShape(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579512579), GetLengthProperty, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580658821)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580658821), Map, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // Left-to-right fold. The callback is resolved before the receiver is validated, so a
        // non-callable argument is rejected first.
        members[(CachedString)StringDecoder2.GetString(1579499040)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499040), (thisObject, arguments) =>
        {
            var callback = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
            var initialValue = MfnArrayExtensions.ElementAt(arguments, 1);
            var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
            var array = view.GetArray();
            uint count = view.GetElementCount();
            // With no elements and no seed there is nothing to start from, so it throws. With a
            // seed and no elements the loop does not run and the seed is returned unchanged.
            if (count == 0 && arguments.Length < 2)
                ThrowHelper2.ThrowNotAllowed(target, null);
            int index = 0;
            // The seed is taken from the array only when no initial value was passed, like the
            // right-to-left variant below, which also checks the argument count.
            ScriptValue2 accumulator = arguments.Length < 2
                ? array[index++]
                : initialValue;
            // The four slots are accumulator, element, index and the array. The array slot is set
            // once because it never changes.
            var callbackArgs = AppHost.ValuePool.Rent(4);
            callbackArgs[3] = array;
            for (; index < count; index++)
            {
                var item = array[index];
                callbackArgs[0] = accumulator;
                callbackArgs[1] = item;
                callbackArgs[2] = (ScriptValue2)index;
                // The callback gets Undefined as its this value. Its result becomes the
                // accumulator passed on the next step and, after the last element, the return
                // value.
                accumulator = callback.Mix(ScriptValue2.Undefined, callbackArgs);
            }
            AppHost.ValuePool.Return(callbackArgs);
            return accumulator;
        }, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // Right-to-left fold that mirrors the lambda above but walks indices downward.
        members[(CachedString)StringDecoder2.GetString(1579499063)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499063), (thisObject, arguments) =>
        {
            var callback = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
            var initialValue = MfnArrayExtensions.ElementAt(arguments, 1);
            var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
            var array = view.GetArray();
            uint count = view.GetElementCount();
            if (count == 0 && arguments.Length < 2)
                ThrowHelper2.ThrowNotAllowed(target, null);
            // index is a long, so an empty array with a seed starts at -1 and the loop is skipped.
            // As a uint, count - 1 would wrap around.
            long index = count - 1L;
            ScriptValue2 accumulator;
            // Takes the seed from the last element only when no initial value was passed. With
            // count 3 the seed is array[2], and the loop then visits 1 and 0.
            if (arguments.Length > 1)
                accumulator = initialValue;
            else
                accumulator = array[(ScriptValue2)(index--)];
            var args = AppHost.ValuePool.Rent(4);
            args[3] = array;
            for (; index >= 0; index--)
            {
                args[0] = accumulator;
                // The indexer takes Int32, and index stays between 0 and count-1 inside the loop.
                args[1] = array[(System.Int32)index];
                args[2] = (ScriptValue2)index;
                accumulator = callback.Mix(ScriptValue2.Undefined, args);
            }
            AppHost.ValuePool.Return(args);
            return accumulator;
        }, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580409577)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580409577), Reverse, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580438273)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580438273), Set, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580448251)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580448251), Slice, 2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499201)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499201), Some, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580438299)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580438299), Sort, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // Creates a new typed array over the same buffer. The receiver is only checked to be a
        // LongArray, not run through ValidateTypedArray. The constructor provider is then called
        // with the buffer, the start byte offset and the element count.
        members[(CachedString)StringDecoder2.GetString(1579512594)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579512594), (thisObject, arguments) =>
        {
            var receiver = thisObject as LongArray;
            if (receiver == null)
                ThrowHelper2.ThrowNotAllowed(target, null);
            ScriptValue2 startArgument = MfnArrayExtensions.ElementAt(arguments, 0),
                endArgument = MfnArrayExtensions.ElementAt(arguments, 1);
            ByteBuffer4 buffer = receiver.Buffer;
            uint length = receiver.GetLength();
            // Clamps the start into [0, length]. With length 10, -3 gives 7, 15 gives 10, and
            // -Infinity gives 0.
            double fromStart = Checks.ToIntegerOrInfinity(startArgument),
                first = double.IsNegativeInfinity(fromStart)
                    ? 0
                    : fromStart < 0
                        ? System.Math.Max(length + fromStart, 0)
                        : System.Math.Min(fromStart, length);

            // An undefined end means the whole length. Otherwise the end is clamped the same way
            // as the start.
            double toEnd = BigNumberHelper.IsUndefined(endArgument) ? length : Checks.ToIntegerOrInfinity(endArgument),
                end = double.IsNegativeInfinity(toEnd)
                    ? 0
                    : toEnd < 0
                        ? System.Math.Max(length + toEnd, 0)
                        : System.Math.Min(toEnd, length);

            // A reversed range yields zero elements. Start 7 and end 4 give count 0, not -3.
            double count = System.Math.Max(end - first, 0);
            byte elementSize = TypedArrayExtensions.GetByteSize(receiver.Kind);
            // The new view starts first elements past the receiver's own offset. With ByteOffset
            // 8, first 2 and element size 4, it starts at byte 16.
            double beginByteOffset = receiver.ByteOffset + first * elementSize;
            ScriptValue2[] constructorArgs = [buffer, (ScriptValue2)beginByteOffset, (ScriptValue2)count];
            return target.GetConfig().GetArrayFunctionProvider().InvokeWithArgs(receiver, constructorArgs);
        }, 2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580888438)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580888438), ToLocaleString, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499226)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499226), ToReversed, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1579499237)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499237), ToSorted, 1, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        // Reuses ToStringMethod from the array function's prototype, so typed arrays and ordinary
        // arrays share one implementation.
        members[(CachedString)StringDecoder2.GetString(1580888417)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580888438), target.GetConfig().GetArrayFunction().GetPrototype().ToStringMethod, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580388836)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580388836), Values, 0, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        members[(CachedString)StringDecoder2.GetString(1580883251)] = new ValueDescriptor(new CallbackFunction(GetHost(), StringDecoder2.GetString(1580883251), With, 2, BindingFlags2.Configurable), BindingFlags2.Writable | BindingFlags2.Configurable);
        SetProperties(members);

        // Created apart from the first table so the same callback can be kept in a field as well
        // as installed under a symbol key.
        valuesFunction = new CallbackFunction(GetHost(), StringDecoder2.GetString(1579499146), Values, 1, BindingFlags2.EnumerableSet | BindingFlags2.WritableSet | BindingFlags2.ConfigurableSet);
        // Symbol-keyed members use an ExportTable sized for its two entries and are applied with
        // SetSymbols.
        var prototypeMembers = new ExportTable(2);
        prototypeMembers[NameRegistry3.Builtin04] = new ValueDescriptor(valuesFunction, BindingFlags2.Writable | BindingFlags2.Configurable);
        // The tag getter returns a name for typed-array receivers and Undefined for anything else.
        // See GetToStringTag.
        prototypeMembers[NameRegistry3.Builtin12] = new LinkedShape(new CallbackFunction(GetHost(), StringDecoder2.GetString(1579512611), GetToStringTag, 0, BindingFlags2.Configurable), ScriptValue2.Undefined, BindingFlags2.Configurable);
        SetSymbols(prototypeMembers);
    }

    /// <summary>
    /// Returns the receiver's buffer as it is, with no bounds or detachment check. Non-typed-array
    /// receivers throw.
    /// </summary>
    private ScriptValue2 GetBuffer(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var array = thisObject as LongArray;
        if (array == null)
            ThrowHelper2.ThrowNotAllowed(target, null);
        return array.Buffer;
    }

    /// <summary>
    /// Byte length through ArrayView.GetByteCount, which yields 0 when the view is out of bounds or
    /// has no elements.
    /// </summary>
    private ScriptValue2 GetByteLength(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var array = thisObject as LongArray;
        if (array == null)
            ThrowHelper2.ThrowNotAllowed(target, null);
        var view = CreateView(array, AccessMode.Ordered);
        return CachedNumber.Create(view.GetByteCount());
    }

    /// <summary>
    /// Reports 0 when the view is out of bounds. Otherwise it reports the stored ByteOffset.
    /// </summary>
    private ScriptValue2 GetByteOffset(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var array = thisObject as LongArray;
        if (array == null)
            ThrowHelper2.ThrowNotAllowed(target, null);
        if (CreateView(array, AccessMode.Ordered).IsOutOfBounds())
            return CachedNumber.Zero;
        return CachedNumber.Create(array.ByteOffset);
    }

    /// <summary>
    /// Element count getter. An out-of-bounds view reports 0 instead of a count computed from a
    /// stale limit.
    /// </summary>
    private ScriptValue2 GetLengthProperty(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var array = thisObject as LongArray;
        if (array == null)
            ThrowHelper2.ThrowNotAllowed(target, null);
        var view = CreateView(array, AccessMode.Ordered);
        if (view.IsOutOfBounds())
            return CachedNumber.Zero;
        return CachedNumber.Create(view.GetElementCount());
    }

    /// <summary>
    /// Builds the ArrayView used for every bounds check. A null buffer gets limit -1, which
    /// IsOutOfBounds treats as always out of bounds. Otherwise the limit is the buffer's length
    /// from GetItemCount.
    /// </summary>
    internal static ArrayView CreateView(LongArray array, AccessMode mode)
    {
        var buffer = array.Buffer;
        int limit = buffer.IsNull() ? -1 : GetItemCount(buffer, mode);

        return new(array, limit);
    }

    /// <summary>
    /// Returns the buffer's length, which ArrayView uses as the byte limit.
    /// </summary>
    internal static int GetItemCount(ByteBuffer4 buffer, AccessMode mode)
    {
        if (buffer.IsFixedSize())
            return buffer.GetLength();

        return buffer.GetLength();
    }

    /// <summary>
    /// Copies a range of elements onto another position inside the same array. The copy works on
    /// raw bytes, so element kinds never need converting.
    /// </summary>
    private ScriptValue2 CopyWithin(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var value1 = MfnArrayExtensions.ElementAt(arguments, 0);
        var value2 = MfnArrayExtensions.ElementAt(arguments, 1);
        var value3 = MfnArrayExtensions.ElementAt(arguments, 2);
        // Each of target, start and end is clamped into [0, count], with negative values counting
        // back from the end.
        double doubleIndex = Checks.ToIntegerOrInfinity(value1);
        long to = double.IsNegativeInfinity(doubleIndex)
            ? 0
            : doubleIndex < 0
                ? (System.Int64)System.Math.Max(count + doubleIndex, 0)
                : (System.Int64)System.Math.Min(doubleIndex, count);
        double doubleStart = Checks.ToIntegerOrInfinity(value2);
        long from = double.IsNegativeInfinity(doubleStart)
            ? 0
            : doubleStart < 0
                ? (System.Int64)System.Math.Max(count + doubleStart, 0)
                : (System.Int64)System.Math.Min(doubleStart, count);
        // An undefined end means copy through the last element.
        double doubleEnd = BigNumberHelper.IsUndefined(value3) ? count : Checks.ToIntegerOrInfinity(value3);
        long final = double.IsNegativeInfinity(doubleEnd)
            ? 0
            : doubleEnd < 0
                ? (System.Int64)System.Math.Max(count + doubleEnd, 0)
                : (System.Int64)System.Math.Min(doubleEnd, count);
        // The copy is limited both by the source range and by the room left after the target. With
        // count 10, to 6, from 0 and final 10, length is min(10, 4) = 4.
        long length = System.Math.Min(final - from, count - to);
        if (length > 0)
        {
            var arraySpec = array.Buffer;
            // Ensures the buffer's data exists before byte-level reads and writes.
            arraySpec.EnsureData();
            byte elementSize = TypedArrayExtensions.GetByteSize(array.Kind);
            int internalOffset = array.ByteOffset;
            long targetByte = to * elementSize + internalOffset,
                sourceByte = from * elementSize + internalOffset,
                byteCount = length * elementSize;
            int direction;
            // When the target starts inside the source range, a forward copy would overwrite bytes
            // before they are read, so the copy runs backward from the last byte. With size 1,
            // from 0, to 2 and 3 bytes, bytes 0..2 overlap target 2..4, so the copy goes 2→4, 1→3,
            // 0→2.
            if (sourceByte < targetByte && targetByte < sourceByte + byteCount)
            {
                direction = -1;
                sourceByte += byteCount - 1;
                targetByte += byteCount - 1;
            }
            else
                direction = 1;

            while (byteCount > 0)
            {
                // Each step reads and writes one unsigned byte, so any element kind copies
                // exactly.
                var item = arraySpec.ReadNumber((System.Int32)sourceByte, TypedArrayKind.Uint8, true, AccessMode.Unordered, null);
                arraySpec.WriteNumber((System.Int32)targetByte, TypedArrayKind.Uint8, item, true, AccessMode.Unordered, null);
                sourceByte += direction;
                targetByte += direction;
                byteCount--;
            }
        }

        return array;
    }

    /// <summary>
    /// Returns an iterator over index/value pairs. Keys and Values differ only in the IterationKind
    /// they pass.
    /// </summary>
    private ScriptValue2 Entries(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        return target.GetConfig()
            .GetArrayIteratorFactory()
            .Create(array, IterationKind.KeyAndValue);
    }

    /// <summary>
    /// Stops at the first falsy callback result. The callback receives element, index and the
    /// array, with the caller's thisArg as its this value.
    /// </summary>
    private ScriptValue2 Every(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var callback = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
        // every on an empty array is true, but the callback argument is resolved first, so a
        // non-callable argument is rejected in that case too.
        if (0 == count)
            return CachedBoolean.True;
        var thisArg = MfnArrayExtensions.ElementAt(arguments, 1);
        var callbackArgs = AppHost.ValuePool.Rent(3);
        callbackArgs[2] = array;
        for (int index = 0; index < count; index++)
        {
            callbackArgs[0] = array[index];
            callbackArgs[1] = (ScriptValue2)index;
            // The method returns on the first falsy result after returning the pooled arguments.
            if (!Checks.ToBoolean(callback.Mix(thisArg, callbackArgs)))
            {
                AppHost.ValuePool.Return(callbackArgs);
                return CachedBoolean.False;
            }
        }
        AppHost.ValuePool.Return(callbackArgs);
        return CachedBoolean.True;
    }

    /// <summary>
    /// Writes one converted value into a clamped index range and returns the receiver.
    /// </summary>
    private ScriptValue2 Fill(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        ScriptValue2 value = MfnArrayExtensions.ElementAt(arguments, 0),
            start = MfnArrayExtensions.ElementAt(arguments, 1),
            end = MfnArrayExtensions.ElementAt(arguments, 2);
        // The value is converted once, before the start and end arguments, to BigInt for BigInt
        // content and to a number otherwise. Every slot then gets the same converted value.
        if (array.ContentType == ElementContentType.BigInt)
            value = BigIntValues.Create(BigNumberHelper.ToBigInt(value, AppHost));
        else
            value = CachedNumber.Create(value);
        double doubleIndex = Checks.ToIntegerOrInfinity(start);
        // Start clamped into [0, count], with negative values counting back from the end.
        int first = double.IsNegativeInfinity(doubleIndex)
            ? 0
            : doubleIndex < 0
                ? (System.Int32)System.Math.Max(count + doubleIndex, 0)
                : (System.Int32)System.Math.Min(doubleIndex, count);
        // Despite its name, length holds the exclusive end index. With count 5, start 1 and end
        // -1, first is 1 and length is 4, so indices 1, 2 and 3 are written.
        double doubleLength = BigNumberHelper.IsUndefined(end) ? count : Checks.ToIntegerOrInfinity(end);
        uint length = double.IsNegativeInfinity(doubleLength)
            ? 0
            : doubleLength < 0
                ? (System.UInt32)System.Math.Max(count + doubleLength, 0)
                : (System.UInt32)System.Math.Min(doubleLength, count);
        // Ensures the buffer's data exists before the indexer writes.
        array.Buffer.EnsureData();
        for (; first < length; ++first)
            array[first] = value;
        return thisObject;
    }

    /// <summary>
    /// Collects the elements whose predicate result is truthy, then creates a result array of
    /// exactly that size and copies them in order.
    /// </summary>
    private ScriptValue2 Filter(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var predicate = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
        var thisArg = MfnArrayExtensions.ElementAt(arguments, 1);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        // Matches are buffered because the result's length must be known before the provider
        // creates it.
        var items = new List<ScriptValue2>();
        int resultLength = 0;
        var callbackArgs = AppHost.ValuePool.Rent(3);
        callbackArgs[2] = array;
        for (int index = 0; index < count; index++)
        {
            var element = array[index];
            callbackArgs[0] = element;
            callbackArgs[1] = (ScriptValue2)index;
            if (Checks.ToBoolean(predicate.Mix(thisArg, callbackArgs)))
            {
                items.Add(element);
                ++resultLength;
            }
        }
        AppHost.ValuePool.Return(callbackArgs);
        // The result comes from the constructor provider with the source array and the final
        // length. The rented arguments are already returned, so no callbacks run after this point.
        var fromInternal = target.GetConfig().GetArrayFunctionProvider().InvokeWithArgs(array, new ScriptValue2[] { (ScriptValue2)resultLength });
        for (int i = 0; i < resultLength; ++i)
            fromInternal[i] = items[i];
        return fromInternal;
    }

    /// <summary>
    /// Passes forward: false, which makes FindCore scan upward from index 0.
    /// </summary>
    private ScriptValue2 Find(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return FindCore(thisObject, arguments, forward: false).Value;
    }

    private ScriptValue2 FindIndex(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return FindCore(thisObject, arguments, forward: false).Key;
    }

    /// <summary>
    /// Shared search for the four find variants. It returns the index as Key and the element as
    /// Value, or (-1, Undefined) when nothing matches. The predicate is resolved before the empty
    /// check, so a non-callable argument throws even for an empty array.
    /// </summary>
    private KeyValuePair<ScriptValue2, ScriptValue2> FindCore(ScriptValue2 thisObject, ScriptValue2[] arguments, bool forward)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var predicate = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
        var thisArg = MfnArrayExtensions.ElementAt(arguments, 1);
        if (count == 0)
            return new(CachedNumber.NegativeOne, ScriptValue2.Undefined);
        var callbackArgs = AppHost.ValuePool.Rent(3);
        callbackArgs[2] = array;
        // forward false scans 0 up to count-1. forward true scans count-1 down to 0. Both return
        // the first hit in their own scan order.
        if (!forward)
            for (int i = 0; i < count; ++i)
            {
                // The index is boxed once and used both as the callback argument and as the
                // returned Key.
                CachedNumber iFI = CachedNumber.Create(i);
                var value = array[i];
                callbackArgs[0] = value;
                callbackArgs[1] = iFI;
                if (Checks.ToBoolean(predicate.Mix(thisArg, callbackArgs)))
                {
                    // The pooled arguments go back before the early return, as they do on the
                    // not-found path.
                    AppHost.ValuePool.Return(callbackArgs);
                    return new(iFI, value);
                }
            }
        else
            for (int i = (System.Int32)count - 1; i >= 0; --i)
            {
                CachedNumber iFI = CachedNumber.Create(i);
                var value = array[i];
                callbackArgs[0] = value;
                callbackArgs[1] = iFI;
                if (Checks.ToBoolean(predicate.Mix(thisArg, callbackArgs)))
                {
                    AppHost.ValuePool.Return(callbackArgs);
                    return new(iFI, value);
                }
            }
        AppHost.ValuePool.Return(callbackArgs);
        return new(CachedNumber.NegativeOne, ScriptValue2.Undefined);
    }

    /// <summary>
    /// Calls the callback once per element with element, index and the array, and always returns
    /// Undefined.
    /// </summary>
    private ScriptValue2 ForEach(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var callback = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
        var thisArg = MfnArrayExtensions.ElementAt(arguments, 1);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var callbackArgs = AppHost.ValuePool.Rent(3);
        callbackArgs[2] = array;
        for (int index = 0; index < count; index++)
        {
            var item = array[index];
            callbackArgs[0] = item;
            callbackArgs[1] = (ScriptValue2)index;
            callback.Mix(thisArg, callbackArgs);
        }
        AppHost.ValuePool.Return(callbackArgs);
        return ScriptValue2.Undefined;
    }

    /// <summary>
    /// Searches forward from fromIndex. An element matches when HasIndex is true and the
    /// ScriptValue2 == operator holds. This comparison differs from IsSameOrBothNaN used by the
    /// membership lambda.
    /// </summary>
    private ScriptValue2 IndexOf(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        ScriptValue2 searchElement = MfnArrayExtensions.ElementAt(arguments, 0);
        ScriptValue2 fromIndex = MfnArrayExtensions.ElementAt(arguments, 1);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        if (count == 0)
            return CachedNumber.NegativeOne;
        // A +Infinity fromIndex is past every element, so the result is -1. -Infinity starts at 0.
        double doubleLength = Checks.ToIntegerOrInfinity(fromIndex);
        if (double.IsPositiveInfinity(doubleLength))
            return CachedNumber.NegativeOne;
        else if (double.IsNegativeInfinity(doubleLength))
            doubleLength = 0;
        // A negative fromIndex counts back from the end. With count 4, -1 starts at 3, and -9
        // gives -5, which is clamped to 0.
        long index = doubleLength < 0
            ? (System.Int64)(count + doubleLength)
            : (System.Int64)doubleLength;
        if (0 > index)
            index = 0;
        for (; index < count; ++index)
            if (array.HasIndex(index) && array[(System.Int32)index] == searchElement)
                return (ScriptValue2)index;
        return CachedNumber.NegativeOne;
    }

    /// <summary>
    /// Joins the elements' text forms with a separator. An undefined separator is replaced by
    /// InternedText.WellKnownTextLast. The separator is converted before the empty check, so its
    /// conversion runs even for an empty array.
    /// </summary>
    private ScriptValue2 Join(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var separator = MfnArrayExtensions.ElementAt(arguments, 0);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var actualSeparator = Checks.ToText(BigNumberHelper.IsUndefined(separator) ? (ScriptValue2)InternedText.WellKnownTextLast : separator);
        if (count == 0)
            return InternedText.Empty;
        // The first element is converted on its own, so a one-element array returns its text
        // without building a MessageBuilder.
        string joinLast = ToJoinText(array[0]);
        if (count == 1)
            return (ScriptValue2)joinLast;
        var joined = new MessageBuilder(0);
        joined.Append(joinLast);
        // Each later element is preceded by the separator, so three elements produce element,
        // separator, element, separator, element.
        for (int i = 1; i < count; ++i)
        {
            joined.Append(actualSeparator);
            joined.Append(ToJoinText(array[i]));
        }
        return (ScriptValue2)joined.ToString();
    }

    /// <summary>
    /// Undefined becomes an empty string. Every other value goes through Checks.ToText.
    /// </summary>
    private static string ToJoinText(ScriptValue2 value)
    {
        return BigNumberHelper.IsUndefined(value)
            ? string.Empty
            : Checks.ToText(value);
    }

    /// <summary>
    /// Returns an iterator over the indices only.
    /// </summary>
    private ScriptValue2 Keys(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        return target.GetConfig()
            .GetArrayIteratorFactory()
            .Create(array, IterationKind.Key);
    }

    /// <summary>
    /// Searches backward from fromIndex with the same HasIndex and == test as IndexOf.
    /// </summary>
    private ScriptValue2 LastIndexOf(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        ScriptValue2 searchElement = MfnArrayExtensions.ElementAt(arguments, 0);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        if (0 == count)
            return CachedNumber.NegativeOne;

        // When fromIndex is absent it defaults to count-1, the last index, so the whole array is
        // searched.
        double doubleIndex = Checks.ToIntegerOrInfinity(MfnArrayExtensions.ElementAtOrDefault(arguments, 1, (ScriptValue2)(count - 1u)));
        // A -Infinity start lies before every element, so the result is -1.
        if (double.IsNegativeInfinity(doubleIndex))
            return CachedNumber.NegativeOne;

        // A non-negative or +Infinity start is capped at count-1. A negative one counts from the
        // end. With count 5, -2 starts at 3, and -7 gives -2, so the loop never runs and -1 is
        // returned.
        long startIndex = double.IsPositiveInfinity(doubleIndex)
                || doubleIndex >= 0
            ? (System.Int64)System.Math.Min(doubleIndex, (System.UInt32)(count - 1))
            : (System.Int64)(count + doubleIndex);
        for (long index = startIndex; index >= 0; --index)
            if (array.HasIndex(index) && array[(System.Int32)index] == searchElement)
                return (ScriptValue2)index;
        return CachedNumber.NegativeOne;
    }

    /// <summary>
    /// Creates a result of the same count before calling the callback, then stores each mapped
    /// value through the result's indexer. The indexer decides how each value is converted to the
    /// result's element type.
    /// </summary>
    private ArrayObject Map(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var thisArg = MfnArrayExtensions.ElementAt(arguments, 1);
        var callback = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
        var result = target.GetConfig().GetArrayFunctionProvider().InvokeWithArgs(array, new ScriptValue2[] { (ScriptValue2)count });
        var callbackArgs = AppHost.ValuePool.Rent(3);
        callbackArgs[2] = array;
        for (int index = 0; index < count; index++)
        {
            callbackArgs[0] = array[index];
            callbackArgs[1] = (ScriptValue2)index;
            var mapped = callback.Mix(thisArg, callbackArgs);
            result[index] = mapped;
        }
        AppHost.ValuePool.Return(callbackArgs);
        return result;
    }

    /// <summary>
    /// Reverses in place by swapping mirrored pairs up to the midpoint. With count 5, lastIndex is
    /// 2, so it swaps 0↔4 and 1↔3 and leaves 2 in place. With count 0 or 1 no swap happens.
    /// </summary>
    private ArrayObject Reverse(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        for (int lastIndex = (System.Int32)System.Math.Floor(count / 2d), lowerIndex = 0;
            lowerIndex != lastIndex;
            lowerIndex++)
        {
            // higherIndex is a long so count - lowerIndex - 1 cannot wrap, and it is passed
            // through the ScriptValue2 indexer.
            long higherIndex = count - lowerIndex - 1L;
            var lowerValue = array[lowerIndex];
            var higherValue = array[(ScriptValue2)higherIndex];
            array[lowerIndex] = higherValue;
            array[(ScriptValue2)higherIndex] = lowerValue;
        }
        return array;
    }

    /// <summary>
    /// Copies values into the receiver starting at an element offset. A negative offset throws. A
    /// typed-array source is copied by bytes or by element kind, and any other source is read as an
    /// array-like.
    /// </summary>
    private ScriptValue2 Set(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var receiver = thisObject as LongArray;
        if (receiver == null)
            ThrowHelper2.ThrowNotAllowed(target, null);
        var source = MfnArrayExtensions.ElementAt(arguments, 0);
        double offset = Checks.ToIntegerOrInfinity(MfnArrayExtensions.ElementAt(arguments, 1));
        if (offset < 0)
            ThrowHelper2.ThrowNotAvailable(target, StringDecoder2.GetString(1579512768));
        var typedSource = source as LongArray;
        if (typedSource != null)
            SetFromTypedArray(receiver, offset, typedSource);
        else
            SetFromArrayLike(receiver, (System.Int32)offset, source);
        return ScriptValue2.Undefined;
    }

    /// <summary>
    /// Copies from a typed-array source. Both views must be in bounds, the offset plus source
    /// length must fit in the target, and the content types must match, so BigInt and number arrays
    /// cannot be mixed.
    /// </summary>
    private void SetFromTypedArray(LongArray targetArray, double offset, LongArray sourceArray)
    {
        ByteBuffer4 targetBuffer = targetArray.Buffer;
        var targetView = CreateView(targetArray, AccessMode.Ordered);
        if (targetView.IsOutOfBounds())
            ThrowHelper2.ThrowNotAllowed(target, null);
        uint targetLength = targetView.GetElementCount();
        ByteBuffer4 sourceBuffer = sourceArray.Buffer;
        var sourceView = CreateView(sourceArray, AccessMode.Ordered);
        if (sourceView.IsOutOfBounds())
            ThrowHelper2.ThrowNotAllowed(target, null);
        TypedArrayKind targetKind = targetArray.Kind;
        byte targetElementSize = TypedArrayExtensions.GetByteSize(targetKind);
        int targetByteOffset = targetArray.ByteOffset;
        TypedArrayKind sourceKind = sourceArray.Kind;
        byte sourceElementSize = TypedArrayExtensions.GetByteSize(sourceKind);
        uint sourceLength = sourceView.GetElementCount();
        int sourceByteOffset = sourceArray.ByteOffset;
        if (double.IsNegativeInfinity(offset))
            ThrowHelper2.ThrowNotAvailable(target, StringDecoder2.GetString(1579512815));
        // With sourceLength 3, offset 2 and targetLength 4, the copy would need 5 slots, so it
        // throws.
        if (sourceLength + offset > targetLength)
            ThrowHelper2.ThrowNotAvailable(target, StringDecoder2.GetString(1579512815));
        if (targetArray.ContentType != sourceArray.ContentType)
            ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579512819));
        int sourceByteIndex;
        // When both arrays share one buffer, the source bytes are first copied to a new buffer
        // with CopyRange. Writes into the target then cannot overwrite source bytes that are still
        // unread, and reading starts at byte 0 of that copy.
        if (ScriptValue2.AreSame(sourceBuffer, targetBuffer))
        {
            uint sourceByteLength = sourceView.GetByteCount();
            sourceBuffer = sourceBuffer.CopyRange(target.GetConfig().GetArrayBufferFunction(), sourceByteOffset, sourceByteLength);
            sourceByteIndex = 0;
        }
        else
            sourceByteIndex = sourceByteOffset;
        // With offset 2, target element size 4 and target ByteOffset 8, writing starts at byte 16.
        // For 3 source elements the limit is 16 + 4*3 = 28.
        int targetByteIndex = (System.Int32)(offset * targetElementSize + targetByteOffset);
        long limit = targetByteIndex + targetElementSize * sourceLength;
        // When the kinds match, bytes are copied unchanged. When they differ, each element is read
        // as the source kind and written as the target kind, so ReadNumber and WriteNumber do the
        // conversion.
        if (sourceKind == targetKind)
        {
            for (; targetByteIndex < limit; targetByteIndex++)
            {
                var value = sourceBuffer.ReadNumber(sourceByteIndex, TypedArrayKind.Uint8, true, AccessMode.Unordered, null);
                targetBuffer.WriteNumber(targetByteIndex, TypedArrayKind.Uint8, value, true, AccessMode.Unordered, null);
                sourceByteIndex++;
            }
            return;
        }
        while (targetByteIndex < limit)
        {
            var value = sourceBuffer.ReadNumber(sourceByteIndex, sourceKind, true, AccessMode.Unordered, null);
            targetBuffer.WriteNumber(targetByteIndex, targetKind, value, true, AccessMode.Unordered, null);
            sourceByteIndex += sourceElementSize;
            targetByteIndex += targetElementSize;
        }
    }

    /// <summary>
    /// Copies from any array-like through an ArrayAccessor, one SetIndex per element. The bound
    /// uses the target's ArrayLength.
    /// </summary>
    private void SetFromArrayLike(LongArray targetArray, int offset, ScriptValue2 source)
    {
        targetArray.Buffer.EnsureData();
        uint targetLength = targetArray.ArrayLength;
        var sourceAccessor = ArrayAccessor.Create(target, source, false);
        uint sourceLength = sourceAccessor.GetLength();
        // The long cast makes the sum 64-bit, so a large source length plus the offset cannot wrap
        // past the uint range and slip through the check.
        if ((long)sourceLength + offset > targetLength)
            ThrowHelper2.ThrowNotAvailable(target, StringDecoder2.GetString(1579512815));
        for (int i = 0; i < sourceLength; i++)
        {
            var value = sourceAccessor.GetAt((ulong)i);
            targetArray.SetIndex(offset + i, value);
        }
    }

    /// <summary>
    /// Relative element read. With count 4, index -1 reads element 3. Indices outside [0, count)
    /// after adjustment return Undefined instead of throwing.
    /// </summary>
    private ScriptValue2 At(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var index = MfnArrayExtensions.ElementAt(arguments, 0);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        // Unlike the other handlers, this one converts with ToIntegerValue rather than
        // ToIntegerOrInfinity.
        double relativeIndex = Checks.ToIntegerValue(index);
        int actualIndex = relativeIndex < 0
            ? (System.Int32)(count + relativeIndex)
            : (System.Int32)relativeIndex;
        if (actualIndex < 0 || actualIndex >= count)
            return ScriptValue2.Undefined;
        return array.Get((ScriptValue2)actualIndex);
    }

    /// <summary>
    /// Copies a clamped index range into a new array from the constructor provider. If the result
    /// has a different element kind the copy goes element by element through the indexers.
    /// Otherwise it copies raw bytes.
    /// </summary>
    private ScriptValue2 Slice(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var startArgument = MfnArrayExtensions.ElementAt(arguments, 0);
        var endArgument = MfnArrayExtensions.ElementAt(arguments, 1);
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        double relativeStart = Checks.ToIntegerOrInfinity(startArgument);
        // Start clamped into [0, count], with negative values counting back from the end.
        int start = double.IsNegativeInfinity(relativeStart)
            ? 0
            : relativeStart < 0
                ? (System.Int32)System.Math.Max(count + relativeStart, 0)
                : (System.Int32)System.Math.Min(relativeStart, count);
        // An undefined end means count. Otherwise the end is clamped the same way as the start.
        double relativeEnd = BigNumberHelper.IsUndefined(endArgument) ? count : Checks.ToIntegerOrInfinity(endArgument);
        long end = double.IsNegativeInfinity(relativeEnd)
            ? 0
            : relativeEnd < 0
                ? (System.Int64)System.Math.Max(count + relativeEnd, 0)
                : (System.Int64)System.Math.Min(relativeEnd, count);
        // A range with end before start gives an empty result rather than a negative length.
        long length = System.Math.Max(end - start, 0L);
        var result = target.GetConfig().GetArrayFunctionProvider().InvokeWithArgs(array, new ScriptValue2[] { (ScriptValue2)length });
        if (length > 0)
        {
            // Ensures the source buffer's data exists before any element or byte reads.
            array.Buffer.EnsureData();
            TypedArrayKind sourceKind = array.Kind;
            TypedArrayKind resultKind = result.Kind;
            if (sourceKind != resultKind)
            {
                int resultIndex = 0;
                while (start < end)
                {
                    var value = array[start];
                    result[resultIndex] = value;
                    start++;
                    resultIndex++;
                }
            }
            else
            {
                var sourceBuffer = array.Buffer;
                var resultBuffer = result.Buffer;
                byte elementSize = TypedArrayExtensions.GetByteSize(sourceKind);
                int sourceByteOffset = array.ByteOffset;
                int targetByteIndex = result.ByteOffset;
                // With start 2, element size 4 and source ByteOffset 8, reading starts at byte 16
                // and copies length*4 bytes into the result from its own ByteOffset.
                int sourceByteIndex = start * elementSize + sourceByteOffset;
                for (long limit = targetByteIndex + length * elementSize; targetByteIndex < limit; targetByteIndex++)
                {
                    var value = sourceBuffer.ReadNumber(sourceByteIndex, TypedArrayKind.Uint8, true, AccessMode.Unordered, null);
                    resultBuffer.WriteNumber(targetByteIndex, TypedArrayKind.Uint8, value, true, AccessMode.Unordered, null);
                    sourceByteIndex++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true on the first truthy predicate result. An empty array returns false, but only
    /// after the predicate argument has been checked as callable.
    /// </summary>
    private ScriptValue2 Some(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var predicate = GetCallable(MfnArrayExtensions.ElementAt(arguments, 0));
        var thisArg = MfnArrayExtensions.ElementAt(arguments, 1);
        var callbackArgs = AppHost.ValuePool.Rent(3);
        callbackArgs[2] = array;
        for (int index = 0; index < count; index++)
        {
            callbackArgs[0] = array[index];
            callbackArgs[1] = (ScriptValue2)index;
            if (Checks.ToBoolean(predicate.Mix(thisArg, callbackArgs)))
            {
                AppHost.ValuePool.Return(callbackArgs);
                return CachedBoolean.True;
            }
        }
        AppHost.ValuePool.Return(callbackArgs);
        return CachedBoolean.False;
    }

    /// <summary>
    /// Sorts in place by computing a sorted copy and writing it back through the indexer. The
    /// comparator is checked before the count ≤ 1 early return, so an invalid comparator throws
    /// even for short arrays.
    /// </summary>
    private ScriptValue2 Sort(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var elementSpec = array.Buffer;
        var comparator = GetComparator(MfnArrayExtensions.ElementAt(arguments, 0));
        if (count <= 1)
            return array;
        var sorted = SortElements(elementSpec, comparator, array);
        for (int i = 0; i < (System.UInt32)sorted.Length; i++)
            array[i] = sorted[i];
        return array;
    }

    /// <summary>
    /// Builds a locale string by calling, on each element converted with ToObject, the method found
    /// under an encoded name. The results are joined with an encoded separator.
    /// </summary>
    private ScriptValue2 ToLocaleString(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        if (0 == count)
            return InternedText.Empty;

        ScriptValue2 toString;
        // A missing, null or undefined first element gives empty text instead of a method call.
        if (!array.TryGetValue((ScriptValue2)0, out var firstElement)
            || BigNumberHelper.IsNull(firstElement)
            || BigNumberHelper.IsUndefined(firstElement))
            toString = InternedText.Empty;
        else
        {
            var element = Checks.ToObject(target, firstElement);
            var function = element.Get((ScriptValue2)StringDecoder2.GetString(1580888438)) as IColorMixer;
            // An element whose property lookup does not produce a callable IColorMixer throws.
            if (function == null)
                ThrowHelper2.ThrowNotAllowed(target, null);
            toString = function.Mix(element, MfnArrayExtensions.EmptyArgs);
        }

        for (int index = 1; index < count; ++index)
        {
            // The prefix is the text so far followed by the separator, so each step appends one
            // separator and one element's result.
            string prefix = toString?.ToString() + StringDecoder2.GetString(1580709144);
            var element = Checks.ToObject(target, array[index]);
            var function = element.Get((ScriptValue2)StringDecoder2.GetString(1580888438)) as IColorMixer;
            if (function == null)
                ThrowHelper2.ThrowNotAllowed(target, null);
            toString = function.Mix(element, MfnArrayExtensions.EmptyArgs);
            // The accumulated value is stored as text again, so the next step builds on a plain
            // string.
            toString = (ScriptValue2)(prefix + toString?.ToString());
        }
        return toString;
    }

    /// <summary>
    /// Returns an iterator over the values. The same handler is also installed under the symbol key
    /// through valuesFunction.
    /// </summary>
    private ScriptValue2 Values(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        return target.GetConfig()
            .GetArrayIteratorFactory()
            .Create(array, IterationKind.Value);
    }

    /// <summary>
    /// Never throws. It returns the kind's type name for a typed array and Undefined for any other
    /// receiver.
    /// </summary>
    private static ScriptValue2 GetToStringTag(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        return thisObject is LongArray t
            ? (ScriptValue2)TypedArrayExtensions.GetTypeName(t.Kind)
            : ScriptValue2.Undefined;
    }

    /// <summary>
    /// Returns a new array of the same kind with elements in reverse order and leaves the receiver
    /// unchanged. With count 3, slots 0, 1 and 2 receive source elements 2, 1 and 0.
    /// </summary>
    private ScriptValue2 ToReversed(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var fromInternal = CreateSameType(array, new ScriptValue2[] { CachedNumber.Create(count) });
        uint i = 0u;
        while (i < count)
        {
            uint index = count - i - 1u;
            fromInternal[i++] = array.Get((ScriptValue2)index);
        }
        return fromInternal;
    }

    /// <summary>
    /// Sorts into a new array of the same kind and leaves the receiver unchanged. The comparator is
    /// checked before anything is allocated.
    /// </summary>
    private ScriptValue2 ToSorted(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var comparator = GetComparator(MfnArrayExtensions.ElementAt(arguments, 0));
        var elementSpec = array.Buffer;
        var fromInternal = CreateSameType(array, new ScriptValue2[] { CachedNumber.Create(count) });
        var sorted = SortElements(elementSpec, comparator, array);
        for (int i = 0; (System.UInt32)i < (System.UInt32)sorted.Length; i++)
            fromInternal[i] = sorted[i];
        return fromInternal;
    }

    /// <summary>
    /// Returns a copy of the receiver with one element replaced.
    /// </summary>
    private ArrayObject With(ScriptValue2 thisObject, ScriptValue2[] arguments)
    {
        var view = ResultExtensions.ValidateTypedArray(thisObject, target, AccessMode.Ordered);
        var array = view.GetArray();
        uint count = view.GetElementCount();
        var value = MfnArrayExtensions.ElementAt(arguments, 1);
        // The index is not clamped. A negative value counts from the end, so with count 4, -1
        // selects 3, while -5 gives -1 and fails the validity check.
        double doubleIndex = Checks.ToIntegerOrInfinity(MfnArrayExtensions.ElementAt(arguments, 0));
        long index = doubleIndex >= 0
                ? (System.Int64)doubleIndex
                : (System.Int64)(count + doubleIndex);
        // The value is converted before the index is checked, so its conversion runs even when the
        // call then throws for a bad index.
        value = array.ContentType == ElementContentType.BigInt
            ? Checks.ToBigIntValue(value)
            : Checks.ToNumberValue(value);
        if (!array.IsValidIntegerIndex(index))
            ThrowHelper2.ThrowNotAvailable(target, StringDecoder2.GetString(1579499195));
        var fromInternal = CreateSameType(array, new ScriptValue2[] { CachedNumber.Create(count) });
        // Every slot except the chosen one is copied from the source.
        for (int i = 0; i < count; i++)
            fromInternal[i] = i == (System.Int32)index
                ? value
                : array.Get((ScriptValue2)i);
        return fromInternal;
    }

    /// <summary>
    /// Allocates a new array of the receiver's kind directly through AllocateArray. It does not go
    /// through the provider's InvokeWithArgs used by Map, Filter and Slice.
    /// </summary>
    private LongArray CreateSameType(LongArray array, ScriptValue2[] arguments)
    {
        var elementSpec = TypedArrayExtensions.GetArrayView(array.Kind, target.GetConfig());
        return ArrayFunctionProvider.AllocateArray(target, elementSpec, arguments);
    }

    /// <summary>
    /// Undefined yields null, which selects the default numeric ordering in ElementComparer. Any
    /// other value must be an IColorMixer or the method throws.
    /// </summary>
    private IColorMixer? GetComparator(ScriptValue2 argument)
    {
        IColorMixer? comparator = null;
        if (!BigNumberHelper.IsUndefined(argument))
        {
            if (argument is not IColorMixer functionArg)
                ThrowHelper2.ThrowNotAllowed(target, StringDecoder2.GetString(1579497748));
            else
                comparator = functionArg;
        }
        return comparator;
    }

    /// <summary>
    /// Returns the elements sorted with LINQ OrderBy, which keeps equal elements in their original
    /// order. An InvalidOperationException is replaced by its inner exception when it has one, so
    /// an error raised inside the comparator reaches the caller directly.
    /// </summary>
    private static ScriptValue2[] SortElements(ByteBuffer4 elementSpec, IColorMixer? comparator, LongArray sourceArray)
    {
        var arrayComparer = ElementComparer.Create(elementSpec, comparator);
        var orderedArray = ArrayAccessor.Create(sourceArray, false);
        try
        {
            return orderedArray.OrderBy(static item => item, arrayComparer).ToArray();
        }
        catch (System.InvalidOperationException exception)
        {
            throw exception.InnerException ?? exception;
        }
    }

    /// <summary>
    /// Orders script values for sorting. It either calls the user comparator or applies a default
    /// numeric order. The compareArgs array is reused on every call, so one instance must not serve
    /// two sorts at once.
    /// </summary>
    private sealed class ElementComparer : IComparer<ScriptValue2>
    {
        private readonly ByteBuffer4 elementBuffer;
        private readonly IColorMixer? comparator;
        private readonly ScriptValue2[] compareArgs = new ScriptValue2[2];

        private ElementComparer(ByteBuffer4 elementBuffer, IColorMixer? comparator)
        {
            this.elementBuffer = elementBuffer;
            this.comparator = comparator;
        }

        public static ElementComparer Create(ByteBuffer4 elementBuffer, IColorMixer? comparator)
        {
            return new(elementBuffer, comparator);
        }

        /// <summary>
        /// Nulls sort before every value. With a user comparator, a NaN result counts as equal and
        /// any other result is reduced to its sign, so 2.5 becomes 1. Without one, BigInt operands
        /// compare as BigInteger. Other values compare as doubles with NaN after everything and -0
        /// before +0, so [NaN, 1, 0, -0] sorts to [-0, 0, 1, NaN].
        /// </summary>
        public int Compare(ScriptValue2? left, ScriptValue2? right)
        {
            if (left == null
                && right == null)
                return 0;
            else if (left != null
                && right == null)
                return 1;
            else if (left == null)
                return -1;
            else if (right == null)
                return 1;
            else if (comparator is not null)
            {
                compareArgs[0] = left;
                compareArgs[1] = right;
                double result = Checks.ToNumber(
                    comparator.Mix(ScriptValue2.Undefined, compareArgs));
                if (double.IsNaN(result))
                    return 0;
                return System.Math.Sign(result);
            }
            else if (left.GetValueType() == JsValueType.BigInt
                    || right.GetValueType() == JsValueType.BigInt)
            {
                System.Numerics.BigInteger x = Checks.ToBigInteger(left),
                        y = Checks.ToBigInteger(right);
                return x.CompareTo(y);
            }
            else
            {
                double x = BigNumberHelper.ToDouble(left),
                    y = BigNumberHelper.ToDouble(right);
                if (double.IsNaN(x)
                        && double.IsNaN(y))
                    return 0;
                if (double.IsNaN(x))
                    return 1;
                if (double.IsNaN(y))
                    return -1;
                if (x < y)
                    return -1;
                if (x > y)
                    return 1;
                // -0 and +0 are equal under < and >, so these checks order them explicitly.
                if (NumberNode.IsNegativeZero(x) && y == 0)
                    return -1;
                if (x == 0 && NumberNode.IsNegativeZero(y))
                    return 1;
                return 0;
            }
        }
    }

    /// <summary>
    /// Pairs a typed array with the byte limit of its buffer, where -1 means the buffer is null.
    /// ValidateTypedArray returns this, and CreateView builds it for the getters and for set.
    /// </summary>
    internal struct ArrayView
    {
        private LongArray arrayValue;
        private System.Int32 limitValue;

        public ArrayView(LongArray array, System.Int32 limit)
        {
            // Zeroing the struct first assigns every field before the setters run.
            this = default;
            SetArray(array);
            SetLimit(limit);
        }

        /// <summary>
        /// Out of bounds when the buffer is null or when the array's byte range ends past the
        /// limit. A length-tracking array, whose ArrayLength is uint.MaxValue, ends at the limit.
        /// Otherwise, with ByteOffset 4, ArrayLength 3 and element size 4, it ends at byte 16, so a
        /// limit of 12 is out of bounds.
        /// </summary>
        public bool IsOutOfBounds()
        {
            LongArray array = GetArray();
            System.Int32 upper = GetLimit();
            if (-1 == upper)
                return true;
            var start = array.ByteOffset;
            System.Int64 end;
            if (array.ArrayLength == uint.MaxValue)
                end = upper;
            else
            {
                var elementSize = TypedArrayExtensions.GetByteSize(array.Kind);
                end = start + (array.ArrayLength * elementSize);
            }
            if (start > upper || end > upper)
                return true;
            return false;
        }

        /// <summary>
        /// A fixed-length array reports its ArrayLength without consulting the limit. A
        /// length-tracking one fits as many whole elements as lie between its offset and the limit.
        /// With limit 14, offset 4 and size 4 that is floor(2.5) = 2.
        /// </summary>
        public uint GetElementCount()
        {
            LongArray array = GetArray();
            if (array.ArrayLength != uint.MaxValue)
                return array.ArrayLength;
            var index = array.ByteOffset;
            var elementSize = TypedArrayExtensions.GetByteSize(array.Kind);
            return (System.UInt32)System.Math.Floor((GetLimit() - (System.Double)index) / elementSize);
        }

        /// <summary>
        /// Returns 0 when out of bounds or when there are no elements. A fixed ByteLength is
        /// returned as it is. A length-tracking array, whose ByteLength is uint.MaxValue, reports
        /// its element count times the element size.
        /// </summary>
        public uint GetByteCount()
        {
            if (true == IsOutOfBounds())
                return 0;
            uint count = GetElementCount();
            if (0 == count)
                return 0;
            LongArray array = GetArray();
            if (uint.MaxValue != array.ByteLength)
                return array.ByteLength;
            else
                return (System.UInt32)(count * TypedArrayExtensions.GetByteSize(array.Kind));
        }

        public LongArray GetArray()
        {
            return arrayValue;
        }

        private void SetArray(LongArray array)
        {
            arrayValue = array;
        }

        public System.Int32 GetLimit()
        {
            return limitValue;
        }

        private void SetLimit(System.Int32 limit)
        {
            limitValue = limit;
        }

        /// <summary>
        /// Lets callers write var (array, limit) = view.
        /// </summary>
        public void Deconstruct(out LongArray array, out System.Int32 limit)
        {
            array = GetArray();
            limit = GetLimit();
        }
    }
}

#endregion
