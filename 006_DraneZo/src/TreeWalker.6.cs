/// <summary>
/// Walks a node tree depth-first and calls one pair of overridable hooks for each node. WalkNode
/// reads a key once through xgb.gazk(...).ffim and tests it against a chain of kfu.kfz constants.
/// The first match casts the node and calls its ShouldEnterNodeNN hook. If that hook returns true,
/// the method visits the node's children in sibling order: nodes of NodeType 1 go back into
/// WalkNode and nodes of NodeType 3 go to WalkText. A second chain, tested in the same order, then
/// calls the matching LeaveNodeNN. Every default hook enters and does nothing else, so subclasses
/// override only the node kinds they care about.
/// </summary>
internal abstract class TreeWalker : wrw
{
    public virtual void WalkNode(ResourceScope node)
    {
        // The key is held in a local and used for both chains below. Even if an enter hook or a
        // child visit changes the node, the leave hook is chosen from the same value as the enter
        // hook.
        var commitHistoryType = xgb.gazk((ElementNode)node).ffim;
        // Stays false when the key matches none of the constants below. Such a node gets no enter
        // hook and no leave hook, and none of its children are visited, so a whole unmatched
        // subtree is passed over.
        bool continueTraversal = false;

        // Only the first branch whose constant equals the key runs. Each branch casts node to the
        // parameter type of its hook, so a key whose runtime type does not match its branch throws
        // InvalidCastException here. The checks do not follow hook-number order: hook 26 is tested
        // first, and hooks 01 to 25 come after hook 37.
        if (kfu.kfz.czpi.Equals(commitHistoryType))
        {
            // Example: a node whose key equals kfu.kfz.czpi is cast to sks. ShouldEnterNode26 then
            // decides whether its children are walked, and LeaveNode26 is called for it further
            // down.
            continueTraversal = ShouldEnterNode26((sks)node);
        }
        else if (kfu.kfz.cztj.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode27((dnt)node);
        }
        else if (kfu.kfz.cztk.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode28((gpk)node);
        }
        else if (kfu.kfz.cztl.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode29((pev)node);
        }
        else if (kfu.kfz.cztm.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode31((dmc)node);
        }
        else if (kfu.kfz.cztn.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode32((ghz)node);
        }
        else if (kfu.kfz.czto.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode34((pgb)node);
        }
        else if (kfu.kfz.cztp.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode35((sst)node);
        }
        else if (kfu.kfz.cztq.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode36((avy)node);
        }
        else if (kfu.kfz.cztr.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode37((jwz)node);
        }
        else if (kfu.kfz.czts.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode01((wfl)node);
        }
        else if (kfu.kfz.cztt.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode02((aty)node);
        }
        else if (kfu.kfz.cztu.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode03((nwr)node);
        }
        else if (kfu.kfz.cztv.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode04((kie)node);
        }
        else if (kfu.kfz.cztw.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode05((jce)node);
        }
        else if (kfu.kfz.cztx.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode06((rif)node);
        }
        else if (kfu.kfz.czty.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode07((rfv)node);
        }
        else if (kfu.kfz.cztz.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode08((eky)node);
        }
        else if (kfu.kfz.czua.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode09((iie)node);
        }
        else if (kfu.kfz.czub.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode10((auc)node);
        }
        else if (kfu.kfz.czuc.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode11((imy)node);
        }
        else if (kfu.kfz.czud.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode12((pyc)node);
        }
        else if (kfu.kfz.czue.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode13((lgu)node);
        }
        else if (kfu.kfz.czuf.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode14((fts)node);
        }
        else if (kfu.kfz.czug.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode15((dis)node);
        }
        else if (kfu.kfz.czuh.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode16((epw)node);
        }
        else if (kfu.kfz.czui.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode17((pxv)node);
        }
        else if (kfu.kfz.czuj.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode18((aacg)node);
        }
        else if (kfu.kfz.czuk.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode19((gpm)node);
        }
        else if (kfu.kfz.czul.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode20((pyb)node);
        }
        else if (kfu.kfz.czum.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode21((jwu)node);
        }
        else if (kfu.kfz.czun.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode22((qjn)node);
        }
        else if (kfu.kfz.czuo.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode23((ywo)node);
        }
        else if (kfu.kfz.czup.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode24((ifp)node);
        }
        else if (kfu.kfz.czuq.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode25((sym)node);
        }
        else if (kfu.kfz.czur.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode38((axh)node);
        }
        else if (kfu.kfz.czus.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode39((kyn)node);
        }
        else if (kfu.kfz.czut.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode40((bbb)node);
        }
        else if (kfu.kfz.czsi.Equals(commitHistoryType))
        {
            // czsi sits among the czu keys but goes to hook 44. A maintainer adding or moving a
            // key must edit this chain and the leave chain below at the same position.
            continueTraversal = ShouldEnterNode44((hpu)node);
        }
        else if (kfu.kfz.czuu.Equals(commitHistoryType))
        {
            // The numbering is crossed here: czuu goes to hook 46 and czuv, just below, goes to
            // hook 45. Match enter and leave hooks by key, not by position in the numbering.
            continueTraversal = ShouldEnterNode46((exz)node);
        }
        else if (kfu.kfz.czuv.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode45((phk)node);
        }
        else if (kfu.kfz.czuw.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode47((atx)node);
        }
        else if (kfu.kfz.czux.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode48((aavj)node);
        }
        else if (kfu.kfz.czuy.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode49((kve)node);
        }
        else if (kfu.kfz.czuz.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode50((kyo)node);
        }
        else if (kfu.kfz.czva.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode51((jew)node);
        }
        else if (kfu.kfz.czvb.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode52((vvv)node);
        }
        else if (kfu.kfz.czvc.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode53((aarh)node);
        }
        else if (kfu.kfz.czvd.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode54((fso)node);
        }
        else if (kfu.kfz.czve.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode55((tvf)node);
        }
        else if (kfu.kfz.czvf.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode56((zbf)node);
        }
        else if (kfu.kfz.czrz.Equals(commitHistoryType))
        {
            // czrz, czof, czsn and czob are set between the czv keys. Their hooks 57, 60, 61 and
            // 68 are still reached only through this chain.
            continueTraversal = ShouldEnterNode57((ygj)node);
        }
        else if (kfu.kfz.czvg.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode58((vwv)node);
        }
        else if (kfu.kfz.czvh.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode59((zle)node);
        }
        else if (kfu.kfz.czof.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode60((wsc)node);
        }
        else if (kfu.kfz.czsn.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode61((cmf)node);
        }
        else if (kfu.kfz.czvi.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode62((urt)node);
        }
        else if (kfu.kfz.czvj.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode63((ejm)node);
        }
        else if (kfu.kfz.czvk.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode65((ryl)node);
        }
        else if (kfu.kfz.czvl.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode66((imx)node);
        }
        else if (kfu.kfz.czob.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode68((mhc)node);
        }
        else if (kfu.kfz.czvm.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode69((cns)node);
        }
        else if (kfu.kfz.czvn.Equals(commitHistoryType))
        {
            continueTraversal = ShouldEnterNode70((twq)node);
        }
        else if (kfu.kfz.czvo.Equals(commitHistoryType))
        {
            // The last branch. A key added to kfu.kfz needs a branch here and a matching one in
            // the leave chain, or nodes with that key and their subtrees are skipped.
            continueTraversal = ShouldEnterNode71((dvw)node);
        }

        // The for loop below is the if's whole body, even though it has no braces. When the enter
        // hook returns false, the loop is skipped but the leave chain further down still runs.
        if(continueTraversal)
        for (IDocumentNode4 childNode = node.FirstChild; childNode != null; childNode = childNode.NextSibling)
            {
                // Children are read through FirstChild and NextSibling. A hook that relinks
                // siblings during the walk therefore changes which nodes come next.
                if (childNode.NodeType == 1)
                {
                    // An element child that is not a ResourceScope is skipped without error. The
                    // call goes through the virtual WalkNode, so an override applies at every
                    // depth. The recursion is as deep as the tree.
                    if (childNode is ResourceScope child)
                        WalkNode(child);
                }
                else if (childNode.NodeType == 3)
                {
                    // Children of NodeType 3 are cast to ugj, and this cast throws if such a child
                    // is of another type. Children of any other NodeType are ignored.
                    WalkText((ugj)childNode);
                }
                
            }
            
        // Runs for every node that matched a constant, whether or not its children were visited.
        // It fires after all its descendants' leave hooks, in post-order. The keys and their order
        // mirror the enter chain, so a leave hook always pairs with the enter hook called for the
        // same node.
        if (kfu.kfz.czpi.Equals(commitHistoryType))
        {
            // Continuing the example: the sks node whose key is czpi ends with LeaveNode26, after
            // all of its children have been handled.
            LeaveNode26((sks)node);
        }
        else if (kfu.kfz.cztj.Equals(commitHistoryType))
        {
            LeaveNode27((dnt)node);
        }
        else if (kfu.kfz.cztk.Equals(commitHistoryType))
        {
            LeaveNode28((gpk)node);
        }
        else if (kfu.kfz.cztl.Equals(commitHistoryType))
        {
            LeaveNode29((pev)node);
        }
        else if (kfu.kfz.cztm.Equals(commitHistoryType))
        {
            LeaveNode31((dmc)node);
        }
        else if (kfu.kfz.cztn.Equals(commitHistoryType))
        {
            LeaveNode32((ghz)node);
        }
        else if (kfu.kfz.czto.Equals(commitHistoryType))
        {
            LeaveNode34((pgb)node);
        }
        else if (kfu.kfz.cztp.Equals(commitHistoryType))
        {
            LeaveNode35((sst)node);
        }
        else if (kfu.kfz.cztq.Equals(commitHistoryType))
        {
            LeaveNode36((avy)node);
        }
        else if (kfu.kfz.cztr.Equals(commitHistoryType))
        {
            LeaveNode37((jwz)node);
        }
        else if (kfu.kfz.czts.Equals(commitHistoryType))
        {
            LeaveNode01((wfl)node);
        }
        else if (kfu.kfz.cztt.Equals(commitHistoryType))
        {
            LeaveNode02((aty)node);
        }
        else if (kfu.kfz.cztu.Equals(commitHistoryType))
        {
            LeaveNode03((nwr)node);
        }
        else if (kfu.kfz.cztv.Equals(commitHistoryType))
        {
            LeaveNode04((kie)node);
        }
        else if (kfu.kfz.cztw.Equals(commitHistoryType))
        {
            LeaveNode05((jce)node);
        }
        else if (kfu.kfz.cztx.Equals(commitHistoryType))
        {
            LeaveNode06((rif)node);
        }
        else if (kfu.kfz.czty.Equals(commitHistoryType))
        {
            LeaveNode07((rfv)node);
        }
        else if (kfu.kfz.cztz.Equals(commitHistoryType))
        {
            LeaveNode08((eky)node);
        }
        else if (kfu.kfz.czua.Equals(commitHistoryType))
        {
            LeaveNode09((iie)node);
        }
        else if (kfu.kfz.czub.Equals(commitHistoryType))
        {
            LeaveNode10((auc)node);
        }
        else if (kfu.kfz.czuc.Equals(commitHistoryType))
        {
            LeaveNode11((imy)node);
        }
        else if (kfu.kfz.czud.Equals(commitHistoryType))
        {
            LeaveNode12((pyc)node);
        }
        else if (kfu.kfz.czue.Equals(commitHistoryType))
        {
            LeaveNode13((lgu)node);
        }
        else if (kfu.kfz.czuf.Equals(commitHistoryType))
        {
            LeaveNode14((fts)node);
        }
        else if (kfu.kfz.czug.Equals(commitHistoryType))
        {
            LeaveNode15((dis)node);
        }
        else if (kfu.kfz.czuh.Equals(commitHistoryType))
        {
            LeaveNode16((epw)node);
        }
        else if (kfu.kfz.czui.Equals(commitHistoryType))
        {
            LeaveNode17((pxv)node);
        }
        else if (kfu.kfz.czuj.Equals(commitHistoryType))
        {
            LeaveNode18((aacg)node);
        }
        else if (kfu.kfz.czuk.Equals(commitHistoryType))
        {
            LeaveNode19((gpm)node);
        }
        else if (kfu.kfz.czul.Equals(commitHistoryType))
        {
            LeaveNode20((pyb)node);
        }
        else if (kfu.kfz.czum.Equals(commitHistoryType))
        {
            LeaveNode21((jwu)node);
        }
        else if (kfu.kfz.czun.Equals(commitHistoryType))
        {
            LeaveNode22((qjn)node);
        }
        else if (kfu.kfz.czuo.Equals(commitHistoryType))
        {
            LeaveNode23((ywo)node);
        }
        else if (kfu.kfz.czup.Equals(commitHistoryType))
        {
            LeaveNode24((ifp)node);
        }
        else if (kfu.kfz.czuq.Equals(commitHistoryType))
        {
            LeaveNode25((sym)node);
        }
        else if (kfu.kfz.czur.Equals(commitHistoryType))
        {
            LeaveNode38((axh)node);
        }
        else if (kfu.kfz.czus.Equals(commitHistoryType))
        {
            LeaveNode39((kyn)node);
        }
        else if (kfu.kfz.czut.Equals(commitHistoryType))
        {
            LeaveNode40((bbb)node);
        }
        else if (kfu.kfz.czsi.Equals(commitHistoryType))
        {
            LeaveNode44((hpu)node);
        }
        else if (kfu.kfz.czuu.Equals(commitHistoryType))
        {
            LeaveNode46((exz)node);
        }
        else if (kfu.kfz.czuv.Equals(commitHistoryType))
        {
            // czuv pairs with LeaveNode45, just as it paired with ShouldEnterNode45 in the enter
            // chain.
            LeaveNode45((phk)node);
        }
        else if (kfu.kfz.czuw.Equals(commitHistoryType))
        {
            LeaveNode47((atx)node);
        }
        else if (kfu.kfz.czux.Equals(commitHistoryType))
        {
            LeaveNode48((aavj)node);
        }
        else if (kfu.kfz.czuy.Equals(commitHistoryType))
        {
            LeaveNode49((kve)node);
        }
        else if (kfu.kfz.czuz.Equals(commitHistoryType))
        {
            LeaveNode50((kyo)node);
        }
        else if (kfu.kfz.czva.Equals(commitHistoryType))
        {
            LeaveNode51((jew)node);
        }
        else if (kfu.kfz.czvb.Equals(commitHistoryType))
        {
            LeaveNode52((vvv)node);
        }
        else if (kfu.kfz.czvc.Equals(commitHistoryType))
        {
            LeaveNode53((aarh)node);
        }
        else if (kfu.kfz.czvd.Equals(commitHistoryType))
        {
            LeaveNode54((fso)node);
        }
        else if (kfu.kfz.czve.Equals(commitHistoryType))
        {
            LeaveNode55((tvf)node);
        }
        else if (kfu.kfz.czvf.Equals(commitHistoryType))
        {
            LeaveNode56((zbf)node);
        }
        else if (kfu.kfz.czrz.Equals(commitHistoryType))
        {
            LeaveNode57((ygj)node);
        }
        else if (kfu.kfz.czvg.Equals(commitHistoryType))
        {
            LeaveNode58((vwv)node);
        }
        else if (kfu.kfz.czvh.Equals(commitHistoryType))
        {
            LeaveNode59((zle)node);
        }
        else if (kfu.kfz.czof.Equals(commitHistoryType))
        {
            LeaveNode60((wsc)node);
        }
        else if (kfu.kfz.czsn.Equals(commitHistoryType))
        {
            LeaveNode61((cmf)node);
        }
        else if (kfu.kfz.czvi.Equals(commitHistoryType))
        {
            LeaveNode62((urt)node);
        }
        else if (kfu.kfz.czvj.Equals(commitHistoryType))
        {
            LeaveNode63((ejm)node);
        }
        else if (kfu.kfz.czvk.Equals(commitHistoryType))
        {
            LeaveNode65((ryl)node);
        }
        else if (kfu.kfz.czvl.Equals(commitHistoryType))
        {
            LeaveNode66((imx)node);
        }
        else if (kfu.kfz.czob.Equals(commitHistoryType))
        {
            LeaveNode68((mhc)node);
        }
        else if (kfu.kfz.czvm.Equals(commitHistoryType))
        {
            LeaveNode69((cns)node);
        }
        else if (kfu.kfz.czvn.Equals(commitHistoryType))
        {
            LeaveNode70((twq)node);
        }
        else if (kfu.kfz.czvo.Equals(commitHistoryType))
        {
            // The last leave branch. Once it returns, WalkNode returns to its caller, which is the
            // parent's child loop when the call was recursive.
            LeaveNode71((dvw)node);
        }
    }

