/*
 * Builds a script array constructor with a locked prototype, which Bind fills with a writable
 * entry and ArrayLibrary methods. The other public methods implement array operations on targets
 * whose elements sit under decimal string keys "0", "1" and so on, with EntryCount as the element
 * count. Several methods hand SparseArray targets to SparseArray's own version. Moves keep holes:
 * a value is copied only when TryGetValue finds one, and otherwise the destination key is removed.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
internal sealed class DynamicArrayHost : DescriptorBase
{
    public DynamicArrayHost(IRenderContext3 context) : base(context)
    {
        SetName(StringDecoder2.GetString(1580927358));
        // The prototype comes from the context's namespaces and is flagged so scripts cannot
        // overwrite, enumerate or delete it.
        AddWithFlags(PropertySpec.PrototypeKey, context.GetNamespaces().CreatePrototype(this), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
    }

    public override void Bind(IRenderContext3 context)
    {
        ScriptValue prototype = GetValueNode();
        // Added as writable so scripts can assign it; Push, Join, Sort and IndexOf read their
        // element count from this same decoded key.
        PairedLabelEditor length = new PairedLabelEditor(context, prototype, StringDecoder2.GetString(1580726757));
        length.SetReadOnly(false);
        prototype.AddEntry(length);

        int[] methodNames =
        {
            1580888417, 1580888438, 1580236791, 1580916795, 1580473778, 1580917443, 1580409577,
            1580888349, 1580448251, 1580438299, 1580888337, 1580888356, 1580888378, 1580888520
        };
        // Each listed name becomes a non-enumerable ArrayLibrary method on the prototype; one more
        // method is added only when the context matches ElementFilter.Extended.
        foreach (int methodName in methodNames)
        {
            AddMethod(context, prototype, StringDecoder2.GetString(methodName));
        }

        if (context.Matches(ElementFilter.Extended))
        {
            AddMethod(context, prototype, StringDecoder2.GetString(1580888538));
        }
    }

    private static void AddMethod(IRenderContext3 context, ScriptValue prototype, string name)
    {
        prototype.AddWithFlags(name, new ArrayLibrary(context, name, prototype), Descriptor.DontEnum);
    }

    public SparseArray CreateArray()
    {
        return new SparseArray(GetValueNode());
    }

    public SparseArray CreateArrayFrom(Operand[] items)
    {
        SparseArray array = new SparseArray(GetValueNode());
        return array.Concat(GetSource(), items);
    }

    /// <summary>
    /// Stores argument i at index i, so arguments a, b, c fill elements 0, 1, 2; types and call are
    /// not read.
    /// </summary>
    public override ScriptValue Materialize(Operand[] args, Type[] types, CallInfo call)
    {
        SparseArray array = CreateArray();
        for (int index = 0; index < args.Length; index++)
        {
            array.SetAt(index, args[index]);
        }
        return array;
    }

    public override Operand Bind(CallInfo call, VariableScope target, Operand[] args)
    {
        // With no target, or the global object as target, this acts as a constructor and returns a
        // new array; otherwise it writes the arguments into the target at keys "0", "1" and so on,
        // and returns the target.
        if (target == null || ReferenceEquals(target as IRenderContext3, call.GetGlobal()))
        {
            return call.Return(Materialize(args, null, call));
        }

        for (int index = 0; index < args.Length; index++)
        {
            target[index.ToString()] = args[index];
        }
        return call.Return(target);
    }

    /// <summary>
    /// Calls the member named by the first decoded method name on each element and stores the
    /// result. Missing elements, and elements without that member, get the no-argument CreateString
    /// result. The collected array is returned as one string.
    /// </summary>
    public Operand Map(SparseArray source, Operand[] args)
    {
        SparseArray results = GetSource().GetCanvas().CreateArray();
        for (int index = 0; index < source.EntryCount(); index++)
        {
            VariableScope item = (VariableScope)source[index.ToString()];
            if (OperandChecks.IsMissing(item))
            {
                results[index.ToString()] = GetSource().GetDomImplementation().CreateString();
            }
            else
            {
                PropertySpec function = item[StringDecoder2.GetString(1580888417)] as PropertySpec;
                if (function != null)
                {
                    GetSource().GetDocumentType().Invoke(function, item, args);
                    results[index.ToString()] = GetSource().GetDocumentType().GetResult();
                }
                else
                {
                    results[index.ToString()] = GetSource().GetDomImplementation().CreateString();
                }
            }
        }
        return GetSource().GetDomImplementation().CreateString(results.ToString());
    }

    /// <summary>
    /// Same shape as Map but without checks: every element must be a VariableScope holding a
    /// PropertySpec under the second decoded name, or a cast throws.
    /// </summary>
    public Operand Collect(SparseArray source, Operand[] args)
    {
        SparseArray results = GetSource().GetCanvas().CreateArray();
        for (int index = 0; index < source.EntryCount(); index++)
        {
            VariableScope item = (VariableScope)source[index.ToString()];
            GetSource().GetDocumentType().Invoke((PropertySpec)item[StringDecoder2.GetString(1580888438)], item, args);
            results[index.ToString()] = GetSource().GetDocumentType().GetResult();
        }
        return GetSource().GetDomImplementation().CreateString(results.ToString());
    }

    public Operand Concat(ScriptValue target, Operand[] items)
    {
        if (target is SparseArray)
        {
            return ((SparseArray)target).Concat(GetSource(), items);
        }

        // For a non-array target, the target and then each item are taken from a queue. Anything
        // the canvas can attach is spread element by element; anything else becomes one element.
        // Example: a target with entries 0 and 2 (count 3) followed by item x sets positions 0, 2
        // and 3 and leaves 1 empty.
        SparseArray result = GetSource().GetCanvas().CreateArray();
        List<Operand> pending = new List<Operand>();
        pending.Add(target);
        pending.AddRange(items);
        int position = 0;
        while (pending.Count > 0)
        {
            Operand item = pending[0];
            pending.RemoveAt(0);
            if (GetSource().GetCanvas().CanAttach(item as ScriptValue))
            {
                ScriptValue source = (ScriptValue)item;
                for (int index = 0; index < source.EntryCount(); index++)
                {
                    string key = index.ToString();
                    Operand value = null;
                    if (source.TryGetValue(key, out value))
                    {
                        result.SetAt(position, value);
                    }
                    // Advancing the position for holes too keeps a gap in a source as a gap in the
                    // result.
                    position++;
                }
            }
            else
            {
                result.SetAt(position, item);
                position++;
            }
        }
        return result;
    }

    public Operand Join(ScriptValue target, Operand[] args)
    {
        if (target is SparseArray)
        {
            return ((SparseArray)target).Join(GetSource(), args.Length != 0 ? args[0] : EmptyValue.Instance);
        }

        // A missing separator, or an EmptyValue one, falls back to the decoded default. Empty and
        // null elements add no text but still get a separator, so a, null, b gives "a" + sep + sep
        // + "b".
        string separator = args.Length == 0 || ReferenceEquals(args[0], EmptyValue.Instance)
            ? StringDecoder2.GetString(1580709144)
            : args[0].ToString();

        if (target.EntryCount() == 0)
        {
            return GetSource().GetDomImplementation().CreateString();
        }

        Operand first = target["0"];
        StringBuilder builder;
        if (ReferenceEquals(first, EmptyValue.Instance) || ReferenceEquals(first, NullSource.Instance))
        {
            builder = new StringBuilder();
        }
        else
        {
            builder = new StringBuilder(first.ToString());
        }

        // The loop runs to the decoded count property, not to EntryCount.
        double length = target[StringDecoder2.GetString(1580726757)].AsDouble();
        for (int index = 1; index < length; index++)
        {
            builder.Append(separator);
            Operand item = target[index.ToString()];
            if (!ReferenceEquals(item, EmptyValue.Instance) && !ReferenceEquals(item, NullSource.Instance))
            {
                builder.Append(item.ToString());
            }
        }
        return GetSource().GetDomImplementation().CreateString(builder.ToString());
    }

    public Operand Pop(ScriptValue target, Operand[] args)
    {
        // A negative EntryCount throws OverflowException here. With count 3, the value at "2" is
        // removed and returned and the count drops to 2; an empty target returns
        // EmptyValue.Instance.
        uint length = Convert.ToUInt32(target.EntryCount());
        if (length == 0u)
        {
            return EmptyValue.Instance;
        }

        string key = (length - 1u).ToString();
        Operand last = target[key];
        target.Remove(key);
        target.SetEntryCount(target.EntryCount() - 1);
        return last;
    }

    public Operand Push(VariableScope target, Operand[] items)
    {
        // Writes each item at the next numeric key after the decoded count and returns the new
        // count: count 2 with items x, y sets 2 and 3 and returns 4. The count property itself is
        // not written here.
        int length = (int)target[StringDecoder2.GetString(1580726757)].AsDouble();
        foreach (Operand item in items)
        {
            target[GetSource().GetTextContent().CreateNumber(length)] = item;
            length++;
        }
        return GetSource().GetTextContent().CreateNumber(length);
    }

    public Operand Reverse(ScriptValue target, Operand[] args)
    {
        int length = target.EntryCount();
        int middle = length / 2;
        // Swaps ends toward the middle; count 5 swaps 0 with 4 and 1 with 3, leaving 2. Both sides
        // are read before either is written, and a hole on one side becomes a hole on the other.
        for (int lower = 0; lower != middle; lower++)
        {
            string upperKey = (length - lower - 1).ToString();
            string lowerKey = lower.ToString();
            Operand lowerValue = null;
            Operand upperValue = null;
            bool hasLower = target.TryGetValue(lowerKey, out lowerValue);
            bool hasUpper = target.TryGetValue(upperKey, out upperValue);

            if (hasLower)
            {
                target[upperKey] = lowerValue;
            }
            else
            {
                target.Remove(upperKey);
            }

            if (hasUpper)
            {
                target[lowerKey] = upperValue;
            }
            else
            {
                target.Remove(lowerKey);
            }
        }
        return target;
    }

    public Operand Shift(VariableScope target, Operand[] args)
    {
        if (target.EntryCount() == 0)
        {
            return EmptyValue.Instance;
        }

        // Element 0 is saved before the loop overwrites it. Every later key then moves down by
        // one, the last key is deleted and EntryCount drops by one: 0:a, 1:b, 2:c returns a and
        // leaves 0:b, 1:c.
        Operand first = target["0"];
        for (int index = 1; index < target.EntryCount(); index++)
        {
            Operand value = null;
            string key = index.ToString();
            string previousKey = (index - 1).ToString();
            if (target.TryGetValue(key, out value))
            {
                target[previousKey] = value;
            }
            else
            {
                target.Remove(previousKey);
            }
        }

        target.Remove((target.EntryCount() - 1).ToString());
        target.SetEntryCount(target.EntryCount() - 1);
        return first;
    }

    public Operand Slice(ScriptValue target, Operand[] args)
    {
        // Arguments are truncated to int. A negative start or end counts back from EntryCount,
        // start is floored at zero, and both are capped at EntryCount. Count 5 with argument -3
        // copies elements 2, 3 and 4; an end below minus the count stays negative and copies
        // nothing.
        int start = args.Length != 0 ? (int)args[0].AsDouble() : 0;
        int end = args.Length > 1 ? (int)args[1].AsDouble() : target.EntryCount();

        if (start < 0)
        {
            start = Math.Max(start + target.EntryCount(), 0);
        }
        if (end < 0)
        {
            end += target.EntryCount();
        }
        if (start > target.EntryCount())
        {
            start = target.EntryCount();
        }
        if (end > target.EntryCount())
        {
            end = target.EntryCount();
        }

        SparseArray result = GetSource().GetCanvas().CreateArray();
        for (int index = start; index < end; index++)
        {
            Push(result, new Operand[] { target[GetSource().GetTextContent().CreateNumber(index)] });
        }
        return result;
    }

    public Operand Sort(ScriptValue target, Operand[] args)
    {
        // Counts of 0 or 1 return early, before the decoded count property is read.
        if (target.EntryCount() <= 1)
        {
            return target;
        }

        PropertySpec comparer = null;
        if (args.Length != 0)
        {
            comparer = args[0] as PropertySpec;
        }

        List<Operand> values = new List<Operand>();
        int length = (int)target[StringDecoder2.GetString(1580726757)].AsDouble();
        for (int index = 0; index < length; index++)
        {
            values.Add(target[index.ToString()]);
        }

        // A PropertySpec comparer goes through SortComparer. List.Sort wraps comparer exceptions,
        // so an ErrorInfoException inside one is rethrown unwrapped. Without a comparer, Operand's
        // default ordering is used, and the sorted values are written back over keys 0 up to the
        // count.
        if (comparer != null)
        {
            try
            {
                values.Sort(new SortComparer(GetSource().GetDocumentType(), comparer));
            }
            catch (Exception exception)
            {
                if (exception.InnerException is ErrorInfoException)
                {
                    throw exception.InnerException;
                }
                throw;
            }
        }
        else
        {
            values.Sort();
        }

        for (int index = 0; index < length; index++)
        {
            target[index.ToString()] = values[index];
        }
        return target;
    }

    public Operand Splice(ScriptValue target, Operand[] args)
    {
        SparseArray removed = GetSource().GetCanvas().CreateArray();
        // args[0] and args[1] are read unconditionally, so both must be present. A negative start
        // counts from the end, floored at zero, and a positive one is capped at EntryCount.
        // deleteCount is clamped between 0 and the elements after start: count 5 with -2 and 10
        // gives start 3 and deleteCount 2.
        int requestedStart = Convert.ToInt32(args[0].AsDouble());
        int start = requestedStart < 0
            ? Math.Max(target.EntryCount() + requestedStart, 0)
            : Math.Min(requestedStart, target.EntryCount());
        int deleteCount = Math.Min(Math.Max(Convert.ToInt32(args[1].AsDouble()), 0), target.EntryCount() - start);
        int length = target.EntryCount();

        for (int index = 0; index < deleteCount; index++)
        {
            string key = (start + index).ToString();
            Operand value = null;
            if (target.TryGetValue(key, out value))
            {
                // Deleted values land in the returned array from index 0, and holes stay unset.
                removed.SetAt(index, value);
            }
        }

        List<Operand> inserted = new List<Operand>();
        inserted.AddRange(args);
        inserted.RemoveAt(0);
        inserted.RemoveAt(0);

        // When shrinking, the tail moves down in ascending order so nothing is overwritten before
        // it is read. Example: count 5, start 1, delete 2, one item moves key 3 to 2 and 4 to 3,
        // deletes "4" and sets the count to 4.
        if (inserted.Count < deleteCount)
        {
            for (int index = start; index < length - deleteCount; index++)
            {
                Operand value = null;
                string fromKey = (index + deleteCount).ToString();
                string toKey = (index + inserted.Count).ToString();
                if (target.TryGetValue(fromKey, out value))
                {
                    target[toKey] = value;
                }
                else
                {
                    target.Remove(toKey);
                }
            }

            for (int index = target.EntryCount(); index > length - deleteCount + inserted.Count; index--)
            {
                target.Remove((index - 1).ToString());
            }
            target.SetEntryCount(length - deleteCount + inserted.Count);
        }
        else
        {
            // When growing or keeping size, the tail moves up in descending order for the same
            // reason. Example: count 3, start 1, no deletes, two items move key 2 to 4 and key 1
            // to 3.
            for (int index = length - deleteCount; index > start; index--)
            {
                Operand value = null;
                string fromKey = (index + deleteCount - 1).ToString();
                string toKey = (index + inserted.Count - 1).ToString();
                if (target.TryGetValue(fromKey, out value))
                {
                    target[toKey] = value;
                }
                else
                {
                    target.Remove(toKey);
                }
            }
        }

        for (int index = 0; index < inserted.Count; index++)
        {
            target[(start + index).ToString()] = inserted[index];
        }
        return removed;
    }

    public Operand Unshift(ScriptValue target, Operand[] items)
    {
        // Moves existing elements up by the item count from the top down, then writes the items
        // from key 0: 0:a, 1:b with x, y gives 0:x, 1:y, 2:a, 3:b. Returns EntryCount.
        for (int index = target.EntryCount(); index > 0; index--)
        {
            Operand value = null;
            string fromKey = (index - 1).ToString();
            string toKey = (index + items.Length - 1).ToString();
            if (target.TryGetValue(fromKey, out value))
            {
                target[toKey] = value;
            }
            else
            {
                target.Remove(toKey);
            }
        }

        List<Operand> pending = new List<Operand>(items);
        int position = 0;
        while (pending.Count > 0)
        {
            Operand item = pending[0];
            pending.RemoveAt(0);
            target[position.ToString()] = item;
            position++;
        }
        return GetSource().GetTextContent().CreateNumber(target.EntryCount());
    }

    public Operand LastIndexOf(ScriptValue target, Operand[] args)
    {
        if (args.Length == 0)
        {
            return GetSource().GetTextContent().CreateNumber(-1d);
        }

        int length = target.EntryCount();
        if (length == 0)
        {
            return GetSource().GetTextContent().CreateNumber(-1d);
        }

        int fromIndex = length;
        if (args.Length > 1)
        {
            fromIndex = Convert.ToInt32(args[1].AsDouble());
        }

        Operand search = args[0];
        // fromIndex defaults to the count. A non-negative value is capped at the last index, and a
        // negative one counts from the end, so count 5 with -2 starts at 3. Matching uses Equals
        // on GetValue results, and holes are skipped.
        int index = fromIndex >= 0
            ? Math.Min(fromIndex, length - 1)
            : length - Math.Abs(fromIndex);

        for (; index >= 0; index--)
        {
            Operand value = null;
            if (target.TryGetValue(index.ToString(), out value) && value.GetValue().Equals(search.GetValue()))
            {
                return GetSource().GetTextContent().CreateNumber(index);
            }
        }
        return GetSource().GetTextContent().CreateNumber(-1d);
    }

    public Operand IndexOf(ScriptValue target, Operand[] args)
    {
        if (args.Length == 0)
        {
            return GetSource().GetTextContent().CreateNumber(-1d);
        }

        // Uses the decoded count property and returns -1 when fromIndex reaches it. A negative
        // fromIndex counts back from the end, and a match is an element whose equality evaluation
        // returns the context's true value by reference.
        int length = (int)target[StringDecoder2.GetString(1580726757)].AsDouble();
        if (length == 0)
        {
            return GetSource().GetTextContent().CreateNumber(-1d);
        }

        int fromIndex = 0;
        if (args.Length > 1)
        {
            fromIndex = Convert.ToInt32(args[1].AsDouble());
        }
        if (fromIndex >= length)
        {
            return GetSource().GetTextContent().CreateNumber(-1d);
        }

        Operand search = args[0];
        int index = fromIndex >= 0 ? fromIndex : length - Math.Abs(fromIndex);

        for (; index < length; index++)
        {
            Operand value = null;
            if (target.TryGetValue(index.ToString(), out value)
                && ReferenceEquals(Operand.EvaluateEquality(GetSource(), value, search), GetSource().GetStyleSheet().CreateTrue()))
            {
                return GetSource().GetTextContent().CreateNumber(index);
            }
        }
        return GetSource().GetTextContent().CreateNumber(-1d);
    }

    public Operand ForEach(ScriptValue target, Operand[] args)
    {
        // The first argument must exist and carry the decoded label, or an ErrorInfoException
        // built from the context's first child is thrown.
        if (args.Length == 0)
        {
            ScriptObject errors = GetSource().GetFirstChild();
            throw new ErrorInfoException(errors.BuildOptions(
                StringDecoder2.GetString(1580888552) + (target == null ? null : target.ToString()) + StringDecoder2.GetString(1580888449)));
        }

        if (args[0].GetLabel() != StringDecoder2.GetString(1580461394))
        {
            ScriptObject errors = GetSource().GetFirstChild();
            throw new ErrorInfoException(errors.BuildOptions(
                (target == null ? null : target.ToString()) + StringDecoder2.GetString(1580888470)));
        }

        PropertySpec callback = (PropertySpec)args[0];
        // The receiver defaults to the source as a VariableScope and is replaced by a
        // VariableScope second argument. In Strict mode, an EmptyValue or NullSource second
        // argument replaces it through an as cast.
        VariableScope thisArg = GetSource() as VariableScope;

        if (args.Length > 1)
        {
            if (args[1] is VariableScope)
            {
                thisArg = (VariableScope)args[1];
            }
            else if (GetSource().Matches(ElementFilter.Strict))
            {
                if (args[1] is EmptyValue || args[1] is NullSource)
                {
                    thisArg = args[1] as VariableScope;
                }
            }
        }

        SparseArray array = (SparseArray)target;
        // target must be a SparseArray for the cast above. EntryCount is reread every pass, so a
        // callback that changes the count changes the number of calls, each given the element,
        // index and array.
        for (int index = 0; index < array.EntryCount(); index++)
        {
            NumericLiteral position = GetSource().GetTextContent().CreateNumber(index);
            GetSource().GetDocumentType().Invoke(callback, thisArg, new Operand[] { array[position], position, array });
        }
        return EmptyValue.Instance;
    }
}
