/// <summary>
/// Base visitor that walks a TreeNode tree. ProcessRoot hands the root to its Accept with this
/// visitor. ProcessNode asks the codec for a short mode per node: 2 skips the node and its whole
/// subtree, 1 calls the node's Accept with this visitor, and any other value skips the node but
/// still descends into its children. Every Visit method here just forwards the node's children to
/// ProcessNode. A derived visitor can therefore override selected methods and call the base to keep
/// walking.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute((PriorityLevel)1)]
internal abstract class IResultVisitor
{
    /// <summary>
    /// Set once by the constructor; ProcessNode consults it for every node reached.
    /// </summary>
    private readonly Codec2 codec;

    protected IResultVisitor(Codec2 codec)
    {
        this.codec = codec;
    }

    public void ProcessRoot(DocumentSaver root)
    {
        root.Accept(this);
    }

    public void ProcessNode(TreeNode node)
    {
        // Example: a mode of 0 bypasses Accept for this node, yet each child still gets its own
        // mode check.
        short mode = codec.__n66e5041aa197c3c043f85e78(node);
        if (mode == 2)
        {
            return;
        }
        if (mode == 1)
        {
            // Returning here keeps this method from also walking the children; any further descent
            // is left to what Accept does.
            node.Accept(this);
            return;
        }
        VisitChildren(node);
    }

    protected virtual void VisitChildren(TreeNode node)
    {
        // Children go back through ProcessNode rather than straight to Accept, so the mode check
        // applies at every depth.
        foreach (TreeNode child in node.GetChildView())
        {
            ProcessNode(child);
        }
    }

    public virtual void VisitZem(zem node)
    {
        VisitChildren(node);
    }

    public virtual void VisitBnz(ElementNode3 node)
    {
        VisitChildren(node);
    }

    public virtual void VisitEscapedNode(EscapedNode node)
    {
        VisitChildren(node);
    }

    public virtual void VisitImd(imd node)
    {
        VisitChildren(node);
    }

    public virtual void VisitGvj(gvj node)
    {
        VisitChildren(node);
    }

    public virtual void VisitAyy(TreeNode node)
    {
        VisitChildren(node);
    }

    public virtual void VisitRootChildren(DocumentSaver root)
    {
        // The root gets no mode check of its own here; only its children are filtered.
        foreach (TreeNode child in root.GetChildView())
        {
            ProcessNode(child);
        }
    }

    public virtual void VisitOof(ResultFactory2 node)
    {
        VisitChildren(node);
    }

    public virtual void VisitNry(ChainedHandler node)
    {
        VisitChildren(node);
    }

    public virtual void VisitScu(scu node)
    {
        VisitChildren(node);
    }

    public virtual void VisitTiv(tiv node)
    {
        VisitChildren(node);
    }

    public virtual void VisitSui(sui node)
    {
        VisitChildren(node);
    }

    public virtual void VisitRnv(rnv node)
    {
        VisitChildren(node);
    }

    public virtual void VisitZby(ValueNode5 node)
    {
        VisitChildren(node);
    }

    public virtual void VisitSuj(suj node)
    {
        VisitChildren(node);
    }

    public virtual void VisitAcx(acx node)
    {
        VisitChildren(node);
    }

    public virtual void VisitGws(gws node)
    {
        VisitChildren(node);
    }

    public virtual void VisitAtc(atc node)
    {
        VisitChildren(node);
    }

    public virtual void VisitIfw(ifw node)
    {
        VisitChildren(node);
    }

    public virtual void VisitRt(ContainerNode4 node)
    {
        VisitChildren(node);
    }

    public virtual void VisitYkf(ykf node)
    {
        VisitChildren(node);
    }

    public virtual void VisitOti(oti node)
    {
        VisitChildren(node);
    }

    public virtual void VisitBal(bal node)
    {
        VisitChildren(node);
    }

    public virtual void VisitShk(shk node)
    {
        VisitChildren(node);
    }

    public virtual void VisitXvx(xvx node)
    {
        VisitChildren(node);
    }

    public virtual void VisitWyf(wyf node)
    {
        VisitChildren(node);
    }

    public virtual void VisitGvk(gvk node)
    {
        VisitChildren(node);
    }

    public virtual void VisitXzh(xzh node)
    {
        VisitChildren(node);
    }

    public virtual void VisitAtb(Link node)
    {
        VisitChildren(node);
    }

    public virtual void VisitQiy(qiy node)
    {
        VisitChildren(node);
    }

    public virtual void VisitGcyChildren(NodeList3 nodes)
    {
        // Applies the same per-node filtering to a standalone NodeList3.
        foreach (TreeNode child in nodes)
        {
            ProcessNode(child);
        }
    }
}
