/*
 * Graphics-state provider with a root style map and resources, both settable, plus a list of page
 * streams.
 */
using System.Collections.Generic;

internal interface IDocumentSource : IGraphicsStateProvider
{
    IMultiStyleMap Root();
    IPage Resources();
    List<IContentStream> Pages();
    void SetResources(IPage resources);
    void SetRoot(IMultiStyleMap root);
}
