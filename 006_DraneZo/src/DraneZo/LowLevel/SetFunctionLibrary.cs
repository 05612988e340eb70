/*
 * Builds the script-visible method table for set objects and implements each method on top of
 * ScriptSet. RegisterSetFunctions binds private handlers as NativeFunction entries, adds a size
 * accessor and two symbol-keyed entries, and installs them through SetProperties and SetSymbols.
 * Every handler first resolves its receiver through ThisSet, which raises a type error for
 * anything that is not a ScriptSet. The combining and comparing methods take either another
 * ScriptSet, answered with HashSet operations, or any object that GetSetRecord can turn into a
 * SetFunctionSpec. For such an object, its reported size decides whether the receiver is walked
 * while calling the object's has function, or the object's keys iterator is walked while querying
 * the receiver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DraneZo.LowLevel
{
    internal sealed partial class SetFunctionLibrary : BaseSetFunction
    {
        /// <summary>
        /// The scope passed here is stored as defaultValue and later placed in the table under a
        /// hidden, writable key.
        /// </summary>
        internal SetFunctionLibrary(Context context, ExecutionAgent agent, ScopeBinding scope, FunctionLibrary2 library) : base(context, agent) { owner = library; defaultValue = scope; }
        protected override void RegisterSetFunctions()
        {
            BindingTable table = new BindingTable(12, false);
            // This entry is the plain number 0 and is not a function; the next entry exposes the
            // scope given to the constructor.
            table[(PropertyKey)StringTable.Get(619620897)] = new CellValue((Value)0, BindingMode.Hidden);
            table[(PropertyKey)StringTable.Get(618869798)] = new CellValue(defaultValue, BindingMode.HiddenWritable);
            // Each method is a NativeFunction built on the shared function prototype and named
            // with the same string as its key; the trailing integer differs per handler, either 0
            // or 1.
            table[(PropertyKey)StringTable.Get(619496783)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619496783), new System.Func<Value, Value[], Value>(Add), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619614131)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619614131), new System.Func<Value, Value[], Value>(Clear), 0, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619371905)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619371905), new System.Func<Value, Value[], Value>(Delete), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619406307)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619406307), new System.Func<Value, Value[], Value>(Difference), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(620530236)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620530236), new System.Func<Value, Value[], Value>(Entries), 0, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(618876513)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(618876513), new System.Func<Value, Value[], Value>(ForEach), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619371883)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619371883), new System.Func<Value, Value[], Value>(Has), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619487382)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619487382), new System.Func<Value, Value[], Value>(Intersection), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(620517876)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620517876), new System.Func<Value, Value[], Value>(IsDisjointFrom), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(620517849)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620517849), new System.Func<Value, Value[], Value>(IsSubsetOf), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(620517802)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620517802), new System.Func<Value, Value[], Value>(IsSupersetOf), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            // Two different keys get separate NativeFunction instances that both run Values, so
            // they return the same kind of iterator object.
            table[(PropertyKey)StringTable.Get(619255765)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619255765), new System.Func<Value, Value[], Value>(Values), 0, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619421632)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619421632), new System.Func<Value, Value[], Value>(Values), 0, BindingMode.Hidden), BindingMode.HiddenWritable);
            // Unlike the other entries, this one is an accessor with a getter and no setter, so
            // every read calls GetSize and reflects the current count.
            table[(PropertyKey)StringTable.Get(619612123)] = new PropertyDescriptor(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620517118), new System.Func<Value, Value[], Value>(GetSize), 0, BindingMode.Hidden), null, BindingMode.Hidden);
            table[(PropertyKey)StringTable.Get(620517821)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620517821), new System.Func<Value, Value[], Value>(SymmetricDifference), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            table[(PropertyKey)StringTable.Get(619487353)] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(619487353), new System.Func<Value, Value[], Value>(Union), 1, BindingMode.Hidden), BindingMode.HiddenWritable);
            SetProperties(table);
            AttributeList dictionary = new AttributeList(2);
            // The iterator symbol also runs Values, so iterating a set yields the same sequence
            // that the values method returns.
            dictionary[AttributeKeys.Iterator] = new CellValue(new NativeFunction(GetFunctionPrototype(), StringTable.Get(620530507), new System.Func<Value, Value[], Value>(Values), 0, BindingMode.Hidden), true, false, true);
            dictionary[AttributeKeys.ToStringTag] = new CellValue(StringTable.Get(618858083), false, false, true);
            SetSymbols(dictionary);
        }
        private ValueFactory GetSize(Value thisValue, Value[] args) { return ValueFactory.FromNumber(ThisSet(thisValue).Count()); }
        private Value Add(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value item = ArgumentHelper.At(args, 0);
            ValueFactory number = item as ValueFactory;
            // Negative zero is stored as zero, so adding -0 and then 0 leaves a single element.
            // Returning the receiver lets calls be chained.
            if (number != null && number.IsNegativeZero())
                item = ValueFactory.Zero;
            set.Add(item);
            return thisValue;
        }
        private Value Clear(Value thisValue, Value[] args) { ThisSet(thisValue).Clear(); return Value.Undefined; }
        /// <summary>
        /// The Boolean returned by ScriptSet.Delete is mapped onto the shared BoolResults values.
        /// </summary>
        private BoolResults Delete(Value thisValue, Value[] args) { if (ThisSet(thisValue).Delete(ArgumentHelper.At(args, 0))) return BoolResults.True; return BoolResults.False; }
        private ScriptSet Difference(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            // Validation runs before the ScriptSet check, so even a ScriptSet argument must report
            // a valid size, has and keys.
            SetFunctionSpec record = GetSetRecord(other);
            ScriptSet result = new ScriptSet(Globals, new SetStorage<Value>(set.Storage.Items));
            // For example, with a receiver of 3 items and an argument whose size is 100, the
            // receiver is walked and has is called 3 times, instead of stepping through 100 keys.
            if (set.Count() <= record.GetThreshold())
            {
                ScriptSet otherSet = other as ScriptSet;
                if (otherSet != null)
                {
                    // The receiver's items are copied into a HashSet that compares by
                    // SameValueZero, and every element of the other set is removed from that copy.
                    HashSet<Value> remaining = new HashSet<Value>(set.Storage.Items, ValueComparer.SameValueZero);
                    remaining.ExceptWith(otherSet.Storage.Items);
                    return new ScriptSet(Globals, new SetStorage<Value>(remaining));
                }

                // A single one-element array is reused as the argument list for every has call.
                var arguments = new Value[1];
                for (int index = 0; index < set.Count(); index++)
                {
                    Value item = result[index];
                    // Empty positions are skipped without calling has.
                    if (item != null)
                    {
                        arguments[0] = item;
                        if (NumberMath.ToBoolean(record.GetComparer().Call(record.GetSetValue(), arguments)))
                        {
                            result.Remove(item);
                            // The decrement cancels the loop's increment, so after Remove the same
                            // position is read again on the next pass.
                            index--;
                        }
                    }
                }

                return result;
            }

            // Keys path: every key the argument yields is removed from the result, with -0 matched
            // as 0.
            ExpressionNode iterator = record.GetSetValue().CreateIterator(Agent, record.GetFallback());
            while (iterator.TryStep(out ScriptObject step))
            {
                Value key = step.Get(WellKnownKeys.Value);
                if (key == ValueFactory.NegativeZero)
                    key = ValueFactory.Zero;
                result.Remove(key);
            }
            return result;
        }
        private BoolResults IsDisjointFrom(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            SetFunctionSpec record = GetSetRecord(other);
            // The copy is only read by index in the has path below; the bound is still taken from
            // set.Count() on every pass.
            ScriptSet copy = new ScriptSet(Globals, new SetStorage<Value>(set.Storage.Items));
            if (set.Count() <= record.GetThreshold())
            {
                ScriptSet otherSet = other as ScriptSet;
                if (otherSet != null)
                {
                    // Any shared element means the sets are not disjoint.
                    if (!set.Storage.Items.Overlaps(otherSet.Storage.Items))
                        return BoolResults.True;
                    return BoolResults.False;
                }

                int index = 0;
                var arguments = new Value[1];
                while (index < set.Count())
                {
                    Value item = copy[index];
                    ++index;
                    if (item != null)
                    {
                        arguments[0] = item;
                        // The first truthy answer from has ends the search with false.
                        if (NumberMath.ToBoolean(record.GetComparer().Call(record.GetSetValue(), arguments)))
                            return BoolResults.False;
                    }
                }

                return BoolResults.True;
            }

            ExpressionNode iterator = record.GetSetValue().CreateIterator(Agent, record.GetFallback());
            while (iterator.TryStep(out ScriptObject step))
            {
                Value key = step.Get(WellKnownKeys.Value);
                if (set.Has(key))
                {
                    // On the first shared key, the argument's iterator is closed with a normal
                    // completion before returning, because iteration stops early.
                    iterator.Close(ArgumentKind.Normal);
                    return BoolResults.False;
                }
            }

            return BoolResults.True;
        }
        private ScriptSet Intersection(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            SetFunctionSpec record = GetSetRecord(other);
            // The result starts empty and collects only the elements found on both sides.
            var result = new ScriptSet(Globals);
            var count = set.Count();
            if (count <= record.GetThreshold())
            {
                ScriptSet otherSet = other as ScriptSet;
                if (otherSet != null)
                {
                    // The copy of the receiver compares by SameValueZero and keeps only the items
                    // the other set also holds.
                    HashSet<Value> common = new HashSet<Value>(set.Storage.Items, ValueComparer.SameValueZero);
                    common.IntersectWith(otherSet.Storage.Items);
                    return new ScriptSet(Globals, new SetStorage<Value>(common));
                }

                int index = 0;
                var arguments = new Value[1];
                while (index < count)
                {
                    Value item = set[index];
                    ++index;
                    if (item != null)
                    {
                        arguments[0] = item;
                        // An element is added only when has answers truthy and it is not already
                        // present, so no element is added twice.
                        if (NumberMath.ToBoolean(record.GetComparer().Call(record.GetSetValue(), arguments)) && !result.Has(item))
                            result.Add(item);
                        // The bound is re-read after each has call, so a has function that grows
                        // or shrinks the receiver changes how far the loop runs.
                        count = set.Count();
                    }
                }

                return result;
            }

            var iterator = record.GetSetValue().CreateIterator(Agent, record.GetFallback());
            while (iterator.TryStep(out ScriptObject step))
            {
                Value key = step.Get(WellKnownKeys.Value);
                key = key == ValueFactory.NegativeZero ? ValueFactory.Zero : key;
                // Keys path: elements are added in the argument's iteration order, and only when
                // the receiver holds them and they were not added before.
                bool alreadyAdded = result.Has(key);
                bool inSet = set.Has(key);
                if (!alreadyAdded && inSet)
                    result.Add(key);
            }
            return result;
        }
        private ScriptSet SymmetricDifference(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            // Here the ScriptSet test comes first, so a ScriptSet argument is never passed through
            // GetSetRecord.
            ScriptSet otherSet = other as ScriptSet;
            if (otherSet != null)
            {
                HashSet<Value> items = new HashSet<Value>(set.Storage.Items, ValueComparer.SameValueZero);
                items.SymmetricExceptWith(otherSet.Storage.Items);
                return new ScriptSet(Globals, new SetStorage<Value>(items));
            }

            SetFunctionSpec record = GetSetRecord(other);
            var iterator = record.GetSetValue().CreateIterator(Agent, record.GetFallback());
            var result = new ScriptSet(Globals, new SetStorage<Value>(set.Storage.Items));
            while (iterator.TryStep(out ScriptObject step))
            {
                Value key = step.Get(WellKnownKeys.Value);
                key = key == ValueFactory.NegativeZero ? ValueFactory.Zero : key;
                bool inResult = result.Has(key);
                // For example, receiver {1, 2} with keys 2, 3 removes 2 and adds 3, giving {1, 3}.
                // Repeating key 2 or key 3 later changes nothing, because the inResult check
                // blocks a second change.
                if (set.Has(key))
                {
                    if (inResult)
                        result.Remove(key);
                }
                else if (!inResult)
                    result.Add(key);
            }
            return result;
        }
        private BoolResults IsSubsetOf(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            ScriptSet otherSet = other as ScriptSet;
            if (otherSet != null)
            {
                // The storage's own IsSubsetOf answers directly, without a has or keys call.
                if (set.Storage.Items.IsSubsetOf(otherSet.Storage.Items))
                    return BoolResults.True;
                return BoolResults.False;
            }

            var record = GetSetRecord(other);
            var copy = new ScriptSet(Globals, new SetStorage<Value>(set.Storage.Items));
            var count = set.Count();
            // A receiver larger than the argument's size cannot be its subset, so 5 items against
            // a size of 3 return false without any has call.
            if (count > record.GetThreshold())
                return BoolResults.False;
            var arguments = new Value[1];
            for (int index = 0; index < count; index++)
            {
                Value item = copy[index];
                if (item != null)
                {
                    arguments[0] = item;
                    // Every element must be reported by has. The first falsy answer returns false,
                    // and the bound is refreshed after each call.
                    if (!NumberMath.ToBoolean(record.GetComparer().Call(record.GetSetValue(), arguments)))
                        return BoolResults.False;
                }
                count = set.Count();
            }
            return BoolResults.True;
        }
        private BoolResults IsSupersetOf(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            ScriptSet otherSet = other as ScriptSet;
            if (otherSet != null)
            {
                // A SameValueZero copy of the receiver is tested for containing every element of
                // the other set.
                if (new HashSet<Value>(set.Storage.Items, ValueComparer.SameValueZero).IsSupersetOf(otherSet.Storage.Items))
                    return BoolResults.True;
                return BoolResults.False;
            }

            var count = set.Count();
            SetFunctionSpec record = GetSetRecord(other);
            // A receiver smaller than the argument's size cannot contain it, so 2 items against a
            // size of 3 return false without walking any keys.
            if (count < record.GetThreshold())
                return BoolResults.False;
            ExpressionNode iterator = record.GetSetValue().CreateIterator(Agent, record.GetFallback());
            while (iterator.TryStep(out ScriptObject step))
            {
                if (!set.Has(step.Get(WellKnownKeys.Value)))
                {
                    // The first key the receiver lacks closes the iterator and returns false.
                    iterator.Close(ArgumentKind.Normal);
                    return BoolResults.False;
                }
            }
            return BoolResults.True;
        }
        private BoolResults Has(Value thisValue, Value[] args) { if (ThisSet(thisValue).Has(ArgumentHelper.At(args, 0))) return BoolResults.True; return BoolResults.False; }
        private ScriptObject Entries(Value thisValue, Value[] args)
        {
            // Entries, like Values, delegates to ScriptSet and returns its iterator object
            // unchanged.
            return ThisSet(thisValue).Entries();
        }
        private Value ForEach(Value thisValue, Value[] args)
        {
            Value callback = ArgumentHelper.At(args, 0);
            Value thisArgument = ArgumentHelper.At(args, 1);
            ScriptSet set = ThisSet(thisValue);
            // The receiver is checked before the callback, so a wrong receiver raises its error
            // first. GetCallable then validates the callback before any element is visited, and
            // the second argument is passed as the callback's this value.
            ChildElement function = GetCallable(callback);
            set.ForEach(function, thisArgument);
            return Value.Undefined;
        }
        private ScriptSet Union(Value thisValue, Value[] args)
        {
            ScriptSet set = ThisSet(thisValue);
            Value other = ArgumentHelper.At(args, 0);
            var record = GetSetRecord(other);
            var iterator = record.GetSetValue().CreateIterator(Agent, record.GetFallback());
            // The receiver's storage is cloned first. Union always walks the argument's keys,
            // whatever its size, and adds each key with -0 turned into 0.
            var storage = set.Storage.Clone();
            while (iterator.TryStep(out ScriptObject step))
            {
                Value key = step.Get(WellKnownKeys.Value);
                key = key == ValueFactory.NegativeZero ? ValueFactory.Zero : key;
                storage.Add(key);
            }
            return new ScriptSet(Globals, storage);
        }
        private partial struct SetFunctionSpec
        {
            /// <summary>
            /// Assigning default first makes every field definitely assigned, which C# requires
            /// before a struct constructor can call instance setters on this.
            /// </summary>
            public SetFunctionSpec(Value set, double size, ChildElement has, ChildElement keys) { this = default(SetFunctionSpec); SetSetValue(set); SetThreshold(size); SetComparer(has); SetFallback(keys); }
            public Value GetSetValue() { return setValue; }
            private void SetSetValue(Value set) => setValue = set;
            public double GetThreshold() { return threshold; }
            private void SetThreshold(double size) => threshold = size;
            public ChildElement GetComparer() { return comparer; }
            private void SetComparer(ChildElement has) => comparer = has;
            public ChildElement GetFallback() { return fallback; }
            private void SetFallback(ChildElement keys) => fallback = keys;
            /// <summary>
            /// Lets a record be split into its four parts in the order set, size, has, keys.
            /// </summary>
            public void Deconstruct(out Value set, out double size, out ChildElement has, out ChildElement keys) { set = GetSetValue(); size = GetThreshold(); has = GetComparer(); keys = GetFallback(); }
        }
        /// <summary>
        /// Checks run in a fixed order: the argument is an object, its size is a number, the size
        /// is not negative, then has and keys are callable. The first failure raises its error.
        /// </summary>
        private SetFunctionSpec GetSetRecord(Value other)
        {
            if (!(other is ScriptObject)) Logger3.ThrowTypeError(Agent, null);
            var rawSize = NumberMath.ToNumber(other.Get(WellKnownKeys.Size));
            // A size that converts to NaN raises a type error. A size that is not negative passes
            // on to become the threshold that the set methods compare with their own count.
            if (double.IsNaN(rawSize)) Logger3.ThrowTypeError(Agent, null);
            var size = NumberMath.ToIntegerOrInfinity(rawSize);
            // A size below zero after integer conversion, such as -1, raises a range error rather
            // than a type error.
            if (size < 0d) Logger3.ThrowRangeError(Agent, null);
            var has = other.Get(WellKnownKeys.Has);
            if (!has.IsCallable()) Logger3.ThrowTypeError(Agent, null);
            var keys = other.Get(WellKnownKeys.Keys);
            if (!keys.IsCallable()) Logger3.ThrowTypeError(Agent, null);
            // The casts to ChildElement follow the IsCallable checks, which raise a type error for
            // any value that cannot be called.
            return new SetFunctionSpec(other, size, (ChildElement)has, (ChildElement)keys);
        }
        private ScriptObject Values(Value thisValue, Value[] args) { return ThisSet(thisValue).Values(); }
        /// <summary>
        /// Receives the this value of every handler; a receiver that is not a ScriptSet raises a
        /// type error with a fixed message.
        /// </summary>
        private ScriptSet ThisSet(Value thisValue) { var set = thisValue as ScriptSet; if (set != null) { return set; } Logger3.ThrowTypeError(Agent, StringTable.Get(620517767)); return null; }
    }
}
