/// <summary>
/// Provides several independent helpers. A byte buffer gets its storage from subclasses through
/// abstract byte and span accessors, checks every public read and write against its length or
/// capacity, and copies data in 8192-byte chunks to other buffers, streams and a hex dump.
/// ObjectGraphWriter walks an object graph by handling each value as a dictionary, a sequence or a
/// plain object, surrounding each container with dispatcher calls and visiting each key before its
/// value. The other types are a two-part shorthand property, a map with a default value, a bitmap
/// cache that disposes bitmaps, display options with copy and clone helpers, and a record store
/// that builds account-scoped request paths for a signed client.
/// </summary>
internal abstract class ByteBufferBase
{
    /// <summary>
    /// Upper bound for both the length and every write position; in the shown code it is set only
    /// in the constructor.
    /// </summary>
    private int capacity;
    /// <summary>
    /// Number of valid bytes: reads at or past it fail, writes past it extend it, and SetLength can
    /// only lower it to the capacity.
    /// </summary>
    private int length;
    private bool expandable;
    protected abstract void SetByte(int position, byte value);
    /// <summary>
    /// The span accessors get a count that the public methods have already trimmed to the length
    /// (for reads) or the capacity (for writes), and they return how many bytes they handled.
    /// </summary>
    protected abstract int WriteSpan(int position, byte[] buffer, int offset, int count);
    protected abstract int GetByte(int position);
    protected abstract int ReadSpan(int position, byte[] buffer, int offset, int count);
    public abstract void Flush();

    protected ByteBufferBase(int initialLength, int capacity, bool expandable)
    {
        // Capacity must be set before SetLength, because SetLength clamps against it: with
        // capacity 64 and initialLength 100 the length becomes 64, but in the reverse order
        // capacity would still be 0 and any positive length would clamp to 0.
        this.capacity = capacity;
        SetLength(initialLength);
        this.expandable = expandable;
    }

    /// <summary>
    /// Chunk size shared by all the copy and read loops below.
    /// </summary>
    private static int copyBufferSize = 8192;

    public int ReadAt(int position)
    {
        // Out-of-range positions give -1, and the mask below keeps real bytes in 0..255, so -1 can
        // never be mistaken for a byte.
        if (position < 0 || position >= length)
            return -1;

        return GetByte(position) & 255;
    }

    public int ReadAt(int position, byte[] buffer)
    {
        return ReadAt(position, buffer, 0, buffer.Length);
    }

    public int ReadAt(int position, byte[] buffer, int offset, int count)
    {
        if (position < 0 || position >= length)
            return 0;

        // Trims the request to the bytes left before the length: with length 10, position 7 and
        // count 8, ReadSpan is asked for 3 bytes.
        int available = System.Math.Min(count, length - position);
        return ReadSpan(position, buffer, offset, available);
    }

    public int GetLength()
    {
        return length;
    }

    public int GetCapacity()
    {
        return capacity;
    }

    public bool IsExpandable()
    {
        return expandable;
    }

    public int SetLength(int value)
    {
        // Clamps to capacity and returns the length actually kept: with capacity 100,
        // SetLength(150) gives 100.
        length = System.Math.Min(value, capacity);
        return length;
    }

