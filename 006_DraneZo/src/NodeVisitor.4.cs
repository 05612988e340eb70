/*
 * Walks a tree of document elements depth-first and calls a pair of overridable hooks for each
 * element kind it recognizes. Visit reads a kind key from the element and compares it with
 * constants in gha.ghq through a chain of Equals tests. On a match it casts the element to the
 * class for that kind and calls that class's ShouldVisitChildren overload. If that returns true,
 * the children are walked in sibling order: element children recursively, text children through
 * Visit(TextNode). A second chain with the same key then calls the matching LeaveNode overload, so
 * each recognized element gets its enter hook before any descendant and its leave hook after all
 * of them.
 */
using System;

/// <summary>
/// Base visitor class for document elements.
/// Provides default implementations for all visit methods.
/// Subclasses can override specific methods to handle nodes of interest.
/// </summary>
internal abstract class NodeVisitor : VisitorBase
{
    /// <summary>
    /// Visits an element by dispatching on its element type, visits its children
    /// when the specific method asks for it, and then leaves the element.
    /// </summary>
    public virtual void Visit(Element3 node)
    {
        // The key is read once, before any hook runs, and reused for the leave dispatch below, so
        // the enter and leave calls agree on the kind even if a hook or a child visit changes the
        // element. The cast to Element4 throws InvalidCastException if the element is not one.
        var objType = ruk.ejov((Element4)node).gjsp;
        // Stays false when no key in the chain matches. An element of an unlisted kind is then
        // neither descended into nor given a LeaveNode call, so its whole subtree is skipped.
        bool shouldContinue = false;
        // Tests run top to bottom and the first Equals match wins, so if two constants in gha.ghq
        // were equal only the earlier branch could run. Each cast also picks the overload at
        // compile time: a key equal to brjm makes (wtw)node call ShouldVisitChildren(wtw). If a
        // key matches but the element's runtime class differs from the cast class, the cast throws
        // InvalidCastException.
        if (gha.ghq.brfc.Equals(objType))
            shouldContinue = ShouldVisitChildren((utg)node);
        else if (gha.ghq.brjd.Equals(objType))
            shouldContinue = ShouldVisitChildren((way)node);
        else if (gha.ghq.brje.Equals(objType))
            shouldContinue = ShouldVisitChildren((hwl)node);
        else if (gha.ghq.brjf.Equals(objType))
            shouldContinue = ShouldVisitChildren((fow)node);
        else if (gha.ghq.brjg.Equals(objType))
            shouldContinue = ShouldVisitChildren((ssd)node);
        else if (gha.ghq.brjh.Equals(objType))
            shouldContinue = ShouldVisitChildren((ngy)node);
        else if (gha.ghq.brji.Equals(objType))
            shouldContinue = ShouldVisitChildren((huf)node);
        else if (gha.ghq.brjj.Equals(objType))
            shouldContinue = ShouldVisitChildren((txu)node);
        else if (gha.ghq.brjk.Equals(objType))
            shouldContinue = ShouldVisitChildren((ixm)node);
        else if (gha.ghq.brjl.Equals(objType))
            shouldContinue = ShouldVisitChildren((aajq)node);
        else if (gha.ghq.brjm.Equals(objType))
            shouldContinue = ShouldVisitChildren((wtw)node);
        else if (gha.ghq.brjn.Equals(objType))
            shouldContinue = ShouldVisitChildren((rxv)node);
        else if (gha.ghq.brjo.Equals(objType))
            shouldContinue = ShouldVisitChildren((aaql)node);
        else if (gha.ghq.brjp.Equals(objType))
            shouldContinue = ShouldVisitChildren((hir)node);
        else if (gha.ghq.brjq.Equals(objType))
            shouldContinue = ShouldVisitChildren((ufz)node);
        else if (gha.ghq.brjr.Equals(objType))
            shouldContinue = ShouldVisitChildren((kth)node);
        else if (gha.ghq.brjs.Equals(objType))
            shouldContinue = ShouldVisitChildren((dxe)node);
        else if (gha.ghq.brjt.Equals(objType))
            shouldContinue = ShouldVisitChildren((uue)node);
        else if (gha.ghq.brju.Equals(objType))
            shouldContinue = ShouldVisitChildren((aajp)node);
        else if (gha.ghq.brjv.Equals(objType))
            shouldContinue = ShouldVisitChildren((igl)node);
        else if (gha.ghq.brjw.Equals(objType))
            shouldContinue = ShouldVisitChildren((jqb)node);
        else if (gha.ghq.brjx.Equals(objType))
            shouldContinue = ShouldVisitChildren((vdf)node);
        else if (gha.ghq.brjy.Equals(objType))
            shouldContinue = ShouldVisitChildren((nak)node);
        else if (gha.ghq.brjz.Equals(objType))
            shouldContinue = ShouldVisitChildren((rxu)node);
        else if (gha.ghq.brka.Equals(objType))
            shouldContinue = ShouldVisitChildren((qgq)node);
        else if (gha.ghq.brkb.Equals(objType))
            shouldContinue = ShouldVisitChildren((dif)node);
        else if (gha.ghq.brkc.Equals(objType))
            shouldContinue = ShouldVisitChildren((gjz)node);
        else if (gha.ghq.brkd.Equals(objType))
            shouldContinue = ShouldVisitChildren((aajr)node);
        else if (gha.ghq.brke.Equals(objType))
            shouldContinue = ShouldVisitChildren((kqa)node);
        else if (gha.ghq.brkf.Equals(objType))
            shouldContinue = ShouldVisitChildren((yzk)node);
        else if (gha.ghq.brkg.Equals(objType))
            shouldContinue = ShouldVisitChildren((nxe)node);
        else if (gha.ghq.brkh.Equals(objType))
            shouldContinue = ShouldVisitChildren((txq)node);
        else if (gha.ghq.brki.Equals(objType))
            shouldContinue = ShouldVisitChildren((vqp)node);
        else if (gha.ghq.brkj.Equals(objType))
            shouldContinue = ShouldVisitChildren((aauw)node);
        else if (gha.ghq.brkk.Equals(objType))
            shouldContinue = ShouldVisitChildren((oce)node);
        else if (gha.ghq.brkl.Equals(objType))
            shouldContinue = ShouldVisitChildren((qux)node);
        else if (gha.ghq.brkm.Equals(objType))
            shouldContinue = ShouldVisitChildren((rdx)node);
        else if (gha.ghq.brkn.Equals(objType))
            shouldContinue = ShouldVisitChildren((kvw)node);
        else if (gha.ghq.bric.Equals(objType))
            shouldContinue = ShouldVisitChildren((eil)node);
        else if (gha.ghq.brko.Equals(objType))
            shouldContinue = ShouldVisitChildren((bfr)node);
        else if (gha.ghq.brkp.Equals(objType))
            shouldContinue = ShouldVisitChildren((sog)node);
        else if (gha.ghq.brkq.Equals(objType))
            shouldContinue = ShouldVisitChildren((soj)node);
        else if (gha.ghq.brkr.Equals(objType))
            shouldContinue = ShouldVisitChildren((fda)node);
        else if (gha.ghq.brks.Equals(objType))
            shouldContinue = ShouldVisitChildren((abir)node);
        else if (gha.ghq.brkt.Equals(objType))
            shouldContinue = ShouldVisitChildren((coz)node);
        else if (gha.ghq.brku.Equals(objType))
            shouldContinue = ShouldVisitChildren((hit)node);
        else if (gha.ghq.brkv.Equals(objType))
            shouldContinue = ShouldVisitChildren((dxc)node);
        else if (gha.ghq.brkw.Equals(objType))
            shouldContinue = ShouldVisitChildren((wql)node);
        else if (gha.ghq.brkx.Equals(objType))
            shouldContinue = ShouldVisitChildren((igq)node);
        else if (gha.ghq.brky.Equals(objType))
            shouldContinue = ShouldVisitChildren((wrp)node);
        else if (gha.ghq.brkz.Equals(objType))
            shouldContinue = ShouldVisitChildren((asz)node);
        else if (gha.ghq.brht.Equals(objType))
            shouldContinue = ShouldVisitChildren((agq)node);
        else if (gha.ghq.brla.Equals(objType))
            shouldContinue = ShouldVisitChildren((ajb)node);
        else if (gha.ghq.brlb.Equals(objType))
            shouldContinue = ShouldVisitChildren((asy)node);
        else if (gha.ghq.brdz.Equals(objType))
            shouldContinue = ShouldVisitChildren((xff)node);
        else if (gha.ghq.brih.Equals(objType))
            shouldContinue = ShouldVisitChildren((gta)node);
        else if (gha.ghq.brlc.Equals(objType))
            shouldContinue = ShouldVisitChildren((uet)node);
        else if (gha.ghq.brld.Equals(objType))
            shouldContinue = ShouldVisitChildren((kff)node);
        else if (gha.ghq.brle.Equals(objType))
            shouldContinue = ShouldVisitChildren((tnb)node);
        else if (gha.ghq.brlf.Equals(objType))
            shouldContinue = ShouldVisitChildren((vwh)node);
        else if (gha.ghq.brdv.Equals(objType))
            shouldContinue = ShouldVisitChildren((die)node);
        else if (gha.ghq.brlg.Equals(objType))
            shouldContinue = ShouldVisitChildren((vde)node);
        else if (gha.ghq.brlh.Equals(objType))
            shouldContinue = ShouldVisitChildren((hxn)node);
        else if (gha.ghq.brli.Equals(objType))
            shouldContinue = ShouldVisitChildren((avc)node);
        // When the hook returned false the children are skipped, but control still falls through
        // to the leave dispatch. Every recognized element therefore gets its LeaveNode call
        // whether or not its subtree was walked.
        if (shouldContinue)
        {
            // NextSibling is read only after the child's visit returns, so nodes inserted or
            // removed beside the child during that visit change which siblings are walked.
            // Example: children [element A, text T, element B] are handled as A with its whole
            // subtree, then T, then B. The recursion adds one call per tree level, so stack use
            // grows with tree depth.
            for (FontOptions child = node.FirstChild; child != null; child = child.NextSibling)
            {
                // Only element and text children get a call; any other node type is passed over.
                // Text children are cast with (TextNode), which throws if the runtime class
                // differs, unlike the as-cast used for elements.
                if (child.NodeType == XNodeType.Element)
                {
                    // An element-typed child that is not an Element3 makes this null, so that
                    // child and its subtree are skipped without an exception. Visit is virtual, so
                    // a subclass override of Visit(Element3) is re-entered for every nested
                    // element, not only the root.
                    Element3 echild = child as Element3;
                    if (echild != null)
                        Visit(echild);
                }
                else if (child.NodeType == XNodeType.Text)
                    Visit((TextNode)child);
            }
        }
        // Repeats the enter chain in the same order against the same stored key, so the LeaveNode
        // overload that runs always matches the ShouldVisitChildren overload called before the
        // children. An unmatched key falls through with no call.
        if (gha.ghq.brfc.Equals(objType))
            LeaveNode((utg)node);
        else if (gha.ghq.brjd.Equals(objType))
            LeaveNode((way)node);
        else if (gha.ghq.brje.Equals(objType))
            LeaveNode((hwl)node);
        else if (gha.ghq.brjf.Equals(objType))
            LeaveNode((fow)node);
        else if (gha.ghq.brjg.Equals(objType))
            LeaveNode((ssd)node);
        else if (gha.ghq.brjh.Equals(objType))
            LeaveNode((ngy)node);
        else if (gha.ghq.brji.Equals(objType))
            LeaveNode((huf)node);
        else if (gha.ghq.brjj.Equals(objType))
            LeaveNode((txu)node);
        else if (gha.ghq.brjk.Equals(objType))
            LeaveNode((ixm)node);
        else if (gha.ghq.brjl.Equals(objType))
            LeaveNode((aajq)node);
        else if (gha.ghq.brjm.Equals(objType))
            LeaveNode((wtw)node);
        else if (gha.ghq.brjn.Equals(objType))
            LeaveNode((rxv)node);
        else if (gha.ghq.brjo.Equals(objType))
            LeaveNode((aaql)node);
        else if (gha.ghq.brjp.Equals(objType))
            LeaveNode((hir)node);
        else if (gha.ghq.brjq.Equals(objType))
            LeaveNode((ufz)node);
        else if (gha.ghq.brjr.Equals(objType))
            LeaveNode((kth)node);
        else if (gha.ghq.brjs.Equals(objType))
            LeaveNode((dxe)node);
        else if (gha.ghq.brjt.Equals(objType))
            LeaveNode((uue)node);
        else if (gha.ghq.brju.Equals(objType))
            LeaveNode((aajp)node);
        else if (gha.ghq.brjv.Equals(objType))
            LeaveNode((igl)node);
        else if (gha.ghq.brjw.Equals(objType))
            LeaveNode((jqb)node);
        else if (gha.ghq.brjx.Equals(objType))
            LeaveNode((vdf)node);
        else if (gha.ghq.brjy.Equals(objType))
            LeaveNode((nak)node);
        else if (gha.ghq.brjz.Equals(objType))
            LeaveNode((rxu)node);
        else if (gha.ghq.brka.Equals(objType))
            LeaveNode((qgq)node);
        else if (gha.ghq.brkb.Equals(objType))
            LeaveNode((dif)node);
        else if (gha.ghq.brkc.Equals(objType))
            LeaveNode((gjz)node);
        else if (gha.ghq.brkd.Equals(objType))
            LeaveNode((aajr)node);
        else if (gha.ghq.brke.Equals(objType))
            LeaveNode((kqa)node);
        else if (gha.ghq.brkf.Equals(objType))
            LeaveNode((yzk)node);
        else if (gha.ghq.brkg.Equals(objType))
            LeaveNode((nxe)node);
        else if (gha.ghq.brkh.Equals(objType))
            LeaveNode((txq)node);
        else if (gha.ghq.brki.Equals(objType))
            LeaveNode((vqp)node);
        else if (gha.ghq.brkj.Equals(objType))
            LeaveNode((aauw)node);
        else if (gha.ghq.brkk.Equals(objType))
            LeaveNode((oce)node);
        else if (gha.ghq.brkl.Equals(objType))
            LeaveNode((qux)node);
        else if (gha.ghq.brkm.Equals(objType))
            LeaveNode((rdx)node);
        else if (gha.ghq.brkn.Equals(objType))
            LeaveNode((kvw)node);
        else if (gha.ghq.bric.Equals(objType))
            LeaveNode((eil)node);
        else if (gha.ghq.brko.Equals(objType))
            LeaveNode((bfr)node);
        else if (gha.ghq.brkp.Equals(objType))
            LeaveNode((sog)node);
        else if (gha.ghq.brkq.Equals(objType))
            LeaveNode((soj)node);
        else if (gha.ghq.brkr.Equals(objType))
            LeaveNode((fda)node);
        else if (gha.ghq.brks.Equals(objType))
            LeaveNode((abir)node);
        else if (gha.ghq.brkt.Equals(objType))
            LeaveNode((coz)node);
        else if (gha.ghq.brku.Equals(objType))
            LeaveNode((hit)node);
        else if (gha.ghq.brkv.Equals(objType))
            LeaveNode((dxc)node);
        else if (gha.ghq.brkw.Equals(objType))
            LeaveNode((wql)node);
        else if (gha.ghq.brkx.Equals(objType))
            LeaveNode((igq)node);
        else if (gha.ghq.brky.Equals(objType))
            LeaveNode((wrp)node);
        else if (gha.ghq.brkz.Equals(objType))
            LeaveNode((asz)node);
        else if (gha.ghq.brht.Equals(objType))
            LeaveNode((agq)node);
        else if (gha.ghq.brla.Equals(objType))
            LeaveNode((ajb)node);
        else if (gha.ghq.brlb.Equals(objType))
            LeaveNode((asy)node);
        else if (gha.ghq.brdz.Equals(objType))
            LeaveNode((xff)node);
        else if (gha.ghq.brih.Equals(objType))
            LeaveNode((gta)node);
        else if (gha.ghq.brlc.Equals(objType))
            LeaveNode((uet)node);
        else if (gha.ghq.brld.Equals(objType))
            LeaveNode((kff)node);
        else if (gha.ghq.brle.Equals(objType))
            LeaveNode((tnb)node);
        else if (gha.ghq.brlf.Equals(objType))
            LeaveNode((vwh)node);
        else if (gha.ghq.brdv.Equals(objType))
            LeaveNode((die)node);
        else if (gha.ghq.brlg.Equals(objType))
            LeaveNode((vde)node);
        else if (gha.ghq.brlh.Equals(objType))
            LeaveNode((hxn)node);
        else if (gha.ghq.brli.Equals(objType))
            LeaveNode((avc)node);
    }