    /// <summary>
    /// Does nothing by default. It is reached only for type-3 children of nodes whose enter hook
    /// returned true, so text under a skipped or unmatched node never arrives here.
    /// </summary>
    public virtual void WalkText(ugj text)
    {
    }

    /// <summary>
    /// Reached for key czts. Returning false keeps the walk out of this node's children, but
    /// LeaveNode01 is still called.
    /// </summary>
    protected virtual bool ShouldEnterNode01(wfl node)
    {
        return true;
    }

    /// <summary>
    /// Called after the children of a czts node, or straight after ShouldEnterNode01 when that hook
    /// returned false.
    /// </summary>
    protected virtual void LeaveNode01(wfl node)
    {
    }

    /// <summary>
    /// Reached for key cztt. An override can inspect the aty node before any of its descendants are
    /// seen.
    /// </summary>
    protected virtual bool ShouldEnterNode02(aty node)
    {
        return true;
    }

    protected virtual void LeaveNode02(aty node)
    {
    }

    /// <summary>
    /// Reached for key cztu. The default true lets WalkNode go on to visit nwr's children.
    /// </summary>
    protected virtual bool ShouldEnterNode03(nwr node)
    {
        return true;
    }

    protected virtual void LeaveNode03(nwr node)
    {
    }

    /// <summary>
    /// Reached for key cztv. The returned value alone decides whether the kie node's subtree is
    /// walked.
    /// </summary>
    protected virtual bool ShouldEnterNode04(kie node)
    {
        return true;
    }

