/*
 * Supplies several small classes used by a scripting and text layer. ValueNode2 reads descriptive
 * strings and a style kind from the object that FontSet returns. ItemList5 is a list wrapper that
 * passes every operation to an inner collection. ArrayLibrary is a script-callable function
 * object: Bind picks one array operation by comparing the object's name, and each operation works
 * on arrays stored as values keyed by decimal index strings, with EntryCount as the length.
 * TextDefaults returns fixed metadata strings, and ChainLink2 is a node in a chain of integer
 * key-to-value lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Each string member casts FontSet() to TextRun6, so a FontSet result of any other type throws
/// InvalidCastException. The context accessors and the glyph members are not backed by data.
/// </summary>
internal sealed class ValueNode2 : MetadataProvider3
{
    
    /// <summary>
    /// Every call throws NotSupportedError, whereas SetContext accepts a context and discards it.
    /// </summary>
    [SpecialName]
    internal override RenderState10 GetContext()
    {
        throw new NotSupportedError(StringDecoder2.GetString(1580472564));
    }
    
    [SpecialName]
    internal override void SetContext(RenderState10 context)
    {
    }
    
    [SpecialName]
    public override IObjectTable Encoding()
    {
        return base.Encoding();
    }
    
    [SpecialName]
    public override string Subject()
    {
        return ((TextRun6)FontSet()).GetFaceName();
    }
    
    [SpecialName]
    public override string Author()
    {
        return ((TextRun6)FontSet()).GetFamilyName();
    }
    
    [SpecialName]
    public override string Title()
    {
        return ((TextRun6)FontSet()).GetCopyright();
    }
    
    [SpecialName]
    public override ElementKind6 Kind()
    {
        return ComputeKind();
    }
    
    /// <summary>
    /// Encoding() is called twice, once for the null test and once for the cast. The result is the
    /// entry count of the CharacterMap's table, or 0 when there is no encoding.
    /// </summary>
    [SpecialName]
    public override int Depth()
    {
        if ((Encoding()) != null)
        
            return ((CharacterMap)Encoding()).GetTable().GetCount();
        else
            return 0;
    }
    
    /// <summary>
    /// Both GetGlyphShape overloads and GetItems throw the same NotSupportedError as GetContext.
    /// </summary>
    public override ShapeContainer GetGlyphShape(string name)
    {
        throw new NotSupportedError(StringDecoder2.GetString(1580472564));
    }
    
    public override ShapeContainer GetGlyphShape(GlyphInfo glyph)
    {
        throw new NotSupportedError(StringDecoder2.GetString(1580472564));
    }
    
    public override GlyphInfo[] GetItems()
    {
        throw new NotSupportedError(StringDecoder2.GetString(1580472564));
    }
    
    private ElementKind6 ComputeKind()
    {
        ElementKind6 kind = ElementKind6.None;
        string text = ((TextRun6)FontSet()).GetCopyright();
        double ascender = ((TextRun6)FontSet()).GetAscender();
        if (text != null)
        {
            string lower;
            // ToLower uses the current culture, so substring matching can depend on the machine's
            // locale.
            lower = (text).ToLower();
            if (lower.IndexOf(StringDecoder2.GetString(1580697670)) != -1)
            {
                kind |= ElementKind6.Bold;
            }
            if (ascender != 0 || lower.IndexOf(StringDecoder2.GetString(1580697696)) != -1 || lower.IndexOf(StringDecoder2.GetString(1580669411)) != -1)
            {
                kind |= ElementKind6.Italic;
            }
        }
        // Regular stands in only when no flag was set; Bold or Italic results never include
        // Regular.
        if (kind == ElementKind6.None)
        kind = ElementKind6.Regular;
        return kind;
    }
}

/// <summary>
/// Implements IList&lt;T&gt; by delegating every member to a private collection. GetItem and the
/// indexer getter return the same element, and out-of-range indexes throw from the inner
/// collection.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
        internal class ItemList5<T> : ItemList18<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable where T : TreeNode18
    {
        /// <summary>
        /// A default-constructed Collection&lt;T&gt; is writable, so IsReadOnly reports false
        /// unless this field changes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IList<T> items = (IList<T>)new Collection<T>();

        public ItemList5()
        {
        }

        public T this[int index]
        {
            
            get
            {
                return items[index];
            }
            
            set
            {
                items[index] = value;
            }
        }

        
        public override int Count
        {
            
            get
            {
                return items.Count;
            }
        }
        
        public override IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }
        
        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }
        
        public void Insert(int index, T item)
        {
            items.Insert(index, item);
        }
        
        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }
        
        public void Add(T item)
        {
            items.Add(item);
        }
        
        public void Clear()
        {
            items.Clear();
        }
        
        public bool Contains(T item)
        {
            return items.Contains(item);
        }
        
        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }
        
        public bool Remove(T item)
        {
            return items.Remove(item);
        }
        
        public bool IsReadOnly
        {
            
            get
            {
                return items.IsReadOnly;
            }
        }
        
        public override T GetItem( int index )
        {
            return items[index];
        }
    }

/// <summary>
/// One instance exists per operation name. Bind dispatches on GetName(), and each operation reads
/// and writes entries by index string. A missing key is a hole, which the moving operations keep by
/// deleting the destination key.
/// </summary>
internal sealed class ArrayLibrary : PropertySpec
{
    /// <summary>
    /// Supplies the factories used throughout. GetTextContent creates numbers, GetDomImplementation
    /// creates strings, GetCanvas creates arrays, and GetDocumentType invokes callbacks and holds
    /// their result.
    /// </summary>
    private IRenderContext3 renderContext;
    public ArrayLibrary( IRenderContext3 context, string name, ScriptValue prototype )
    : base( prototype )
    {
        SetName(name);
        renderContext = context;
    }
    private Operand GetLength( ScriptValue target )
    {
        return renderContext.GetTextContent().CreateNumber((double) target.EntryCount());
    }
    /// <summary>
    /// The double is truncated by the int cast, so 3.9 sets the count to 3. The returned value is
    /// the original argument, not the stored count, and args must hold at least one element.
    /// </summary>
    private Operand SetLength( ScriptValue target, Operand[] args )
    {
        target.SetEntryCount( ((int) args[0].AsDouble()) );
        return args[0];
    }
    /// <summary>
    /// For each index, the element is looked up as a VariableScope and a property with a decoded
    /// name is fetched from it. When that property is a PropertySpec, it is invoked with the
    /// element as this and Map's own args. Empty elements and elements without the callback get an
    /// empty string. The caller receives a string built from the result array, not the array
    /// itself.
    /// </summary>
    public Operand Map( SparseArray array, Operand[] args )
    {
        SparseArray result = (SparseArray) renderContext.GetCanvas().CreateArray();
        for (int index = 0; index < array.EntryCount(); index++)
        {
            VariableScope element = (VariableScope) array[ index.ToString() ];
            if (ValueChecks.IsEmpty(element))
            {
                result[ index.ToString() ] = (Operand) renderContext.GetDomImplementation().CreateString();
                continue;
            }
            PropertySpec callback = element[StringDecoder2.GetString(1580888417)] as PropertySpec;
            if (callback != null)
            {
                renderContext.GetDocumentType().Invoke( callback, element, args );
                result[ index.ToString() ] = (Operand) renderContext.GetDocumentType().GetResult();
            }
            else
            result[ index.ToString() ] = (Operand) renderContext.GetDomImplementation().CreateString();
        }
        return renderContext.GetDomImplementation().CreateString(result.ToString());
    }
    /// <summary>
    /// Unlike Map, this has no empty or missing check. A property value that is not a PropertySpec
    /// makes the cast throw InvalidCastException.
    /// </summary>
    public Operand ForEach( SparseArray array, Operand[] args )
    {
        SparseArray result = (SparseArray) renderContext.GetCanvas().CreateArray();
        int index = 0;
        for (; index < array.EntryCount(); index++)
        {
            VariableScope element = (VariableScope) array[ index.ToString() ];
            renderContext.GetDocumentType().Invoke( (PropertySpec) element[StringDecoder2.GetString(1580888438)], element, args );
            result[ index.ToString() ] = (Operand) renderContext.GetDocumentType().GetResult();
        }
        return renderContext.GetDomImplementation().CreateString(result.ToString());
    }
    /// <summary>
    /// Filter is implemented as the target's Concat with the given args.
    /// </summary>
    public Operand Filter( ScriptValue target, Operand[] args )
    {
        return ((SparseArray) target).Concat(renderContext, args);
    }
    /// <summary>
    /// Reduce is implemented as Join, using EmptyValue.Instance as the separator when no argument
    /// is passed.
    /// </summary>
    public Operand Reduce( ScriptValue target, Operand[] args )
    {
        return ((SparseArray) target).Join(renderContext, (( args.Length == 0 ) ? EmptyValue.Instance : args[0]));
    }
    /// <summary>
    /// Convert.ToUInt32 throws OverflowException if EntryCount is negative. For a count of 3, key
    /// "2" is read and deleted and the count becomes 2. An empty array returns EmptyValue.Instance
    /// unchanged.
    /// </summary>
    public static Operand Pop( ScriptValue target, Operand[] args )
    {
        uint length = System.Convert.ToUInt32((target.EntryCount()));
        if (length == 0)
        return EmptyValue.Instance;
        uint lastIndex = length - 1;
        string key = lastIndex.ToString();
        Operand last = (Operand) target[ key ];
        target.Delete( key );
        target.SetEntryCount( (target.EntryCount()) - 1 );
        return last;
    }
    /// <summary>
    /// The starting length comes from a named property read as a number, and keys are number
    /// operands rather than strings. For length 2 and two arguments, items land at 2 and 3 and 4 is
    /// returned. The count is not set here directly.
    /// </summary>
    public Operand Push( VariableScope target, Operand[] args )
    {
        int length = (int) target[ StringDecoder2.GetString(1580726757) ].AsDouble();
        foreach (Operand item in args)
        {
            target[ (Operand) renderContext.GetTextContent().CreateNumber((double) length) ] = item;
            length++;
        }
        return renderContext.GetTextContent().CreateNumber((double) length);
    }
    /// <summary>
    /// Swaps mirrored pairs up to the middle. For length 5, half is 2, so 0↔4 and 1↔3 swap and 2
    /// stays put. Both values are read before either write, so neither write overwrites a value
    /// still needed.
    /// </summary>
    public static Operand Reverse( ScriptValue target, Operand[] args )
    {
        int lower;
        string upperKey;
        string lowerKey;
        int length = target.EntryCount();
        int half = length / 2;
        for (lower = 0; lower != half; lower++)
        {
            upperKey = (length - lower - 1).ToString();
            lowerKey = lower.ToString();
            Operand lowerValue = null;
            Operand upperValue = null;
            bool hasLower = target.TryGetValue( lowerKey, out lowerValue );
            bool hasUpper = target.TryGetValue( upperKey, out upperValue );
            if (hasLower)
            {
                target[ upperKey ] = lowerValue;
            }
            else {
                target.Delete( upperKey );
            }
            if (hasUpper)
            {
                target[ lowerKey ] = upperValue;
            }
            else {
                target.Delete( lowerKey );
            }
        }
        return target;
    }
    /// <summary>
    /// For [a,b,c], a is returned, keys 1 and 2 move down to 0 and 1, key "2" is deleted, and the
    /// count drops to 2. A hole at a source position becomes a deletion at its destination.
    /// </summary>
    public static Operand Shift( VariableScope target, Operand[] args )
    {
        int index = default;
        if (target.EntryCount() == 0)
        return EmptyValue.Instance;
        Operand first = (Operand) target[ (index = 0).ToString() ];
        string fromKey;
        string toKey;
        int position;
        for (position = 1; position < target.EntryCount(); position++)
        {
            Operand value = null;
            fromKey = position.ToString();
            toKey = (index = position - 1).ToString();
            if (target.TryGetValue( fromKey, out value ))
            {
                target[ toKey ] = value;
            }
            else {
                target.Delete( toKey );
            }
        }
        target.Delete( (index = (target.EntryCount()) - 1).ToString() );
        target.SetEntryCount( (index = target.EntryCount()) - 1 );
        return first;
    }
    /// <summary>
    /// args[0] is required. For length 5 with start -2, start becomes 3 and end stays 5, copying
    /// indexes 3 and 4. An end still negative after adding the length leaves the loop with nothing
    /// to copy.
    /// </summary>
    public Operand Slice( ScriptValue target, Operand[] args )
    {
        int start = (int) args[0].AsDouble();
        int end = target.EntryCount();
        if (args.Length > 1)
        {
            end = (int) args[1].AsDouble();
        }
        // Negative bounds count back from the end. A start still negative after this adjustment is
        // floored at 0.
        if (start < 0)
        start = System.Math.Max(start + target.EntryCount(), 0);
        if (end < 0)
        end += target.EntryCount();
        if (start > target.EntryCount())
        start = target.EntryCount();
        if (end > target.EntryCount())
        end = target.EntryCount();
        SparseArray result = (SparseArray) renderContext.GetCanvas().CreateArray();
        for (int index = start; index < end; index++)
        Push( result, new Operand[]{ target[ (Operand) renderContext.GetTextContent().CreateNumber((double) index) ] } );
        return result;
    }
    /// <summary>
    /// Arrays with zero or one entry are returned without calling the comparer. A first argument
    /// that is not a PropertySpec is ignored, and a ComparisonFunction is used instead.
    /// </summary>
    public Operand Sort( ScriptValue target, Operand[] args )
    {
        if (target.EntryCount() <= 1)
        return target;
        PropertySpec comparer = null;
        if (args.Length > 0)
        {
            comparer = args[0] as PropertySpec;
        }
        int index;
        int position;
        System.Collections.Generic.List<Operand> values = new System.Collections.Generic.List<Operand>();
        // Values are copied out by key for the length read from the named property, sorted in a
        // List, then written back to the same keys.
        int length = (int) target[ StringDecoder2.GetString(1580726757) ].AsDouble();
        for (position = 0; position < length; position++)
        {
            values.Add( target[ position.ToString() ] );
        }
        if (comparer == null)
        comparer = new ComparisonFunction(renderContext);
        try
        {
            // List.Sort wraps a comparer's exception in InvalidOperationException, so a
            // ScopeException raised by the script comparer is unwrapped and rethrown by itself.
            // Any other exception is rethrown unchanged.
            values.Sort( new SortComparer(renderContext.GetDocumentType(), comparer) );
        }
        catch (System.Exception ex)
        {
            if (ex.InnerException is ScopeException)
            throw ex.InnerException;
            throw;
        }
        for (index = 0; index < length; index++)
        {
            target[ index.ToString() ] = values[index];
        }
        return target;
    }
    public Operand Splice( ScriptValue target, Operand[] args )
    {
        SparseArray removed = (SparseArray) renderContext.GetCanvas().CreateArray();
        int requestedStart = System.Convert.ToInt32((args[0].AsDouble()));
        // A negative start counts from the end with a floor of 0, and a positive start is capped
        // at the length. deleteCount defaults to the whole length and is clamped to between 0 and
        // the entries after start.
        int start = ((requestedStart < 0) ? (System.Math.Max((target.EntryCount()) + requestedStart, 0)) : (System.Math.Min(requestedStart, target.EntryCount())));
        int deleteCount = (int) (System.Math.Min(System.Math.Max(((args.Length > 1) ? System.Convert.ToInt32(args[1].AsDouble()) : target.EntryCount()), 0), (target.EntryCount()) - start));
        int length = (target.EntryCount());
        int offset;
        // Removed values are stored at offsets from 0 in the returned array, and holes in the
        // deleted range stay holes there.
        for (offset = 0; offset < deleteCount; offset++)
        {
            int index = start + offset;
            string key = index.ToString();
            Operand value = null;
            if (target.TryGetValue( key, out value ))
            removed.SetAt( (int) offset, value );
        }
        System.Collections.Generic.List<Operand> items = new System.Collections.Generic.List<Operand>();
        int argIndex;
        for (argIndex = 0; argIndex < args.Length; argIndex++)
        {
            items.Add( args[argIndex] );
        }
        // The first two arguments are the start and the delete count, so they are dropped and only
        // the items to insert remain.
        items.RemoveAt( 0 );
        if (items.Count > 0)
        items.RemoveAt( 0 );
        // Example: [a,b,c,d,e] spliced with (1, 2, x) gives start 1, deleteCount 2 and one item.
        // Keys 3 and 4 move down to 2 and 3, key "4" is deleted, the count becomes 4, and x is
        // written at 1, giving [a,x,d,e].
        if (items.Count < deleteCount)
        {
            for (int from = start; from < length - deleteCount; from++)
            {
                Operand value = null;
                int index = from + deleteCount;
                string sourceKey = index.ToString();
                index = from + items.Count;
                string targetKey = index.ToString();
                if (target.TryGetValue( sourceKey, out value ))
                {
                    target[ targetKey ] = value;
                }
                else {
                    target.Delete( targetKey );
                }
            }
            int count = (target.EntryCount())
            ;
            int position;
            // Deletes the leftover keys at the top, from the current count down to the new length,
            // before the count is lowered.
            for (position = count; position > length - deleteCount + items.Count; position--)
            {
                int index = position - 1;
                ScriptValue array = target;
                array.Delete( index.ToString() );
            }
            target.SetEntryCount( (length - deleteCount + items.Count) );
        }
        else {
            // When items outnumber the deleted entries, the tail moves up. Walking from the
            // highest index down reads each source before any write lands on it. This branch does
            // not set the count itself.
            for (int from = length - deleteCount; from > start; from--)
            {
                Operand value = null;
                string targetKey;
                int index = from + deleteCount - 1;
                string sourceKey = index.ToString();
                index = from + items.Count - 1;
                targetKey = index.ToString();
                if (target.TryGetValue( sourceKey, out value ))
                {
                    target[ targetKey ] = value;
                }
                else {
                    target.Delete( targetKey );
                }
            }
        }
        for (int itemIndex = 0; itemIndex < items.Count; itemIndex++)
        {
            target[ (start + itemIndex).ToString() ] = items[itemIndex];
        }
        return removed;
    }
    /// <summary>
    /// Existing entries move up by args.Length, starting at the top, so no value is overwritten
    /// before it moves. Then the arguments fill keys 0 onward. For [a,b] with one argument x, 1
    /// moves to 2, 0 moves to 1, and x goes to 0. The return value is EntryCount as it stands after
    /// the writes.
    /// </summary>
    public Operand Unshift( ScriptValue target, Operand[] args )
    {
        int index;
        int position;
        for (index = target.EntryCount(); index > 0; index--)
        {
            Operand value = null;
            int shifted = index - 1;
            string sourceKey = shifted.ToString();
            shifted = index + (args.Length) - 1;
            string targetKey = shifted.ToString();
            if (target.TryGetValue( sourceKey, out value ))
            {
                target[ targetKey ] = value;
            }
            else {
                target.Delete( targetKey );
            }
        }
        for (position = 0; position < args.Length; position++)
        {
            target[ position.ToString() ] = args[position];
        }
        return renderContext.GetTextContent().CreateNumber((double) target.EntryCount());
    }
    /// <summary>
    /// Equality is by ToString text, so a number and a string that print the same match. A negative
    /// fromIndex counts back from the length, so with length 5, -2 starts the search at 3.
    /// </summary>
    public Operand IndexOf( ScriptValue target, Operand[] args )
    {
        if (args.Length == 0)
        return renderContext.GetTextContent().CreateNumber((double) (-1));
        int length = (int) target[ StringDecoder2.GetString(1580726757) ].AsDouble();
        if (length == 0)
        return renderContext.GetTextContent().CreateNumber((double) (-1));
        int fromIndex = 0;
        if (args.Length > 1)
        {
            fromIndex = System.Convert.ToInt32(args[1].AsDouble());
        }
        if (fromIndex >= length)
        return renderContext.GetTextContent().CreateNumber((double) (-1));
        Operand searched = args[0];
        int index;
        if (fromIndex >= 0)
        {
            index = fromIndex;
        }
        else {
            index = length - System.Math.Abs(fromIndex);
        }
        while (index < length)
        {
            Operand value = null;
            if (target.TryGetValue( index.ToString(), out value ) && value.ToString() == searched.ToString())
            return renderContext.GetTextContent().CreateNumber((double) index);
            index++;
        }
        return renderContext.GetTextContent().CreateNumber((double) (-1));
    }
    /// <summary>
    /// Searches backwards. The default start is the last index, a larger fromIndex is clamped to
    /// length-1, and a negative one counts back from the length.
    /// </summary>
    public Operand LastIndexOf( ScriptValue target, Operand[] args )
    {
        if (args.Length == 0)
        return renderContext.GetTextContent().CreateNumber((double) (-1));
        int length = target.EntryCount();
        if (length == 0)
        return renderContext.GetTextContent().CreateNumber((double) (-1));
        int fromIndex = length;
        if (args.Length > 1)
        {
            fromIndex = System.Convert.ToInt32(args[1].AsDouble());
        }
        Operand searched = args[0];
        int index;
        if (fromIndex >= 0)
        {
            index = System.Math.Min(fromIndex, length - 1);
        }
        else {
            index = length - System.Math.Abs(fromIndex);
        }
        while (index >= 0)
        {
            Operand value = null;
            if (target.TryGetValue( index.ToString(), out value ) && value.ToString() == searched.ToString())
            return renderContext.GetTextContent().CreateNumber((double) index);
            index--;
        }
        return renderContext.GetTextContent().CreateNumber((double) (-1));
    }
    /// <summary>
    /// Compares the name against each decoded operation name in turn. An unmatched name throws
    /// ScriptException. Push and Shift take thisValue directly, while the others use as-casts that
    /// give null for a mismatched type. The result is both stored on call and returned.
    /// </summary>
    public override Operand Bind( CallInfo call, VariableScope thisValue, Operand[] args )
    {
        Operand result;
        if (GetName() == StringDecoder2.GetString(1580889783))
        
            result = GetLength(thisValue as ScriptValue);
        else if (GetName() == StringDecoder2.GetString(1580888505))
        
            result = SetLength(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580888417))
        
            result = Map(thisValue as SparseArray, args);
        else if (GetName() == StringDecoder2.GetString(1580888438))
        
            result = ForEach(thisValue as SparseArray, args);
        else if (GetName() == StringDecoder2.GetString(1580236791))
        
            result = Filter(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580916795))
        
            result = Reduce(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580473778))
        
            result = Pop(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580917443))
        
            result = Push(thisValue, args);
        else if (GetName() == StringDecoder2.GetString(1580409577))
        
            result = Reverse(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580888349))
        
            result = Shift(thisValue, args);
        else if (GetName() == StringDecoder2.GetString(1580448251))
        
            result = Slice(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580438299))
        
            result = Sort(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580888337))
        
            result = Splice(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580888356))
        
            result = Unshift(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580888378))
        
            result = IndexOf(thisValue as ScriptValue, args);
        else if (GetName() == StringDecoder2.GetString(1580888520))
        
            result = LastIndexOf(thisValue as ScriptValue, args);
        else
        throw new ScriptException(StringDecoder2.GetString(1580888136));
        call.SetResult(result);
        return result;
    }
    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1580888175), GetName());
    }
}

/// <summary>
/// Category is always empty, and Creator returns one fixed decoded string.
/// </summary>
internal sealed class TextDefaults : ItemDescriptor2
{
    
    [SpecialName]
    public override string Category()
    {
        return string.Empty;
    }
    
    [SpecialName]
    public override string Creator()
    {
        return StringDecoder2.GetString(1580666737);
    }
}

/// <summary>
/// Holds one key-value pair and the next link. FindValue checks this link and then defers to next,
/// so a lookup recurses once per link until a match or the end.
/// </summary>
internal sealed class ChainLink2 : Argument2
{
    private Argument2 next;
    private int key;
    private int value;
    public ChainLink2( Argument2 nextLink, int linkKey, int linkValue )
    {
        next = nextLink;
        key = linkKey;
        value = linkValue;
    }
    /// <summary>
    /// Returns the value of the first link whose key equals searchKey, and -1 when the chain ends
    /// without a match. The node argument is only forwarded along the chain.
    /// </summary>
    public int FindValue( int searchKey, TreeNodeBase node )
    {
        if (searchKey == key)
        {
            return value;
        }
        if (next != null)
        return next.FindValue( searchKey, node );
        return (-1);
    }
}
