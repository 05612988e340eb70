/*
 * Holds one named-value map as page state and reports its item kind as Trailer and its timestamp
 * token kind as FdfTrailer. Verify recognises its data by a fixed leading string, either on a
 * reader or on raw bytes. The nested serializer writes an opening string, records the writer
 * position, writes a second string, the map through the default font set writer and a closing
 * string. Transfer reads map content back through that same writer.
 */
using System;
using System.Threading.Tasks;

#nullable enable

internal sealed class PageCacheStore : NodeBase3, ISignatureVerifier2
{
    private INamedValueMap pageState;

    public PageCacheStore(DocumentContext context) : base(context)
    {
        pageState = new DictionaryNode(context);
    }

    public INamedValueMap GetPageState()
    {
        return pageState;
    }

    public PdfObjectKind GetTimestampToken()
    {
        return PdfObjectKind.FdfTrailer;
    }

    public bool Verify(IStreamReader2 reader)
    {
        return reader.StartsWith(StringDecoder2.GetString(1580248340), false);
    }

    public bool Verify(byte[] data)
    {
        return PdfUtility.StartsWithText(data, StringDecoder2.GetString(1580248340));
    }

    public bool CanWrite(IByteWriter writer)
    {
        return true;
    }

    public INamedValueMap ReadPageState()
    {
        return pageState;
    }

    /// <summary>
    /// Write, WriteAsync and Transfer all read the map through GetPageState, so they use whatever
    /// map was set last.
    /// </summary>
    public void SetPageState(INamedValueMap value)
    {
        pageState = value;
    }

    public override PdfObjectKind GetItemKind()
    {
        return PdfObjectKind.Trailer;
    }

    protected override IStreamObject CreateEmptyCopy()
    {
        return new PageCacheStore(this);
    }

    public override IAsyncWriter GetSignerInfo()
    {
        return new PageSerializer();
    }

    private sealed class PageSerializer : IAsyncWriter
    {
        public long Write(IByteWriter writer, IStreamObject item)
        {
            PageCacheStore store = (PageCacheStore)item;
            writer.WriteString(StringDecoder2.GetString(1580694430));
            // The returned position is taken after the opening string and before the second one.
            long position = writer.Position();
            writer.WriteString(StringDecoder2.GetString(1581151669));
            PdfObjectFactory.CreateDefaultFontSet().Write(writer, store.GetPageState());
            writer.WriteString(StringDecoder2.GetString(1581151306));
            return position;
        }

        /// <summary>
        /// Mirrors Write step for step, so both paths emit the same bytes and return the same
        /// position.
        /// </summary>
        public async Task<long> WriteAsync(IByteWriter writer, IStreamObject item)
        {
            PageCacheStore store = (PageCacheStore)item;
            await writer.WriteStringAsync(StringDecoder2.GetString(1580694430)).ConfigureAwait(false);
            long position = writer.Position();
            await writer.WriteStringAsync(StringDecoder2.GetString(1581151669)).ConfigureAwait(false);
            await PdfObjectFactory.CreateDefaultFontSet().WriteAsync(writer, store.GetPageState()).ConfigureAwait(false);
            await writer.WriteStringAsync(StringDecoder2.GetString(1581151306)).ConfigureAwait(false);
            return position;
        }

        public void Transfer(IStreamReader2 reader, ref IStreamObject item)
        {
            PageCacheStore store = (PageCacheStore)item;
            IAsyncWriter stateWriter = PdfObjectFactory.CreateDefaultFontSet();
            IStreamObject state = store.GetPageState();
            // Works on the map the store holds; an object this call places in state is not stored
            // back into pageState.
            stateWriter.Transfer(reader, ref state);
        }
    }
}
