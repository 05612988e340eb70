/*
 * A COM-visible abstract filter: CanTransform reports whether a document model applies, and
 * Transform produces the result from it.
 */
using System.Runtime.InteropServices;

[Provider(ProviderKind.Class)]
[ComVisible(true)]
internal abstract class ValueFilter
{
    public abstract bool CanTransform(IDocumentModel model);
    public abstract lsp Transform(IDocumentModel model);
}
