/*
 * Walks an element tree depth-first and routes each element to a pair of overridable hooks picked
 * by comparing its name against a fixed, ordered list of DocumentTypes.dxf names. For a matched
 * element the Enter hook runs first, and its boolean result decides whether the children are
 * walked. Child elements recurse back through VisitNode and text children go to VisitText. After
 * that, the paired Leave hook runs whatever Enter returned. An element whose name matches no entry
 * gets neither hook, and its children are not walked. Subclasses override only the hooks they
 * need: every default Enter returns true, and every default Leave and VisitText does nothing.
 */
using System;

internal abstract class NodeVisitor : NodeWalkerBase
{
    /// <summary>
    /// Handles one element and, through recursion, its subtree. It makes two passes over the same
    /// ordered name list: one picks the Enter hook before the children, the other picks the Leave
    /// hook after them. The first matching entry wins, so both lists must keep the same order and
    /// the same name-to-hook pairing; otherwise an element would get Enter and Leave hooks of
    /// different kinds. An override that skips calling base loses both the dispatch and the
    /// recursion.
    /// </summary>
    public virtual void VisitNode(TreeNode node)
    {
        // The name is read once into a local, so the Leave pass below matches on the name as it
        // was at entry, even if a hook or a child visit changes the element. The node must convert
        // to Element3 for this lookup.
        Atom elementName = NodeInspector.chtc((Element3) node).cfvq;
        // Stays false when no entry matches, so an unrecognised element has no hook called and
        // none of its descendants are visited.
        bool visitedSubtree = false;

        // Entries are tested with Equals in list order, then the node is cast to the paired
        // NodeKind type. Example: an element named dxf.bgqp fails the first 10 comparisons, is
        // cast to NodeKind11 and goes to EnterNode01, whose result decides the subtree walk. The
        // hook numbers do not follow list order, so pair entries by name, not by position.
        if (DocumentTypes.dxf.bgmf.Equals(elementName))
            visitedSubtree = EnterNode26((NodeKind01) node);
        else if (DocumentTypes.dxf.bgqg.Equals(elementName))
            visitedSubtree = EnterNode27((NodeKind02) node);
        else if (DocumentTypes.dxf.bgqh.Equals(elementName))
            visitedSubtree = EnterNode28((NodeKind03) node);
        else if (DocumentTypes.dxf.bgqi.Equals(elementName))
            visitedSubtree = EnterNode29((NodeKind04) node);
        else if (DocumentTypes.dxf.bgqj.Equals(elementName))
            visitedSubtree = EnterNode31((NodeKind05) node);
        else if (DocumentTypes.dxf.bgqk.Equals(elementName))
            visitedSubtree = EnterNode32((NodeKind06) node);
        else if (DocumentTypes.dxf.bgql.Equals(elementName))
            visitedSubtree = EnterNode34((NodeKind07) node);
        else if (DocumentTypes.dxf.bgqm.Equals(elementName))
            visitedSubtree = EnterNode35((NodeKind08) node);
        else if (DocumentTypes.dxf.bgqn.Equals(elementName))
            visitedSubtree = EnterNode36((NodeKind09) node);
        else if (DocumentTypes.dxf.bgqo.Equals(elementName))
            visitedSubtree = EnterNode37((NodeKind10) node);
        else if (DocumentTypes.dxf.bgqp.Equals(elementName))
            visitedSubtree = EnterNode01((NodeKind11) node);
        else if (DocumentTypes.dxf.bgqq.Equals(elementName))
            visitedSubtree = EnterNode02((NodeKind12) node);
        else if (DocumentTypes.dxf.bgqr.Equals(elementName))
            visitedSubtree = EnterNode03((NodeKind13) node);
        else if (DocumentTypes.dxf.bgqs.Equals(elementName))
            visitedSubtree = EnterNode04((NodeKind14) node);
        else if (DocumentTypes.dxf.bgqt.Equals(elementName))
            visitedSubtree = EnterNode05((NodeKind15) node);
        else if (DocumentTypes.dxf.bgqu.Equals(elementName))
            visitedSubtree = EnterNode06((NodeKind16) node);
        else if (DocumentTypes.dxf.bgqv.Equals(elementName))
            visitedSubtree = EnterNode07((NodeKind17) node);
        else if (DocumentTypes.dxf.bgqw.Equals(elementName))
            visitedSubtree = EnterNode08((NodeKind18) node);
        else if (DocumentTypes.dxf.bgqx.Equals(elementName))
            visitedSubtree = EnterNode09((NodeKind19) node);
        else if (DocumentTypes.dxf.bgqy.Equals(elementName))
            visitedSubtree = EnterNode10((NodeKind20) node);
        else if (DocumentTypes.dxf.bgqz.Equals(elementName))
            visitedSubtree = EnterNode11((NodeKind21) node);
        else if (DocumentTypes.dxf.bgra.Equals(elementName))
            visitedSubtree = EnterNode12((NodeKind22) node);
        else if (DocumentTypes.dxf.bgrb.Equals(elementName))
            visitedSubtree = EnterNode13((NodeKind23) node);
        else if (DocumentTypes.dxf.bgrc.Equals(elementName))
            visitedSubtree = EnterNode14((NodeKind24) node);
        else if (DocumentTypes.dxf.bgrd.Equals(elementName))
            visitedSubtree = EnterNode15((NodeKind25) node);
        else if (DocumentTypes.dxf.bgre.Equals(elementName))
            visitedSubtree = EnterNode16((NodeKind26) node);
        else if (DocumentTypes.dxf.bgrf.Equals(elementName))
            visitedSubtree = EnterNode17((NodeKind27) node);
        else if (DocumentTypes.dxf.bgrg.Equals(elementName))
            visitedSubtree = EnterNode18((NodeKind28) node);
        else if (DocumentTypes.dxf.bgrh.Equals(elementName))
            visitedSubtree = EnterNode19((NodeKind29) node);
        else if (DocumentTypes.dxf.bgri.Equals(elementName))
            visitedSubtree = EnterNode20((NodeKind30) node);
        else if (DocumentTypes.dxf.bgrj.Equals(elementName))
            visitedSubtree = EnterNode21((NodeKind31) node);
        else if (DocumentTypes.dxf.bgrk.Equals(elementName))
            visitedSubtree = EnterNode22((NodeKind32) node);
        else if (DocumentTypes.dxf.bgrl.Equals(elementName))
            visitedSubtree = EnterNode23((NodeKind33) node);
        else if (DocumentTypes.dxf.bgrm.Equals(elementName))
            visitedSubtree = EnterNode24((NodeKind34) node);
        else if (DocumentTypes.dxf.bgrn.Equals(elementName))
            visitedSubtree = EnterNode25((NodeKind35) node);
        else if (DocumentTypes.dxf.bgro.Equals(elementName))
            visitedSubtree = EnterNode38((NodeKind36) node);
        else if (DocumentTypes.dxf.bgrp.Equals(elementName))
            visitedSubtree = EnterNode39((NodeKind37) node);
        else if (DocumentTypes.dxf.bgrq.Equals(elementName))
            visitedSubtree = EnterNode40((NodeKind38) node);
        else if (DocumentTypes.dxf.bgpf.Equals(elementName))
            visitedSubtree = EnterNode44((NodeKind39) node);
        else if (DocumentTypes.dxf.bgrr.Equals(elementName))
            visitedSubtree = EnterNode46((NodeKind40) node);
        else if (DocumentTypes.dxf.bgrs.Equals(elementName))
            visitedSubtree = EnterNode45((NodeKind41) node);
        else if (DocumentTypes.dxf.bgrt.Equals(elementName))
            visitedSubtree = EnterNode47((NodeKind42) node);
        else if (DocumentTypes.dxf.bgru.Equals(elementName))
            visitedSubtree = EnterNode48((NodeKind43) node);
        else if (DocumentTypes.dxf.bgrv.Equals(elementName))
            visitedSubtree = EnterNode49((NodeKind44) node);
        else if (DocumentTypes.dxf.bgrw.Equals(elementName))
            visitedSubtree = EnterNode50((NodeKind45) node);
        else if (DocumentTypes.dxf.bgrx.Equals(elementName))
            visitedSubtree = EnterNode51((NodeKind46) node);
        else if (DocumentTypes.dxf.bgry.Equals(elementName))
            visitedSubtree = EnterNode52((NodeKind47) node);
        else if (DocumentTypes.dxf.bgrz.Equals(elementName))
            visitedSubtree = EnterNode53((NodeKind48) node);
        else if (DocumentTypes.dxf.bgsa.Equals(elementName))
            visitedSubtree = EnterNode54((NodeKind49) node);
        else if (DocumentTypes.dxf.bgsb.Equals(elementName))
            visitedSubtree = EnterNode55((NodeKind50) node);
        else if (DocumentTypes.dxf.bgsc.Equals(elementName))
            visitedSubtree = EnterNode56((NodeKind51) node);
        else if (DocumentTypes.dxf.bgow.Equals(elementName))
            visitedSubtree = EnterNode57((NodeKind52) node);
        else if (DocumentTypes.dxf.bgsd.Equals(elementName))
            visitedSubtree = EnterNode58((NodeKind53) node);
        else if (DocumentTypes.dxf.bgse.Equals(elementName))
            visitedSubtree = EnterNode59((NodeKind54) node);
        else if (DocumentTypes.dxf.bglc.Equals(elementName))
            visitedSubtree = EnterNode60((NodeKind55) node);
        else if (DocumentTypes.dxf.bgpk.Equals(elementName))
            visitedSubtree = EnterNode61((NodeKind56) node);
        else if (DocumentTypes.dxf.bgsf.Equals(elementName))
            visitedSubtree = EnterNode62((NodeKind57) node);
        else if (DocumentTypes.dxf.bgsg.Equals(elementName))
            visitedSubtree = EnterNode63((NodeKind58) node);
        else if (DocumentTypes.dxf.bgsh.Equals(elementName))
            visitedSubtree = EnterNode65((NodeKind59) node);
        else if (DocumentTypes.dxf.bgsi.Equals(elementName))
            visitedSubtree = EnterNode66((NodeKind60) node);
        else if (DocumentTypes.dxf.bgky.Equals(elementName))
            visitedSubtree = EnterNode68((NodeKind61) node);
        else if (DocumentTypes.dxf.bgsj.Equals(elementName))
            visitedSubtree = EnterNode69((NodeKind62) node);
        else if (DocumentTypes.dxf.bgsk.Equals(elementName))
            visitedSubtree = EnterNode70((NodeKind63) node);
        else if (DocumentTypes.dxf.bgsl.Equals(elementName))
            visitedSubtree = EnterNode71((NodeKind64) node);

        // Children are walked only when the Enter hook returned true; with the defaults, that
        // means the whole subtree of every recognised element.
        if (visitedSubtree)
        {
            // Process subtree of node
            for (ChildNode childNode = node.FirstChild; childNode != null; childNode = childNode.NextSibling)
            {
                // Siblings are taken in order from FirstChild along NextSibling. The NodeType code
                // picks the handler: as the casts show, code 1 is treated as an element and code 3
                // as text. Any other code is passed over with no callback.
                switch (childNode.NodeType)
                {
                    case 1:
                    {
                        // A code-1 child that is not a TreeNode is skipped without a callback
                        // rather than cast.
                        if (childNode is TreeNode asElement)
                        {
                            // Recursion depth grows with nesting depth. The child's own Enter and
                            // Leave hooks both finish before the next sibling is reached.
                            VisitNode(asElement);

                            break;
                        }

                        break;
                    }
                    case 3:
                        // This branch uses a plain cast, while the element branch tests with is,
                        // so the two branches react differently when the runtime type does not
                        // fit.
                        VisitText((TextNode) childNode);
                        break;
                }
            }
        }

        // This chain repeats the Enter chain entry for entry, so a matched element always gets its
        // paired Leave hook, even when Enter returned false; an unmatched one gets none. A new
        // kind has to be added to both chains at the same position.
        if (DocumentTypes.dxf.bgmf.Equals(elementName))
            LeaveNode26((NodeKind01) node);
        else if (DocumentTypes.dxf.bgqg.Equals(elementName))
            LeaveNode27((NodeKind02) node);
        else if (DocumentTypes.dxf.bgqh.Equals(elementName))
            LeaveNode28((NodeKind03) node);
        else if (DocumentTypes.dxf.bgqi.Equals(elementName))
            LeaveNode29((NodeKind04) node);
        else if (DocumentTypes.dxf.bgqj.Equals(elementName))
            LeaveNode31((NodeKind05) node);
        else if (DocumentTypes.dxf.bgqk.Equals(elementName))
            LeaveNode32((NodeKind06) node);
        else if (DocumentTypes.dxf.bgql.Equals(elementName))
            LeaveNode34((NodeKind07) node);
        else if (DocumentTypes.dxf.bgqm.Equals(elementName))
            LeaveNode35((NodeKind08) node);
        else if (DocumentTypes.dxf.bgqn.Equals(elementName))
            LeaveNode36((NodeKind09) node);
        else if (DocumentTypes.dxf.bgqo.Equals(elementName))
            LeaveNode37((NodeKind10) node);
        else if (DocumentTypes.dxf.bgqp.Equals(elementName))
            LeaveNode01((NodeKind11) node);
        else if (DocumentTypes.dxf.bgqq.Equals(elementName))
            LeaveNode02((NodeKind12) node);
        else if (DocumentTypes.dxf.bgqr.Equals(elementName))
            LeaveNode03((NodeKind13) node);
        else if (DocumentTypes.dxf.bgqs.Equals(elementName))
            LeaveNode04((NodeKind14) node);
        else if (DocumentTypes.dxf.bgqt.Equals(elementName))
            LeaveNode05((NodeKind15) node);
        else if (DocumentTypes.dxf.bgqu.Equals(elementName))
            LeaveNode06((NodeKind16) node);
        else if (DocumentTypes.dxf.bgqv.Equals(elementName))
            LeaveNode07((NodeKind17) node);
        else if (DocumentTypes.dxf.bgqw.Equals(elementName))
            LeaveNode08((NodeKind18) node);
        else if (DocumentTypes.dxf.bgqx.Equals(elementName))
            LeaveNode09((NodeKind19) node);
        else if (DocumentTypes.dxf.bgqy.Equals(elementName))
            LeaveNode10((NodeKind20) node);
        else if (DocumentTypes.dxf.bgqz.Equals(elementName))
            LeaveNode11((NodeKind21) node);
        else if (DocumentTypes.dxf.bgra.Equals(elementName))
            LeaveNode12((NodeKind22) node);
        else if (DocumentTypes.dxf.bgrb.Equals(elementName))
            LeaveNode13((NodeKind23) node);
        else if (DocumentTypes.dxf.bgrc.Equals(elementName))
            LeaveNode14((NodeKind24) node);
        else if (DocumentTypes.dxf.bgrd.Equals(elementName))
            LeaveNode15((NodeKind25) node);
        else if (DocumentTypes.dxf.bgre.Equals(elementName))
            LeaveNode16((NodeKind26) node);
        else if (DocumentTypes.dxf.bgrf.Equals(elementName))
            LeaveNode17((NodeKind27) node);
        else if (DocumentTypes.dxf.bgrg.Equals(elementName))
            LeaveNode18((NodeKind28) node);
        else if (DocumentTypes.dxf.bgrh.Equals(elementName))
            LeaveNode19((NodeKind29) node);
        else if (DocumentTypes.dxf.bgri.Equals(elementName))
            LeaveNode20((NodeKind30) node);
        else if (DocumentTypes.dxf.bgrj.Equals(elementName))
            LeaveNode21((NodeKind31) node);
        else if (DocumentTypes.dxf.bgrk.Equals(elementName))
            LeaveNode22((NodeKind32) node);
        else if (DocumentTypes.dxf.bgrl.Equals(elementName))
            LeaveNode23((NodeKind33) node);
        else if (DocumentTypes.dxf.bgrm.Equals(elementName))
            LeaveNode24((NodeKind34) node);
        else if (DocumentTypes.dxf.bgrn.Equals(elementName))
            LeaveNode25((NodeKind35) node);
        else if (DocumentTypes.dxf.bgro.Equals(elementName))
            LeaveNode38((NodeKind36) node);
        else if (DocumentTypes.dxf.bgrp.Equals(elementName))
            LeaveNode39((NodeKind37) node);
        else if (DocumentTypes.dxf.bgrq.Equals(elementName))
            LeaveNode40((NodeKind38) node);
        else if (DocumentTypes.dxf.bgpf.Equals(elementName))
            LeaveNode44((NodeKind39) node);
        else if (DocumentTypes.dxf.bgrr.Equals(elementName))
            LeaveNode46((NodeKind40) node);
        else if (DocumentTypes.dxf.bgrs.Equals(elementName))
            LeaveNode45((NodeKind41) node);
        else if (DocumentTypes.dxf.bgrt.Equals(elementName))
            LeaveNode47((NodeKind42) node);
        else if (DocumentTypes.dxf.bgru.Equals(elementName))
            LeaveNode48((NodeKind43) node);
        else if (DocumentTypes.dxf.bgrv.Equals(elementName))
            LeaveNode49((NodeKind44) node);
        else if (DocumentTypes.dxf.bgrw.Equals(elementName))
            LeaveNode50((NodeKind45) node);
        else if (DocumentTypes.dxf.bgrx.Equals(elementName))
            LeaveNode51((NodeKind46) node);
        else if (DocumentTypes.dxf.bgry.Equals(elementName))
            LeaveNode52((NodeKind47) node);
        else if (DocumentTypes.dxf.bgrz.Equals(elementName))
            LeaveNode53((NodeKind48) node);
        else if (DocumentTypes.dxf.bgsa.Equals(elementName))
            LeaveNode54((NodeKind49) node);
        else if (DocumentTypes.dxf.bgsb.Equals(elementName))
            LeaveNode55((NodeKind50) node);
        else if (DocumentTypes.dxf.bgsc.Equals(elementName))
            LeaveNode56((NodeKind51) node);
        else if (DocumentTypes.dxf.bgow.Equals(elementName))
            LeaveNode57((NodeKind52) node);
        else if (DocumentTypes.dxf.bgsd.Equals(elementName))
            LeaveNode58((NodeKind53) node);
        else if (DocumentTypes.dxf.bgse.Equals(elementName))
            LeaveNode59((NodeKind54) node);
        else if (DocumentTypes.dxf.bglc.Equals(elementName))
            LeaveNode60((NodeKind55) node);
        else if (DocumentTypes.dxf.bgpk.Equals(elementName))
            LeaveNode61((NodeKind56) node);
        else if (DocumentTypes.dxf.bgsf.Equals(elementName))
            LeaveNode62((NodeKind57) node);
        else if (DocumentTypes.dxf.bgsg.Equals(elementName))
            LeaveNode63((NodeKind58) node);
        else if (DocumentTypes.dxf.bgsh.Equals(elementName))
            LeaveNode65((NodeKind59) node);
        else if (DocumentTypes.dxf.bgsi.Equals(elementName))
            LeaveNode66((NodeKind60) node);
        else if (DocumentTypes.dxf.bgky.Equals(elementName))
            LeaveNode68((NodeKind61) node);
        else if (DocumentTypes.dxf.bgsj.Equals(elementName))
            LeaveNode69((NodeKind62) node);
        else if (DocumentTypes.dxf.bgsk.Equals(elementName))
            LeaveNode70((NodeKind63) node);
        else if (DocumentTypes.dxf.bgsl.Equals(elementName))
            LeaveNode71((NodeKind64) node);
    }

