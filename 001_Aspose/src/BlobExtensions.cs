/*
 * Looks up a body block by identifier and turns its bytes into an extension object through the
 * caller's factory, or returns null when the lookup finds nothing.
 */
using System;

internal static class BlobExtensions
{
    internal static TExtension ReadBlob<TExtension>(this ISymbolTable table, ObjectIdentifier id, Func<byte[], TExtension> factory) where TExtension : class
    {
        BodyBlock block = table.Lookup(id);
        TExtension result;
        if (block != null)
        {
            result = factory(block.annh());
        }
        else
        {
            result = default(TExtension);
        }

        return result;
    }
}