    /// <summary>
    /// Visits a text node. Default implementation does nothing.
    /// </summary>
    public virtual void Visit(TextNode text)
    {
    }

    /// <summary>
    /// Dispatched for elements whose key equals brjm. The default true lets Visit walk every child.
    /// An override returning false prunes this element's subtree, but LeaveNode(wtw) still runs.
    /// </summary>
    protected virtual bool ShouldVisitChildren(wtw node)
    {
        return true;
    }

    /// <summary>
    /// Runs after every child of a wtw element has been visited. If ShouldVisitChildren(wtw)
    /// returned false, it runs right after that call instead. The default does nothing.
    /// </summary>
    protected virtual void LeaveNode(wtw node)
    {
    }

    /// <summary>
    /// Dispatched for the brjn key. Like every hook in this class, an override must keep the exact
    /// parameter type rxv, because Visit picks the overload from its cast.
    /// </summary>
    protected virtual bool ShouldVisitChildren(rxv node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the rxv subtree, so state pushed in ShouldVisitChildren(rxv) can be popped here,
    /// even when the children were skipped.
    /// </summary>
    protected virtual void LeaveNode(rxv node)
    {
    }

    protected virtual bool ShouldVisitChildren(aaql node)
    {
        return true;
    }

    protected virtual void LeaveNode(aaql node)
    {
    }

    protected virtual bool ShouldVisitChildren(hir node)
    {
        return true;
    }

    protected virtual void LeaveNode(hir node)
    {
    }

    /// <summary>
    /// Dispatched for the brjq key. Returning true here still lets a descendant's own hook prune
    /// that descendant's subtree independently.
    /// </summary>
    protected virtual bool ShouldVisitChildren(ufz node)
    {
        return true;
    }

    protected virtual void LeaveNode(ufz node)
    {
    }

    protected virtual bool ShouldVisitChildren(kth node)
    {
        return true;
    }

    protected virtual void LeaveNode(kth node)
    {
    }

    /// <summary>
    /// Dispatched for the brjs key. The returned flag only governs this dxe element's direct
    /// descent; the walk of its siblings continues either way.
    /// </summary>
    protected virtual bool ShouldVisitChildren(dxe node)
    {
        return true;
    }

    protected virtual void LeaveNode(dxe node)
    {
    }

    protected virtual bool ShouldVisitChildren(uue node)
    {
        return true;
    }

    protected virtual void LeaveNode(uue node)
    {
    }

    protected virtual bool ShouldVisitChildren(aajp node)
    {
        return true;
    }

    protected virtual void LeaveNode(aajp node)
    {
    }

    protected virtual bool ShouldVisitChildren(igl node)
    {
        return true;
    }

    protected virtual void LeaveNode(igl node)
    {
    }

    protected virtual bool ShouldVisitChildren(jqb node)
    {
        return true;
    }

    protected virtual void LeaveNode(jqb node)
    {
    }

    protected virtual bool ShouldVisitChildren(vdf node)
    {
        return true;
    }

    protected virtual void LeaveNode(vdf node)
    {
    }

    protected virtual bool ShouldVisitChildren(nak node)
    {
        return true;
    }

    protected virtual void LeaveNode(nak node)
    {
    }

    /// <summary>
    /// Dispatched for the brjz key. The default returns true, so rxu elements are descended into
    /// unless an override says otherwise.
    /// </summary>
    protected virtual bool ShouldVisitChildren(rxu node)
    {
        return true;
    }

    protected virtual void LeaveNode(rxu node)
    {
    }

    protected virtual bool ShouldVisitChildren(qgq node)
    {
        return true;
    }

    protected virtual void LeaveNode(qgq node)
    {
    }

    protected virtual bool ShouldVisitChildren(dif node)
    {
        return true;
    }

    protected virtual void LeaveNode(dif node)
    {
    }

    protected virtual bool ShouldVisitChildren(gjz node)
    {
        return true;
    }

    protected virtual void LeaveNode(gjz node)
    {
    }

    /// <summary>
    /// Dispatched for the brkd key. Returning false skips every nested element and text node under
    /// this aajr element, and no hooks fire for them.
    /// </summary>
    protected virtual bool ShouldVisitChildren(aajr node)
    {
        return true;
    }

    protected virtual void LeaveNode(aajr node)
    {
    }

    protected virtual bool ShouldVisitChildren(kqa node)
    {
        return true;
    }

    protected virtual void LeaveNode(kqa node)
    {
    }

    protected virtual bool ShouldVisitChildren(yzk node)
    {
        return true;
    }

    protected virtual void LeaveNode(yzk node)
    {
    }

    protected virtual bool ShouldVisitChildren(nxe node)
    {
        return true;
    }

    protected virtual void LeaveNode(nxe node)
    {
    }

    protected virtual bool ShouldVisitChildren(txq node)
    {
        return true;
    }

    protected virtual void LeaveNode(txq node)
    {
    }

    protected virtual bool ShouldVisitChildren(vqp node)
    {
        return true;
    }

    protected virtual void LeaveNode(vqp node)
    {
    }

    protected virtual bool ShouldVisitChildren(aauw node)
    {
        return true;
    }

    protected virtual void LeaveNode(aauw node)
    {
    }

    protected virtual bool ShouldVisitChildren(oce node)
    {
        return true;
    }

    protected virtual void LeaveNode(oce node)
    {
    }

    /// <summary>
    /// utg is the first kind tested in Visit, matched by the brfc key. Its hook is reached with a
    /// single Equals comparison, while later kinds in the chain pay one comparison per earlier
    /// branch.
    /// </summary>
    protected virtual bool ShouldVisitChildren(utg node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the subtree of a brfc-keyed element. The default does nothing.
    /// </summary>
    protected virtual void LeaveNode(utg node)
    {
    }

    /// <summary>
    /// Dispatched for the brjd key, second in the chain. The default true lets descent happen.
    /// </summary>
    protected virtual bool ShouldVisitChildren(way node)
    {
        return true;
    }

    protected virtual void LeaveNode(way node)
    {
    }

    protected virtual bool ShouldVisitChildren(hwl node)
    {
        return true;
    }

    protected virtual void LeaveNode(hwl node)
    {
    }

    protected virtual bool ShouldVisitChildren(fow node)
    {
        return true;
    }

    protected virtual void LeaveNode(fow node)
    {
    }

    protected virtual bool ShouldVisitChildren(jkj node)
    {
        return true;
    }

    protected virtual void LeaveNode(jkj node)
    {
    }

    protected virtual bool ShouldVisitChildren(ssd node)
    {
        return true;
    }

    protected virtual void LeaveNode(ssd node)
    {
    }

    protected virtual bool ShouldVisitChildren(ngy node)
    {
        return true;
    }

    protected virtual void LeaveNode(ngy node)
    {
    }

    protected virtual bool ShouldVisitChildren(lty node)
    {
        return true;
    }

    protected virtual void LeaveNode(lty node)
    {
    }

    protected virtual bool ShouldVisitChildren(huf node)
    {
        return true;
    }

    protected virtual void LeaveNode(huf node)
    {
    }

    protected virtual bool ShouldVisitChildren(txu node)
    {
        return true;
    }

    protected virtual void LeaveNode(txu node)
    {
    }

    protected virtual bool ShouldVisitChildren(ixm node)
    {
        return true;
    }

    protected virtual void LeaveNode(ixm node)
    {
    }

    protected virtual bool ShouldVisitChildren(aajq node)
    {
        return true;
    }

    protected virtual void LeaveNode(aajq node)
    {
    }

    protected virtual bool ShouldVisitChildren(qux node)
    {
        return true;
    }

    protected virtual void LeaveNode(qux node)
    {
    }

    protected virtual bool ShouldVisitChildren(rdx node)
    {
        return true;
    }

    protected virtual void LeaveNode(rdx node)
    {
    }

    protected virtual bool ShouldVisitChildren(kvw node)
    {
        return true;
    }

    protected virtual void LeaveNode(kvw node)
    {
    }

    protected virtual bool ShouldVisitChildren(wtx node)
    {
        return true;
    }

    protected virtual void LeaveNode(wtx node)
    {
    }

    protected virtual bool ShouldVisitChildren(pvb node)
    {
        return true;
    }

    protected virtual void LeaveNode(pvb node)
    {
    }

    protected virtual bool ShouldVisitChildren(Element5 node)
    {
        return true;
    }

    protected virtual void LeaveNode(Element5 node)
    {
    }

    /// <summary>
    /// Dispatched for the bric key, which the chain tests between brkn and brko rather than in
    /// letter order.
    /// </summary>
    protected virtual bool ShouldVisitChildren(eil node)
    {
        return true;
    }

    protected virtual void LeaveNode(eil node)
    {
    }

    protected virtual bool ShouldVisitChildren(sog node)
    {
        return true;
    }

    protected virtual void LeaveNode(sog node)
    {
    }

    /// <summary>
    /// Dispatched for the brko key, tested just after bric. The default continues into the
    /// children.
    /// </summary>
    protected virtual bool ShouldVisitChildren(bfr node)
    {
        return true;
    }

    protected virtual void LeaveNode(bfr node)
    {
    }

    protected virtual bool ShouldVisitChildren(soj node)
    {
        return true;
    }

    protected virtual void LeaveNode(soj node)
    {
    }

    protected virtual bool ShouldVisitChildren(fda node)
    {
        return true;
    }

    protected virtual void LeaveNode(fda node)
    {
    }

    protected virtual bool ShouldVisitChildren(abir node)
    {
        return true;
    }

    protected virtual void LeaveNode(abir node)
    {
    }

    protected virtual bool ShouldVisitChildren(coz node)
    {
        return true;
    }

    protected virtual void LeaveNode(coz node)
    {
    }

    /// <summary>
    /// Dispatched for the brku key. An override can inspect the hit element before any of its
    /// children are seen.
    /// </summary>
    protected virtual bool ShouldVisitChildren(hit node)
    {
        return true;
    }

    /// <summary>
    /// Called once per hit element, after its enter hook and any descendant visits.
    /// </summary>
    protected virtual void LeaveNode(hit node)
    {
    }

    protected virtual bool ShouldVisitChildren(dxc node)
    {
        return true;
    }

    protected virtual void LeaveNode(dxc node)
    {
    }

    protected virtual bool ShouldVisitChildren(wql node)
    {
        return true;
    }

    protected virtual void LeaveNode(wql node)
    {
    }

    protected virtual bool ShouldVisitChildren(igq node)
    {
        return true;
    }

    protected virtual void LeaveNode(igq node)
    {
    }

    protected virtual bool ShouldVisitChildren(wrp node)
    {
        return true;
    }

    protected virtual void LeaveNode(wrp node)
    {
    }

    protected virtual bool ShouldVisitChildren(asz node)
    {
        return true;
    }

    protected virtual void LeaveNode(asz node)
    {
    }

    /// <summary>
    /// Dispatched for the brht key, which sits between brkz and brla in the chain.
    /// </summary>
    protected virtual bool ShouldVisitChildren(agq node)
    {
        return true;
    }

    protected virtual void LeaveNode(agq node)
    {
    }

    protected virtual bool ShouldVisitChildren(ajb node)
    {
        return true;
    }

    protected virtual void LeaveNode(ajb node)
    {
    }

    protected virtual bool ShouldVisitChildren(asy node)
    {
        return true;
    }

    protected virtual void LeaveNode(asy node)
    {
    }

    /// <summary>
    /// Dispatched for the brdz key, tested after brlb. The default true keeps the walk going into
    /// xff children.
    /// </summary>
    protected virtual bool ShouldVisitChildren(xff node)
    {
        return true;
    }

    protected virtual void LeaveNode(xff node)
    {
    }

    /// <summary>
    /// Dispatched for the brih key, tested after brdz. An override returning false stops descent
    /// for gta elements only.
    /// </summary>
    protected virtual bool ShouldVisitChildren(gta node)
    {
        return true;
    }

    protected virtual void LeaveNode(gta node)
    {
    }

    protected virtual bool ShouldVisitChildren(uet node)
    {
        return true;
    }

    protected virtual void LeaveNode(uet node)
    {
    }

    protected virtual bool ShouldVisitChildren(kff node)
    {
        return true;
    }

    protected virtual void LeaveNode(kff node)
    {
    }

    protected virtual bool ShouldVisitChildren(TextContentElement node)
    {
        return true;
    }

    protected virtual void LeaveNode(TextContentElement node)
    {
    }

    protected virtual bool ShouldVisitChildren(tnb node)
    {
        return true;
    }

    protected virtual void LeaveNode(tnb node)
    {
    }

    protected virtual bool ShouldVisitChildren(vwh node)
    {
        return true;
    }

    protected virtual void LeaveNode(vwh node)
    {
    }

    protected virtual bool ShouldVisitChildren(dfl node)
    {
        return true;
    }

    protected virtual void LeaveNode(dfl node)
    {
    }

    /// <summary>
    /// Dispatched for the brdv key, tested between brlf and brlg.
    /// </summary>
    protected virtual bool ShouldVisitChildren(die node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the die subtree. The default does nothing, so without an override the element
    /// leaves no trace of the visit.
    /// </summary>
    protected virtual void LeaveNode(die node)
    {
    }

    protected virtual bool ShouldVisitChildren(vde node)
    {
        return true;
    }

    protected virtual void LeaveNode(vde node)
    {
    }

    protected virtual bool ShouldVisitChildren(hxn node)
    {
        return true;
    }

    protected virtual void LeaveNode(hxn node)
    {
    }

    /// <summary>
    /// avc is the last kind tested, matched by the brli key. Every earlier Equals comparison runs
    /// first, so any kind added to the chain must go into both the enter and leave chains in the
    /// same position.
    /// </summary>
    protected virtual bool ShouldVisitChildren(avc node)
    {
        return true;
    }

    /// <summary>
    /// Called after the children of a brli-keyed element, or directly after
    /// ShouldVisitChildren(avc) when that returned false. The default does nothing.
    /// </summary>
    protected virtual void LeaveNode(avc node)
    {
    }
}