    public void WriteAt(int position, byte value)
    {
        // Checks against capacity, not length, so a write past the current length is allowed and
        // grows the buffer.
        if (position < 0 || position >= GetCapacity())
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580472481));

        SetByte(position, value);

        // Writing at 9 when the length is 4 makes the length 10; bytes 4 to 8 keep whatever the
        // storage already holds.
        length = System.Math.Max(length, position + 1);
    }

    public int WriteAt(int position, byte[] buffer)
    {
        return WriteAt(position, buffer, 0, buffer.Length);
    }

    public int WriteAt(int position, byte[] buffer, int offset, int count)
    {
        if (position < 0 || position >= GetCapacity())
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580472481));

        // Clips at the capacity: with capacity 100, position 95 and count 10, only 5 bytes are
        // passed to WriteSpan, and the length grows to at least 100.
        int available = System.Math.Min(count, GetCapacity() - position);
        int written = WriteSpan(position, buffer, offset, available);
        length = System.Math.Max(length, position + written);
        return written;
    }

    public int CopyTo(ByteBufferBase target)
    {
        return CopyTo(target, 0, GetLength());
    }

    public int CopyTo(ByteBufferBase target, int sourceOffset, int count)
    {
        return CopyTo(0, target, sourceOffset, count);
    }

    public int CopyTo(int targetOffset, ByteBufferBase target, int sourceOffset, int count)
    {
        byte[] chunk = new byte[copyBufferSize];
        int read = 0;
        int copied = 0;
        int toRead = System.Math.Min(chunk.Length, count);
        // Reads until the source has nothing left at the current offset. Example: copying 10000
        // bytes reads 8192 and then 1808, and the next ReadAt at offset 10000 returns 0 when the
        // length is 10000.
        while ((read = ReadAt(copied + sourceOffset, chunk, 0, toRead)) > 0)
        {
            // The target's WriteAt throws if the target offset is outside the target's capacity,
            // and clips near its end, which ends the copy.
            int written = target.WriteAt(copied + targetOffset, chunk, 0, read);
            copied += written;
            // The remaining count drops by the bytes actually written, so the next request shrinks
            // toward the end of the range.
            count -= written;
            // A short write means the target hit its capacity, and further chunks would be lost,
            // so the copy stops and reports only what landed.
            if (written < read)
                break;
            toRead = System.Math.Min(chunk.Length, count); // Only the last chunk is likely to be shorter than the buffer
        }

        return copied;
    }

    public int CopyTo(System.IO.StreamWriter writer)
    {
        return CopyTo(writer, 0, GetLength());
    }

    public virtual int CopyTo(System.IO.StreamWriter writer, int offset, int count)
    {
        // Flushing first makes any text still buffered in the writer reach the stream before the
        // raw bytes written directly to BaseStream.
        writer.Flush();
        byte[] chunk = new byte[copyBufferSize];
        int read = 0;
        int copied = 0;
        int toRead = System.Math.Min(chunk.Length, count);
        while ((read = ReadAt(copied + offset, chunk, 0, toRead)) > 0)
        {
            // Unlike the buffer-to-buffer copy, nothing here can clip the data, so every byte read
            // counts as copied.
            writer.BaseStream.Write(chunk, 0, read);
            copied += read;
            toRead = System.Math.Min(chunk.Length, count - copied); // Only the last chunk is likely to be shorter than the buffer
        }

        return copied;
    }

    public void ReadFrom(System.IO.StreamReader reader, int count)
    {
        byte[] chunk = new byte[copyBufferSize];
        int read = 0;
        int position = 0;
        int toRead = System.Math.Min(chunk.Length, count);
        // Fills the buffer from position 0 with at most count bytes, stopping early when the
        // stream returns 0.
        while ((read = reader.BaseStream.Read(chunk, 0, toRead)) > 0)
        {
            // WriteAt clips at capacity, so a write shorter than the chunk means the data does not
            // fit, and that raises an IOException.
            if (WriteAt(position, chunk, 0, read) != read)
                throw new System.IO.IOException(StringDecoder2.GetString(1580473198));
            position += read;
            count -= read;
            toRead = System.Math.Min(chunk.Length, count); // Only the last chunk is likely to be shorter than the buffer
        }
    }

    public void ReadFrom(System.IO.StreamReader reader)
    {
        byte[] chunk = new byte[copyBufferSize];
        int read = 0;
        int position = 0;
        int toRead = chunk.Length;
        // Reads until the stream ends. With capacity 10000 and a 20000-byte stream, the second
        // write at 8192 keeps only 1808 bytes and raises an IOException. With capacity exactly
        // 8192, the second WriteAt gets position 8192 and throws IndexOutOfRangeException instead.
        while ((read = reader.BaseStream.Read(chunk, 0, toRead)) > 0)
        {
            if (WriteAt(position, chunk, 0, read) != read)
                throw new System.IO.IOException(StringDecoder2.GetString(1580473198));
            position += read;
        }
    }

    public string Dump(int start, int count)
    {
        // A count of -1 means the whole current length; any count is then limited to the bytes
        // from start to the length.
        if (count == -1)
            count = GetLength();
        // Example: with length 40, start 30 and count -1, count becomes 40 and then min(40, 10) =
        // 10.
        count = System.Math.Min(count, GetLength() - start);

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // The header shows the current length and capacity whatever range is dumped.
        builder.Append(StringDecoder2.GetString(1580473203) + length.ToString() + StringDecoder2.GetString(1580473093) + GetCapacity().ToString() + StringDecoder2.GetString(1580709332));
        if (count > 0)
            builder.Append('\n');
        for (int index = 0; index < count; index++)
        {
            int value = ReadAt(index + start);
            // Values below 16 get a leading zero so each byte takes the same width.
            if (value < 16)
                builder.Append('0');

            builder.Append(string.Format(StringDecoder2.GetString(1580473118), (object)value));
            builder.Append(' ');
            // Breaks the line after every 16th byte: with count 20, a newline follows index 15 and
            // the last 4 bytes share the next line.
            if (index > 0 && (index + 1) % 16 == 0)
                builder.Append('\n');
        }

        return builder.ToString();
    }

    public string Dump()
    {
        // Passing a count of 0 (not -1) means this overload produces only the header line.
        return Dump(0, 0);
    }
}

