/*
 * Hit-tests an element for text or for graphics and returns what it finds through a ref parameter.
 */
namespace DraneZo
{
    internal interface IHitTester
    {
        bool TryHitText(AttributeContext element, ref IMarkerHost host);
        bool TryHitGraphic(AttributeContext element, ref IOwnedNode2 node);
    }
}
