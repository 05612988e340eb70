/*
 * Text run and DOM node that exposes a name, its child node list, parent, layout, depth and index
 * position.
 */
namespace DraneZo
{
    internal interface INodeContainer : ITextRun, IShapeNode, IDomNode, IPropertyNode
    {
        string GetName2();
        System.Collections.Generic.List<IDomNode> GetNodes();
        IDomNode GetParent();
        nl GetLayout();
        void SetLayout(nl layout);
        int GetDepth();
        int GetIndex();
    }
}