/// <summary>
/// Runs the base conversion first, then replaces its result with an empty value when the item at
/// the skip index reports a count of 95.
/// </summary>
internal sealed class UnderscoreFilter : ElementBase9.ElementConverter
{
    /// <summary>
    /// Index into the parse context's items; it stays 0 until SetSkipChar is called.
    /// </summary>
    private int skipChar;

    public void SetSkipChar(int value)
    {
        skipChar = value;
    }

    public override Value2 Convert(int index, ParseContext context, bool leading, bool trailing)
    {
        Value2 result = base.Convert(index, context, leading, trailing);
        if (context.GetItem(skipChar).GetCount() == 95)
            return Defaults.EmptyValue;
        return result;
    }
}

internal static class ListExtensions
{
    public static System.Collections.Generic.IList<T> EmptyList<T>()
    {
        // Returns a zero-length array, which as an IList is fixed-size, so calling Add on the
        // result throws NotSupportedException.
        return new T[0];
    }

    public static int BinarySearchWith<T>(this System.Collections.Generic.List<T> list, T item, System.Func<T, T, int> compare)
    {
        // Wraps the delegate in an IComparer for List.BinarySearch. The list must already be
        // sorted consistently with compare, and a missing item gives the bitwise complement of its
        // insertion index.
        return list.BinarySearch(item, new DelegateComparer<T>(compare));
    }

    public static System.Collections.Generic.IEnumerable<T> Reversed<T>(this System.Collections.Generic.List<T> list)
    {
        // Deferred: the list is read only when the result is enumerated, so changes made before
        // then show up.
        return System.Linq.Enumerable.Reverse(list);
    }

    private sealed class DelegateComparer<T0> : System.Collections.Generic.IComparer<T0>
    {
        /// <summary>
        /// Holds the delegate as a Comparison so Compare can call it directly; a null delegate is
        /// rejected at construction.
        /// </summary>
        private readonly System.Comparison<T0> comparison;

        public DelegateComparer(System.Func<T0, T0, int> compare)
        {
            if (compare == null)
                throw new System.ArgumentNullException(StringDecoder2.GetString(1580462227));

            comparison = new System.Comparison<T0>(compare.Invoke);
        }

        public int Compare(T0 x, T0 y)
        {
            return comparison.Invoke(x, y);
        }
    }
}

internal partial class ObjectGraphWriter : IVisitor3
{
    /// <summary>
    /// Must be positive; each top-level visit uses it as the initial capacity of its fresh path
    /// stack.
    /// </summary>
    private readonly int recursionLimit;
    private readonly IAttributeResolver propertyResolver;
    private readonly ITypeResolver typeResolver;
    private readonly IEncoder nameEncoder;

