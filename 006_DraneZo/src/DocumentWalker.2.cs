/*
 * Walks a tree of element and text nodes depth first and lets subclasses react to each element
 * through a pair of virtual hooks chosen by the element's resolved kind. Visit(ElementNode) looks
 * the kind up once through NodeKindResolver and runs the matching Enter hook. That hook's boolean
 * result decides whether the walker recurses into the children. Afterwards the matching Exit hook
 * runs, so for a matched element the calls nest like opening and closing tags. Text children go to
 * Visit(TextNode), which does nothing by default, and every hook defined here returns true or does
 * nothing, so a subclass overrides only the kinds it needs and otherwise gets a full walk.
 */
using System;

/// <summary>
/// Declares no instance fields of its own, only the two constants below, so what a walk does
/// depends on the tree, on WalkerBase and on which hooks a subclass overrides.
/// </summary>
internal abstract class DocumentWalker : WalkerBase
{
    /// <summary>
    /// Compared against DomNode.NodeType in the child loop. A child reporting 1 is handled as an
    /// element and one reporting 3 as text, and a child with any other code is passed over without
    /// a visit.
    /// </summary>
    private const int ElementNodeType = 1;
    private const int TextNodeType = 3;

    /// <summary>
    /// Visits one element and, through recursion, its subtree. For a matched element the order is:
    /// Enter hook, then the children in sibling order, then the Exit hook. Example: an element of
    /// kind bip.bjg.aptg with one element child and one text child first calls EnterParagraphNode.
    /// If that returns true, the element child is visited recursively, the text child goes to
    /// Visit(TextNode), and then ExitParagraphNode runs. If the override returns false, both
    /// children are skipped but ExitParagraphNode still runs.
    /// </summary>
    public virtual void Visit(ElementNode element)
    {
        // The kind is resolved once and held in a local, so the Exit chain below dispatches on the
        // same kind as the Enter chain even if a hook or a child visit changes the element in
        // between.
        NodeKindCode kind = NodeKindResolver.bmla((ElementRef)element).ctqp;
        // Starts false, so an element whose kind matches none of the constants below gets no Enter
        // call and no descent. Because the Exit chain tests the same constants, it gets no Exit
        // call either, and the element and its whole subtree are skipped without any hook running.
        bool descend = false;

        // Each branch compares a constant to the resolved kind with Equals and casts the element
        // to the parameter type of the matching Enter hook. The chain stops at the first match, so
        // the order of the tests decides which hook runs if two constants ever compare equal.
        if (bip.bjg.aptg.Equals(kind))
            descend = EnterParagraphNode((kfj)element);
        else if (bip.bjg.apxh.Equals(kind))
            descend = EnterListNode((abbl)element);
        else if (bip.bjg.apxi.Equals(kind))
            descend = EnterTableNode((knr)element);
        else if (bip.bjg.apxj.Equals(kind))
            descend = EnterCodeBlockNode((hhz)element);
        else if (bip.bjg.apxk.Equals(kind))
            descend = EnterQuoteNode((pro)element);
        else if (bip.bjg.apxl.Equals(kind))
            descend = EnterRuleNode((aadl)element);
        else if (bip.bjg.apxm.Equals(kind))
            descend = EnterEmphasisNode((tqh)element);
        else if (bip.bjg.apxn.Equals(kind))
            descend = EnterLinkNode((jeg)element);
        else if (bip.bjg.apxo.Equals(kind))
            descend = EnterImageNode((mgp)element);
        else if (bip.bjg.apxp.Equals(kind))
            descend = EnterCodeSpanNode((uor)element);
        else if (bip.bjg.apxq.Equals(kind))
            descend = EnterInlineNode((zendador)element);
        else if (bip.bjg.apxr.Equals(kind))
            descend = EnterHardBreakNode((cut)element);
        else if (bip.bjg.apxs.Equals(kind))
            descend = EnterSoftBreakNode((ifc)element);
        else if (bip.bjg.apxt.Equals(kind))
            descend = EnterHtmlNode((nmg)element);
        else if (bip.bjg.apxu.Equals(kind))
            descend = EnterHeadingNode((dvn)element);
        else if (bip.bjg.apxv.Equals(kind))
            descend = EnterItemNode((qyo)element);
        else if (bip.bjg.apxw.Equals(kind))
            descend = EnterTaskItemNode((psf)element);
        else if (bip.bjg.apxx.Equals(kind))
            descend = EnterStrongNode((uoy)element);
        else if (bip.bjg.apxy.Equals(kind))
            descend = EnterEntityNode((yuv)element);
        else if (bip.bjg.apxz.Equals(kind))
            descend = EnterFootnoteNode((tbh)element);
        else if (bip.bjg.apya.Equals(kind))
            descend = EnterDefinitionNode((jke)element);
        else if (bip.bjg.apyb.Equals(kind))
            descend = EnterAbbreviationNode((cmm)element);
        else if (bip.bjg.apyc.Equals(kind))
            descend = EnterCitationNode((lkd)element);
        else if (bip.bjg.apyd.Equals(kind))
            descend = EnterSubscriptNode((aanj)element);
        else if (bip.bjg.apye.Equals(kind))
            descend = EnterSuperscriptNode((hbp)element);
        else if (bip.bjg.apyf.Equals(kind))
            descend = EnterInsertNode((odp)element);
        else if (bip.bjg.apyg.Equals(kind))
            descend = EnterDeleteNode((wol)element);
        else if (bip.bjg.apyh.Equals(kind))
            descend = EnterMarkNode((azt)element);
        else if (bip.bjg.apyi.Equals(kind))
            descend = EnterHighlightNode((zvn)element);
        else if (bip.bjg.apyj.Equals(kind))
            descend = EnterSpanNode((azk)element);
        else if (bip.bjg.apyk.Equals(kind))
            descend = EnterAnchorNode((wgb)element);
        else if (bip.bjg.apyl.Equals(kind))
            descend = EnterReferenceNode((mze)element);
        else if (bip.bjg.apym.Equals(kind))
            descend = EnterCaptionNode((mmm)element);
        else if (bip.bjg.apyn.Equals(kind))
            descend = EnterFieldNode((knq)element);
        else if (bip.bjg.apyo.Equals(kind))
            descend = EnterTocNode((mmn)element);
        else if (bip.bjg.apyp.Equals(kind))
            descend = EnterExtensionNode((zzt)element);
        else if (bip.bjg.apyq.Equals(kind))
            descend = EnterMathNode((yuw)element);
        else if (bip.bjg.apyr.Equals(kind))
            descend = EnterEmojiNode((ipx)element);
        else if (bip.bjg.apwg.Equals(kind))
            descend = EnterChartNode((ttl)element);
        else if (bip.bjg.apys.Equals(kind))
            descend = EnterAudioNode((pvv)element);
        else if (bip.bjg.apyt.Equals(kind))
            descend = EnterMediaNode((sbr)element);
        else if (bip.bjg.apyu.Equals(kind))
            descend = EnterVideoNode((reu)element);
        else if (bip.bjg.apyv.Equals(kind))
            descend = EnterEmbedNode((yna)element);
        else if (bip.bjg.apyw.Equals(kind))
            descend = EnterFrameNode((yoz)element);
        else if (bip.bjg.apyx.Equals(kind))
            descend = EnterButtonNode((odr)element);
        else if (bip.bjg.apyy.Equals(kind))
            descend = EnterInputNode((rke)element);
        else if (bip.bjg.apyz.Equals(kind))
            descend = EnterSelectNode((uox)element);
        else if (bip.bjg.apza.Equals(kind))
            descend = EnterOptionNode((krt)element);
        else if (bip.bjg.apzb.Equals(kind))
            descend = EnterLabelNode((mmo)element);
        else if (bip.bjg.apzc.Equals(kind))
            descend = EnterFormNode((jzt)element);
        else if (bip.bjg.apzd.Equals(kind))
            descend = EnterTableRowNode((lki)element);
        else if (bip.bjg.apvx.Equals(kind))
            descend = EnterTableCellNode((aadh)element);
        else if (bip.bjg.apze.Equals(kind))
            descend = EnterHeaderCellNode((ejt)element);
        else if (bip.bjg.apzf.Equals(kind))
            descend = EnterFooterNode((kqi)element);
        else if (bip.bjg.apsd.Equals(kind))
            descend = EnterSectionNode((uxt)element);
        else if (bip.bjg.apwl.Equals(kind))
            descend = EnterArticleNode((piw)element);
        else if (bip.bjg.apzg.Equals(kind))
            descend = EnterAsideNode((jeu)element);
        else if (bip.bjg.apzh.Equals(kind))
            descend = EnterNavNode((vtm)element);
        else if (bip.bjg.apzi.Equals(kind))
            descend = EnterHeaderBlockNode((won)element);
        else if (bip.bjg.apzj.Equals(kind))
            descend = EnterBannerNode((pse)element);
        else if (bip.bjg.aprz.Equals(kind))
            descend = EnterFigureNode((bog)element);
        else if (bip.bjg.apzk.Equals(kind))
            descend = EnterFigureCaptionNode((gzu)element);
        else if (bip.bjg.apzl.Equals(kind))
            descend = EnterTimeNode((uas)element);
        else if (bip.bjg.apzm.Equals(kind))
            descend = EnterProgressNode((qsa)element);

        // Descent depends only on the Enter hook's result. The Exit chain after this block runs
        // whether this is true or false.
        if (descend)
        {
            // Children are taken from FirstChild onward by following NextSibling, and the loop
            // ends at the first null. NextSibling is read only after the current child's visit has
            // returned, so any change a nested hook makes to the sibling chain is seen by this
            // loop.
            for (DomNode child = element.FirstChild; child != null; child = child.NextSibling)
            {
                // Element children are visited through the recursive overload, which applies the
                // same kind dispatch and descent rule at every depth.
                if (child.NodeType == ElementNodeType)
                {
                    // The as-cast with a null check means a child that reports the element code
                    // but is not an ElementNode is passed over instead of raising an error.
                    ElementNode childElement = child as ElementNode;
                    if (childElement != null)
                        Visit(childElement);
                }
                else if (child.NodeType == TextNodeType)
                {
                    // Unlike the element branch this is a direct cast with no check, so it relies
                    // on every child that reports code 3 being a TextNode.
                    Visit((TextNode)child);
                }
            }
        }

        // Mirrors the Enter chain test for test, with the same constants and casts. Each matched
        // element therefore gets one Exit call paired with its Enter call, made after all of its
        // visited descendants have finished their own Exit calls.
        if (bip.bjg.aptg.Equals(kind))
            ExitParagraphNode((kfj)element);
        else if (bip.bjg.apxh.Equals(kind))
            ExitListNode((abbl)element);
        else if (bip.bjg.apxi.Equals(kind))
            ExitTableNode((knr)element);
        else if (bip.bjg.apxj.Equals(kind))
            ExitCodeBlockNode((hhz)element);
        else if (bip.bjg.apxk.Equals(kind))
            ExitQuoteNode((pro)element);
        else if (bip.bjg.apxl.Equals(kind))
            ExitRuleNode((aadl)element);
        else if (bip.bjg.apxm.Equals(kind))
            ExitEmphasisNode((tqh)element);
        else if (bip.bjg.apxn.Equals(kind))
            ExitLinkNode((jeg)element);
        else if (bip.bjg.apxo.Equals(kind))
            ExitImageNode((mgp)element);
        else if (bip.bjg.apxp.Equals(kind))
            ExitCodeSpanNode((uor)element);
        else if (bip.bjg.apxq.Equals(kind))
            ExitInlineNode((zendador)element);
        else if (bip.bjg.apxr.Equals(kind))
            ExitHardBreakNode((cut)element);
        else if (bip.bjg.apxs.Equals(kind))
            ExitSoftBreakNode((ifc)element);
        else if (bip.bjg.apxt.Equals(kind))
            ExitHtmlNode((nmg)element);
        else if (bip.bjg.apxu.Equals(kind))
            ExitHeadingNode((dvn)element);
        else if (bip.bjg.apxv.Equals(kind))
            ExitItemNode((qyo)element);
        else if (bip.bjg.apxw.Equals(kind))
            ExitTaskItemNode((psf)element);
        else if (bip.bjg.apxx.Equals(kind))
            ExitStrongNode((uoy)element);
        else if (bip.bjg.apxy.Equals(kind))
            ExitEntityNode((yuv)element);
        else if (bip.bjg.apxz.Equals(kind))
            ExitFootnoteNode((tbh)element);
        else if (bip.bjg.apya.Equals(kind))
            ExitDefinitionNode((jke)element);
        else if (bip.bjg.apyb.Equals(kind))
            ExitAbbreviationNode((cmm)element);
        else if (bip.bjg.apyc.Equals(kind))
            ExitCitationNode((lkd)element);
        else if (bip.bjg.apyd.Equals(kind))
            ExitSubscriptNode((aanj)element);
        else if (bip.bjg.apye.Equals(kind))
            ExitSuperscriptNode((hbp)element);
        else if (bip.bjg.apyf.Equals(kind))
            ExitInsertNode((odp)element);
        else if (bip.bjg.apyg.Equals(kind))
            ExitDeleteNode((wol)element);
        else if (bip.bjg.apyh.Equals(kind))
            ExitMarkNode((azt)element);
        else if (bip.bjg.apyi.Equals(kind))
            ExitHighlightNode((zvn)element);
        else if (bip.bjg.apyj.Equals(kind))
            ExitSpanNode((azk)element);
        else if (bip.bjg.apyk.Equals(kind))
            ExitAnchorNode((wgb)element);
        else if (bip.bjg.apyl.Equals(kind))
            ExitReferenceNode((mze)element);
        else if (bip.bjg.apym.Equals(kind))
            ExitCaptionNode((mmm)element);
        else if (bip.bjg.apyn.Equals(kind))
            ExitFieldNode((knq)element);
        else if (bip.bjg.apyo.Equals(kind))
            ExitTocNode((mmn)element);
        else if (bip.bjg.apyp.Equals(kind))
            ExitExtensionNode((zzt)element);
        else if (bip.bjg.apyq.Equals(kind))
            ExitMathNode((yuw)element);
        else if (bip.bjg.apyr.Equals(kind))
            ExitEmojiNode((ipx)element);
        else if (bip.bjg.apwg.Equals(kind))
            ExitChartNode((ttl)element);
        else if (bip.bjg.apys.Equals(kind))
            ExitAudioNode((pvv)element);
        else if (bip.bjg.apyt.Equals(kind))
            ExitMediaNode((sbr)element);
        else if (bip.bjg.apyu.Equals(kind))
            ExitVideoNode((reu)element);
        else if (bip.bjg.apyv.Equals(kind))
            ExitEmbedNode((yna)element);
        else if (bip.bjg.apyw.Equals(kind))
            ExitFrameNode((yoz)element);
        else if (bip.bjg.apyx.Equals(kind))
            ExitButtonNode((odr)element);
        else if (bip.bjg.apyy.Equals(kind))
            ExitInputNode((rke)element);
        else if (bip.bjg.apyz.Equals(kind))
            ExitSelectNode((uox)element);
        else if (bip.bjg.apza.Equals(kind))
            ExitOptionNode((krt)element);
        else if (bip.bjg.apzb.Equals(kind))
            ExitLabelNode((mmo)element);
        else if (bip.bjg.apzc.Equals(kind))
            ExitFormNode((jzt)element);
        else if (bip.bjg.apzd.Equals(kind))
            ExitTableRowNode((lki)element);
        else if (bip.bjg.apvx.Equals(kind))
            ExitTableCellNode((aadh)element);
        else if (bip.bjg.apze.Equals(kind))
            ExitHeaderCellNode((ejt)element);
        else if (bip.bjg.apzf.Equals(kind))
            ExitFooterNode((kqi)element);
        else if (bip.bjg.apsd.Equals(kind))
            ExitSectionNode((uxt)element);
        else if (bip.bjg.apwl.Equals(kind))
            ExitArticleNode((piw)element);
        else if (bip.bjg.apzg.Equals(kind))
            ExitAsideNode((jeu)element);
        else if (bip.bjg.apzh.Equals(kind))
            ExitNavNode((vtm)element);
        else if (bip.bjg.apzi.Equals(kind))
            ExitHeaderBlockNode((won)element);
        else if (bip.bjg.apzj.Equals(kind))
            ExitBannerNode((pse)element);
        else if (bip.bjg.aprz.Equals(kind))
            ExitFigureNode((bog)element);
        else if (bip.bjg.apzk.Equals(kind))
            ExitFigureCaptionNode((gzu)element);
        else if (bip.bjg.apzl.Equals(kind))
            ExitTimeNode((uas)element);
        else if (bip.bjg.apzm.Equals(kind))
            ExitProgressNode((qsa)element);
    }