    protected virtual void LeaveNode04(kie node)
    {
    }

    /// <summary>
    /// Reached for key cztw. Returning false stops the descent for this node only; its siblings are
    /// still walked by the parent's loop.
    /// </summary>
    protected virtual bool ShouldEnterNode05(jce node)
    {
        return true;
    }

    protected virtual void LeaveNode05(jce node)
    {
    }

    protected virtual bool ShouldEnterNode06(rif node)
    {
        return true;
    }

    protected virtual void LeaveNode06(rif node)
    {
    }

    /// <summary>
    /// Reached for key czty. The rfv node has already been cast, so an override can use its members
    /// without checking the type.
    /// </summary>
    protected virtual bool ShouldEnterNode07(rfv node)
    {
        return true;
    }

    protected virtual void LeaveNode07(rfv node)
    {
    }

    protected virtual bool ShouldEnterNode08(eky node)
    {
        return true;
    }

    protected virtual void LeaveNode08(eky node)
    {
    }

    /// <summary>
    /// Reached for key czua. Returning false here also keeps WalkText from seeing any text inside
    /// the iie node.
    /// </summary>
    protected virtual bool ShouldEnterNode09(iie node)
    {
        return true;
    }

    protected virtual void LeaveNode09(iie node)
    {
    }

    protected virtual bool ShouldEnterNode10(auc node)
    {
        return true;
    }