    public ObjectGraphWriter(IAttributeResolver propertyResolver, ITypeResolver typeResolver, int recursionLimit, IEncoder nameEncoder)
    {
        if (recursionLimit <= 0)
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1579419622), recursionLimit, StringDecoder2.GetString(1579419643));

        if (propertyResolver == null)
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579419565));

        this.propertyResolver = propertyResolver;
        if (typeResolver == null)
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579419558));

        this.typeResolver = typeResolver;
        this.recursionLimit = recursionLimit;
        if (nameEncoder == null)
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579419579));

        this.nameEncoder = nameEncoder;
    }

    void IVisitor3.Visit<TContext>(IBindingInfo value, IDispatcher<TContext> dispatcher, TContext context)
    {
        // Each top-level visit starts with a new, empty path stack under a fixed root key, so
        // separate calls share no traversal state.
        Visit<TContext>(StringDecoder2.GetString(1579419212), value, dispatcher, context, new System.Collections.Generic.Stack<TraversalFrame>(recursionLimit));
    }

    protected virtual void VisitValue<TContext>(IBindingInfo value, IDispatcher<TContext> dispatcher, TContext context, System.Collections.Generic.Stack<TraversalFrame> path)
    {
        // The checks run in order: non-generic dictionary, generic dictionary, any other
        // enumerable, then plain object. Dictionaries are also enumerable, so moving the
        // enumerable check up would visit them as sequences.
        if (typeof(System.Collections.IDictionary).IsAssignableFrom(value.GetSourceType()))
        {
            VisitDictionary(value, dispatcher, typeof(object), typeof(object), context, path);
            return;
        }

        System.Type dictionaryType = TypeSearch.FindGenericBase(value.GetSourceType(), typeof(System.Collections.Generic.IDictionary<,>));
        if (dictionaryType != null)
        {
            System.Type[] arguments = dictionaryType.GetGenericArguments();
            // VisitDictionary casts its value to the non-generic IDictionary, so a generic-only
            // dictionary is first wrapped in an adapter built for its key and value types. The new
            // registration keeps the original source type, target type and options.
            object adapter = System.Activator.CreateInstance(typeof(ReadOnlyDictionaryAdapter<,>).MakeGenericType(arguments), value.GetValue());
            VisitDictionary(new ServiceRegistration(adapter, value.GetSourceType(), value.GetTargetType(), value.GetOptions()), dispatcher, arguments[0], arguments[1], context, path);
            return;
        }

        if (typeof(System.Collections.IEnumerable).IsAssignableFrom(value.GetSourceType()))
            VisitEnumerable(value, dispatcher, context, path);
        else
            VisitObject(value, dispatcher, context, path);
    }

    protected virtual void VisitDictionary<TContext>(IBindingInfo value, IDispatcher<TContext> dispatcher, System.Type keyType, System.Type valueType, TContext context, System.Collections.Generic.Stack<TraversalFrame> path)
    {
        dispatcher.BindMapping(value, keyType, valueType, context);
        // Only when the source type's full name matches the fixed name are keys converted to
        // strings and passed through the name encoder; otherwise the raw key object is used.
        bool isEntryType = value.GetSourceType().FullName.Equals(StringDecoder2.GetString(1579419186));
        foreach (System.Collections.DictionaryEntry entry in (System.Collections.IDictionary)ObjectExtensions.RequireValue(value))
        {
            object key = isEntryType ? nameEncoder.Encode(entry.Key.ToString()) : entry.Key;
            IBindingInfo keyInfo = CreateBinding(key, keyType);
            IBindingInfo valueInfo = CreateBinding(entry.Value, valueType);

            // An entry is visited only if the dispatcher accepts the pair. Both the key and the
            // value are then visited under the same key, the key first.
            if (dispatcher.AreRelated(keyInfo, valueInfo, context))
            {
                Visit(key, keyInfo, dispatcher, context, path);
                Visit(key, valueInfo, dispatcher, context, path);
            }
        }

        // Every mapping opened by BindMapping is closed by Remove once all entries are done, so
        // subclasses overriding this must keep the pair.
        dispatcher.Remove(value, context);
    }

    private void VisitEnumerable<TContext>(IBindingInfo value, IDispatcher<TContext> dispatcher, TContext context, System.Collections.Generic.Stack<TraversalFrame> path)
    {
        System.Type enumerableType = TypeSearch.FindGenericBase(value.GetSourceType(), typeof(System.Collections.Generic.IEnumerable<>));
        // Uses the element type of the first IEnumerable<T> found, e.g. int for a List<int>, and
        // object for non-generic sequences.
        System.Type itemType = enumerableType != null ? enumerableType.GetGenericArguments()[0] : typeof(object);
        dispatcher.Bind(value, itemType, context);
        int index = 0;
        foreach (object item in (System.Collections.IEnumerable)ObjectExtensions.RequireValue(value))
        {
            // The zero-based position, boxed, serves as each item's key.
            Visit((object)index, CreateBinding(item, itemType), dispatcher, context, path);
            index++;
        }

        // Reset closes the sequence opened by Bind above.
        dispatcher.Reset(value, context);
    }

    protected virtual void VisitObject<TContext>(IBindingInfo value, IDispatcher<TContext> dispatcher, TContext context, System.Collections.Generic.Stack<TraversalFrame> path)
    {
        dispatcher.BindMapping(value, typeof(string), typeof(object), context);
        object instance = ObjectExtensions.RequireValue(value);
        // The resolver gets the instance as well as its type, so the property set may depend on
        // the actual object.
        foreach (Candidate propertyInfo in propertyResolver.GetProperties(value.GetSourceType(), instance))
        {
            IBindingInfo propertyValue = propertyInfo.ResolveValue(instance);
            if (!dispatcher.AreRelated(propertyInfo, propertyValue, context))
                continue;
            // Each accepted property name is first visited as a plain string scalar, then its
            // value is visited under that same name.
            Visit(propertyInfo.GetName(), new ServiceRegistration((object)propertyInfo.GetName(), typeof(string), typeof(string), ScalarStyle.Plain), dispatcher, context, path);
            Visit(propertyInfo.GetName(), propertyValue, dispatcher, context, path);
        }

        dispatcher.Remove(value, context);
    }

    private IBindingInfo CreateBinding(object value, System.Type declaredType)
    {
        // The binding records both the declared type and the type the resolver picks for the
        // actual value.
        return new ServiceRegistration(value, typeResolver.ResolveType(declaredType, value), declaredType);
    }

    /// <summary>
    /// Pairs a key with its binding for the path stack that the visit methods pass down.
    /// </summary>
    protected struct TraversalFrame
    {
        public readonly object key;
        public readonly IBindingInfo binding;

        public TraversalFrame(object key, IBindingInfo binding)
        {
            this.key = key;
            this.binding = binding;
        }
    }
}

