/*
 * Page layout node that lists its child layouts, its metadata (all of it or filtered by oar) and
 * the resource trees that GetFonts returns.
 */
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    internal interface IPageTree : IPageLayout
    {
        global::System.Collections.Generic.List<IPageLayout> GetChildren();
        global::System.Collections.Generic.List<IDocumentMetadata> GetMetadata();
        global::System.Collections.Generic.List<IDocumentMetadata> GetMetadata(oar filter);
        global::System.Collections.Generic.List<IResourceTree> GetFonts();
    }
}
