/*
 * Implements built-in array methods for a script engine, one callable node per method. The name
 * given to the constructor chooses, in RegisterVisitor, which operation runs on the target, and
 * the result goes to the execution context before it is returned. Elements sit under decimal
 * string keys. As used here, __n9e9011ff93bbe847b758115b reads the length,
 * __n6c269f78857614887c88ff21 sets it, __n3b5166d32b06a5a2157e6853 tests and reads a key, and
 * __n302c72b5b9d02d7871f7fb1a deletes one. Deleting a key keeps a hole in place when elements
 * move. New arrays come from cnog(), and numbers come from CreateNumber.
 */
using System;
using System.Collections.Generic;

internal sealed class ArrayBuiltins : NamedListNode
{
    IPageContext2 context;
    public ArrayBuiltins(IPageContext2 context, string name, ScriptValue prototype)
        : base(prototype)
    {
        SetName(name);
        this.context = context;
    }

    BoundValue GetLength(ScriptValue array)
    {
        return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)array.__n9e9011ff93bbe847b758115b());
    }

    BoundValue SetLength(ScriptValue array, BoundValue[] args)
    {
        // The double is truncated to set the length, but the argument is returned unchanged, so
        // 3.7 sets length 3 and returns 3.7.
        array.__n6c269f78857614887c88ff21((int)args[0].GetDoubleValue());
        return args[0];
    }

    public BoundValue MapValues(MatchResult source, BoundValue[] args)
    {
        // Calls each element's member named by the same string that selects this operation in
        // RegisterVisitor, with the element as receiver and the given args, and stores GetParent()
        // at the same index. Elements where pao.dyhs is true, or whose member is not a
        // NamedListNode, get the value of cshd() instead.
        MatchResult map = this.context.__n0468539c11dec156b12fb04b().cnog();
        for (int i = 0; i < source.__n9e9011ff93bbe847b758115b(); i++)
        {
            ConfigContext pair = (ConfigContext)source[i.ToString()];
            if (pao.dyhs(pair))
                map[i.ToString()] = (BoundValue)this.context.__na956670246d1e3f9804218be().cshd();
            else
            {
                NamedListNode func = pair[StringTable5.Lookup(-844386471)] as NamedListNode;
                if (func != null)
                {
                    this.context.__n3eee5ba93e55e1983bb70178().Invoke(func, pair, args);
                    map[i.ToString()] = this.context.__n3eee5ba93e55e1983bb70178().GetParent();
                }
                else
                {
                    map[i.ToString()] = (BoundValue)this.context.__na956670246d1e3f9804218be().cshd();
                }
            }
        }
        // The result is built by cshd from the string form of the collected map, not from the map
        // object.
        return this.context.__na956670246d1e3f9804218be().cshd(map.ToString());
    }

    public BoundValue ApplyEach(MatchResult source, BoundValue[] args)
    {
        MatchResult map = this.context.__n0468539c11dec156b12fb04b().cnog();
        for (int i = 0; i < source.__n9e9011ff93bbe847b758115b(); i++)
        {
            ConfigContext pair = (ConfigContext)source[i.ToString()];
            // Unlike MapValues, there is no pao.dyhs test and no fallback. A member of another
            // type makes the cast throw InvalidCastException, as does an element that is not a
            // ConfigContext.
            this.context.__n3eee5ba93e55e1983bb70178().Invoke((NamedListNode)pair[StringTable5.Lookup(-844386454)], pair, args);
            map[i.ToString()] = this.context.__n3eee5ba93e55e1983bb70178().GetParent();
        }
        return this.context.__na956670246d1e3f9804218be().cshd(map.ToString());
    }

    public BoundValue CallWith(ScriptValue target, BoundValue[] args)
    {
        return ((MatchResult)target).ckmi(this.context, args);
    }

    public BoundValue CallWithThis(ScriptValue target, BoundValue[] args)
    {
        // Passes only the first argument, or UndefinedValue.Instance when there is none; any
        // further arguments are ignored.
        return ((MatchResult)target).ckmj(this.context, (args.Length <= 0) ? UndefinedValue.Instance : args[0]);
    }

    public static BoundValue Pop(ScriptValue array, BoundValue[] args)
    {
        uint length = Convert.ToUInt32(array.__n9e9011ff93bbe847b758115b());
        // An empty array returns UndefinedValue.Instance unchanged. For length 3, key "2" is read,
        // deleted, and the length set to 2.
        if (length == 0)
            return UndefinedValue.Instance;
        uint index = length - 1;
        string key = index.ToString();
        BoundValue element = array[key];
        array.__n302c72b5b9d02d7871f7fb1a(key);
        array.__n6c269f78857614887c88ff21(array.__n9e9011ff93bbe847b758115b() - 1);
        return element;
    }

    public BoundValue PushAll(ConfigContext array, BoundValue[] args)
    {
        // The count comes from the property named by this lookup, not the length accessor, and
        // each item is stored under a number key. Pushing a and b onto length 2 fills 2 and 3 and
        // returns 4.
        int length = (int)array[StringTable5.Lookup(-844736312)].GetDoubleValue();
        foreach (BoundValue item in args)
        {
            array[(BoundValue)this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)length)] = item;
            length += 1;
        }
        return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)length);
    }

    public static BoundValue Reverse(ScriptValue array, BoundValue[] args)
    {
        int length = array.__n9e9011ff93bbe847b758115b();
        int half = length / 2;
        int i = 0;
        // Walks only the first half, pairing i with length - 1 - i. For length 5 it swaps 0 with 4
        // and 1 with 3 and leaves 2 alone.
        while (i != half)
        {
            string text = (length - i - 1).ToString();
            string key = i.ToString();
            BoundValue front, back;
            // Both ends are read before either is written, so the swap loses nothing, and a hole
            // on one side becomes a hole on the other.
            bool gotFront = array.__n3b5166d32b06a5a2157e6853(key, out front);
            bool gotBack = array.__n3b5166d32b06a5a2157e6853(text, out back);
            if (gotFront)
                array[text] = front;
            else
                array.__n302c72b5b9d02d7871f7fb1a(text);
            if (gotBack)
                array[key] = back;
            else
                array.__n302c72b5b9d02d7871f7fb1a(key);
            i++;
        }
        return array;
    }

    public static BoundValue Shift(ConfigContext array, BoundValue[] args)
    {
        int i, previous;
        int last;
        string text;
        string key;
        if (array.__n9e9011ff93bbe847b758115b() == 0)
            return UndefinedValue.Instance;
        BoundValue first = array[0.ToString()];
        // Each element moves down one key, and a missing source key deletes the destination. The
        // last key is then deleted and the length drops by one, so [a, b, c] returns a and leaves
        // [b, c].
        for (i = 1; i < array.__n9e9011ff93bbe847b758115b(); i++)
        {
            BoundValue item;
            key = i.ToString();
            previous = i - 1;
            text = previous.ToString();
            if (array.__n3b5166d32b06a5a2157e6853(key, out item))
                array[text] = item;
            else
                array.__n302c72b5b9d02d7871f7fb1a(text);
        }
        last = array.__n9e9011ff93bbe847b758115b() - 1;
        array.__n302c72b5b9d02d7871f7fb1a(last.ToString());
        array.__n6c269f78857614887c88ff21(array.__n9e9011ff93bbe847b758115b() - 1);
        return first;
    }

    public BoundValue Slice(ScriptValue array, BoundValue[] args)
    {
        // args[0] is required; with no arguments the indexing throws IndexOutOfRangeException.
        int start = (int)args[0].GetDoubleValue();
        int end = array.__n9e9011ff93bbe847b758115b();
        if (args.Length > 1)
            end = (int)args[1].GetDoubleValue();
        // Negative bounds count from the end, and both are capped at the length. For length 5,
        // slice(-2) copies indices 3 and 4, and slice(1, -1) copies 1 to 3. If end is not past
        // start, nothing is copied.
        if (start < 0)
            start = Math.Max(start + array.__n9e9011ff93bbe847b758115b(), 0);
        if (end < 0)
            end += array.__n9e9011ff93bbe847b758115b();
        if (start > array.__n9e9011ff93bbe847b758115b())
            start = array.__n9e9011ff93bbe847b758115b();
        if (end > array.__n9e9011ff93bbe847b758115b())
            end = array.__n9e9011ff93bbe847b758115b();
        MatchResult arr = this.context.__n0468539c11dec156b12fb04b().cnog();
        for (int i = start; i < end; i++)
        {
            BoundValue[] items = new BoundValue[1];
            items[0] = array[(BoundValue)this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)i)];
            // Copies go through PushAll, so each lands at the result's current length, and a hole
            // in the source is read through the indexer like any other index.
            this.PushAll(arr, items);
        }
        return arr;
    }

    public BoundValue SortItems(ScriptValue array, BoundValue[] args)
    {
        // Zero or one element returns the same array at once, without calling the comparator.
        if (array.__n9e9011ff93bbe847b758115b() <= 1)
            return array;
        NamedListNode comparator = null;
        if (args.Length > 0)
            comparator = args[0] as NamedListNode;
        List<BoundValue> list = new List<BoundValue>();
        // Elements are copied out by index, sorted in a List and written back, so the returned
        // array is the one passed in. List.Sort is not stable, so equal elements may change order.
        int length = (int)array[StringTable5.Lookup(-844736312)].GetDoubleValue();
        for (int i = 0; i < length; i++)
        {
            list.Add(array[i.ToString()]);
        }
        if (comparator == null)
            comparator = new ComparisonOperator(this.context);
        try
        {
            list.Sort(new ago(this.context.__n3eee5ba93e55e1983bb70178(), comparator));
        }
        catch (Exception e)
        {
            // List.Sort wraps an exception from the comparer in InvalidOperationException. A
            // ReadOnlyException underneath is rethrown on its own, and anything else is rethrown
            // as caught.
            if (e.InnerException is ReadOnlyException) throw e.InnerException;
            throw;
        }
        for (int i = 0; i < length; i++)
        {
            array[i.ToString()] = list[i];
        }
        return array;
    }

    /// <summary>
    /// Needs a start argument; a missing delete-count deletes to the end, and any further arguments
    /// are inserted. A negative start counts from the end, with a floor of 0, and delete-count is
    /// clamped to 0..length - start.
    /// For example, length 5 with splice(-2, 9) gives start 3 and deletes 2.
    /// </summary>
    public BoundValue Splice(ScriptValue array, BoundValue[] args)
    {
        MatchResult removed = this.context.__n0468539c11dec156b12fb04b().cnog();
        int start = Convert.ToInt32(args[0].GetDoubleValue());
        int actualStart = (start < 0) ? Math.Max(array.__n9e9011ff93bbe847b758115b() + start, 0) : Math.Min(start, array.__n9e9011ff93bbe847b758115b());
        int deleteCount = Math.Min(Math.Max((args.Length > 1) ? Convert.ToInt32(args[1].GetDoubleValue()) : array.__n9e9011ff93bbe847b758115b(), 0), array.__n9e9011ff93bbe847b758115b() - actualStart);
        int length = array.__n9e9011ff93bbe847b758115b();
        for (int i = 0; i < deleteCount; i++)
        {
            int index = actualStart + i;
            string key = index.ToString();
            BoundValue val = null;
            if (array.__n3b5166d32b06a5a2157e6853(key, out val))
            {
                // Removed values keep their offset from actualStart in the result, and holes in
                // the deleted range are simply not added.
                removed.ckme(i, val);
            }
        }
        List<BoundValue> list = new List<BoundValue>();
        for (int i = 0; i < args.Length; i++)
        {
            list.Add(args[i]);
        }
        // Drops the start and delete-count arguments, leaving only the items to insert.
        list.RemoveAt(0);
        if (list.Count > 0)
            list.RemoveAt(0);
        // With fewer inserts than deletions, the tail moves left, front to back. For length 5 and
        // splice(1, 2, x), keys 3 and 4 move to 2 and 3, key 4 is deleted, the length becomes 4,
        // and x goes to 1, giving [0, x, 3, 4].
        if (list.Count < deleteCount)
        {
            for (int j = actualStart; j < length - deleteCount; j++)
            {
                BoundValue val = null;
                int from = j + deleteCount;
                string key = from.ToString();
                int to = j + list.Count;
                string key2 = to.ToString();
                if (array.__n3b5166d32b06a5a2157e6853(key, out val))
                {
                    array[key2] = val;
                }
                else
                {
                    array.__n302c72b5b9d02d7871f7fb1a(key2);
                }
            }
            for (int k = array.__n9e9011ff93bbe847b758115b(); k > length - deleteCount + list.Count; k--)
            {
                array.__n302c72b5b9d02d7871f7fb1a((k - 1).ToString());
            }
            array.__n6c269f78857614887c88ff21(length - deleteCount + list.Count);
        }
        else
        {
            // Otherwise the tail moves right, back to front, so no element is overwritten before
            // it moves. For length 3 and splice(1, 0, a, b), key 2 goes to 4 and key 1 to 3, then
            // a and b fill 1 and 2.
            for (int j = length - deleteCount; j > actualStart; j--)
            {
                BoundValue val = null;
                int from = j + deleteCount - 1;
                string key = from.ToString();
                string key2 = (j + list.Count - 1).ToString();
                if (array.__n3b5166d32b06a5a2157e6853(key, out val))
                {
                    array[key2] = val;
                }
                else
                {
                    array.__n302c72b5b9d02d7871f7fb1a(key2);
                }
            }
        }
        for (int k = 0; k < list.Count; k++)
        {
            array[(actualStart + k).ToString()] = list[k];
        }
        return removed;
    }

    public BoundValue Unshift(ScriptValue array, BoundValue[] args)
    {
        // Shifts from the top down so each element moves up by args.Length before anything lands
        // on its key. For length 2 and unshift(a), key 1 goes to 2 and key 0 to 1, then a fills 0.
        for (int i = array.__n9e9011ff93bbe847b758115b(); i > 0; i--)
        {
            BoundValue val = null;
            string key = (i - 1).ToString();
            string key2 = (i + args.Length - 1).ToString();
            if (array.__n3b5166d32b06a5a2157e6853(key, out val))
            {
                array[key2] = val;
            }
            else
            {
                array.__n302c72b5b9d02d7871f7fb1a(key2);
            }
        }
        for (int j = 0; j < args.Length; j++)
        {
            array[j.ToString()] = args[j];
        }
        return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)array.__n9e9011ff93bbe847b758115b());
    }

    public BoundValue IndexOf(ScriptValue array, BoundValue[] args)
    {
        if (args.Length == 0)
            return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
        int length = (int)array[StringTable5.Lookup(-844736312)].GetDoubleValue();
        if (length == 0)
            return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
        int fromIndex = 0;
        // Convert.ToInt32 rounds to the nearest integer, halves to even, rather than truncating,
        // so a fromIndex of 1.5 starts at 2.
        if (args.Length > 1)
            fromIndex = Convert.ToInt32(args[1].GetDoubleValue());
        if (fromIndex >= length)
            return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
        BoundValue val = args[0];
        // A negative fromIndex counts back from the end, so -2 on length 5 starts at 3.
        for (int j = ((fromIndex >= 0) ? fromIndex : (length - Math.Abs(fromIndex))); j < length; j++)
        {
            BoundValue item = null;
            // Matching compares string forms, so values of different types whose ToString results
            // agree count as equal; holes are skipped.
            if (array.__n3b5166d32b06a5a2157e6853(j.ToString(), out item) && item.ToString() == val.ToString())
            {
                return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)j);
            }
        }
        return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
    }

    public BoundValue LastIndexOf(ScriptValue array, BoundValue[] args)
    {
        if (args.Length == 0)
            return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
        int length = array.__n9e9011ff93bbe847b758115b();
        if (length == 0)
            return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
        int fromIndex = length;
        if (args.Length > 1)
            fromIndex = Convert.ToInt32(args[1].GetDoubleValue());
        BoundValue val = args[0];
        // The start is capped at length - 1, and a negative fromIndex counts from the end; the
        // scan then runs down to 0. With no fromIndex it begins at the last element.
        for (int j = ((fromIndex < 0) ? (length - Math.Abs(fromIndex)) : Math.Min(fromIndex, length - 1)); j >= 0; j--)
        {
            BoundValue item = null;
            if (array.__n3b5166d32b06a5a2157e6853(j.ToString(), out item) && item.ToString() == val.ToString())
            {
                return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber((double)j);
            }
        }
        return this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(-1.0);
    }

    public override BoundValue RegisterVisitor(IExecutionContext executionContext, ConfigContext target, BoundValue[] args)
    {
        BoundValue val;
        // The name is compared with each looked-up string in turn; a name matching none of them
        // throws eyz.
        if (GetName() == StringTable5.Lookup(-844386645))
        {
            // Most targets are cast with as, so a target of the wrong type reaches the operation
            // as null; PushAll and Shift take the ConfigContext directly.
            val = this.GetLength(target as ScriptValue);
        }
        else if (GetName() == StringTable5.Lookup(-844386399))
        {
            val = this.SetLength(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844386471))
        {
            val = this.MapValues(target as MatchResult, args);
        }
        else if (GetName() == StringTable5.Lookup(-844386454))
        {
            val = this.ApplyEach(target as MatchResult, args);
        }
        else if (GetName() == StringTable5.Lookup(-845033092))
        {
            val = this.CallWith(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844424952))
        {
            val = this.CallWithThis(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844779475))
        {
            val = ArrayBuiltins.Pop(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844424416))
        {
            val = this.PushAll(target, args);
        }
        else if (GetName() == StringTable5.Lookup(-844986838))
        {
            val = ArrayBuiltins.Reverse(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844386555))
        {
            val = ArrayBuiltins.Shift(target, args);
        }
        else if (GetName() == StringTable5.Lookup(-845016196))
        {
            val = this.Slice(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-845007701))
        {
            val = this.SortItems(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844386551))
        {
            val = this.Splice(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844386532))
        {
            val = this.Unshift(target as ScriptValue, args);
        }
        else if (GetName() == StringTable5.Lookup(-844386514))
        {
            val = this.IndexOf(target as ScriptValue, args);
        }
        else
        {
            if (!(GetName() == StringTable5.Lookup(-844386512)))
            {
                throw new eyz(StringTable5.Lookup(-844386384));
            }
            val = this.LastIndexOf(target as ScriptValue, args);
        }
        executionContext.Resolve(val);
        return val;
    }

    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-844388269), this.GetName());
    }
}