/// <summary>
/// Describes a non-inherited shorthand whose one value is split into two dependency keys, with the
/// palette's initial value as its default.
/// </summary>
internal sealed class PairFieldDescriptor : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725924);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PairShorthand;
    }

    public override bool IsInheritable()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Initial;
    }

    public override System.Collections.Generic.List<string> GetDependencyKeys()
    {
        // These two keys must match the keys that BuildParameterMap fills.
        return new System.Collections.Generic.List<string>()
        {
            StringDecoder2.GetString(1580725898),
            StringDecoder2.GetString(1580725909)
        };
    }

    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement measurement)
    {
        // Accepts one or two tokens: one token is copied to both keys, and two tokens give the
        // first key the first token and the second key the second.
        System.Collections.Generic.IList<IMeasurement> list = TokenSplitter.Split(measurement);
        if (list.Count > 2)
            throw PropertyHandlerBase.CreateFromToken(list[2]);
        if (list.Count == 1)
            list.Add(list[0]);
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>()
        {
            {
                StringDecoder2.GetString(1580725898),
                (System.Collections.Generic.IList<IMeasurement>) new System.Collections.Generic.List<IMeasurement>()
                {
                    list[0]
                }
            },
            {
                StringDecoder2.GetString(1580725909),
                (System.Collections.Generic.IList<IMeasurement>) new System.Collections.Generic.List<IMeasurement>()
                {
                    list[1]
                }
            }
        };
    }
}

