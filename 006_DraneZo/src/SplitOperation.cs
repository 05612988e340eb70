using System.Collections.Generic;

/// <summary>
/// Places a layout node in the space left on a page, or splits it when it does not fit.
/// </summary>
internal sealed class SplitOperation
{
    private jri tracker;

    protected jri GetTracker()
    {
        return tracker;
    }

    public void SetTracker(jri tracker)
    {
        this.tracker = tracker;
    }


    /// <summary>
    /// Calculates the split page.
    /// </summary>
    /// <param name="destinationPage">the remain page</param>
    /// <param name="node">node</param>
    /// <returns></returns>
    public bool TrySplit(zyx destinationPage, izd node)
    {
        // vkf nodes are never placed. Any other node must be a vcm, or the cast throws
        // InvalidCastException.
        if (node is vkf)
        {
            return false;
        }

        vcm node1 = (vcm)node;

        var curHeight = destinationPage.__n167ea37acde07c11665eec72();
        // A page already filled to its height accepts nothing.
        if (curHeight >= destinationPage.__n6d8eb855174ad229f9206304().Height)
        {
            return false;
        }

        // Calculate the remaining height of the page
        var remainHeight = destinationPage.__n6d8eb855174ad229f9206304().Height - destinationPage.__n167ea37acde07c11665eec72();
        // The test is strict, so a node exactly as tall as the remaining space is split, not
        // placed. Page 800 with 600 used leaves 200: a 150 node is placed, and a 200 node is
        // split.
        if (remainHeight > node1.__n6d8eb855174ad229f9206304().Height)
        {
            node1.fgmx(destinationPage.__n98228c6482cfaa87a28a1b96());
            destinationPage.__n594a7a7b5ee02ea7a73a29fe(node1);
        }
        else
        {
            return SplitNode(node1, remainHeight);
        }

        return true;
    }

    /// <summary>
    /// Calculates the split page.
    /// </summary>
    protected bool SplitNode(vcm node, float remainHeight)
    {
        // Get the separator for the current node
        kzr splitter = CreateSplitter(node);

        // Calculate subtree cut points based on page height
        vcm[] mid = splitter.__n5aefaf012fcca061fc977229(remainHeight, node);
        // With fewer than two parts there is no cut point, so the node is left as is.
        if (mid.Length > 1)
        {
            // Adjust the upper and lower parts of the page
            RebuildChain(mid);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adjust the upper and lower parts of the page
    /// </summary>
    protected void RebuildChain(vcm[] mid)
    {
        // Builds the new order: the first item taken, then both halves, then every remaining item,
        // all written back in that order. Only the first two parts are kept.
        ICollection<izd> nodes = new List<izd>();
        nodes.Add(GetTracker().ctcj().__neb03fb15175eeffc77cfeb59());
        nodes.Add(mid[0]);
        nodes.Add(mid[1]);
        

        while (GetTracker().ctcj().axmp() == false)
        {
            nodes.Add(GetTracker().ctcj().__neb03fb15175eeffc77cfeb59());
           
        }

        foreach (var item in nodes)
        {
            GetTracker().ctcj().__n3d3a528c26e3ab46a4d8a511(item);
        }
    }

    /// <summary>
    /// Returns the splitter implementation that matches the specified node
    /// </summary>
    /// <param name="node">DOM node</param>
    /// <returns>splitter object is returned</returns>
    public kzr CreateSplitter(vcm node)
    {
        // Node type selects the splitter, and any unmatched type falls back to ycw.
        if (node is gnm)
        {
            return new yfp(this);
        }
        else if (node is wbe)
        {
            return new yfh(this);
        }
        else if (node is ykg)
        {
            return new bav(this);
        }
        else
        {
            return new ycw(this);
        }
    }
}