    protected virtual void LeaveNode10(auc node)
    {
    }

    /// <summary>
    /// Reached for key czuc. The default keeps the walk going into the imy node's children.
    /// </summary>
    protected virtual bool ShouldEnterNode11(imy node)
    {
        return true;
    }

    protected virtual void LeaveNode11(imy node)
    {
    }

    protected virtual bool ShouldEnterNode12(pyc node)
    {
        return true;
    }

    protected virtual void LeaveNode12(pyc node)
    {
    }

    /// <summary>
    /// Reached for key czue. It runs before any descendant of the lgu node is visited, so state set
    /// here is visible to their hooks.
    /// </summary>
    protected virtual bool ShouldEnterNode13(lgu node)
    {
        return true;
    }

    protected virtual void LeaveNode13(lgu node)
    {
    }

    protected virtual bool ShouldEnterNode14(fts node)
    {
        return true;
    }

    protected virtual void LeaveNode14(fts node)
    {
    }

    /// <summary>
    /// Reached for key czug. Pairs with LeaveNode15, which is called whether this returns true or
    /// false.
    /// </summary>
    protected virtual bool ShouldEnterNode15(dis node)
    {
        return true;
    }

    protected virtual void LeaveNode15(dis node)
    {
    }

    protected virtual bool ShouldEnterNode16(epw node)
    {
        return true;
    }