/// <summary>
/// Dictionary wrapper whose Get returns a fixed default instead of throwing for absent keys.
/// </summary>
internal class DefaultValueMap<T0, T1>
{
    private System.Collections.Generic.Dictionary<T0, T1> map;
    private T1 defaultValue;

    public DefaultValueMap(T1 defaultValue, System.Collections.Generic.IEqualityComparer<T0> comparer)
    {
        // Keys are compared with the given comparer; a null comparer makes Dictionary use the
        // default equality comparer.
        map = new System.Collections.Generic.Dictionary<T0, T1>(comparer);
        this.defaultValue = defaultValue;
    }

    public void Set(T0 key, T1 value)
    {
        // Adds a new key or overwrites an existing one, so a repeated Set keeps only the last
        // value.
        if (!map.ContainsKey(key))
        {
            map.Add(key, value);
            return;
        }

        map[key] = value;
    }

    public T1 Get(T0 key)
    {
        // A missing key gives the constructor's default value, and nothing is added to the map.
        if (!map.ContainsKey(key))
            return defaultValue;

        return map[key];
    }

    public void Remove(T0 key)
    {
        // Removing an absent key does nothing.
        map.Remove(key);
    }

    public void Clear()
    {
        map.Clear();
    }

    public bool ContainsKey(T0 key)
    {
        return map.ContainsKey(key);
    }

    internal int GetCount()
    {
        return map.Count;
    }
}

internal static class Guard2
{
    public static void RequireNotNull(object value, string name)
    {
        // Passes non-null values through and throws ArgumentNullException with the given parameter
        // name otherwise.
        if (value != null)
            return;

        throw new System.ArgumentNullException(name);
    }
}

/// <summary>
/// Cache of bitmaps by integer key that takes ownership of the bitmaps it holds.
/// </summary>
internal sealed class BitmapCache : ResourceRegistry.BoundedCache<int, System.Drawing.Bitmap>, System.IDisposable
{
    public override void Remove(int key)
    {
        System.Drawing.Bitmap bitmap;
        // The bitmap is disposed before its entry is removed, so callers must not keep using a
        // bitmap after removing its key.
        if (TryGetValue(key, out bitmap))
            bitmap.Dispose();
        base.Remove(key);
    }

    public void Dispose()
    {
        // Disposes every non-null bitmap still held in the cache's entries.
        foreach (System.Collections.Generic.KeyValuePair<int, System.Drawing.Bitmap> entry in entries)
        {
            if (entry.Value == null)
                continue;
            entry.Value.Dispose();
        }
    }
}

internal sealed class DisplayOptions2 : LayoutBox5
{
    /// <summary>
    /// Defaults used by the parameterless constructor and whenever a constructor omits the value;
    /// strokeWidth and mode come from the base class.
    /// </summary>
    internal float size = 50f;
    internal float ratio = 0.1f;

    public DisplayOptions2()
    {
    }

    public DisplayOptions2(float size)
    {
        this.size = size;
    }

    public DisplayOptions2(float size, float strokeWidth)
    {
        this.size = size;
        this.strokeWidth = strokeWidth;
    }

    public DisplayOptions2(float size, float strokeWidth, float ratio)
    {
        this.size = size;
        this.strokeWidth = strokeWidth;
        this.ratio = ratio;
    }

    public float GetSize()
    {
        return size;
    }

    public void SetSize(float value)
    {
        size = value;
    }

    public float GetRatio()
    {
        return ratio;
    }

    public void SetRatio(float value)
    {
        ratio = value;
    }

    internal void CopyTo(DisplayOptions2 target)
    {
        // CopyTo and DeepClone copy the base through CopyChildrenTo, while CopyInto and Clone use
        // CopyStateTo; all four then copy size, ratio and mode the same way.
        base.CopyChildrenTo(target);
        target.size = size;
        target.ratio = ratio;
        target.mode = mode;
    }

    internal void CopyInto(DisplayOptions2 target)
    {
        base.CopyStateTo(target);
        target.size = size;
        target.ratio = ratio;
        target.mode = mode;
    }

