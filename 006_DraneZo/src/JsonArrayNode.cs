/*
 * Holds an ordered list of child objects that either live in this node's own list or are forwarded
 * to another mutable node list given at construction. Every member checks _storeRef and, when it
 * is set, delegates to that store instead of touching _value. Local edits give new children that
 * lack their own setting this node's value, then call NotifyChanged. The nested ArrayConverter
 * writes the children between BeginArray and EndArray calls of a shared serializer. It reads them
 * back until a closing ']', dropping any forwarding so the node then owns the parsed items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Represents PDF array object.
/// </summary>
internal class JsonArrayNode : NodeBase3, ISignatureVerifier2, IMutableNodeList, IStreamObject, IEnumerable<IStreamObject>, IEnumerable, DocumentContext
{
    /// <summary>
    /// Local item storage: set by every constructor and never reassigned, but ignored while
    /// _storeRef is set.
    /// </summary>
    private readonly List<IStreamObject> _value;
    private IMutableNodeList _storeRef;

    /// <summary>
    /// The store must also implement DocumentContext, or the cast throws InvalidCastException; the
    /// chained constructor still allocates an empty _value that stays unused while forwarding.
    /// </summary>
    internal JsonArrayNode(IMutableNodeList store) : this((DocumentContext)store)
    {
        _storeRef = store;
    }

    internal JsonArrayNode(DocumentContext ann, List<IStreamObject> value) : base(ann)
    {
        if (ann == null) throw new ArgumentNullException(StringDecoder2.GetString(1581151321));
        if (value == null) throw new ArgumentNullException(StringDecoder2.GetString(1581151314));
        _value = value;
    }

    internal JsonArrayNode(DocumentContext ann) : base(ann)
    {
        if (ann == null) throw new ArgumentNullException(StringDecoder2.GetString(1581151335));
        _value = new List<IStreamObject>();
    }

    internal JsonArrayNode(DocumentContext ann, int capacity) : base(ann)
    {
        if (ann == null) throw new ArgumentNullException(StringDecoder2.GetString(1581151352));
        // A negative capacity is rejected here with an ArgumentException, before the List
        // constructor sees it; zero is allowed.
        if (capacity < 0) throw new ArgumentException(StringDecoder2.GetString(1581151245));
        _value = new List<IStreamObject>(capacity);
    }

    internal JsonArrayNode(DocumentContext ann, IStreamObject[] items) : base(ann)
    {
        if (ann == null) throw new ArgumentNullException(StringDecoder2.GetString(1581151264));
        if (items == null) throw new ArgumentNullException(StringDecoder2.GetString(1581151285));
        // The List constructor copies the array, so later changes to items do not reach this node.
        _value = new List<IStreamObject>(items);
    }

    /// <summary>
    /// Gets a boolean value indicating whether this instance is direct.
    /// </summary>
    private bool _isDirectAccessOfStorage
    {
        // True only for nodes built from a store and not yet read by ArrayConverter.Transfer,
        // which resets _storeRef to null.
        get
        { return _storeRef != null; }
    }

    public override IChannelState GetPdfValue()
    {
        if (_isDirectAccessOfStorage)
            return _storeRef.GetPdfValue();
        return base.GetPdfValue();
    }

    public override void SetStyle(IChannelState value)
    {
        // In forwarding mode only the store is restyled; neither the children here nor the base
        // value are touched.
        if (_isDirectAccessOfStorage)
        {
            _storeRef.SetStyle(value);
            return;
        }
        // Children that already report HasWav keep their own setting; the rest take the new value.
        foreach (IStreamObject item in this)
        {
            if (item.HasWav())
                continue;
            item.SetStyle(value);
        }
        base.SetStyle(value);
    }

    /// <summary>
    /// Gets the type of the object.
    /// </summary>
    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Array;
    }

    public override bool HasSdl()
    {
        return true;
    }

    public override IMutableNodeList GetSdl()
    {
        return this;
    }

    protected override IStreamObject CreateEmptyCopy()
    {
        return PdfObjectFactory.CreateArray(this);
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers that modify it bypass styling and
    /// NotifyChanged.
    /// </summary>
    public List<IStreamObject> GetSnapshot()
    {
        if (_isDirectAccessOfStorage)
            return _storeRef.GetSnapshot();
        return _value;
    }

    public void SetItems(List<IStreamObject> value)
    {
        if (_isDirectAccessOfStorage)
        {
            _storeRef.SetItems(value);
            return;
        }

        if (value == null)
            throw new ArgumentException();
        // Copying before Clear matters when value is _value itself, as in SetItems(GetItems()):
        // without the copy, Clear would empty the source before AddRange and the node would end up
        // with no items.
        List<IStreamObject> items = new List<IStreamObject>(value);
        _value.Clear();
        _value.AddRange(items);

        NotifyChanged(true);
    }

    bool ISignatureVerifier2.Verify(IStreamReader2 lexer)
    {
        // Accepts input only when the next byte equals 91; the byte is peeked, so the lexer does
        // not advance.
        return lexer.PeekByte() == 91;
    }

    bool ISignatureVerifier2.Verify(byte[] buffer)
    {
        // An empty buffer makes buffer[0] throw IndexOutOfRangeException rather than return false.
        return buffer[0] == 91;
    }

    bool ISignatureVerifier2.CanWrite(IByteWriter context)
    {
        return true;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Array;
    }

    public IStreamObject this[int index]
    {
        get { return _isDirectAccessOfStorage ? _storeRef[index] : _value[index]; }
        set
        {
            if (_isDirectAccessOfStorage)
                _storeRef[index] = value;
            else
                _value[index] = value;
            // Unlike Add, the setter styles and notifies in both modes; when forwarding, the style
            // comes from the store's value.
            if (!value.HasWav())
                value.SetStyle(GetPdfValue());
            this.NotifyChanged(true);
        }
    }

    /// <summary>
    /// Appends an item to the end of the List.
    /// </summary>
    public void Add(IStreamObject item)
    {
        // When forwarding, styling and change notification are left to the store.
        if (_isDirectAccessOfStorage)
        {
            _storeRef.Add(item);
            return;
        }

        if (!item.HasWav())
            item.SetStyle(GetPdfValue());
        _value.Add(item);
        NotifyChanged(true);
    }

    public void AddRange(params IStreamObject[] items)
    {
        // Each item goes through Add, so three items give three separate NotifyChanged calls.
        int size = items.Length;
        for (int i = 0; i < size; i++)
            Add(items[i]);
    }

    /// <summary>
    /// Inserts an item to the List at the specified index.
    /// </summary>
    public void Insert(IStreamObject item, int index)
    {
        // The argument order is item then index, the reverse of List.Insert below.
        if (_isDirectAccessOfStorage)
        {
            _storeRef.Insert(item, index);
            return;
        }

        if (!item.HasWav())
            item.SetStyle(GetPdfValue());
        _value.Insert(index, item);
        NotifyChanged(true);
    }

    public void Remove(IStreamObject item)
    {
        if (_isDirectAccessOfStorage)
        {
            _storeRef.Remove(item);
        }
        else
        {
            _value.Remove(item);
            // NotifyChanged runs even when the item was not present and nothing was removed.
            NotifyChanged(true);
        }
    }

    /// <summary>
    /// Removes an item at the specified index.
    /// </summary>
    public void RemoveAt(int index)
    {
        if (_isDirectAccessOfStorage)
        {
            _storeRef.RemoveAt(index);
        }
        else
        {
            // An out-of-range index throws from the List before any notification.
            _value.RemoveAt(index);
            NotifyChanged(true);
        }
    }

    public void Clear()
    {
        if (_isDirectAccessOfStorage)
        {
            _storeRef.Clear();
        }
        else
        {
            _value.Clear();
            NotifyChanged(true);
        }
    }

    public int IndexOf(IStreamObject item)
    {
        return _isDirectAccessOfStorage ? _storeRef.IndexOf(item) : _value.IndexOf(item);
    }

    public List<IStreamObject> GetItems()
    {
        return _isDirectAccessOfStorage ? _storeRef.GetItems() : _value;
    }

    public int GetCount()
    {
        return _isDirectAccessOfStorage ? _storeRef.GetCount() : _value.Count;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        if (_isDirectAccessOfStorage)
            return _storeRef.GetEnumerator();
        return _value == null ? null : _value.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    public IEnumerator<IStreamObject> GetEnumerator()
    {
        if (_isDirectAccessOfStorage)
            return _storeRef.GetEnumerator();
        return _value == null ? null : (IEnumerator<IStreamObject>)_value.GetEnumerator();
    }

    public override IAsyncWriter GetSignerInfo()
    {
        // Each call builds a new converter around the shared PdfObjectSerializer instance, with
        // the nested-array skip flag off.
        return new ArrayConverter(PdfObjectSerializer.Instance);
    }

    private sealed class ArrayConverter : IAsyncWriter, IEnableState
    {
        /// <summary>
        /// Supplies the array framing calls: BeginArray, EndArray, ReadArrayStart and
        /// SkipCharacter, with async forms for the first two.
        /// </summary>
        private readonly ConverterBase cacheProvider;

        /// <summary>
        /// When true, Transfer consumes one raw byte in place of each nested array instead of
        /// parsing it.
        /// </summary>
        private bool is_ft_array;

        public ArrayConverter(ConverterBase cacheProvider)
        {
            this.cacheProvider = cacheProvider;
        }

        /// <summary>
        /// Async form of Write, with the same framing and error handling.
        /// </summary>
        public async Task<long> WriteAsync(IByteWriter context, IStreamObject target)
        {
            try
            {
                var visitor = PdfObjectFactory.CreateDefaultFontSet();
                JsonArrayNode array = (JsonArrayNode)target;
                if (array._isDirectAccessOfStorage)
                {
                    // A forwarding node is written as its store object, so cacheProvider adds no
                    // framing here.
                    long pos = await visitor.WriteAsync(context, array._storeRef).ConfigureAwait(false);
                    return pos;
                }
                try
                {
                    // The result is the position reported by BeginArray, where the array starts,
                    // not where it ends.
                    long position = await cacheProvider.BeginArrayAsync(context).ConfigureAwait(false);
                    long result = position;
                    foreach (var obj in array._value)
                        await visitor.WriteAsync(context, obj).ConfigureAwait(false);
                    return result;
                }
                finally
                {
                    // EndArray runs even when an item fails, before the exception is wrapped.
                    await cacheProvider.EndArrayAsync(context).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a target that is not a JsonArrayNode, becomes
                // ConversionException2 carrying only the message.
                throw new ConversionException2(ex.Message);
            }
        }

        public long Write(IByteWriter context, IStreamObject target)
        {
            try
            {
                var visitor = PdfObjectFactory.CreateDefaultFontSet();
                JsonArrayNode array = (JsonArrayNode)target;
                if (array._isDirectAccessOfStorage)
                {
                    // Same as the async path: the store object is written directly with no
                    // framing.
                    long pos = visitor.Write(context, array._storeRef);
                    return pos;
                }
                try
                {
                    long position = this.cacheProvider.BeginArray(context);
                    long result = position;

                    foreach (var obj in array._value)
                        visitor.Write(context, obj);

                    return result;
                }
                finally
                {
                    // The closing call runs even when writing an item throws.
                    cacheProvider.EndArray(context);
                }
            }
            catch (Exception ex)
            {
                throw new ConversionException2(ex.Message);
            }
        }

        public void Transfer(IStreamReader2 lexer, ref IStreamObject value)
        {
            JsonArrayNode a = null;

            try
            {
                // Consumes the array's opening before any node state changes.
                cacheProvider.ReadArrayStart(lexer);
                // value must already be a JsonArrayNode; it is filled in place and the ref is
                // never reassigned.
                JsonArrayNode _object = (JsonArrayNode)value;
                a = _object;
                // Dropping the store makes every later call use the parsed _value.
                a._storeRef = null;
                // Dirty for the whole read; the outer finally clears the flag on both success and
                // failure.
                a.SetDirty(true);
                try
                {
                    IAsyncWriter parserFactory = ObjectSerializer2.GetDefaultSerializer();
                    bool isExit = false;
                    // Previous items are discarded, so reading into a used node replaces its
                    // contents.
                    a._value.Clear();
                    while (!isExit)
                    {
                        lexer.Reset();
                        var type = lexer.Owner().PeekObjectKind();
                        if (type != PdfObjectKind.NONE)
                        {
                            // With the flag set, a nested array is skipped by consuming a single
                            // raw byte.
                            if (IsEnabled() && type == PdfObjectKind.Array)
                                lexer.ReadRawByte();
                            else
                            {
                                // Each child gets this node as its parent and is styled before
                                // parsing, as Add would do.
                                IStreamObject item = PdfObjectFactory.CreateFromToken(type, _object);
                                if (!item.HasWav())
                                    item.SetStyle(_object.GetPdfValue());
                                parserFactory.Transfer(lexer, ref item);
                                a._value.Add(item);
                            }
                        }
                        char chr = lexer.PeekChar();
                        // A character that starts no object and is not ']' is consumed one at a
                        // time, so anything between items is stepped over.
                        if (type == PdfObjectKind.NONE && chr != ']')
                            lexer.ReadChar();
                        // The loop exits only when ']' is next; the finally below calls
                        // SkipCharacter.
                        isExit = chr == ']';
                    }
                }
                finally
                {
                    // Runs even when parsing throws, so SkipCharacter is called whether or not the
                    // closing ']' was reached.
                    cacheProvider.SkipCharacter(lexer);
                }
                return;
            }
            catch (ConversionException2)
            {
                // Errors that are already ConversionException2 pass through instead of being
                // wrapped twice.
                throw;
            }
            catch (Exception ex)
            {
                throw new ConversionException2(ex.Message);
            }
            finally
            {
                if (a != null)
                    a.SetDirty(false);
            }
        }

        public bool IsEnabled()
        {
            return is_ft_array;
        }

        public void SetEnabled(bool value)
        {
            is_ft_array = value;
        }
    }
}