    /// <summary>
    /// Does nothing by default. VisitNode calls it for each code-3 child of an element whose Enter
    /// hook returned true. It never passes the root itself here, nor text under a pruned or
    /// unrecognised element.
    /// </summary>
    public virtual void VisitText(TextNode node)
    {
    }

    /// <summary>
    /// Hook for elements named dxf.bgqp, received as NodeKind11. It runs before their children;
    /// returning false prunes only this element's subtree, while siblings and LeaveNode01 still
    /// follow.
    /// </summary>
    protected virtual bool EnterNode01(NodeKind11 node)
    {
        // The default true keeps the walk going, so a subclass that overrides nothing visits every
        // recognised element and its text.
        return true;
    }

    /// <summary>
    /// Runs after the children of a dxf.bgqp element, or straight after EnterNode01 when it
    /// returned false, so work started in EnterNode01 can be closed here in either case.
    /// </summary>
    protected virtual void LeaveNode01(NodeKind11 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqq elements as NodeKind12; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode02(NodeKind12 node)
    {
        return true;
    }

    protected virtual void LeaveNode02(NodeKind12 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqr elements as NodeKind13; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode03(NodeKind13 node)
    {
        return true;
    }

    protected virtual void LeaveNode03(NodeKind13 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqs elements as NodeKind14; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode04(NodeKind14 node)
    {
        return true;
    }

    protected virtual void LeaveNode04(NodeKind14 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqt elements as NodeKind15; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode05(NodeKind15 node)
    {
        return true;
    }

    protected virtual void LeaveNode05(NodeKind15 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqu elements as NodeKind16; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode06(NodeKind16 node)
    {
        return true;
    }

    protected virtual void LeaveNode06(NodeKind16 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqv elements as NodeKind17; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode07(NodeKind17 node)
    {
        return true;
    }

    protected virtual void LeaveNode07(NodeKind17 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqw elements as NodeKind18; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode08(NodeKind18 node)
    {
        return true;
    }

    protected virtual void LeaveNode08(NodeKind18 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqx elements as NodeKind19; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode09(NodeKind19 node)
    {
        return true;
    }

    protected virtual void LeaveNode09(NodeKind19 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqy elements as NodeKind20; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode10(NodeKind20 node)
    {
        return true;
    }

    protected virtual void LeaveNode10(NodeKind20 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqz elements as NodeKind21; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode11(NodeKind21 node)
    {
        return true;
    }

    protected virtual void LeaveNode11(NodeKind21 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgra elements as NodeKind22; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode12(NodeKind22 node)
    {
        return true;
    }

    protected virtual void LeaveNode12(NodeKind22 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrb elements as NodeKind23; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode13(NodeKind23 node)
    {
        return true;
    }

    protected virtual void LeaveNode13(NodeKind23 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrc elements as NodeKind24; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode14(NodeKind24 node)
    {
        return true;
    }

    protected virtual void LeaveNode14(NodeKind24 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrd elements as NodeKind25; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode15(NodeKind25 node)
    {
        return true;
    }

    protected virtual void LeaveNode15(NodeKind25 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgre elements as NodeKind26; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode16(NodeKind26 node)
    {
        return true;
    }

    protected virtual void LeaveNode16(NodeKind26 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrf elements as NodeKind27; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode17(NodeKind27 node)
    {
        return true;
    }

    protected virtual void LeaveNode17(NodeKind27 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrg elements as NodeKind28; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode18(NodeKind28 node)
    {
        return true;
    }

    protected virtual void LeaveNode18(NodeKind28 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrh elements as NodeKind29; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode19(NodeKind29 node)
    {
        return true;
    }

    protected virtual void LeaveNode19(NodeKind29 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgri elements as NodeKind30; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode20(NodeKind30 node)
    {
        return true;
    }

    protected virtual void LeaveNode20(NodeKind30 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrj elements as NodeKind31; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode21(NodeKind31 node)
    {
        return true;
    }

    protected virtual void LeaveNode21(NodeKind31 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrk elements as NodeKind32; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode22(NodeKind32 node)
    {
        return true;
    }

    protected virtual void LeaveNode22(NodeKind32 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrl elements as NodeKind33; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode23(NodeKind33 node)
    {
        return true;
    }

    protected virtual void LeaveNode23(NodeKind33 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrm elements as NodeKind34; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode24(NodeKind34 node)
    {
        return true;
    }

    protected virtual void LeaveNode24(NodeKind34 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrn elements as NodeKind35; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode25(NodeKind35 node)
    {
        return true;
    }

    protected virtual void LeaveNode25(NodeKind35 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgmf elements as NodeKind01. This is the first entry tested in both chains, so
    /// it costs a single comparison.
    /// </summary>
    protected virtual bool EnterNode26(NodeKind01 node)
    {
        return true;
    }

    protected virtual void LeaveNode26(NodeKind01 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqg elements as NodeKind02; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode27(NodeKind02 node)
    {
        return true;
    }

    protected virtual void LeaveNode27(NodeKind02 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqh elements as NodeKind03; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode28(NodeKind03 node)
    {
        return true;
    }

    protected virtual void LeaveNode28(NodeKind03 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqi elements as NodeKind04; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode29(NodeKind04 node)
    {
        return true;
    }

    protected virtual void LeaveNode29(NodeKind04 node)
    {
    }

    protected virtual bool EnterNode30(NodeKind65 node)
    {
        return true;
    }

    protected virtual void LeaveNode30(NodeKind65 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqj elements as NodeKind05; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode31(NodeKind05 node)
    {
        return true;
    }

    protected virtual void LeaveNode31(NodeKind05 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqk elements as NodeKind06; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode32(NodeKind06 node)
    {
        return true;
    }

    protected virtual void LeaveNode32(NodeKind06 node)
    {
    }

    protected virtual bool EnterNode33(NodeKind66 node)
    {
        return true;
    }

    protected virtual void LeaveNode33(NodeKind66 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgql elements as NodeKind07; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode34(NodeKind07 node)
    {
        return true;
    }

    protected virtual void LeaveNode34(NodeKind07 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqm elements as NodeKind08; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode35(NodeKind08 node)
    {
        return true;
    }

    protected virtual void LeaveNode35(NodeKind08 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqn elements as NodeKind09; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode36(NodeKind09 node)
    {
        return true;
    }

    protected virtual void LeaveNode36(NodeKind09 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgqo elements as NodeKind10; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode37(NodeKind10 node)
    {
        return true;
    }

    protected virtual void LeaveNode37(NodeKind10 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgro elements as NodeKind36; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode38(NodeKind36 node)
    {
        return true;
    }

    protected virtual void LeaveNode38(NodeKind36 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrp elements as NodeKind37; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode39(NodeKind37 node)
    {
        return true;
    }

    protected virtual void LeaveNode39(NodeKind37 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrq elements as NodeKind38; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode40(NodeKind38 node)
    {
        return true;
    }

    protected virtual void LeaveNode40(NodeKind38 node)
    {
    }

    protected virtual bool EnterNode41(NodeKind67 node)
    {
        return true;
    }

    protected virtual void LeaveNode41(NodeKind67 node)
    {
    }

    protected virtual bool EnterNode42(NodeKind68 node)
    {
        return true;
    }

    protected virtual void LeaveNode42(NodeKind68 node)
    {
    }

    protected virtual bool EnterNode43(NodeKind69 node)
    {
        return true;
    }

    protected virtual void LeaveNode43(NodeKind69 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgpf elements as NodeKind39; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode44(NodeKind39 node)
    {
        return true;
    }

    protected virtual void LeaveNode44(NodeKind39 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrs elements as NodeKind41. That entry is tested after dxf.bgrr, which maps to
    /// EnterNode46.
    /// </summary>
    protected virtual bool EnterNode45(NodeKind41 node)
    {
        return true;
    }

    protected virtual void LeaveNode45(NodeKind41 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrr elements as NodeKind40; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode46(NodeKind40 node)
    {
        return true;
    }

    protected virtual void LeaveNode46(NodeKind40 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrt elements as NodeKind42; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode47(NodeKind42 node)
    {
        return true;
    }

    protected virtual void LeaveNode47(NodeKind42 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgru elements as NodeKind43; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode48(NodeKind43 node)
    {
        return true;
    }

    protected virtual void LeaveNode48(NodeKind43 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrv elements as NodeKind44; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode49(NodeKind44 node)
    {
        return true;
    }

    protected virtual void LeaveNode49(NodeKind44 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrw elements as NodeKind45; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode50(NodeKind45 node)
    {
        return true;
    }

    protected virtual void LeaveNode50(NodeKind45 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrx elements as NodeKind46; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode51(NodeKind46 node)
    {
        return true;
    }

    protected virtual void LeaveNode51(NodeKind46 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgry elements as NodeKind47; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode52(NodeKind47 node)
    {
        return true;
    }

    protected virtual void LeaveNode52(NodeKind47 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgrz elements as NodeKind48; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode53(NodeKind48 node)
    {
        return true;
    }

    protected virtual void LeaveNode53(NodeKind48 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsa elements as NodeKind49; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode54(NodeKind49 node)
    {
        return true;
    }

    protected virtual void LeaveNode54(NodeKind49 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsb elements as NodeKind50; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode55(NodeKind50 node)
    {
        return true;
    }

    protected virtual void LeaveNode55(NodeKind50 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsc elements as NodeKind51; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode56(NodeKind51 node)
    {
        return true;
    }

    protected virtual void LeaveNode56(NodeKind51 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgow elements as NodeKind52; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode57(NodeKind52 node)
    {
        return true;
    }

    protected virtual void LeaveNode57(NodeKind52 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsd elements as NodeKind53; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode58(NodeKind53 node)
    {
        return true;
    }

    protected virtual void LeaveNode58(NodeKind53 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgse elements as NodeKind54; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode59(NodeKind54 node)
    {
        return true;
    }

    protected virtual void LeaveNode59(NodeKind54 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bglc elements as NodeKind55; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode60(NodeKind55 node)
    {
        return true;
    }

    protected virtual void LeaveNode60(NodeKind55 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgpk elements as NodeKind56; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode61(NodeKind56 node)
    {
        return true;
    }

    protected virtual void LeaveNode61(NodeKind56 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsf elements as NodeKind57; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode62(NodeKind57 node)
    {
        return true;
    }

    protected virtual void LeaveNode62(NodeKind57 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsg elements as NodeKind58; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode63(NodeKind58 node)
    {
        return true;
    }

    protected virtual void LeaveNode63(NodeKind58 node)
    {
    }

    protected virtual bool EnterNode64(NodeKind70 node)
    {
        return true;
    }

    protected virtual void LeaveNode64(NodeKind70 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsh elements as NodeKind59; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode65(NodeKind59 node)
    {
        return true;
    }

    protected virtual void LeaveNode65(NodeKind59 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsi elements as NodeKind60; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode66(NodeKind60 node)
    {
        return true;
    }

    protected virtual void LeaveNode66(NodeKind60 node)
    {
    }

    protected virtual bool EnterNode67(NodeKind71 node)
    {
        return true;
    }

    protected virtual void LeaveNode67(NodeKind71 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgky elements as NodeKind61; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode68(NodeKind61 node)
    {
        return true;
    }

    protected virtual void LeaveNode68(NodeKind61 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsj elements as NodeKind62; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode69(NodeKind62 node)
    {
        return true;
    }

    protected virtual void LeaveNode69(NodeKind62 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsk elements as NodeKind63; false skips only their children.
    /// </summary>
    protected virtual bool EnterNode70(NodeKind63 node)
    {
        return true;
    }

    protected virtual void LeaveNode70(NodeKind63 node)
    {
    }

    /// <summary>
    /// Runs for dxf.bgsl elements as NodeKind64. This is the last entry in the Enter chain, reached
    /// only after every other name has failed to match.
    /// </summary>
    protected virtual bool EnterNode71(NodeKind64 node)
    {
        return true;
    }

    /// <summary>
    /// Last entry of the Leave chain. It runs after the children of a dxf.bgsl element, or straight
    /// after EnterNode71 when that returned false.
    /// </summary>
    protected virtual void LeaveNode71(NodeKind64 node)
    {
    }
}