    protected virtual void LeaveNode16(epw node)
    {
    }

    /// <summary>
    /// Reached for key czui. Returning false skips the pxv node's element and text children alike.
    /// </summary>
    protected virtual bool ShouldEnterNode17(pxv node)
    {
        return true;
    }

    protected virtual void LeaveNode17(pxv node)
    {
    }

    protected virtual bool ShouldEnterNode18(aacg node)
    {
        return true;
    }

    protected virtual void LeaveNode18(aacg node)
    {
    }

    /// <summary>
    /// Reached for key czuk. Override it to prune gpm subtrees from the walk.
    /// </summary>
    protected virtual bool ShouldEnterNode19(gpm node)
    {
        return true;
    }

    protected virtual void LeaveNode19(gpm node)
    {
    }

    protected virtual bool ShouldEnterNode20(pyb node)
    {
        return true;
    }

    protected virtual void LeaveNode20(pyb node)
    {
    }

    /// <summary>
    /// Reached for key czum. The default true keeps the walk going for jwu nodes.
    /// </summary>
    protected virtual bool ShouldEnterNode21(jwu node)
    {
        return true;
    }

    protected virtual void LeaveNode21(jwu node)
    {
    }

    protected virtual bool ShouldEnterNode22(qjn node)
    {
        return true;
    }

