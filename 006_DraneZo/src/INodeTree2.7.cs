/// <summary>
/// Tree navigation: IsLeaf, Parent and NextSibling, with children offered both as an array and as
/// an IList, all typed INodeTree2.
/// </summary>
internal interface INodeTree2
: global::IAnnotationRecord, global::INodeContainer, global::IPdfElement, global::IDrawableNode, global::IResourceTable2
{
    global::System.Boolean IsLeaf();

    global::INodeTree2 Parent();

    global::INodeTree2 NextSibling();

    global::INodeTree2[] Children();

    global::System.Collections.Generic.IList<global::INodeTree2> ChildList();
}
