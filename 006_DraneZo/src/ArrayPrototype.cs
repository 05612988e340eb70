/*
 * Builds a script runtime's array prototype and implements array operations over objects whose
 * elements live under the string keys "0", "1", "2" and so on. The constructor names the object
 * and links a prototype property to a new object-prototype instance. Attach then installs a
 * non-enumerable length property and hidden builtin functions on the parent node, the same node
 * every array from CreateArray uses as its parent. The remaining methods read and write elements
 * through indexers, TryGetValue, Delete, GetCount and SetDepth. They deliberately keep holes: a
 * missing source element deletes the destination key instead of copying a value. Results are built
 * through GetSource(), which supplies the number, string, boolean and array prototypes.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
internal sealed class ArrayPrototype : ControlBase
{
    public ArrayPrototype(IPageContext2 context)
        : base(context)
    {
        SetName(StringTable5.Lookup(-844460426));
        // The prototype property is an instance created from the context's object prototype with
        // this object as argument. It is defined as ParameterKind.Locked, unlike the Hidden
        // builtins that Attach adds.
        DefineProperty(NamedListNode.PrototypeKey, context.GetObjectPrototype().CreateInstance(this), ParameterKind.Locked);
    }

    /// <summary>
    /// Everything here goes onto GetParentNode() rather than this object. Arrays created with that
    /// node as parent therefore see these members. Each ArrayBuiltins instance receives its own
    /// name and the prototype it is attached to.
    /// </summary>
    public override void Attach(IPageContext2 context)
    {
        ScriptValue prototype = GetParentNode();
        ToolbarGroup length = new ToolbarGroup(context, prototype, StringTable5.Lookup(-844736312));
        // The length property is marked non-enumerable, so enumerating an array yields only its
        // elements.
        length.SetEnumerable(false);
        prototype.DefineProperty((ConfigurableBase)length);
        prototype.DefineProperty(StringTable5.Lookup(-844386471), new ArrayBuiltins(context, StringTable5.Lookup(-844386471), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844386454), new ArrayBuiltins(context, StringTable5.Lookup(-844386454), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-845033092), new ArrayBuiltins(context, StringTable5.Lookup(-845033092), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844424952), new ArrayBuiltins(context, StringTable5.Lookup(-844424952), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844779475), new ArrayBuiltins(context, StringTable5.Lookup(-844779475), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844424416), new ArrayBuiltins(context, StringTable5.Lookup(-844424416), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844986838), new ArrayBuiltins(context, StringTable5.Lookup(-844986838), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844386555), new ArrayBuiltins(context, StringTable5.Lookup(-844386555), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-845016196), new ArrayBuiltins(context, StringTable5.Lookup(-845016196), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-845007701), new ArrayBuiltins(context, StringTable5.Lookup(-845007701), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844386551), new ArrayBuiltins(context, StringTable5.Lookup(-844386551), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844386532), new ArrayBuiltins(context, StringTable5.Lookup(-844386532), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844386514), new ArrayBuiltins(context, StringTable5.Lookup(-844386514), prototype), ParameterKind.Hidden);
        prototype.DefineProperty(StringTable5.Lookup(-844386512), new ArrayBuiltins(context, StringTable5.Lookup(-844386512), prototype), ParameterKind.Hidden);
        // This one builtin exists only when the ExtendedArray feature is on, so code that looks it
        // up must cope with its absence.
        if (context.IsFeatureEnabled(ScriptFeature.ExtendedArray))
        {
            prototype.DefineProperty(StringTable5.Lookup(-844386354), new ArrayBuiltins(context, StringTable5.Lookup(-844386354), prototype), ParameterKind.Hidden);
        }
    }

    public MatchResult CreateArray()
    {
        MatchResult array = new MatchResult(GetParentNode());
        return array;
    }

    /// <summary>
    /// Concatenates the items onto a fresh empty array, so they take indices 0 upward in order.
    /// </summary>
    public MatchResult CreateArrayFrom(BoundValue[] items)
    {
        MatchResult array = new MatchResult(GetParentNode()).Concat(GetSource(), items);
        return array;
    }

    /// <summary>
    /// Each argument is stored at its own position, so (a, b) gives "0"=a and "1"=b. A single
    /// numeric argument is stored as element 0, not used as a length.
    /// </summary>
    public override ScriptValue Construct(BoundValue[] args, Type[] types, IExecutionContext context)
    {
        MatchResult array = CreateArray();
        for (int i = 0; i < args.Length; i++)
        {
            array.SetItem(i, args[i]);
        }
        return array;
    }

    public override BoundValue RegisterVisitor(IExecutionContext context, ConfigContext target, BoundValue[] args)
    {
        // With no target, or a target that is the context's trace object, a new array is built
        // from the arguments. Otherwise the arguments are written into the given target by index
        // and the target is returned.
        if (target == null || (object)(target as IPageContext2) == (object)context.GetTrace())
        {
            return context.Resolve(Construct(args, null, context));
        }
        for (int i = 0; i < args.Length; i++)
        {
            target[i.ToString()] = args[i];
        }
        return context.Resolve(target);
    }

    /// <summary>
    /// For each item, a function-valued property on the item is invoked with the item as this, and
    /// the call's result is read back from GetParent() on the execution context. Null or undefined
    /// items, and items without such a function, contribute an empty string. The collected array is
    /// returned as its string form, not as an array.
    /// </summary>
    public BoundValue MapItems(MatchResult items, BoundValue[] args)
    {
        MatchResult result = GetSource().GetArrayPrototype().CreateArray();
        for (int i = 0; i < items.GetCount(); i++)
        {
            ConfigContext item = (ConfigContext)items[i.ToString()];
            if (ValueHelper.IsNullOrUndefined(item))
            {
                result[i.ToString()] = GetSource().GetStringPrototype().CreateString();
            }
            else if (item[StringTable5.Lookup(-844386471)] is NamedListNode function)
            {
                GetSource().GetExecutionContext().Invoke(function, item, args);
                result[i.ToString()] = GetSource().GetExecutionContext().GetParent();
            }
            else
            {
                result[i.ToString()] = GetSource().GetStringPrototype().CreateString();
            }
        }
        return GetSource().GetStringPrototype().CreateString(result.ToString());
    }

    /// <summary>
    /// Same loop as MapItems, but without the checks. A null item makes the property lookup throw,
    /// and a property that is not a NamedListNode makes the cast throw InvalidCastException.
    /// </summary>
    public BoundValue ForEachItem(MatchResult items, BoundValue[] args)
    {
        MatchResult result = GetSource().GetArrayPrototype().CreateArray();
        for (int i = 0; i < items.GetCount(); i++)
        {
            ConfigContext item = (ConfigContext)items[i.ToString()];
            GetSource().GetExecutionContext().Invoke((NamedListNode)item[StringTable5.Lookup(-844386454)], item, args);
            result[i.ToString()] = GetSource().GetExecutionContext().GetParent();
        }
        return GetSource().GetStringPrototype().CreateString(result.ToString());
    }

    /// <summary>
    /// A MatchResult target is handed to its own Concat. Otherwise the target and then the
    /// arguments are queued. Array-compatible values are spread element by element, and anything
    /// else is appended as a single element. For example, a plain x with args ([1,,3], y) gives
    /// 0=x, 1=1, 3=3, 4=y. Index 2 stays a hole because index advances even when TryGetValue finds
    /// nothing.
    /// </summary>
    public BoundValue Flatten(ScriptValue target, BoundValue[] args)
    {
        if (target is MatchResult)
        {
            return ((MatchResult)target).Concat(GetSource(), args);
        }
        MatchResult result = GetSource().GetArrayPrototype().CreateArray();
        List<BoundValue> pending = new List<BoundValue>();
        pending.Add(target);
        pending.AddRange(args);
        int index = 0;
        while (pending.Count > 0)
        {
            BoundValue value = pending[0];
            // Taking from the front keeps the output in target-then-arguments order.
            pending.RemoveAt(0);
            if (GetSource().GetArrayPrototype().IsCompatibleWith(value as ScriptValue))
            {
                ScriptValue list = (ScriptValue)value;
                for (int i = 0; i < list.GetCount(); i++)
                {
                    string key = i.ToString();
                    BoundValue item = null;
                    if (list.TryGetValue(key, out item))
                    {
                        result.SetItem(index, item);
                    }
                    index++;
                }
            }
            else
            {
                result.SetItem(index, value);
                index++;
            }
        }
        return result;
    }

    public BoundValue Join(ScriptValue target, BoundValue[] args)
    {
        if (target is MatchResult)
        {
            return ((MatchResult)target).Join(GetSource(), (args.Length <= 0) ? UndefinedValue.Instance : args[0]);
        }
        // The separator is the first argument's string form, falling back to a fixed default when
        // it is missing or undefined.
        string separator = ((args.Length != 0 && args[0] != UndefinedValue.Instance) ? args[0].ToString() : StringTable5.Lookup(-844753871));
        if (target.GetCount() == 0)
        {
            return GetSource().GetStringPrototype().CreateString();
        }
        int first = 0;
        BoundValue value = target[first.ToString()];
        StringBuilder builder;
        // Undefined and null elements add no text, but separators are still written for them. With
        // "-", the elements [a, null, b] give "a--b".
        if (value == UndefinedValue.Instance || value == NullNode2.Instance)
        {
            builder = new StringBuilder();
        }
        else
        {
            builder = new StringBuilder(value.ToString());
        }
        // The loop bound comes from the same length key that Attach defines, whereas the emptiness
        // check above uses GetCount().
        double length = target[StringTable5.Lookup(-844736312)].AsNumber();
        for (int i = 1; i < length; i++)
        {
            builder.Append(separator);
            BoundValue item = target[i.ToString()];
            if (item != UndefinedValue.Instance && item != NullNode2.Instance)
            {
                builder.Append(item.ToString());
            }
        }
        return GetSource().GetStringPrototype().CreateString(builder.ToString());
    }

    /// <summary>
    /// An empty target yields undefined. Otherwise the element at count-1 is read and its key
    /// deleted. The depth is then set to one less than the count read after that delete.
    /// </summary>
    public BoundValue Pop(ScriptValue target, BoundValue[] args)
    {
        uint count = Convert.ToUInt32(target.GetCount());
        if (count == 0)
        {
            return UndefinedValue.Instance;
        }
        uint last = count - 1;
        string key = last.ToString();
        BoundValue result = target[key];
        target.Delete(key);
        target.SetDepth(target.GetCount() - 1);
        return result;
    }

    public BoundValue Push(ConfigContext target, BoundValue[] args)
    {
        // Writing starts at the current length property, and each argument takes the next numeric
        // key. With length 2, pushing a and b writes keys 2 and 3 and returns 4.
        int length = (int)target[StringTable5.Lookup(-844736312)].AsNumber();
        foreach (BoundValue value in args)
        {
            target[(BoundValue)GetSource().GetNumberPrototype().CreateNumber(length)] = value;
            length++;
        }
        return GetSource().GetNumberPrototype().CreateNumber(length);
    }

    /// <summary>
    /// Swaps pairs in place from both ends inward, for count/2 iterations. With count 5 it swaps
    /// 0↔4 and 1↔3, leaving 2 in place. A hole on one side becomes a deleted key on the other, so
    /// holes move with their positions.
    /// </summary>
    public BoundValue Reverse(ScriptValue target, BoundValue[] args)
    {
        int count = target.GetCount();
        int half = count / 2;
        for (int i = 0; i != half; i++)
        {
            string upperKey = (count - i - 1).ToString();
            string lowerKey = i.ToString();
            BoundValue lower = null;
            BoundValue upper = null;
            bool hasLower = target.TryGetValue(lowerKey, out lower);
            bool hasUpper = target.TryGetValue(upperKey, out upper);
            if (hasLower)
            {
                target[upperKey] = lower;
            }
            else
            {
                target.Delete(upperKey);
            }
            if (hasUpper)
            {
                target[lowerKey] = upper;
            }
            else
            {
                target.Delete(lowerKey);
            }
        }
        return target;
    }

    /// <summary>
    /// Returns the original element 0 after sliding every element down one key; a hole at i deletes
    /// key i-1. The now-duplicated top key is then deleted and the depth reduced. An empty target
    /// returns undefined without changes.
    /// </summary>
    public BoundValue Shift(ConfigContext target, BoundValue[] args)
    {
        if (target.GetCount() == 0)
        {
            return UndefinedValue.Instance;
        }
        int firstIndex = 0;
        BoundValue first = target[firstIndex.ToString()];
        for (int i = 1; i < target.GetCount(); i++)
        {
            BoundValue value = null;
            string key = i.ToString();
            int previous = i - 1;
            string previousKey = previous.ToString();
            if (target.TryGetValue(key, out value))
            {
                target[previousKey] = value;
            }
            else
            {
                target.Delete(previousKey);
            }
        }
        // GetCount() is read again here and on the next line, so the deleted key and the new depth
        // depend on the count at that moment.
        target.Delete((target.GetCount() - 1).ToString());
        target.SetDepth(target.GetCount() - 1);
        return first;
    }

    public BoundValue Slice(ScriptValue target, BoundValue[] args)
    {
        // Fractional arguments are truncated by the int cast.
        int start = ((args.Length > 0) ? ((int)args[0].AsNumber()) : 0);
        int end = ((args.Length > 1) ? ((int)args[1].AsNumber()) : target.GetCount());
        // A negative start counts from the end and is floored at 0, and a negative end also counts
        // from the end. Both are then capped at the count. With count 5, (-2) gives start 3 and
        // end 5, and (1, -1) gives elements 1 to 3. If start is not below end, the result is
        // empty.
        if (start < 0)
        {
            start = Math.Max(start + target.GetCount(), 0);
        }
        if (end < 0)
        {
            end += target.GetCount();
        }
        if (start > target.GetCount())
        {
            start = target.GetCount();
        }
        if (end > target.GetCount())
        {
            end = target.GetCount();
        }
        MatchResult result = GetSource().GetArrayPrototype().CreateArray();
        for (int i = start; i < end; i++)
        {
            MatchResult destination = result;
            BoundValue[] items = new BoundValue[1];
            items[0] = target[(BoundValue)GetSource().GetNumberPrototype().CreateNumber(i)];
            // Copying through Push gives the result indices starting at 0, whatever start was.
            Push(destination, items);
        }
        return result;
    }

    public BoundValue Sort(ScriptValue target, BoundValue[] args)
    {
        // A target with zero or one element is returned untouched, without checking the comparer
        // argument.
        if (target.GetCount() <= 1)
        {
            return target;
        }
        NamedListNode comparer = null;
        if (args.Length > 0)
        {
            // A first argument that is not a NamedListNode is ignored, and the default ordering is
            // used.
            comparer = args[0] as NamedListNode;
        }
        List<BoundValue> list = new List<BoundValue>();
        int length = (int)target[StringTable5.Lookup(-844736312)].AsNumber();
        for (int i = 0; i < length; i++)
        {
            list.Add(target[i.ToString()]);
        }
        if (comparer != null)
        {
            // List.Sort wraps exceptions thrown by a comparer in an InvalidOperationException. The
            // catch rethrows an inner ScriptException so script code sees its own error, and other
            // failures propagate wrapped.
            try
            {
                list.Sort(new ScriptComparer(GetSource().GetExecutionContext(), comparer));
            }
            catch (Exception ex) when (ex.InnerException is ScriptException)
            {
                throw ex.InnerException;
            }
        }
        else
        {
            list.Sort();
        }
        for (int j = 0; j < length; j++)
        {
            // The sorted values are written back in place over keys 0 to length-1, and the same
            // target is returned.
            target[j.ToString()] = list[j];
        }
        return target;
    }

    public BoundValue Splice(ScriptValue target, BoundValue[] args)
    {
        MatchResult removed = GetSource().GetArrayPrototype().CreateArray();
        // The first argument is required: with no arguments, this indexing throws
        // IndexOutOfRangeException.
        int requested = Convert.ToInt32(args[0].AsNumber());
        // A negative start counts from the end and is floored at 0. A positive start is capped at
        // the count.
        int start = ((requested < 0) ? Math.Max(target.GetCount() + requested, 0) : Math.Min(requested, target.GetCount()));
        // The delete count defaults to the whole count and is then clamped to the range from 0 to
        // the number of elements after start.
        int deleteCount = Math.Min(Math.Max((args.Length > 1) ? Convert.ToInt32(args[1].AsNumber()) : target.GetCount(), 0), target.GetCount() - start);
        int length = target.GetCount();
        for (int i = 0; i < deleteCount; i++)
        {
            int index = start + i;
            string key = index.ToString();
            if (target.TryGetValue(key, out var value))
            {
                removed.SetItem(i, value);
            }
        }
        // Everything after the start and delete-count arguments is the list of values to insert.
        List<BoundValue> inserted = new List<BoundValue>();
        inserted.AddRange(args);
        inserted.RemoveAt(0);
        if (inserted.Count > 0)
        {
            inserted.RemoveAt(0);
        }
        // When the array shrinks, the tail slides left by deleteCount minus the insert count.
        // Stale top keys are then deleted and the depth set to the new length. For [a,b,c,d,e]
        // with splice(1,2,x), d and e move to keys 2 and 3, key 4 is deleted, and x lands at 1,
        // giving [a,x,d,e].
        if (inserted.Count < deleteCount)
        {
            for (int j = start; j < length - deleteCount; j++)
            {
                int sourceIndex = j + deleteCount;
                string sourceKey = sourceIndex.ToString();
                string key = (j + inserted.Count).ToString();
                if (!target.TryGetValue(sourceKey, out var value))
                {
                    target.Delete(key);
                }
                else
                {
                    target[key] = value;
                }
            }
            for (int k = target.GetCount(); k > length - deleteCount + inserted.Count; k--)
            {
                target.Delete((k - 1).ToString());
            }
            target.SetDepth(length - deleteCount + inserted.Count);
        }
        else
        {
            // When the array grows or keeps its size, the tail moves right, walking from the top
            // down so no source is overwritten before it is read. For [a,b,c] with splice(1,0,x),
            // c goes to 3 and b to 2, then x fills 1. This branch does not call SetDepth.
            for (int j = length - deleteCount; j > start; j--)
            {
                string sourceKey = (j + deleteCount - 1).ToString();
                string key = (j + inserted.Count - 1).ToString();
                if (!target.TryGetValue(sourceKey, out var value))
                {
                    target.Delete(key);
                }
                else
                {
                    target[key] = value;
                }
            }
        }
        for (int i = 0; i < inserted.Count; i++)
        {
            target[(start + i).ToString()] = inserted[i];
        }
        return removed;
    }

    public BoundValue Unshift(ScriptValue target, BoundValue[] args)
    {
        // Existing elements move up by args.Length, from the top down so sources are read before
        // being overwritten. The arguments then fill keys 0 upward in order: [a,b] with (x,y)
        // becomes [x,y,a,b].
        for (int i = target.GetCount(); i > 0; i--)
        {
            BoundValue value = null;
            int sourceIndex = i - 1;
            string sourceKey = sourceIndex.ToString();
            string key = (i + args.Length - 1).ToString();
            if (!target.TryGetValue(sourceKey, out value))
            {
                target.Delete(key);
            }
            else
            {
                target[key] = value;
            }
        }
        List<BoundValue> pending = new List<BoundValue>(args);
        int index = 0;
        while (pending.Count > 0)
        {
            BoundValue item = pending[0];
            pending.RemoveAt(0);
            target[index.ToString()] = item;
            index++;
        }
        return GetSource().GetNumberPrototype().CreateNumber((double)target.GetCount());
    }

    public BoundValue LastIndexOf(ScriptValue target, BoundValue[] args)
    {
        if (args.Length == 0)
        {
            return GetSource().GetNumberPrototype().CreateNumber(-1.0);
        }
        int length = target.GetCount();
        if (length == 0)
        {
            return GetSource().GetNumberPrototype().CreateNumber(-1.0);
        }
        // With no from-index, the search starts at length, which is then clamped to the last
        // index.
        int fromIndex = length;
        if (args.Length > 1)
        {
            fromIndex = Convert.ToInt32(args[1].AsNumber());
        }
        BoundValue searched = args[0];
        int index;
        if (fromIndex < 0)
        {
            // A negative from-index counts back from the end: with length 5, -2 starts at index 3.
            // If it reaches below zero, the loop never runs and -1 is returned.
            index = length - Math.Abs(fromIndex);
        }
        else
        {
            index = Math.Min(fromIndex, length - 1);
        }
        while (index >= 0)
        {
            BoundValue value = null;
            // Matches compare the unwrapped values with Equals, unlike IndexOf, which uses
            // StrictEquals.
            if (target.TryGetValue(index.ToString(), out value) && value.GetValue().Equals(searched.GetValue()))
            {
                return GetSource().GetNumberPrototype().CreateNumber((double)index);
            }
            index--;
        }
        return GetSource().GetNumberPrototype().CreateNumber(-1.0);
    }

    public BoundValue IndexOf(ScriptValue target, BoundValue[] args)
    {
        if (args.Length == 0)
        {
            return GetSource().GetNumberPrototype().CreateNumber(-1.0);
        }
        // This reads the length property rather than GetCount(), as Join and Sort also do.
        int length = (int)target[StringTable5.Lookup(-844736312)].AsNumber();
        if (length == 0)
        {
            return GetSource().GetNumberPrototype().CreateNumber(-1.0);
        }
        int fromIndex = 0;
        if (args.Length > 1)
        {
            fromIndex = Convert.ToInt32(args[1].AsNumber());
        }
        // A start at or past the end returns -1 before any element is examined.
        if (fromIndex >= length)
        {
            return GetSource().GetNumberPrototype().CreateNumber(-1.0);
        }
        BoundValue searched = args[0];
        int index;
        if (fromIndex < 0)
        {
            index = length - Math.Abs(fromIndex);
        }
        else
        {
            index = fromIndex;
        }
        while (index < length)
        {
            BoundValue value = null;
            // A match requires StrictEquals to return exactly the boolean prototype's shared true
            // value.
            if (target.TryGetValue(index.ToString(), out value) && BoundValue.StrictEquals(GetSource(), value, searched) == GetSource().GetBooleanPrototype().GetTrue())
            {
                return GetSource().GetNumberPrototype().CreateNumber((double)index);
            }
            index++;
        }
        return GetSource().GetNumberPrototype().CreateNumber(-1.0);
    }

    public BoundValue ForEach(ScriptValue target, BoundValue[] args)
    {
        // Both checks throw a script TypeError: one when no callback is given, one when the first
        // argument's label does not match the fixed function label.
        if (args.Length == 0)
        {
            throw new ScriptException(GetSource().GetTypeErrorPrototype().CreateError(string.Concat(StringTable5.Lookup(-844386352), target, StringTable5.Lookup(-844386311))));
        }
        if (args[0].GetLabel() != StringTable5.Lookup(-845003022))
        {
            throw new ScriptException(GetSource().GetTypeErrorPrototype().CreateError(string.Concat(target, StringTable5.Lookup(-844386422))));
        }
        NamedListNode callback = (NamedListNode)args[0];
        // this defaults to the source context viewed as a ConfigContext. A ConfigContext second
        // argument replaces it. Under LooseThis, an undefined or null second argument is not a
        // ConfigContext, so the as-cast leaves this as null.
        ConfigContext thisValue = GetSource() as ConfigContext;
        if (args.Length > 1)
        {
            if (args[1] is ConfigContext given)
            {
                thisValue = given;
            }
            else if (GetSource().IsFeatureEnabled(ScriptFeature.LooseThis) && (args[1] is UndefinedValue || args[1] is NullNode2))
            {
                thisValue = args[1] as ConfigContext;
            }
        }
        // The cast throws InvalidCastException for targets that are not MatchResult.
        MatchResult array = (MatchResult)target;
        // The count is re-read on every iteration, so a callback that grows or shrinks the array
        // changes how many calls are made. Each call receives (element, index, array).
        for (int i = 0; i < array.GetCount(); i++)
        {
            DoubleConstant key = GetSource().GetNumberPrototype().CreateNumber(i);
            GetSource().GetExecutionContext().Invoke(callback, thisValue, new BoundValue[3]
            {
                array[key],
                key,
                array
            });
        }
        return UndefinedValue.Instance;
    }

    private BoundValue GetLength(ScriptValue target)
    {
        return GetSource().GetNumberPrototype().CreateNumber(target.GetCount());
    }

    /// <summary>
    /// A MatchResult only has its depth changed. Other targets also have the keys between the new
    /// count and the old length deleted, so truncating 5 to 2 removes keys 2, 3 and 4, provided
    /// GetCount() reflects the new depth. The argument itself is returned.
    /// </summary>
    private BoundValue SetLength(ScriptValue target, BoundValue[] args)
    {
        if (target is MatchResult)
        {
            target.SetDepth((int)args[0].AsNumber());
        }
        else
        {
            int oldLength = target.GetCount();
            target.SetDepth((int)args[0].AsNumber());
            for (int i = target.GetCount(); i < oldLength; i++)
            {
                target.Delete((BoundValue)GetSource().GetNumberPrototype().CreateNumber(i));
            }
        }
        return args[0];
    }
}
