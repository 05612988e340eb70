/*
 * Acts as a stream object that either forwards to a wrapped source stream or owns a stream session
 * whose dictionary supplies its named entries. When a source stream is set, the value, style,
 * session and cached-stream accessors all delegate to it. Otherwise the local session is used, and
 * a callback registered on that session raises change notifications. Every dictionary operation
 * goes through GetEntries, which reads the identity map of the current Source(). The nested
 * ArchiveWriter writes the dictionary and then the stream bytes, and its Transfer methods read a
 * dictionary and its stream data back into a LayeredContent, clearing any source stream first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

internal partial class LayeredContent : NodeBase3, ISignatureVerifier2, PdfStream, INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStreamObject>>, System.Collections.IEnumerable
{
    /// <summary>
    /// Local session, consulted only while sourceStream is null; OnSessionChanged is registered on
    /// it for as long as it is held here.
    /// </summary>
    private IStreamSession session;

    private readonly ISignatureVerifier2 verifier;

    /// <summary>
    /// When non-null, accessors forward to this stream instead of using local state; both Transfer
    /// methods reset it to null before reading.
    /// </summary>
    private PdfStream sourceStream;

    /// <summary>
    /// Memo for CachedStream, filled lazily there or assigned directly through SetCachedStream.
    /// </summary>
    private IChannelState cachedStream;

    /// <summary>
    /// Chains to the DocumentContext constructor, then records the source, so this instance starts
    /// as a forwarding wrapper with no session of its own.
    /// </summary>
    internal LayeredContent(PdfStream source)
        : this((DocumentContext)source)
    {
        sourceStream = source;
    }

    internal LayeredContent(DocumentContext context, IStreamSession streamSession)
        : this(context)
    {
        // A null session is rejected before subscribing, so an object built this way always has a
        // session to read entries from.
        if (streamSession == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581150485));
        }
        session = streamSession;
        // Subscribing here means later changes inside the session mark this node as changed.
        session.Register(new Callback(OnSessionChanged));
    }

    private void OnSessionChanged()
    {
        // Turns each session change into this node's own change notification.
        NotifyChanged(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IChannelState GetPdfValue()
    {
        if (HasSourceStream())
        {
            return sourceStream.GetPdfValue();
        }
        return base.GetPdfValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetStyle(IChannelState value)
    {
        if (HasSourceStream())
        {
            sourceStream.SetStyle(value);
        }
        else
        {
            base.SetStyle(value);
        }
    }

    private bool HasSourceStream()
    {
        return sourceStream != null;
    }

    /// <summary>
    /// Takes the base copy as a stream, then hands it to CreateDictionaryWithParent with this
    /// object as context before returning that same result.
    /// </summary>
    public override IStreamObject Materialize()
    {
        PdfStream result = base.Materialize().GetAbma();
        PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this, __nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)result);
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PdfObjectKind GetItemKind()
    {
        // Reports the stream kind; together with HasAbma and GetAbma, any caller asking for a
        // stream view receives this instance.
        return PdfObjectKind.Stream;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool HasAbma()
    {
        return true;
    }

    public override PdfStream GetAbma()
    {
        return this;
    }

    public override INamedValueMap __na9da9eac0c02df734c1add76()
    {
        return this;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IStreamSession Source2()
    {
        // Follows the source stream when present; without one it returns the local session, the
        // same value Source() returns.
        if (HasSourceStream())
        {
            return sourceStream.Source2();
        }
        return session;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void Source(IStreamSession value)
    {
        // With a source stream, the new session is only forwarded and no local state changes.
        if (HasSourceStream())
        {
            sourceStream.Source(value);
            return;
        }
        if (value == null)
        {
            throw new System.ArgumentException();
        }
        // The callback is removed from the old session before switching, so a replaced session no
        // longer triggers notifications here.
        if (session != null)
        {
            session.Unregister(new Callback(OnSessionChanged));
        }
        session = value;
        session.Register(new Callback(OnSessionChanged));
        // Notifies after the swap, because the entries now come from a different session.
        NotifyChanged(true);
    }

    protected override IStreamObject CreateEmptyCopy()
    {
        // Empty copies are created by the factory with this object as context.
        return PdfObjectFactory.CreateStream((DocumentContext)this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IStreamSession Source()
    {
        if (HasSourceStream())
        {
            return sourceStream.Source();
        }
        return session;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IChannelState CachedStream()
    {
        // A memo assigned through SetCachedStream takes priority even over a source stream.
        if (cachedStream == null)
        {
            // The source stream answers directly and its result is not memoized, so each call asks
            // it again.
            if (sourceStream != null)
            {
                return sourceStream.CachedStream();
            }
            // A null value leaves the memo empty, so a later call reads GetPdfValue again.
            if (GetPdfValue() != null)
            {
                cachedStream = GetPdfValue();
            }
        }
        return cachedStream;
    }

    bool ISignatureVerifier2.Verify(IStreamReader2 reader)
    {
        // Verification from a reader is never accepted here.
        return false;
    }

    bool ISignatureVerifier2.Verify(byte[] data)
    {
        // Accepts the data if the verifier accepts it; only when it does not is the data searched
        // for the decoded byte sequence.
        return verifier.Verify(data) || PdfUtility.ContainsSequence(data, StringDecoder2.GetString(1580706915));
    }

    bool ISignatureVerifier2.__n6cc5dcebac704c97ae696486(IByteWriter output)
    {
        return true;
    }

    PdfObjectKind ISignatureVerifier2.GetTimestampToken()
    {
        return PdfObjectKind.Stream;
    }

    /// <summary>
    /// Source() is read afresh on every call, so the methods below follow a source stream or a
    /// replaced session. There is no fallback map, so a session or source stream must exist before
    /// any of them is used.
    /// </summary>
    private INamedValueMap GetEntries()
    {
        return Source().GetIdentity();
    }

    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, IStreamObject>> GetEnumerator()
    {
        return GetEntries().GetEnumerator();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.ICollection<IStreamObject> __n7535d0428b4be4b2f722cfea()
    {
        return GetEntries().__n7535d0428b4be4b2f722cfea();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.Dictionary<string, IStreamObject>.KeyCollection Keys()
    {
        return GetEntries().Keys();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsLocked()
    {
        return GetEntries().IsLocked();
    }

    IStreamObject INamedValueMap.__n52a21996a2b0516b56d67be5(string key)
    {
        return GetEntries()[key];
    }

    IStreamObject INamedValueMap.__n52a21996a2b0516b56d67be5(INamedValue key)
    {
        return GetEntries()[key];
    }

    public IStreamObject GetChild(string key)
    {
        return GetEntries().GetChild(key);
    }

    public IStreamObject GetChild(INamedValue key)
    {
        // Converts the key to its string value and reuses the string overload, whereas the other
        // INamedValue overloads pass the key straight through.
        return GetChild(key.GetValue());
    }

    public IStreamObject GetChild(INamedValue key, IStreamObject defaultValue, bool create)
    {
        return GetEntries().GetChild(key, defaultValue, create);
    }

    public IStreamObject GetChild(string key, IStreamObject defaultValue, bool create)
    {
        return GetEntries().GetChild(key, defaultValue, create);
    }

    public void AddChild(string key, IStreamObject value)
    {
        GetEntries().AddChild(key, value);
    }

    public void AddChild(INamedValue key, IStreamObject value)
    {
        GetEntries().AddChild(key, value);
    }

    public bool ContainsKey(string key)
    {
        return GetEntries().ContainsKey(key);
    }

    public bool ContainsKey(INamedValue key)
    {
        return GetEntries().ContainsKey(key);
    }

    public void SetChild(INamedValue key, IStreamObject value)
    {
        GetEntries().SetChild(key, value);
    }

    public void SetChild(string key, IStreamObject value)
    {
        GetEntries().SetChild(key, value);
    }

    public void RemoveChild(string key)
    {
        GetEntries().RemoveChild(key);
    }

    public void RemoveChild(INamedValue key)
    {
        GetEntries().RemoveChild(key);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PdfStream GetLayout()
    {
        return GetEntries().GetLayout();
    }

    public IStreamObject GetNodeByPath(params string[] path)
    {
        return GetEntries().GetNodeByPath(path);
    }

    public IStreamObject GetNodeByPath(System.Collections.Generic.IEnumerable<string> path)
    {
        return GetEntries().GetNodeByPath(path);
    }

    public System.Collections.Generic.List<System.Collections.Generic.List<string>> FindPaths(string key)
    {
        return GetEntries().FindPaths(key);
    }

    /// <summary>
    /// Each call builds a new writer bound to the shared PdfObjectSerializer.Instance converter.
    /// </summary>
    public override IAsyncWriter GetSignerInfo()
    {
        return new ArchiveWriter(PdfObjectSerializer.Instance);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Overrides the lazy memo; once a non-null value is set here, CachedStream returns it without
    /// consulting the source stream.
    /// </summary>
    internal void SetCachedStream(IChannelState value)
    {
        cachedStream = value;
    }

    /// <summary>
    /// Serializes a LayeredContent as its dictionary followed by its stream bytes, and reads both
    /// back in the same order.
    /// </summary>
    internal sealed class ArchiveWriter : IAsyncWriter
    {
        /// <summary>
        /// Moves the raw stream bytes that come after the dictionary, both when writing and when
        /// reading.
        /// </summary>
        private readonly ConverterBase converter;

        public ArchiveWriter(ConverterBase streamConverter)
        {
            converter = streamConverter;
        }

        /// <summary>
        /// A wrapped source stream is written whole by the default writer. Otherwise PrepareStream
        /// runs first, so the dictionary is written with an up-to-date entry, and then the bytes
        /// are written. The returned count covers only the dictionary write. A non-LayeredContent
        /// argument surfaces as ConversionException2 without an inner exception.
        /// </summary>
        public async Task<long> __n9ceedfcc5d14e82c3e53f786(IByteWriter output, IStreamObject data)
        {
            try
            {
                IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
                LayeredContent content = (LayeredContent)data;
                if (content.HasSourceStream())
                {
                    return await writer.__n9ceedfcc5d14e82c3e53f786(output, content.sourceStream).ConfigureAwait(false);
                }
                System.IO.Stream stream = PrepareStream(output, content);
                long written = await writer.__n9ceedfcc5d14e82c3e53f786(output, content.session.GetIdentity()).ConfigureAwait(false);
                await converter.WriteStreamAsync(output, stream);
                return written;
            }
            catch (System.InvalidCastException)
            {
                throw new ConversionException2();
            }
        }

        /// <summary>
        /// Synchronous counterpart of the async write, following the same order of steps and
        /// returning the same count.
        /// </summary>
        public long Write(IByteWriter output, IStreamObject data)
        {
            try
            {
                IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
                LayeredContent content = (LayeredContent)data;
                if (content.HasSourceStream())
                {
                    return writer.Write(output, content.sourceStream);
                }
                System.IO.Stream stream = PrepareStream(output, content);
                long written = writer.Write(output, content.session.GetIdentity());
                converter.WriteStream(output, stream);
                return written;
            }
            catch (System.InvalidCastException)
            {
                throw new ConversionException2();
            }
        }

        /// <summary>
        /// Chooses the bytes to emit, which are either the session buffer or, when the context
        /// check passes, that buffer transformed by the inner value. The method then makes the
        /// decoded-key entry in the session dictionary hold that chosen length. For example, if the
        /// transform yields 1200 bytes, 1200 is stored rather than the buffer's own length.
        /// </summary>
        private System.IO.Stream PrepareStream(IByteWriter output, LayeredContent content)
        {
            System.IO.Stream stream = content.Source().GetBuffer();
            System.IO.Stream stream2 = NodeTraversal2.CheckDataRow(output.Context()) ? content.GetInnerValue().__n0299d3c11b8a88833ebecf01(stream, content) : stream;
            IStreamObject length = content.Source().GetIdentity().GetChild(StringDecoder2.GetString(1580350018));
            if (length == null)
            {
                length = PdfObjectFactory.CreateLongNumber(stream2.Length);
                // The map is unlocked only for this insertion, and the finally always relocks it,
                // even if SetChild throws.
                try
                {
                    ((DictionaryNode)(object)content.Source().GetIdentity()).SetLocked(false);
                    content.Source().GetIdentity().SetChild(StringDecoder2.GetString(1580350018), length);
                }
                finally
                {
                    ((DictionaryNode)(object)content.Source().GetIdentity()).SetLocked(true);
                }
            }
            else
            {
                // An existing entry is updated in place through its owner's numeric value rather
                // than replaced.
                NodeTraversal2.GetOwnerOrSelf(length).GetSm().SetPrecision(stream2.Length);
            }
            return stream2;
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject obj)
        {
            try
            {
                LayeredContent content = (LayeredContent)obj;
                // The object is detached from any source stream, so the data read here becomes its
                // own content.
                content.sourceStream = null;
                IStreamObject dictionary = PdfObjectFactory.CreateStreamDictionary(content, null);
                content.SetDirty(true);
                dictionary.SetStyle(content.GetPdfValue());
                ObjectSerializer2.GetDefaultSerializer().Transfer(reader, ref dictionary);
                // If the serializer already produced a stream, it replaces obj. Otherwise the
                // dictionary it read drives the stream read into this same content.
                if (dictionary is PdfStream)
                {
                    obj = dictionary;
                }
                else
                {
                    Transfer(reader, ref obj, dictionary.__na9da9eac0c02df734c1add76());
                }
            }
            catch (System.InvalidCastException nestedException)
            {
                throw new ConversionException2(nestedException);
            }
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject destData, INamedValueMap srcData)
        {
            try
            {
                LayeredContent content = (LayeredContent)destData;
                content.sourceStream = null;
                content.SetDirty(true);
                content.SetStyle(srcData.GetPdfValue());
                // Both objects are marked dirty for the whole read, and the outer finally clears
                // both flags even when reading fails.
                srcData.SetDirty(true);
                try
                {
                    IStreamObject filter = srcData.GetChild(StringDecoder2.GetString(1580232699));
                    // A filter entry whose value reports HasFme is ignored, and the hint then
                    // falls back to the None kind.
                    if (filter != null && filter.HasWav() && filter.GetWav().Value().HasFme())
                    {
                        filter = null;
                    }
                    IStreamFilter2 hint = ((filter != null) ? ResultFactory3.CreateFromDescriptor(filter) : ResultFactory3.CreateByKind(ObjectKind3.None));
                    IStreamObject lengthEntry = srcData.GetChild(StringDecoder2.GetString(1580350018));
                    int length = 0;
                    // The length is either a direct number or a reference that is resolved to a
                    // number. A missing entry or an unresolved one leaves 0.
                    if (lengthEntry is INumericValue number)
                    {
                        length = number.IntValue();
                    }
                    else if (lengthEntry is IChannelState reference)
                    {
                        // Resolving a reference can move the reader, so its position is saved here
                        // and restored in the finally before the stream bytes are read.
                        long position = reader.Position();
                        try
                        {
                            IStreamObject resolved = reference.Resolve();
                            if (resolved != null)
                            {
                                INumericValue resolvedNumber = resolved.GetSm();
                                if (resolvedNumber != null)
                                {
                                    length = resolvedNumber.IntValue();
                                }
                            }
                        }
                        finally
                        {
                            reader.Seek(position, System.IO.SeekOrigin.Begin);
                        }
                    }
                    PdfRawStream rawStream = converter.ReadStream(reader, length);
                    try
                    {
                        // The flag is false only when the decoded key is present and its text
                        // equals the decoded value, and a false flag skips the inner-value
                        // transform.
                        bool flag = !srcData.ContainsKey(StringDecoder2.GetString(1580725613)) || !(srcData.GetChild(StringDecoder2.GetString(1580725613)).ToString() == StringDecoder2.GetString(1581150574));
                        System.IO.Stream stream = (NodeTraversal2.CheckDataRow(reader.Context()) && flag) ? content.GetInnerValue().__n09708e19f281d21c10ef6709((System.IO.Stream)rawStream, content) : rawStream.NnDOIupAiquKPveewbCnjP();
                        // Assigning through the Source setter unregisters any previous session and
                        // raises a change notification.
                        content.Source(PdfObjectFactory.CreateStreamContentFromStream(hint, srcData, stream));
                    }
                    catch (System.Exception innerException)
                    {
                        // Every failure while building the content, including an invalid cast,
                        // surfaces as ConfigurationException rather than ConversionException2.
                        throw new ConfigurationException(StringDecoder2.GetString(1581150563), innerException);
                    }
                }
                finally
                {
                    content.SetDirty(false);
                    srcData.SetDirty(false);
                }
            }
            catch (System.InvalidCastException nestedException)
            {
                throw new ConversionException2(nestedException);
            }
        }
    }
}
