/// <summary>
/// Abstract stream object that holds a DocumentContext and forwards display name, security handler,
/// cursor and settings queries to it. It keeps channel state plus complete and dirty flags of its
/// own. Subclasses supply the item kind, signer info and an empty copy, which TryVerify and
/// Materialize use to build new objects by serializing and transferring content. A family of
/// Has/Get/As members defaults to false or null, except the Iip, Nz and Dfm accessors, which are
/// type tests. ToString walks these checks in a fixed order to choose a text form and throws when
/// none matches.
/// </summary>
internal abstract class NodeBase3 : IStreamObject, DocumentContext {
    private IChannelState channelState;
    private DocumentContext context;
    private bool complete;
    private bool dirty;
    public abstract PdfObjectKind GetItemKind();
    public abstract IAsyncWriter GetSignerInfo();
    protected abstract IStreamObject CreateEmptyCopy();
    /// <summary>
    /// A null owner throws. The stored context is whatever the owner's __n0e9f92d0fb4668bfadf9d7d9
    /// returns, not the owner object itself.
    /// </summary>
    protected NodeBase3(DocumentContext owner) {
        if (owner == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1581151933));
        }
        context = owner.__n0e9f92d0fb4668bfadf9d7d9();
    }
    public DocumentContext __n0e9f92d0fb4668bfadf9d7d9() {
        return context;
    }
    /// <summary>
    /// Accepts null. After that, the cursor getter returns null and GetResolvedSettings returns a
    /// bag, but GetDisplayName, GetInnerValue and __ndbfec7568912066a204e11eb dereference context
    /// without a check.
    /// </summary>
    public void SetInnerWrapper(DocumentContext value) {
        context = value;
    }
    public virtual IDocumentCursor __nbf4de1c10f1baece75e16c6f() {
        if (context == null) {
            return null;
        }
        return context.__nbf4de1c10f1baece75e16c6f();
    }
    public virtual string GetDisplayName() {
        return context.GetDisplayName();
    }
    public virtual ISecurityHandler GetInnerValue() {
        return context.GetInnerValue();
    }
    public virtual INamedValueMap __ndbfec7568912066a204e11eb() {
        return context.__ndbfec7568912066a204e11eb();
    }
    /// <summary>
    /// A new PropertyBag3 is created on every call while context is null, so nothing written to it
    /// is kept between calls.
    /// </summary>
    public IOptionHolder GetResolvedSettings() {
        if (context == null) {
            return new PropertyBag3();
        }
        return context.GetResolvedSettings();
    }
    public bool IsDirty() {
        return dirty;
    }
    public void SetDirty(bool value) {
        dirty = value;
    }
    /// <summary>
    /// The cast requires the concrete type to implement ISignatureVerifier2. If Verify rejects the
    /// data, the method returns false with result null. Otherwise the copy and the serializer both
    /// receive this node's complete flag, and the copy is marked dirty only for the duration of
    /// Transfer. While it is dirty, NotifyChanged on the copy skips its cache calls.
    /// </summary>
    public bool TryVerify(byte[] data, IStreamReader2 reader, out IStreamObject result) {
        result = null;
        ISignatureVerifier2 verifier = (ISignatureVerifier2)this;
        if (!verifier.Verify(data)) {
            return false;
        }
        result = CreateWrappedCopy();
        ((ISignatureVerifier2)result).__ndfb93457240add5e9685da50(IsComplete());
        // CreateWrappedCopy must produce a NodeBase3 here, because copy is dereferenced right
        // after the as-cast.
        NodeBase3 copy = result as NodeBase3;
        copy.SetDirty(true);
        IAsyncWriter serializer = PdfObjectFactory.CreateDefaultFontSet();
        ((IEnableState)serializer).__ndfb93457240add5e9685da50(IsComplete());
        serializer.Transfer(reader, ref result);
        copy.SetDirty(false);
        return true;
    }
    /// <summary>
    /// Builds the copy from this node's item kind and its current context.
    /// </summary>
    protected virtual IStreamObject CreateWrappedCopy() {
        return PdfObjectFactory.CreateFromToken(GetItemKind(), context);
    }
    public virtual IChannelState GetPdfValue() {
        return channelState;
    }
    public virtual void SetStyle(IChannelState value) {
        channelState = value;
    }
    /// <summary>
    /// The using block closes the byte writer before the stream is rewound to position 0. The
    /// returned MemoryStream belongs to the caller.
    /// </summary>
    public System.IO.Stream GetStream() {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
        using (IByteWriter output = PdfObjectFactory.CreateStreamReader(stream)) {
            writer.Write(output, this);
        }
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        return stream;
    }
    public virtual string GetTypeName() {
        return PdfUtility.bbet.__n9b1bfbb90f957cbde1e3e285();
    }
    public virtual bool HasAbma() {
        return false;
    }
    public virtual bool HasYuv() {
        return false;
    }
    public bool IsIipNode() {
        return this is IWeighted;
    }
    public virtual bool HasOsu() {
        return false;
    }
    public virtual bool HasSdl() {
        return false;
    }
    public virtual bool HasEpg() {
        return false;
    }
    public virtual bool HasFme() {
        return false;
    }
    public virtual bool HasWav() {
        return false;
    }
    public virtual bool HasDfm() {
        return false;
    }
    public virtual bool HasFwk() {
        return false;
    }
    public virtual bool HasSm() {
        return false;
    }
    public bool IsNzNode() {
        return this is IStreamSurface;
    }
    public virtual PdfStream GetAbma() {
        return null;
    }
    public virtual ITextCursor GetEpg() {
        return null;
    }
    public virtual INamedValue GetYuv() {
        return null;
    }
    public virtual IWeighted AsIip() {
        return this as IWeighted;
    }
    public virtual INamedValueMap __na9da9eac0c02df734c1add76() {
        return null;
    }
    public virtual IStreamSurface AsNz() {
        return this as IStreamSurface;
    }
    public virtual IMutableNodeList GetSdl() {
        return null;
    }
    public virtual IValueBox __nfaa3dc3f1940f06cb52baac2() {
        return null;
    }
    public virtual IFlagValue GetFwk() {
        return null;
    }
    public virtual IChannelState GetWav() {
        return null;
    }
    public virtual ITextNode AsDfm() {
        return this as ITextNode;
    }
    public virtual INumericValue GetSm() {
        return null;
    }
    /// <summary>
    /// Round-trips this node: its GetStream output is read back through the default
    /// ObjectSerializer2 into a fresh empty copy. Only the reader is disposed here.
    /// </summary>
    public virtual IStreamObject Materialize() {
        IStreamObject copy = CreateEmptyCopy();
        using (IStreamReader2 reader = PdfObjectFactory.OpenDocumentStream(GetStream())) {
            ObjectSerializer2.GetDefaultSerializer().Transfer(reader, ref copy);
        }
        return copy;
    }
    public bool IsComplete() {
        return complete;
    }
    public void __ndfb93457240add5e9685da50(bool value) {
        complete = value;
    }
    /// <summary>
    /// The first matching check wins. For example, a subclass reporting both HasEpg and HasYuv
    /// returns the Epg text. HasFme, and an Nz node whose slice is null, fall back to
    /// object.ToString. When nothing matches, NotImplementedException is thrown with the runtime
    /// type name appended.
    /// </summary>
    public override string ToString() {
        if (HasEpg()) {
            return GetEpg().GetText();
        }
        if (HasYuv()) {
            return GetYuv().GetValue();
        }
        if (HasDfm()) {
            return AsDfm().__n9b1bfbb90f957cbde1e3e285();
        }
        if (IsIipNode()) {
            return AsIip().GetLabel();
        }
        if (HasSm()) {
            return GetSm().Precision().ToString();
        }
        if (HasFwk()) {
            return GetFwk().GetFlag().ToString();
        }
        if (HasWav()) {
            return GetWav().Resolve().ToString();
        }
        if (HasAbma()) {
            return GetAbma().__ncb307a60288bfc4318d72642().ToString();
        }
        if (HasOsu()) {
            return __na9da9eac0c02df734c1add76().ToString();
        }
        if (HasSdl()) {
            return GetSdl().GetSnapshot().ToString();
        }
        if (HasFme()) {
            return base.ToString();
        }
        if (IsNzNode()) {
            INamedValueMap slice = AsNz().Slice();
            if (slice == null) {
                return base.ToString();
            }
            return slice.ToString();
        }
        throw new System.NotImplementedException(StringDecoder2.GetString(1581151926) + GetType().ToString());
    }
    /// <summary>
    /// Does nothing when there is no channel state or the node is dirty. Otherwise the channel
    /// state must be a LazyPdfObject for ReleaseIfIdle, and value reaches only IsCached.
    /// </summary>
    protected void NotifyChanged(bool value) {
        if (GetPdfValue() != null && !IsDirty()) {
            (GetPdfValue() as LazyPdfObject).ReleaseIfIdle();
        }
        if (GetPdfValue() != null && !IsDirty()) {
            GetPdfValue().IsCached(value);
        }
    }
}
