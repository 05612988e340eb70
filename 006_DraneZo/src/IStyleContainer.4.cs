/*
 * COM-visible native document model holding a current and a default style entry, each of which can
 * be read and set. It also provides render nodes, a linked list forming the style chain, and a
 * check for a style by name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Native)]
internal interface IStyleContainer : IDocumentModel
{
    StyleEntry GetStyle();
    void SetStyle(StyleEntry p0);
    StyleEntry GetDefaultStyle();
    void SetDefaultStyle(StyleEntry p0);
    System.Collections.Generic.List<RenderNode> GetRenderNodes();
    System.Collections.Generic.LinkedList<StyleEntry> GetStyleChain();
    bool HasStyle(string p0);
}