    public override LayoutBox5 DeepClone()
    {
        DisplayOptions2 copy = new DisplayOptions2();
        base.CopyChildrenTo(copy);
        copy.size = size;
        copy.ratio = ratio;
        copy.mode = mode;
        return copy;
    }

    public override object Clone()
    {
        DisplayOptions2 copy = new DisplayOptions2();
        base.CopyStateTo(copy);
        copy.size = size;
        copy.ratio = ratio;
        copy.mode = mode;
        return copy;
    }
}

internal sealed class RecordStore
{
    private readonly SignedXmlClient client;
    private readonly string accountId;

    public RecordStore(SignedXmlClient client)
    {
        this.client = client;
        // The account id is fetched once here, so the client must already have account info when
        // the store is built, and every later request path embeds this id.
        accountId = client.GetAccountInfo().GetId();
    }

    public RecordHeader10 FindRow(long id)
    {
        // The row is fetched from a path formatted from the account id and the row id.
        RecordHeader10 row = client.FetchDocument(string.Format(StringDecoder2.GetString(1580589731), (object)accountId, (object)id));
        return row;
    }

    public ResultList QueryRows(string sortKey, System.Collections.Generic.List<string> paths, System.Nullable<int> from, System.Nullable<int> count, string orderBy, string additional)
    {
        string joinedPaths = JoinPaths(paths);
        // Only the lowercased copy is used for the prefix checks; the format below gets orderBy
        // unchanged. A null orderBy throws here.
        string order = orderBy.ToLower();
        // The prefixes are tried in order and the first match replaces sortKey with that prefix;
        // if none matches, the caller's sortKey is kept.
        bool isFirst = order.StartsWith(StringDecoder2.GetString(1580592456));
        if (isFirst)
            sortKey = StringDecoder2.GetString(1580592456);
        else
        {
            bool isSecond = order.StartsWith(StringDecoder2.GetString(1580592471));
            if (isSecond)
                sortKey = StringDecoder2.GetString(1580592471);
            else
            {
                bool isThird = order.StartsWith(StringDecoder2.GetString(1580592510));
                if (isThird)
                    sortKey = StringDecoder2.GetString(1580592510);
                else
                {
                    bool isFourth = order.StartsWith(StringDecoder2.GetString(1580592385));
                    if (isFourth)
                        sortKey = StringDecoder2.GetString(1580592385);
                    else
                    {
                        bool isFifth = order.StartsWith(StringDecoder2.GetString(1581225273));
                        if (isFifth)
                            sortKey = StringDecoder2.GetString(1581225273);
                    }
                }
            }
        }

        // The nullable from and count are formatted as they are, and a null argument becomes an
        // empty string in the path.
        ResultList result = client.FetchResultList(string.Format(StringDecoder2.GetString(1580592400), new object[]
        {
            accountId,
            sortKey,
            joinedPaths,
            from,
            count,
            orderBy,
            additional
        }));
        return result;
    }

    private string JoinPaths(System.Collections.Generic.List<string> paths)
    {
        StringJoiner joiner = new StringJoiner();
        joiner.text = string.Empty;
        // A null list gives an empty string.
        bool hasPaths = paths != null;
        if (hasPaths)
            paths.ForEach(joiner.Append);
        string joined = joiner.text;
        return joined;
    }

    public void SaveRecord(long id, EntryCollection13 records)
    {
        // Saving and FindRecord use the same path format, so they address the same resource for a
        // given id.
        client.SendRecords(string.Format(StringDecoder2.GetString(1580592517), (object)accountId, (object)id), records);
    }

    public EntryCollection13 FindRecord(long id)
    {
        EntryCollection13 record = client.FetchRowSet(string.Format(StringDecoder2.GetString(1580592517), (object)accountId, (object)id));
        return record;
    }

    private sealed class StringJoiner
    {
        public string text;

        /// <summary>
        /// The separator is added only when text is already non-empty. ["a","b","c"] joins as a,
        /// separator, b, separator, c, while ["", "b"] gives just "b".
        /// </summary>
        internal void Append(string value)
        {
            bool hasText = !string.IsNullOrEmpty(text);
            if (hasText)
                text += StringDecoder2.GetString(1580589739);

            text += value;
        }
    }
}
