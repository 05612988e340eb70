/*
 * Sets up an iterator module and builds iterators over array-like objects. InitializeProperties
 * defines a callback under the well-known iterator key, routed to InvokeMethod, plus one export
 * holding a string value. CreateIterator uses ListIterator for ObjectSet sources and ArrayIterator
 * for all others, setting Owner to this factory. Both iterators yield keys, values or key-value
 * pairs according to IterationKind, read the length afresh on each MoveNext, and stay finished
 * once they return false.
 */
using System;

internal sealed class ValueIteratorFactory : ModuleBase
{
    protected override void InitializeProperties()
    {
        ArgumentList properties = new ArgumentList(1, false);
        // The callback is registered with length 0 and the Configurable flag.
        properties.Define(WellKnownKeys.Iterator, new ValueDescriptor(new CallbackFunction(GetContext(), StringDecoder2.GetString(1580664529), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(InvokeMethod), 0, BindingFlags2.Configurable), true, false, true));
        DefineProperties(properties);
        ExportTable exports = new ExportTable(1);
        exports[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579499506), BindingFlags2.Configurable);
        DefineExports(exports);
    }

    internal ResolvedSymbol CreateIterator(ArrayObject source, IterationKind kind)
    {
        // ObjectSet sources are read item by item through TryGetItem; every other source goes to
        // ArrayIterator.
        if (source is ObjectSet set)
        {
            ListIterator iterator = new ListIterator(GetContext(), set, kind)
            {
                Owner = this
            };
            return iterator;
        }

        ArrayIterator arrayIterator = new ArrayIterator(GetContext(), source, kind);
        arrayIterator.Owner = this;
        return arrayIterator;
    }

    private sealed class ListIterator : ResolvedSymbol
    {
        private readonly IterationKind kind;

        private readonly ObjectSet list;

        /// <summary>
        /// Next position to yield; advanced only after a successful step.
        /// </summary>
        private uint index;

        /// <summary>
        /// Latches true at the end, so later growth of the list is not picked up.
        /// </summary>
        private bool done;

        public ListIterator(Context6 context, ObjectSet list, IterationKind kind)
            : base(context)
        {
            this.kind = kind;
            this.list = list;
            index = 0u;
        }

        /// <summary>
        /// Example with two items and Values: the first two calls yield item 0 and item 1 and
        /// return true. The third finds index 2 not below length 2, sets done and returns false;
        /// any later call also returns false, even if the list has grown.
        /// </summary>
        public override bool MoveNext(out ArrayObject result)
        {
            uint length = list.GetLength();
            uint current = index;
            if (!done && current < length)
            {
                list.TryGetItem(current, out ScriptValue2 item);
                switch (kind)
                {
                    case IterationKind.Keys:
                        result = BindingResolver4.Create(Context, CachedNumber.Create(current), null);
                        break;
                    case IterationKind.Values:
                        result = BindingResolver4.Create(Context, item, null);
                        break;
                    // Any kind other than Keys and Values yields an index-item pair.
                    default:
                        result = BindingResolver4.CreateForPair(Context, CachedNumber.Create(current), item);
                        break;
                }

                index++;
                return true;
            }

            done = true;
            // The finished result is a pair of nulls, returned together with false.
            result = BindingResolver4.CreateForPair(Context, null, null);
            return false;
        }
    }

    private sealed class ArrayIterator : ResolvedSymbol
    {
        private readonly IterationKind kind;

        /// <summary>
        /// Set when the source is a LongArray; otherwise it is null and accessor is used instead.
        /// </summary>
        private readonly LongArray array;

        /// <summary>
        /// Generic indexed access for sources that are not LongArray; created only when array is
        /// null.
        /// </summary>
        private readonly IndexedAccessor accessor;

        private uint index;

        private bool done;

        public ArrayIterator(Context6 context, ArrayObject source, IterationKind kind)
            : base(context)
        {
            this.kind = kind;
            array = source as LongArray;
            if (array == null)
            {
                accessor = IndexedAccessor.Create(source, false);
            }

            index = 0u;
        }

        public override bool MoveNext(out ArrayObject result)
        {
            uint length;
            if (array != null)
            {
                // Calls the buffer's EnsureData on every step before reading the length, so each
                // element read passes that check first.
                array.Buffer.EnsureData();
                length = array.GetLength();
            }
            else
            {
                length = accessor.GetLength();
            }

            if (!done && index < length)
            {
                if (array != null)
                {
                    switch (kind)
                    {
                        case IterationKind.Keys:
                            result = BindingResolver4.Create(Context, CachedNumber.Create(index), null);
                            break;
                        case IterationKind.Values:
                            // index is a uint cast to int for the LongArray indexer; it stays
                            // below the uint length from GetLength.
                            result = BindingResolver4.Create(Context, array[(int)index], null);
                            break;
                        default:
                            result = BindingResolver4.CreateForPair(Context, CachedNumber.Create(index), array[(int)index]);
                            break;
                    }
                }
                else
                {
                    // Other sources are read through the accessor, and the three kinds then build
                    // results the same way as the LongArray branch.
                    accessor.GetItem(index, out ScriptValue2 item);
                    switch (kind)
                    {
                        case IterationKind.Keys:
                            result = BindingResolver4.Create(Context, CachedNumber.Create(index), null);
                            break;
                        case IterationKind.Values:
                            result = BindingResolver4.Create(Context, item, null);
                            break;
                        default:
                            result = BindingResolver4.CreateForPair(Context, CachedNumber.Create(index), item);
                            break;
                    }
                }

                index++;
                return true;
            }

            done = true;
            result = BindingResolver4.CreateForPair(Context, null, null);
            return false;
        }
    }
}
