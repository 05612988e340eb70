internal sealed partial class TreeRenderer
{
    private IPropertySet root;
    private Target target;

    /// <summary>
    /// The target is assigned here because the constructor receives only the element, and Render
    /// needs it.
    /// </summary>
    public static TreeRenderer Create(DomElement element, Target target)
    {
        TreeRenderer renderer = new TreeRenderer(element);
        renderer.target = target;
        return renderer;
    }

    /// <summary>
    /// Renders depth first from root, which is treated as last at its level, then makes one final
    /// call on target.
    /// </summary>
    public void Render()
    {
        RenderNode(root, true);
        target.__nba0a7ad1cd52743deca5cbee();
    }

    /// <summary>
    /// For each node, target gets a start call with the node's info, then all children in order,
    /// then an end call with isLast and a closing call.
    /// </summary>
    private void RenderNode(IPropertySet node, bool isLast)
    {
        IDocumentInfo2 info = oeo.ebyy(node);
        target.__n1f58619bd9543318ff8053bd(info);
        foreach (IPropertySet child in node.Extent())
        {
            // For example, of three children only the third gets childIsLast true.
            bool childIsLast = node.Extent().IndexOf(child) == node.Extent().Count - 1;
            RenderNode(child, childIsLast);
        }
        target.__n9838c84ae642cfc144b0754e(info, isLast);
        target.__nce9cfe894b3a5ab498c5ce09(info);
    }
}
