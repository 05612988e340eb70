/*
 * Resolves an image processor for a source object and caches it in the options' color-space table,
 * so later calls with the same key reuse it.
 */
using System.Collections.Immutable;

internal sealed class CachedLookup : ResourceRegistry.GuardedCache<IStreamObject, IImageProcessor>
{
 public static IImageProcessor Resolve(IOptionHolder options, IStreamObject source) {
if (source . HasWav()) {
source = source . GetWav() . ToStreamObject();
}
IStreamObject key = source;
// A two-element list whose second item carries a Wav value is cached under that value instead of
// under the source.
if (source . HasSdl()) {
IMutableNodeList list = source . GetSdl();
if (list . GetCount() == 2) {
if (list[1] . HasWav()) {
key = list[1] . GetWav();
}
}
}

IImageProcessor processor;
options . GetResources() . GetColorSpaces() . TryGetValue(key, out processor);
if (processor == null) {
if (source . HasYuv()) {
processor = PdfObjectFactory . CreateColorSpaceByKind(source . GetYuv());
} else {
processor = PdfObjectFactory . CreateColorSpaceFromArray(source . GetSdl(), null);
}

options . GetResources() . GetColorSpaces() . Add(key, processor);
}
return processor;
}}