    protected virtual void LeaveNode22(qjn node)
    {
    }

    /// <summary>
    /// Reached for key czuo. Pairs with LeaveNode23, which runs after the ywo node's children.
    /// </summary>
    protected virtual bool ShouldEnterNode23(ywo node)
    {
        return true;
    }

    protected virtual void LeaveNode23(ywo node)
    {
    }

    protected virtual bool ShouldEnterNode24(ifp node)
    {
        return true;
    }

    protected virtual void LeaveNode24(ifp node)
    {
    }

    /// <summary>
    /// Reached for key czuq. It is the last of the hooks numbered in key order, from 01 to 25.
    /// </summary>
    protected virtual bool ShouldEnterNode25(sym node)
    {
        return true;
    }

    protected virtual void LeaveNode25(sym node)
    {
    }

    /// <summary>
    /// Reached for key czpi, which is the first constant WalkNode tests, so this is the cheapest
    /// key to dispatch.
    /// </summary>
    protected virtual bool ShouldEnterNode26(sks node)
    {
        return true;
    }

    protected virtual void LeaveNode26(sks node)
    {
    }

    /// <summary>
    /// Reached for key cztj. Returning false still lets LeaveNode27 run for the dnt node.
    /// </summary>
    protected virtual bool ShouldEnterNode27(dnt node)
    {
        return true;
    }

    protected virtual void LeaveNode27(dnt node)
    {
    }

    protected virtual bool ShouldEnterNode28(gpk node)
    {
        return true;
    }

    protected virtual void LeaveNode28(gpk node)
    {
    }

    protected virtual bool ShouldEnterNode29(pev node)
    {
        return true;
    }

    protected virtual void LeaveNode29(pev node)
    {
    }

    protected virtual bool ShouldEnterNode30(yka node)
    {
        return true;
    }

    protected virtual void LeaveNode30(yka node)
    {
    }

    /// <summary>
    /// Reached for key cztm. The dmc node's children are visited only when this returns true.
    /// </summary>
    protected virtual bool ShouldEnterNode31(dmc node)
    {
        return true;
    }

    protected virtual void LeaveNode31(dmc node)
    {
    }

    protected virtual bool ShouldEnterNode32(ghz node)
    {
        return true;
    }

    protected virtual void LeaveNode32(ghz node)
    {
    }

    protected virtual bool ShouldEnterNode33(ixc node)
    {
        return true;
    }

    protected virtual void LeaveNode33(ixc node)
    {
    }

    /// <summary>
    /// Reached for key czto. Override it to decide, per pgb node, whether to descend.
    /// </summary>
    protected virtual bool ShouldEnterNode34(pgb node)
    {
        return true;
    }

    protected virtual void LeaveNode34(pgb node)
    {
    }

