/*
 * Renders a node item at a given width and returns height, offset, borders and a last-part flag;
 * one overload adds a force flag.
 */
namespace DraneZo
{
    internal interface IRenderer
    {
        void RenderPage(IDocumentNode2 node, fwc item, double width, out double height, out double offset, out ldj[] borders, out bool isLast, bool force);

        void RenderPage(IDocumentNode2 node, fwc item, double width, out double height, out double offset, out ldj[] borders, out bool isLast);
    }
}
