/// <summary>
/// Walks a tree of nodes depth first and lets subclasses react to each element through hooks chosen
/// by the element's resolved kind. WalkElement resolves a node's kind once and finds the matching
/// branch in a chain of 64 Equals tests. It then calls the ShouldEnter overload for that kind's
/// element type, and when that returns true it walks the node's children in sibling order: elements
/// recursively, text nodes through WalkText. After the children, a second chain with the same tests
/// in the same order calls the matching Leave overload. Every ShouldEnter here returns true and
/// every Leave and WalkText does nothing, so a subclass overrides only the hooks it needs.
/// </summary>
internal abstract class NodeWalker : NodeVisitorBase
{
    /// <summary>
    /// Callers start a walk by passing the root here, and the method then reaches every descendant
    /// whose ancestors were all entered. It returns nothing, so any result of a walk must be
    /// gathered by overridden hooks in the subclass's own state. For one element whose kind has a
    /// branch, the calls always come in this order: ShouldEnter, then the children (only when
    /// entered), then Leave. Being virtual, the whole dispatch can also be replaced by a subclass.
    /// </summary>
    public virtual void WalkElement(ElementNode2 node)
    {
        // The kind is resolved a single time and kept in this local, and the resolver is not
        // called again. Both chains therefore test the same value, and Leave is chosen by the kind
        // seen before the children were walked.
        NodeKind type = NodeKindResolver.cgci((CodeEntry)node).gtkp;
        // Starts false so that a node whose kind matches none of the 64 branches is neither
        // entered nor left. Its children are skipped, no ShouldEnter or Leave runs, and the method
        // returns without touching the subtree.
        bool enter = false;
        // Each test calls Equals on the field with the resolved kind as argument, and the first
        // match wins. If two fields hold equal values, only the earlier branch can ever run. A
        // kind matched by the last branch costs 64 Equals calls here and 64 more in the Leave
        // chain.
        if (eyv.ezk.bqas.Equals(type))
        {
            // The cast goes through object so the compiler accepts a conversion between types it
            // cannot relate statically. At run time it throws InvalidCastException if the node is
            // not an ElementKindAcg. The static type of the cast picks the ShouldEnter overload at
            // compile time, and virtual dispatch then picks a subclass override, which must
            // declare this exact parameter type to be used.
            enter = ShouldEnter((ElementKindAcg)(object)node);
        }
        else if (eyv.ezk.bqet.Equals(type))
        {
            // Worked example: for a node whose kind equals bqet, the first test fails and this one
            // matches, so ShouldEnter(ElementKindKxq) runs and the remaining 62 tests are skipped.
            // The Leave chain later takes its second branch as well and calls
            // Leave(ElementKindKxq).
            enter = ShouldEnter((ElementKindKxq)(object)node);
        }
        else if (eyv.ezk.bqeu.Equals(type))
        {
            enter = ShouldEnter((ElementKindWmd)(object)node);
        }
        else if (eyv.ezk.bqev.Equals(type))
        {
            enter = ShouldEnter((ElementKindKki)(object)node);
        }
        else if (eyv.ezk.bqew.Equals(type))
        {
            enter = ShouldEnter((ElementKindIlw)(object)node);
        }
        else if (eyv.ezk.bqex.Equals(type))
        {
            enter = ShouldEnter((ElementKindDlg)(object)node);
        }
        else if (eyv.ezk.bqey.Equals(type))
        {
            enter = ShouldEnter((ElementKindQvf)(object)node);
        }
        else if (eyv.ezk.bqez.Equals(type))
        {
            enter = ShouldEnter((ElementKindXbt)(object)node);
        }
        else if (eyv.ezk.bqfa.Equals(type))
        {
            enter = ShouldEnter((ElementKindGde)(object)node);
        }
        else if (eyv.ezk.bqfb.Equals(type))
        {
            enter = ShouldEnter((ElementKindNxb)(object)node);
        }
        else if (eyv.ezk.bqfc.Equals(type))
        {
            enter = ShouldEnter((ElementKindSrz)(object)node);
        }
        else if (eyv.ezk.bqfd.Equals(type))
        {
            enter = ShouldEnter((ElementKindTtm)(object)node);
        }
        else if (eyv.ezk.bqfe.Equals(type))
        {
            enter = ShouldEnter((ElementKindQjf)(object)node);
        }
        else if (eyv.ezk.bqff.Equals(type))
        {
            enter = ShouldEnter((ElementKindKap)(object)node);
        }
        else if (eyv.ezk.bqfg.Equals(type))
        {
            enter = ShouldEnter((ElementKindMcb)(object)node);
        }
        else if (eyv.ezk.bqfh.Equals(type))
        {
            enter = ShouldEnter((ElementKindAbag)(object)node);
        }
        else if (eyv.ezk.bqfi.Equals(type))
        {
            enter = ShouldEnter((ElementKindTjf)(object)node);
        }
        else if (eyv.ezk.bqfj.Equals(type))
        {
            enter = ShouldEnter((ElementKindOro)(object)node);
        }
        else if (eyv.ezk.bqfk.Equals(type))
        {
            enter = ShouldEnter((ElementKindJbt)(object)node);
        }
        else if (eyv.ezk.bqfl.Equals(type))
        {
            enter = ShouldEnter((ElementKindXwg)(object)node);
        }
        else if (eyv.ezk.bqfm.Equals(type))
        {
            enter = ShouldEnter((ElementKindUbh)(object)node);
        }
        else if (eyv.ezk.bqfn.Equals(type))
        {
            enter = ShouldEnter((ElementKindIds)(object)node);
        }
        else if (eyv.ezk.bqfo.Equals(type))
        {
            enter = ShouldEnter((ElementKindPpv)(object)node);
        }
        else if (eyv.ezk.bqfp.Equals(type))
        {
            enter = ShouldEnter((ElementKindTgq)(object)node);
        }
        else if (eyv.ezk.bqfq.Equals(type))
        {
            enter = ShouldEnter((ElementKindUyp)(object)node);
        }
        else if (eyv.ezk.bqfr.Equals(type))
        {
            enter = ShouldEnter((ElementKindIvn)(object)node);
        }
        else if (eyv.ezk.bqfs.Equals(type))
        {
            enter = ShouldEnter((ElementKindFxi)(object)node);
        }
        else if (eyv.ezk.bqft.Equals(type))
        {
            enter = ShouldEnter((ElementKindWov)(object)node);
        }
        else if (eyv.ezk.bqfu.Equals(type))
        {
            enter = ShouldEnter((ElementKindKaq)(object)node);
        }
        else if (eyv.ezk.bqfv.Equals(type))
        {
            enter = ShouldEnter((ElementKindFhq)(object)node);
        }
        else if (eyv.ezk.bqfw.Equals(type))
        {
            enter = ShouldEnter((ElementKindAazy)(object)node);
        }
        else if (eyv.ezk.bqfx.Equals(type))
        {
            enter = ShouldEnter((ElementKindPjd)(object)node);
        }
        else if (eyv.ezk.bqfy.Equals(type))
        {
            enter = ShouldEnter((ElementKindZxw)(object)node);
        }
        else if (eyv.ezk.bqfz.Equals(type))
        {
            enter = ShouldEnter((ElementKindEjq)(object)node);
        }
        else if (eyv.ezk.bqga.Equals(type))
        {
            enter = ShouldEnter((ElementKindQje)(object)node);
        }
        else if (eyv.ezk.bqgb.Equals(type))
        {
            enter = ShouldEnter((ElementKindApk)(object)node);
        }
        else if (eyv.ezk.bqgc.Equals(type))
        {
            enter = ShouldEnter((ElementKindTjg)(object)node);
        }
        else if (eyv.ezk.bqgd.Equals(type))
        {
            enter = ShouldEnter((ElementKindEjp)(object)node);
        }
        else if (eyv.ezk.bqds.Equals(type))
        {
            // This branch tests bqds between bqgd and bqge. Only the position in the chain decides
            // which branch wins when values coincide, and the Leave chain repeats this test at the
            // same position.
            enter = ShouldEnter((ElementKindWsw)(object)node);
        }
        else if (eyv.ezk.bqge.Equals(type))
        {
            enter = ShouldEnter((ElementKindNwx)(object)node);
        }
        else if (eyv.ezk.bqgf.Equals(type))
        {
            enter = ShouldEnter((ElementKindAaje)(object)node);
        }
        else if (eyv.ezk.bqgg.Equals(type))
        {
            enter = ShouldEnter((ElementKindFrw)(object)node);
        }
        else if (eyv.ezk.bqgh.Equals(type))
        {
            enter = ShouldEnter((ElementKindXjj)(object)node);
        }
        else if (eyv.ezk.bqgi.Equals(type))
        {
            enter = ShouldEnter((ElementKindYyx)(object)node);
        }
        else if (eyv.ezk.bqgj.Equals(type))
        {
            enter = ShouldEnter((ElementKindCfr)(object)node);
        }
        else if (eyv.ezk.bqgk.Equals(type))
        {
            enter = ShouldEnter((ElementKindBay)(object)node);
        }
        else if (eyv.ezk.bqgl.Equals(type))
        {
            enter = ShouldEnter((ElementKindAapz)(object)node);
        }
        else if (eyv.ezk.bqgm.Equals(type))
        {
            enter = ShouldEnter((ElementKindLeg)(object)node);
        }
        else if (eyv.ezk.bqgn.Equals(type))
        {
            enter = ShouldEnter((ElementKindTwl)(object)node);
        }
        else if (eyv.ezk.bqgo.Equals(type))
        {
            enter = ShouldEnter((ElementKindWeu)(object)node);
        }
        else if (eyv.ezk.bqgp.Equals(type))
        {
            enter = ShouldEnter((ElementKindVtr)(object)node);
        }
        else if (eyv.ezk.bqdj.Equals(type))
        {
            enter = ShouldEnter((ElementKindXwp)(object)node);
        }
        else if (eyv.ezk.bqgq.Equals(type))
        {
            enter = ShouldEnter((ElementKindUhl)(object)node);
        }
        else if (eyv.ezk.bqgr.Equals(type))
        {
            enter = ShouldEnter((ElementKindNbq)(object)node);
        }
        else if (eyv.ezk.bpzp.Equals(type))
        {
            // Branch 55 of 64, tested with bpzp. The Leave chain keeps the same position, so the
            // enter and leave hooks of one node always come from the same element type.
            enter = ShouldEnter((ElementKindYyy)(object)node);
        }
        else if (eyv.ezk.bqdx.Equals(type))
        {
            enter = ShouldEnter((ElementKindQve)(object)node);
        }
        else if (eyv.ezk.bqgs.Equals(type))
        {
            enter = ShouldEnter((ElementKindAbsg)(object)node);
        }
        else if (eyv.ezk.bqgt.Equals(type))
        {
            enter = ShouldEnter((ElementKindUbj)(object)node);
        }
        else if (eyv.ezk.bqgu.Equals(type))
        {
            enter = ShouldEnter((ElementKindZmp)(object)node);
        }
        else if (eyv.ezk.bqgv.Equals(type))
        {
            enter = ShouldEnter((ElementKindNfv)(object)node);
        }
        else if (eyv.ezk.bpzl.Equals(type))
        {
            enter = ShouldEnter((ElementKindCdz)(object)node);
        }
        else if (eyv.ezk.bqgw.Equals(type))
        {
            enter = ShouldEnter((ElementKindVo)(object)node);
        }
        else if (eyv.ezk.bqgx.Equals(type))
        {
            enter = ShouldEnter((ElementKindAzh)(object)node);
        }
        else if (eyv.ezk.bqgy.Equals(type))
        {
            // Last branch: a node reaching it has failed 63 earlier tests. A new kind needs a
            // branch here, a matching branch at the end of the Leave chain, and a
            // ShouldEnter/Leave overload pair. A kind present in only one chain would be entered
            // but never left, or left without being entered.
            enter = ShouldEnter((ElementKindHel)(object)node);
        }
        // Only the hook's answer gates the children. The Leave chain below runs for every matched
        // kind whether or not this is true, so a ShouldEnter that returns false prunes the subtree
        // but still gets its Leave.
        if (enter)
        {
            // Children are visited in sibling order starting at FirstChild. NextSibling is read
            // only after the current child's walk has returned, so the loop follows whatever link
            // that child holds at that point. A node whose FirstChild is null runs no iterations.
            for (OpcodeEntry firstChild = node.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
            {
                // NodeType 1 is treated as an element child and 3 as a text child. Any other
                // NodeType value is skipped without a call, so such children and everything
                // beneath them are never seen by any hook.
                if (firstChild.NodeType == 1)
                {
                    // The as-cast yields null instead of throwing when a type-1 child is not an
                    // ElementNode2, and the check below then skips that child without any call.
                    ElementNode2 element = firstChild as ElementNode2;
                    if (element != null)
                    {
                        // Each nested element adds a stack frame, so stack depth grows with the
                        // nesting depth of the tree. A child's whole subtree, including its own
                        // Leave, finishes before the next sibling starts.
                        WalkElement(element);
                    }
                }
                else if (firstChild.NodeType == 3)
                {
                    // Unlike the element case, this is a hard cast: a type-3 child that is not a
                    // TextNode2 throws InvalidCastException and ends the walk. Text children reach
                    // WalkText interleaved, in sibling order, with the element calls of their
                    // siblings.
                    WalkText((TextNode2)(object)firstChild);
                }
            }
        }
        // Second dispatch on the same resolved kind, in the same branch order as the ShouldEnter
        // chain. Because the branches are else-if, each matched node gets exactly one Leave, of
        // the same element type, after its children.
        if (eyv.ezk.bqas.Equals(type))
        {
            // Trace for the first kind: a node resolving to bqas gets ShouldEnter(ElementKindAcg),
            // then its children if that returned true, then this Leave(ElementKindAcg). Each hook
            // receives the same node object cast to ElementKindAcg.
            Leave((ElementKindAcg)(object)node);
        }
        else if (eyv.ezk.bqet.Equals(type))
        {
            Leave((ElementKindKxq)(object)node);
        }
        else if (eyv.ezk.bqeu.Equals(type))
        {
            Leave((ElementKindWmd)(object)node);
        }
        else if (eyv.ezk.bqev.Equals(type))
        {
            Leave((ElementKindKki)(object)node);
        }
        else if (eyv.ezk.bqew.Equals(type))
        {
            Leave((ElementKindIlw)(object)node);
        }
        else if (eyv.ezk.bqex.Equals(type))
        {
            Leave((ElementKindDlg)(object)node);
        }
        else if (eyv.ezk.bqey.Equals(type))
        {
            Leave((ElementKindQvf)(object)node);
        }
        else if (eyv.ezk.bqez.Equals(type))
        {
            Leave((ElementKindXbt)(object)node);
        }
        else if (eyv.ezk.bqfa.Equals(type))
        {
            Leave((ElementKindGde)(object)node);
        }
        else if (eyv.ezk.bqfb.Equals(type))
        {
            Leave((ElementKindNxb)(object)node);
        }
        else if (eyv.ezk.bqfc.Equals(type))
        {
            Leave((ElementKindSrz)(object)node);
        }
        else if (eyv.ezk.bqfd.Equals(type))
        {
            Leave((ElementKindTtm)(object)node);
        }
        else if (eyv.ezk.bqfe.Equals(type))
        {
            Leave((ElementKindQjf)(object)node);
        }
        else if (eyv.ezk.bqff.Equals(type))
        {
            Leave((ElementKindKap)(object)node);
        }
        else if (eyv.ezk.bqfg.Equals(type))
        {
            Leave((ElementKindMcb)(object)node);
        }
        else if (eyv.ezk.bqfh.Equals(type))
        {
            Leave((ElementKindAbag)(object)node);
        }
        else if (eyv.ezk.bqfi.Equals(type))
        {
            Leave((ElementKindTjf)(object)node);
        }
        else if (eyv.ezk.bqfj.Equals(type))
        {
            Leave((ElementKindOro)(object)node);
        }
        else if (eyv.ezk.bqfk.Equals(type))
        {
            Leave((ElementKindJbt)(object)node);
        }
        else if (eyv.ezk.bqfl.Equals(type))
        {
            Leave((ElementKindXwg)(object)node);
        }
        else if (eyv.ezk.bqfm.Equals(type))
        {
            Leave((ElementKindUbh)(object)node);
        }
        else if (eyv.ezk.bqfn.Equals(type))
        {
            Leave((ElementKindIds)(object)node);
        }
        else if (eyv.ezk.bqfo.Equals(type))
        {
            Leave((ElementKindPpv)(object)node);
        }
        else if (eyv.ezk.bqfp.Equals(type))
        {
            Leave((ElementKindTgq)(object)node);
        }
        else if (eyv.ezk.bqfq.Equals(type))
        {
            Leave((ElementKindUyp)(object)node);
        }
        else if (eyv.ezk.bqfr.Equals(type))
        {
            Leave((ElementKindIvn)(object)node);
        }
        else if (eyv.ezk.bqfs.Equals(type))
        {
            Leave((ElementKindFxi)(object)node);
        }
        else if (eyv.ezk.bqft.Equals(type))
        {
            Leave((ElementKindWov)(object)node);
        }
        else if (eyv.ezk.bqfu.Equals(type))
        {
            Leave((ElementKindKaq)(object)node);
        }
        else if (eyv.ezk.bqfv.Equals(type))
        {
            Leave((ElementKindFhq)(object)node);
        }
        else if (eyv.ezk.bqfw.Equals(type))
        {
            Leave((ElementKindAazy)(object)node);
        }
        else if (eyv.ezk.bqfx.Equals(type))
        {
            Leave((ElementKindPjd)(object)node);
        }
        else if (eyv.ezk.bqfy.Equals(type))
        {
            Leave((ElementKindZxw)(object)node);
        }
        else if (eyv.ezk.bqfz.Equals(type))
        {
            Leave((ElementKindEjq)(object)node);
        }
        else if (eyv.ezk.bqga.Equals(type))
        {
            Leave((ElementKindQje)(object)node);
        }
        else if (eyv.ezk.bqgb.Equals(type))
        {
            Leave((ElementKindApk)(object)node);
        }
        else if (eyv.ezk.bqgc.Equals(type))
        {
            Leave((ElementKindTjg)(object)node);
        }
        else if (eyv.ezk.bqgd.Equals(type))
        {
            Leave((ElementKindEjp)(object)node);
        }
        else if (eyv.ezk.bqds.Equals(type))
        {
            Leave((ElementKindWsw)(object)node);
        }
        else if (eyv.ezk.bqge.Equals(type))
        {
            Leave((ElementKindNwx)(object)node);
        }
        else if (eyv.ezk.bqgf.Equals(type))
        {
            Leave((ElementKindAaje)(object)node);
        }
        else if (eyv.ezk.bqgg.Equals(type))
        {
            Leave((ElementKindFrw)(object)node);
        }
        else if (eyv.ezk.bqgh.Equals(type))
        {
            Leave((ElementKindXjj)(object)node);
        }
        else if (eyv.ezk.bqgi.Equals(type))
        {
            Leave((ElementKindYyx)(object)node);
        }
        else if (eyv.ezk.bqgj.Equals(type))
        {
            Leave((ElementKindCfr)(object)node);
        }
        else if (eyv.ezk.bqgk.Equals(type))
        {
            Leave((ElementKindBay)(object)node);
        }
        else if (eyv.ezk.bqgl.Equals(type))
        {
            Leave((ElementKindAapz)(object)node);
        }
        else if (eyv.ezk.bqgm.Equals(type))
        {
            Leave((ElementKindLeg)(object)node);
        }
        else if (eyv.ezk.bqgn.Equals(type))
        {
            Leave((ElementKindTwl)(object)node);
        }
        else if (eyv.ezk.bqgo.Equals(type))
        {
            Leave((ElementKindWeu)(object)node);
        }
        else if (eyv.ezk.bqgp.Equals(type))
        {
            Leave((ElementKindVtr)(object)node);
        }
        else if (eyv.ezk.bqdj.Equals(type))
        {
            Leave((ElementKindXwp)(object)node);
        }
        else if (eyv.ezk.bqgq.Equals(type))
        {
            Leave((ElementKindUhl)(object)node);
        }
        else if (eyv.ezk.bqgr.Equals(type))
        {
            Leave((ElementKindNbq)(object)node);
        }
        else if (eyv.ezk.bpzp.Equals(type))
        {
            Leave((ElementKindYyy)(object)node);
        }
        else if (eyv.ezk.bqdx.Equals(type))
        {
            Leave((ElementKindQve)(object)node);
        }
        else if (eyv.ezk.bqgs.Equals(type))
        {
            Leave((ElementKindAbsg)(object)node);
        }
        else if (eyv.ezk.bqgt.Equals(type))
        {
            Leave((ElementKindUbj)(object)node);
        }
        else if (eyv.ezk.bqgu.Equals(type))
        {
            Leave((ElementKindZmp)(object)node);
        }
        else if (eyv.ezk.bqgv.Equals(type))
        {
            Leave((ElementKindNfv)(object)node);
        }
        else if (eyv.ezk.bpzl.Equals(type))
        {
            Leave((ElementKindCdz)(object)node);
        }
        else if (eyv.ezk.bqgw.Equals(type))
        {
            Leave((ElementKindVo)(object)node);
        }
        else if (eyv.ezk.bqgx.Equals(type))
        {
            Leave((ElementKindAzh)(object)node);
        }
        else if (eyv.ezk.bqgy.Equals(type))
        {
            // End of the chain. A kind with no branch falls through here with no Leave call,
            // matching the ShouldEnter chain, where the same kind was never entered.
            Leave((ElementKindHel)(object)node);
        }
    }

    /// <summary>
    /// Called for each type-3 child of an entered element; the default ignores text, so a subclass
    /// that needs text overrides this. Text under a pruned element never arrives here. Being
    /// public, it can also be called directly on a text node outside a walk.
    /// </summary>
    public virtual void WalkText(TextNode2 node)
    {
    }

    /// <summary>
    /// Default hooks: ShouldEnter returns true so the children of each matched element are walked,
    /// and Leave does nothing. The declaration order of these overloads plays no part in dispatch.
    /// ElementKindSrz is reached through branch 11 (bqfc) of each chain.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindSrz element)
    {
        // Returning true for every dispatched kind means a subclass that overrides nothing reaches
        // every element and text node below the root whose path runs only through type-1 elements
        // with a matching branch.
        return true;
    }

    /// <summary>
    /// Runs after all of this element's children, so an override here is a post-order point where
    /// the element's subtree has already been fully walked.
    /// </summary>
    protected virtual void Leave(ElementKindSrz element)
    {
    }

    /// <summary>
    /// Reached through branch 12 (bqfd). An override receives the node already cast to
    /// ElementKindTtm, so it can use that type's members without another cast.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindTtm element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindTtm element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindQjf element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindQjf element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindKap element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindKap element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindMcb element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindMcb element)
    {
    }

    /// <summary>
    /// Overriding ShouldEnter alone is enough to prune a kind. For example, returning false for
    /// ElementKindAbag (branch 16, bqfh) means none of its element or text children are visited,
    /// while the empty default Leave still runs.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindAbag element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAbag element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindTjf element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindTjf element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindOro element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindOro element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindJbt element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindJbt element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindXwg element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindXwg element)
    {
    }

    /// <summary>
    /// Reached through branch 21 (bqfm). These hooks are protected, so only WalkElement and
    /// subclasses call them; an outside caller reaches them only by walking a node of this kind.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindUbh element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindUbh element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindIds element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindIds element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindPpv element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindPpv element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindTgq element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindTgq element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindUyp element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindUyp element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindIvn element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindIvn element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindFxi element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindFxi element)
    {
    }

    /// <summary>
    /// Reached through branch 28 (bqft), after 27 failed Equals tests.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindWov element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindWov element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindKaq element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindKaq element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindFhq element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindFhq element)
    {
    }

    /// <summary>
    /// Reached through branch 31 (bqfw) of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindAazy element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAazy element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindPjd element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindPjd element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindZxw element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindZxw element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindEjq element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindEjq element)
    {
    }

    /// <summary>
    /// Reached through branch 35 (bqga) of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindQje element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindQje element)
    {
    }

    /// <summary>
    /// Branch 1 (bqas) of both chains, so nodes of this kind are dispatched after a single Equals
    /// test, while nodes of the last kind need 64.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindAcg element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAcg element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindKxq element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindKxq element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindWmd element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindWmd element)
    {
    }

    /// <summary>
    /// Reached through branch 4 (bqev) of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindKki element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindKki element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindLay element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindLay element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindIlw element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindIlw element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindDlg element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindDlg element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindDpy element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindDpy element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindQvf element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindQvf element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindXbt element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindXbt element)
    {
    }

    /// <summary>
    /// Reached through branch 9 (bqfa) of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindGde element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindGde element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindNxb element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindNxb element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindApk element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindApk element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindTjg element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindTjg element)
    {
    }

    /// <summary>
    /// Reached through branch 38 (bqgd), the test just before the bqds branch.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindEjp element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindEjp element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindPc element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindPc element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindAia element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAia element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindBbm element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindBbm element)
    {
    }

    /// <summary>
    /// Reached through bqds, branch 39, which sits between bqgd and bqge in both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindWsw element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindWsw element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindAaje element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAaje element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindNwx element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindNwx element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindFrw element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindFrw element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindXjj element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindXjj element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindYyx element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindYyx element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindCfr element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindCfr element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindBay element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindBay element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindAapz element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAapz element)
    {
    }

    /// <summary>
    /// A subclass that keeps a stack can push in ShouldEnter and pop in Leave. Leave follows for
    /// every matched node even when ShouldEnter returned false, so each pop balances its push, as
    /// it does for this kind at branch 48 (bqgm).
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindLeg element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindLeg element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindTwl element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindTwl element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindWeu element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindWeu element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindVtr element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindVtr element)
    {
    }

