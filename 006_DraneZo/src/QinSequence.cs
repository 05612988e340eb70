using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Wraps a ResourceStore held by the base ValueHolder12 and forwards each member to it: the
/// compression level, adding entries from a stream or a byte array, removal and disposal.
/// Enumeration yields the store's items as ICodeHolder. The non-generic enumerator forwards to the
/// generic one.
/// </summary>
internal sealed class QinSequence : ValueHolder12<ResourceStore>, IResourceCollection2, IEnumerable<ICodeHolder>, IEnumerable, IDisposable
{
    [SpecialName]
    public CompressionLevel4 GetCompressionLevel ()
    {
        return GetValue().GetCompressionLevel();
    }

    [SpecialName]
    public void Attach (CompressionLevel4 value)
    {
        GetValue().SetCompressionLevel(value);
    }

    public IEnumerator<ICodeHolder> GetEnumerator ()
    {
        ResourceStore store = GetValue();
        // The projection returns each element unchanged, so enumeration only changes the element
        // type.
        return new SelectWhereEnumerator<StyleOrigin, ICodeHolder>(store, wrapper => wrapper);
    }

    IEnumerator IEnumerable.GetEnumerator ()
    {
        return this.GetEnumerator();
    }

    public void Dispose ()
    {
        // Disposing the wrapper disposes the underlying store.
        GetValue().Dispose();
    }


    public ICodeHolder AddStream (string name, string docId, Stream stream)
    {
        return GetValue().Add(name, docId, stream);
    }

    public ICodeHolder AddBytes (string name, string docId, byte[] stream)
    {
        return GetValue().Add(name, docId, stream);
    }

    public void Remove (Stream value)
    {
        GetValue().Remove(value);
    }
}