    protected virtual bool ShouldEnterNode35(sst node)
    {
        return true;
    }

    protected virtual void LeaveNode35(sst node)
    {
    }

    protected virtual bool ShouldEnterNode36(avy node)
    {
        return true;
    }

    protected virtual void LeaveNode36(avy node)
    {
    }

    /// <summary>
    /// Reached for key cztr. It is the last hook in the first run of the enter chain, before the
    /// keys that go to hooks 01 onward.
    /// </summary>
    protected virtual bool ShouldEnterNode37(jwz node)
    {
        return true;
    }

    protected virtual void LeaveNode37(jwz node)
    {
    }

    /// <summary>
    /// Reached for key czur. The default true lets the axh node's children be walked.
    /// </summary>
    protected virtual bool ShouldEnterNode38(axh node)
    {
        return true;
    }

    protected virtual void LeaveNode38(axh node)
    {
    }

    protected virtual bool ShouldEnterNode39(kyn node)
    {
        return true;
    }

    protected virtual void LeaveNode39(kyn node)
    {
    }

    /// <summary>
    /// Reached for key czut. Pairs with LeaveNode40 once the bbb node's subtree is done.
    /// </summary>
    protected virtual bool ShouldEnterNode40(bbb node)
    {
        return true;
    }

    protected virtual void LeaveNode40(bbb node)
    {
    }

    protected virtual bool ShouldEnterNode41(ekw node)
    {
        return true;
    }

    protected virtual void LeaveNode41(ekw node)
    {
    }

    protected virtual bool ShouldEnterNode42(tym node)
    {
        return true;
    }

    protected virtual void LeaveNode42(tym node)
    {
    }

    protected virtual bool ShouldEnterNode43(ElementRef node)
    {
        return true;
    }

    protected virtual void LeaveNode43(ElementRef node)
    {
    }

    /// <summary>
    /// Reached for key czsi. Returning false skips the hpu node's children, while LeaveNode44 still
    /// runs.
    /// </summary>
    protected virtual bool ShouldEnterNode44(hpu node)
    {
        return true;
    }

    protected virtual void LeaveNode44(hpu node)
    {
    }

    /// <summary>
    /// Reached for key czuv and not czuu; see the crossed mapping in WalkNode.
    /// </summary>
    protected virtual bool ShouldEnterNode45(phk node)
    {
        return true;
    }

    protected virtual void LeaveNode45(phk node)
    {
    }

    /// <summary>
    /// Reached for key czuu. Its leave hook is LeaveNode46, found in the chain one branch above
    /// LeaveNode45.
    /// </summary>
    protected virtual bool ShouldEnterNode46(exz node)
    {
        return true;
    }

    protected virtual void LeaveNode46(exz node)
    {
    }

    protected virtual bool ShouldEnterNode47(atx node)
    {
        return true;
    }

    protected virtual void LeaveNode47(atx node)
    {
    }

    /// <summary>
    /// Reached for key czux. The default lets the walk descend into aavj nodes.
    /// </summary>
    protected virtual bool ShouldEnterNode48(aavj node)
    {
        return true;
    }

    protected virtual void LeaveNode48(aavj node)
    {
    }

    protected virtual bool ShouldEnterNode49(kve node)
    {
        return true;
    }

    protected virtual void LeaveNode49(kve node)
    {
    }

    /// <summary>
    /// Reached for key czuz. Returning false prunes this kyo node's subtree only.
    /// </summary>
    protected virtual bool ShouldEnterNode50(kyo node)
    {
        return true;
    }

    protected virtual void LeaveNode50(kyo node)
    {
    }

    protected virtual bool ShouldEnterNode51(jew node)
    {
        return true;
    }

    protected virtual void LeaveNode51(jew node)
    {
    }

    /// <summary>
    /// Reached for key czvb. The vvv node's descendants are walked only if this returns true.
    /// </summary>
    protected virtual bool ShouldEnterNode52(vvv node)
    {
        return true;
    }

    protected virtual void LeaveNode52(vvv node)
    {
    }

    protected virtual bool ShouldEnterNode53(aarh node)
    {
        return true;
    }

    protected virtual void LeaveNode53(aarh node)
    {
    }

