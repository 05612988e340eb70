/*
 * Builds a LoadContext from a request and hands it to a load-options callback. It returns null
 * when no callback is given.
 */
using System;
using System.IO;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

internal static class LoadContextExtensions
{
    public static LoadOptions ResolveLoadOptions(this ConvertRequestBuilder source, Func<LoadContext, LoadOptions> optionsCallback)
    {
        // With no source, the context gets a fresh GUID name formatted by a resource string,
        // Unknown type, Stream.Null, offset 0 and depth 1.
        if (source == null) return optionsCallback?.Invoke(new LoadContext(Guid.NewGuid().ToString(ResourceStrings.GetString(1061120222)), FileType.Unknown, Stream.Null, 0, 1));
        // Depth is one more than the request's Length(), matching the depth of 1 used for a null
        // source.
        var parentDepth = source.Length() + 1;
        return optionsCallback?.Invoke(new LoadContext(source.Name(), source.FileType(), source.Stream(), source.Offset(), parentDepth));
    }
}