    /// <summary>
    /// Called for each text child of an element whose Enter hook returned true. The default does
    /// nothing, so text is ignored unless a subclass overrides this, and text nodes have no
    /// children walked here.
    /// </summary>
    public virtual void Visit(TextNode text)
    {
    }

    /// <summary>
    /// Enter hooks here return true, so an unmodified walker descends into every matched element.
    /// An override returns false to prune that element's children while keeping its Exit call. A
    /// node deep in the tree is reached only if the Enter hook of every matched ancestor returned
    /// true.
    /// </summary>
    protected virtual bool EnterInlineNode(zendador node) { return true; }
    /// <summary>
    /// Exit hooks here do nothing. An override runs after the element's children have been visited,
    /// or straight after the Enter hook when that returned false or the element has no children.
    /// </summary>
    protected virtual void ExitInlineNode(zendador node) { }

    protected virtual bool EnterHardBreakNode(cut node) { return true; }
    protected virtual void ExitHardBreakNode(cut node) { }

    protected virtual bool EnterSoftBreakNode(ifc node) { return true; }
    protected virtual void ExitSoftBreakNode(ifc node) { }

    protected virtual bool EnterHtmlNode(nmg node) { return true; }
    protected virtual void ExitHtmlNode(nmg node) { }

    /// <summary>
    /// Dispatched when the resolved kind equals bip.bjg.apxu.
    /// </summary>
    protected virtual bool EnterHeadingNode(dvn node) { return true; }
    protected virtual void ExitHeadingNode(dvn node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxv.
    /// </summary>
    protected virtual bool EnterItemNode(qyo node) { return true; }
    protected virtual void ExitItemNode(qyo node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxw, which is tested right after apxv. They are separate branches,
    /// so an element of this kind gets only these hooks and not the Item hooks above.
    /// </summary>
    protected virtual bool EnterTaskItemNode(psf node) { return true; }
    protected virtual void ExitTaskItemNode(psf node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxx. This pair is independent of the Emphasis hooks, since each
    /// element matches one branch only.
    /// </summary>
    protected virtual bool EnterStrongNode(uoy node) { return true; }
    protected virtual void ExitStrongNode(uoy node) { }

    protected virtual bool EnterEntityNode(yuv node) { return true; }
    protected virtual void ExitEntityNode(yuv node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxz, tested just after the apxy kind that leads to the Entity hooks.
    /// </summary>
    protected virtual bool EnterFootnoteNode(tbh node) { return true; }
    protected virtual void ExitFootnoteNode(tbh node) { }

    protected virtual bool EnterDefinitionNode(jke node) { return true; }
    protected virtual void ExitDefinitionNode(jke node) { }

    protected virtual bool EnterAbbreviationNode(cmm node) { return true; }
    protected virtual void ExitAbbreviationNode(cmm node) { }

    protected virtual bool EnterCitationNode(lkd node) { return true; }
    protected virtual void ExitCitationNode(lkd node) { }

    /// <summary>
    /// Subscript and Superscript are reached for bip.bjg.apyd and apye respectively, each through
    /// its own branch.
    /// </summary>
    protected virtual bool EnterSubscriptNode(aanj node) { return true; }
    protected virtual void ExitSubscriptNode(aanj node) { }

    protected virtual bool EnterSuperscriptNode(hbp node) { return true; }
    protected virtual void ExitSuperscriptNode(hbp node) { }

    /// <summary>
    /// Insert and Delete are reached for bip.bjg.apyf and apyg. Skipping one of them by returning
    /// false does not affect the other.
    /// </summary>
    protected virtual bool EnterInsertNode(odp node) { return true; }
    protected virtual void ExitInsertNode(odp node) { }

    protected virtual bool EnterDeleteNode(wol node) { return true; }
    protected virtual void ExitDeleteNode(wol node) { }

    /// <summary>
    /// Mark is reached for bip.bjg.apyh and Highlight for apyi, as two separate kinds.
    /// </summary>
    protected virtual bool EnterMarkNode(azt node) { return true; }
    protected virtual void ExitMarkNode(azt node) { }

    protected virtual bool EnterHighlightNode(zvn node) { return true; }
    protected virtual void ExitHighlightNode(zvn node) { }

    protected virtual bool EnterSpanNode(azk node) { return true; }
    protected virtual void ExitSpanNode(azk node) { }

    protected virtual bool EnterAnchorNode(wgb node) { return true; }
    protected virtual void ExitAnchorNode(wgb node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyl.
    /// </summary>
    protected virtual bool EnterReferenceNode(mze node) { return true; }
    protected virtual void ExitReferenceNode(mze node) { }

    protected virtual bool EnterCaptionNode(mmm node) { return true; }
    protected virtual void ExitCaptionNode(mmm node) { }

    protected virtual bool EnterFieldNode(knq node) { return true; }
    protected virtual void ExitFieldNode(knq node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyo.
    /// </summary>
    protected virtual bool EnterTocNode(mmn node) { return true; }
    protected virtual void ExitTocNode(mmn node) { }

    /// <summary>
    /// Dispatched for bip.bjg.aptg, the first test in both the Enter and the Exit chain of Visit.
    /// </summary>
    protected virtual bool EnterParagraphNode(kfj node) { return true; }
    protected virtual void ExitParagraphNode(kfj node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxh, the second test in both chains.
    /// </summary>
    protected virtual bool EnterListNode(abbl node) { return true; }
    protected virtual void ExitListNode(abbl node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxi. Returning false here keeps Visit out of every descendant of the
    /// table element, whatever their kinds.
    /// </summary>
    protected virtual bool EnterTableNode(knr node) { return true; }
    protected virtual void ExitTableNode(knr node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxj.
    /// </summary>
    protected virtual bool EnterCodeBlockNode(hhz node) { return true; }
    protected virtual void ExitCodeBlockNode(hhz node) { }

    protected virtual bool EnterMeterNode(hpt node) { return true; }
    protected virtual void ExitMeterNode(hpt node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxk.
    /// </summary>
    protected virtual bool EnterQuoteNode(pro node) { return true; }
    protected virtual void ExitQuoteNode(pro node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxl.
    /// </summary>
    protected virtual bool EnterRuleNode(aadl node) { return true; }
    protected virtual void ExitRuleNode(aadl node) { }

    protected virtual bool EnterOutputNode(jkc node) { return true; }
    protected virtual void ExitOutputNode(jkc node) { }

    protected virtual bool EnterEmphasisNode(tqh node) { return true; }
    protected virtual void ExitEmphasisNode(tqh node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apxn.
    /// </summary>
    protected virtual bool EnterLinkNode(jeg node) { return true; }
    protected virtual void ExitLinkNode(jeg node) { }

    protected virtual bool EnterImageNode(mgp node) { return true; }
    protected virtual void ExitImageNode(mgp node) { }

    protected virtual bool EnterCodeSpanNode(uor node) { return true; }
    protected virtual void ExitCodeSpanNode(uor node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyp.
    /// </summary>
    protected virtual bool EnterExtensionNode(zzt node) { return true; }
    protected virtual void ExitExtensionNode(zzt node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyq.
    /// </summary>
    protected virtual bool EnterMathNode(yuw node) { return true; }
    protected virtual void ExitMathNode(yuw node) { }

    protected virtual bool EnterEmojiNode(ipx node) { return true; }
    protected virtual void ExitEmojiNode(ipx node) { }

    protected virtual bool EnterDetailsNode(hbf node) { return true; }
    protected virtual void ExitDetailsNode(hbf node) { }

    protected virtual bool EnterSummaryNode(hrk node) { return true; }
    protected virtual void ExitSummaryNode(hrk node) { }

    protected virtual bool EnterNoteNode(BoundsRequest node) { return true; }
    protected virtual void ExitNoteNode(BoundsRequest node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apwg, which is tested between apyr and apys in both chains.
    /// </summary>
    protected virtual bool EnterChartNode(ttl node) { return true; }
    protected virtual void ExitChartNode(ttl node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyt. Audio (apys) and Video (apyu) have their own branches, so
    /// elements of those kinds never pass through this pair.
    /// </summary>
    protected virtual bool EnterMediaNode(sbr node) { return true; }
    protected virtual void ExitMediaNode(sbr node) { }

    protected virtual bool EnterAudioNode(pvv node) { return true; }
    protected virtual void ExitAudioNode(pvv node) { }

    protected virtual bool EnterVideoNode(reu node) { return true; }
    protected virtual void ExitVideoNode(reu node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyv.
    /// </summary>
    protected virtual bool EnterEmbedNode(yna node) { return true; }
    protected virtual void ExitEmbedNode(yna node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyw.
    /// </summary>
    protected virtual bool EnterFrameNode(yoz node) { return true; }
    protected virtual void ExitFrameNode(yoz node) { }

    protected virtual bool EnterButtonNode(odr node) { return true; }
    protected virtual void ExitButtonNode(odr node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyy.
    /// </summary>
    protected virtual bool EnterInputNode(rke node) { return true; }
    protected virtual void ExitInputNode(rke node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apyz. Option elements under it (bip.bjg.apza) are reached only if
    /// this returns true.
    /// </summary>
    protected virtual bool EnterSelectNode(uox node) { return true; }
    protected virtual void ExitSelectNode(uox node) { }

    protected virtual bool EnterOptionNode(krt node) { return true; }
    protected virtual void ExitOptionNode(krt node) { }

    protected virtual bool EnterLabelNode(mmo node) { return true; }
    protected virtual void ExitLabelNode(mmo node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apzc. Returning false skips the whole subtree, including any Input,
    /// Select or Label elements nested inside.
    /// </summary>
    protected virtual bool EnterFormNode(jzt node) { return true; }
    protected virtual void ExitFormNode(jzt node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apzd.
    /// </summary>
    protected virtual bool EnterTableRowNode(lki node) { return true; }
    protected virtual void ExitTableRowNode(lki node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apvx, which is tested between apzd and apze.
    /// </summary>
    protected virtual bool EnterTableCellNode(aadh node) { return true; }
    protected virtual void ExitTableCellNode(aadh node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apze, a separate branch from the cell kind above.
    /// </summary>
    protected virtual bool EnterHeaderCellNode(ejt node) { return true; }
    protected virtual void ExitHeaderCellNode(ejt node) { }

    protected virtual bool EnterFooterNode(kqi node) { return true; }
    protected virtual void ExitFooterNode(kqi node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apsd.
    /// </summary>
    protected virtual bool EnterSectionNode(uxt node) { return true; }
    protected virtual void ExitSectionNode(uxt node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apwl.
    /// </summary>
    protected virtual bool EnterArticleNode(piw node) { return true; }
    protected virtual void ExitArticleNode(piw node) { }

    protected virtual bool EnterAsideNode(jeu node) { return true; }
    protected virtual void ExitAsideNode(jeu node) { }

    protected virtual bool EnterNavNode(vtm node) { return true; }
    protected virtual void ExitNavNode(vtm node) { }

    protected virtual bool EnterMainNode(fga node) { return true; }
    protected virtual void ExitMainNode(fga node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apzi.
    /// </summary>
    protected virtual bool EnterHeaderBlockNode(won node) { return true; }
    protected virtual void ExitHeaderBlockNode(won node) { }

    protected virtual bool EnterBannerNode(pse node) { return true; }
    protected virtual void ExitBannerNode(pse node) { }

    protected virtual bool EnterDivisionNode(cmi node) { return true; }
    protected virtual void ExitDivisionNode(cmi node) { }

    /// <summary>
    /// Dispatched for bip.bjg.aprz. Figure captions (bip.bjg.apzk) inside it are reached only if
    /// this returns true.
    /// </summary>
    protected virtual bool EnterFigureNode(bog node) { return true; }
    protected virtual void ExitFigureNode(bog node) { }

    protected virtual bool EnterFigureCaptionNode(gzu node) { return true; }
    protected virtual void ExitFigureCaptionNode(gzu node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apzl.
    /// </summary>
    protected virtual bool EnterTimeNode(uas node) { return true; }
    protected virtual void ExitTimeNode(uas node) { }

    /// <summary>
    /// Dispatched for bip.bjg.apzm, the last test in both chains.
    /// </summary>
    protected virtual bool EnterProgressNode(qsa node) { return true; }
    protected virtual void ExitProgressNode(qsa node) { }
}