    /// <summary>
    /// Reached through bqdj, branch 52, placed between bqgp and bqgq in both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindXwp element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindXwp element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindUhl element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindUhl element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindNbq element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindNbq element)
    {
    }

    /// <summary>
    /// Reached through bpzp, branch 55 of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindYyy element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindYyy element)
    {
    }

    /// <summary>
    /// Reached through bqdx, branch 56 of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindQve element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindQve element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindAbsg element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAbsg element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindUbj element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindUbj element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindVgj element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindVgj element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindZmp element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindZmp element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindNfv element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindNfv element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindCpu element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindCpu element)
    {
    }

    /// <summary>
    /// Reached through bpzl, branch 61 of both chains.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindCdz element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindCdz element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindVo element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindVo element)
    {
    }

    protected virtual bool ShouldEnter(ElementKindAzh element)
    {
        return true;
    }

    protected virtual void Leave(ElementKindAzh element)
    {
    }

    /// <summary>
    /// Reached through bqgy, the 64th and last branch, so nodes of this kind are dispatched only
    /// after 63 failed Equals tests in each chain.
    /// </summary>
    protected virtual bool ShouldEnter(ElementKindHel element)
    {
        return true;
    }

    /// <summary>
    /// Last Leave overload. Like every default Leave it does nothing, so a subclass that starts
    /// work in ShouldEnter and must finish it per element overrides the Leave of the same element
    /// type.
    /// </summary>
    protected virtual void Leave(ElementKindHel element)
    {
    }
}