    /// <summary>
    /// Reached for key czvd. Pairs with LeaveNode54, which runs after the fso node's children.
    /// </summary>
    protected virtual bool ShouldEnterNode54(fso node)
    {
        return true;
    }

    protected virtual void LeaveNode54(fso node)
    {
    }

    protected virtual bool ShouldEnterNode55(tvf node)
    {
        return true;
    }

    protected virtual void LeaveNode55(tvf node)
    {
    }

    /// <summary>
    /// Reached for key czvf. Override it to stop descent into zbf nodes.
    /// </summary>
    protected virtual bool ShouldEnterNode56(zbf node)
    {
        return true;
    }

    protected virtual void LeaveNode56(zbf node)
    {
    }
    /// <summary>
    /// Reached for key czrz, although the branch for that key sits among the czv keys in WalkNode.
    /// </summary>
    protected virtual bool ShouldEnterNode57(ygj node)
    {
        return true;
    }

    protected virtual void LeaveNode57(ygj node)
    {
    }
    protected virtual bool ShouldEnterNode58(vwv node)
    {
        return true;
    }

    protected virtual void LeaveNode58(vwv node)
    {
    }
    /// <summary>
    /// Reached for key czvh. The default true keeps the walk going below zle nodes.
    /// </summary>
    protected virtual bool ShouldEnterNode59(zle node)
    {
        return true;
    }

    protected virtual void LeaveNode59(zle node)
    {
    }

    /// <summary>
    /// Reached for key czof. Returning false skips the wsc node's children, but LeaveNode60 still
    /// runs.
    /// </summary>
    protected virtual bool ShouldEnterNode60(wsc node)
    {
        return true;
    }

    protected virtual void LeaveNode60(wsc node)
    {
    }
    /// <summary>
    /// Reached for key czsn. The cmf node has already been cast before this is called.
    /// </summary>
    protected virtual bool ShouldEnterNode61(cmf node)
    {
        return true;
    }

    protected virtual void LeaveNode61(cmf node)
    {
    }
    protected virtual bool ShouldEnterNode62(urt node)
    {
        return true;
    }

    protected virtual void LeaveNode62(urt node)
    {
    }
    /// <summary>
    /// Reached for key czvj. Pairs with LeaveNode63 in the leave chain.
    /// </summary>
    protected virtual bool ShouldEnterNode63(ejm node)
    {
        return true;
    }

    protected virtual void LeaveNode63(ejm node)
    {
    }

    protected virtual bool ShouldEnterNode64(gwk node)
    {
        return true;
    }

    protected virtual void LeaveNode64(gwk node)
    {
    }
    /// <summary>
    /// Reached for key czvk. The default lets the ryl node's children be visited.
    /// </summary>
    protected virtual bool ShouldEnterNode65(ryl node)
    {
        return true;
    }

    protected virtual void LeaveNode65(ryl node)
    {
    }
    protected virtual bool ShouldEnterNode66(imx node)
    {
        return true;
    }

    protected virtual void LeaveNode66(imx node)
    {
    }

    protected virtual bool ShouldEnterNode67(big node)
    {
        return true;
    }

    protected virtual void LeaveNode67(big node)
    {
    }
    /// <summary>
    /// Reached for key czob. Returning false prunes the mhc node's subtree, and LeaveNode68 still
    /// runs.
    /// </summary>
    protected virtual bool ShouldEnterNode68(mhc node)
    {
        return true;
    }

    protected virtual void LeaveNode68(mhc node)
    {
    }
    protected virtual bool ShouldEnterNode69(cns node)
    {
        return true;
    }

    protected virtual void LeaveNode69(cns node)
    {
    }
    /// <summary>
    /// Reached for key czvn. The twq node's children are walked when this returns true.
    /// </summary>
    protected virtual bool ShouldEnterNode70(twq node)
    {
        return true;
    }

    protected virtual void LeaveNode70(twq node)
    {
    }
    /// <summary>
    /// Reached for key czvo, the last constant tested in both chains of WalkNode.
    /// </summary>
    protected virtual bool ShouldEnterNode71(dvw node)
    {
        return true;
    }

    /// <summary>
    /// Runs last for a dvw node, after every hook for its descendants has returned.
    /// </summary>
    protected virtual void LeaveNode71(dvw node)
    {
    }
}
