/*
 * Walks a tree of element nodes depth first, calling a pair of overridable hooks for each element
 * according to a kind looked up for it. Walk fetches the kind through FontRegistry.fwjc, tests it
 * against a fixed list of TextFontKind constants, casts the node to the matching type and calls
 * that type's Enter hook. When the hook returns true, Walk visits the node's children in sibling
 * order, recursing into element children and passing text children to WalkText, and then calls the
 * matching Leave hook. In the base class each Enter hook returns true and each Leave hook and
 * WalkText is empty, so a subclass changes behaviour only by overriding the hooks it needs.
 */
using com.dranezo.@internal.p1287;

namespace com.dranezo;

/// <summary>
/// Being abstract, it can only be instantiated through a subclass. A subclass that overrides no
/// hook walks every reachable element and does nothing at each one beyond the kind lookup and the
/// casts.
/// </summary>
internal abstract class ElementWalker : WalkerBase
{
    /// <summary>
    /// Recursive: each nested element adds one Walk frame, so stack depth grows with tree depth.
    /// For one element the order is Enter hook, then children from first to last, then Leave hook,
    /// so a subclass sees Enter and Leave calls properly nested. Because the recursive calls go
    /// through this virtual method, a subclass that overrides Walk also controls how every
    /// descendant is dispatched.
    /// </summary>
    public virtual void Walk(ier node)
    {
        // The node is cast to ElementNode before the lookup, so a node that is not an ElementNode
        // throws InvalidCastException here, before any hook runs. The dxyu value is read once into
        // a local, and both dispatch chains below test that same value, even if a hook or a
        // child's walk changes the node in between.
        BindingExpression kind = FontRegistry.fwjc((ElementNode)node).dxyu;
        // Stays false when no branch matches the kind. In that case the children are not visited,
        // WalkText is not called for them, and no Leave hook runs either, since the Leave chain
        // tests the same kind, so an unrecognised element cuts off its whole subtree silently.
        bool flag = false;

        // Tests run top to bottom and the first equal constant wins. Each branch casts node to the
        // type its hook takes; if the kind and the runtime type disagree, the cast throws
        // InvalidCastException and the hook is not called. Equals is invoked on the constant
        // rather than on kind, so a null kind does not throw at the call site; what it returns
        // then depends on the constant's Equals.
        if (TextFontKind.ajde.Equals(kind))
        {
            flag = EnterFxh((fxh)node);
        }
        else if (TextFontKind.ajhf.Equals(kind))
        {
            flag = EnterOaq((oaq)node);
        }
        else if (TextFontKind.ajhg.Equals(kind))
        {
            flag = EnterDvp((dvp)node);
        }
        else if (TextFontKind.ajhh.Equals(kind))
        {
            flag = EnterMrn((mrn)node);
        }
        else if (TextFontKind.ajhi.Equals(kind))
        {
            flag = EnterVzz((vzz)node);
        }
        else if (TextFontKind.ajhj.Equals(kind))
        {
            flag = EnterUcy((ucy)node);
        }
        else if (TextFontKind.ajhk.Equals(kind))
        {
            flag = EnterOib((oib)node);
        }
        else if (TextFontKind.ajhl.Equals(kind))
        {
            flag = EnterNry((nry)node);
        }
        else if (TextFontKind.ajhm.Equals(kind))
        {
            flag = EnterAaeq((aaeq)node);
        }
        else if (TextFontKind.ajhn.Equals(kind))
        {
            flag = EnterIqm((iqm)node);
        }
        else if (TextFontKind.ajho.Equals(kind))
        {
            flag = EnterKsf((ksf)node);
        }
        else if (TextFontKind.ajhp.Equals(kind))
        {
            flag = EnterXov((xov)node);
        }
        else if (TextFontKind.ajhq.Equals(kind))
        {
            flag = EnterRyp((ryp)node);
        }
        else if (TextFontKind.ajhr.Equals(kind))
        {
            flag = EnterGgl((ggl)node);
        }
        else if (TextFontKind.ajhs.Equals(kind))
        {
            flag = EnterPwj((pwj)node);
        }
        else if (TextFontKind.ajht.Equals(kind))
        {
            flag = EnterCff((cff)node);
        }
        else if (TextFontKind.ajhu.Equals(kind))
        {
            flag = EnterLwy((lwy)node);
        }
        else if (TextFontKind.ajhv.Equals(kind))
        {
            flag = EnterFtx((ftx)node);
        }
        else if (TextFontKind.ajhw.Equals(kind))
        {
            flag = EnterAatm((aatm)node);
        }
        else if (TextFontKind.ajhx.Equals(kind))
        {
            flag = EnterHja((hja)node);
        }
        else if (TextFontKind.ajhy.Equals(kind))
        {
            flag = EnterMro((mro)node);
        }
        else if (TextFontKind.ajhz.Equals(kind))
        {
            flag = EnterQtt((qtt)node);
        }
        else if (TextFontKind.ajia.Equals(kind))
        {
            flag = EnterWvr((wvr)node);
        }
        else if (TextFontKind.ajib.Equals(kind))
        {
            flag = EnterAatl((aatl)node);
        }
        else if (TextFontKind.ajic.Equals(kind))
        {
            flag = EnterEzt((ezt)node);
        }
        else if (TextFontKind.ajid.Equals(kind))
        {
            flag = EnterBfw((bfw)node);
        }
        else if (TextFontKind.ajie.Equals(kind))
        {
            flag = EnterDvq((dvq)node);
        }
        else if (TextFontKind.ajif.Equals(kind))
        {
            flag = EnterAqn((aqn)node);
        }
        else if (TextFontKind.ajig.Equals(kind))
        {
            flag = EnterUac((uac)node);
        }
        else if (TextFontKind.ajih.Equals(kind))
        {
            flag = EnterWbp((wbp)node);
        }
        else if (TextFontKind.ajii.Equals(kind))
        {
            flag = EnterWpc((wpc)node);
        }
        else if (TextFontKind.ajij.Equals(kind))
        {
            flag = EnterWvs((wvs)node);
        }
        else if (TextFontKind.ajik.Equals(kind))
        {
            flag = EnterAafq((aafq)node);
        }
        else if (TextFontKind.ajil.Equals(kind))
        {
            flag = EnterToa((toa)node);
        }
        else if (TextFontKind.ajim.Equals(kind))
        {
            flag = EnterEsk((esk)node);
        }
        else if (TextFontKind.ajin.Equals(kind))
        {
            flag = EnterIep((iep)node);
        }
        else if (TextFontKind.ajio.Equals(kind))
        {
            flag = EnterWbx((wbx)node);
        }
        else if (TextFontKind.ajip.Equals(kind))
        {
            flag = EnterRmq((rmq)node);
        }
        else if (TextFontKind.ajge.Equals(kind))
        {
            flag = EnterIqn((iqn)node);
        }
        else if (TextFontKind.ajiq.Equals(kind))
        {
            flag = EnterBuc((buc)node);
        }
        else if (TextFontKind.ajir.Equals(kind))
        {
            flag = EnterWdd((wdd)node);
        }
        else if (TextFontKind.ajis.Equals(kind))
        {
            flag = EnterPathSegment((IPathSegment)node);
        }
        else if (TextFontKind.ajit.Equals(kind))
        {
            flag = EnterFhf((fhf)node);
        }
        else if (TextFontKind.ajiu.Equals(kind))
        {
            flag = EnterCmc((cmc)node);
        }
        else if (TextFontKind.ajiv.Equals(kind))
        {
            flag = EnterBud((bud)node);
        }
        else if (TextFontKind.ajiw.Equals(kind))
        {
            flag = EnterPix((pix)node);
        }
        else if (TextFontKind.ajix.Equals(kind))
        {
            flag = EnterGxc((gxc)node);
        }
        else if (TextFontKind.ajiy.Equals(kind))
        {
            flag = EnterVbm((vbm)node);
        }
        else if (TextFontKind.ajiz.Equals(kind))
        {
            flag = EnterOew((oew)node);
        }
        else if (TextFontKind.ajja.Equals(kind))
        {
            flag = EnterAjk((ajk)node);
        }
        else if (TextFontKind.ajjb.Equals(kind))
        {
            flag = EnterHjc((hjc)node);
        }
        else if (TextFontKind.ajfv.Equals(kind))
        {
            flag = EnterCme((cme)node);
        }
        else if (TextFontKind.ajjc.Equals(kind))
        {
            flag = EnterPiy((piy)node);
        }
        else if (TextFontKind.ajjd.Equals(kind))
        {
            flag = EnterPwk((pwk)node);
        }
        else if (TextFontKind.ajcb.Equals(kind))
        {
            flag = EnterKnt((knt)node);
        }
        else if (TextFontKind.ajgj.Equals(kind))
        {
            flag = EnterDvr((dvr)node);
        }
        else if (TextFontKind.ajje.Equals(kind))
        {
            flag = EnterSvn((svn)node);
        }
        else if (TextFontKind.ajjf.Equals(kind))
        {
            flag = EnterHud((hud)node);
        }
        else if (TextFontKind.ajjg.Equals(kind))
        {
            flag = EnterNrd((nrd)node);
        }
        else if (TextFontKind.ajjh.Equals(kind))
        {
            flag = EnterKlb((klb)node);
        }
        else if (TextFontKind.ajbx.Equals(kind))
        {
            flag = EnterKbi((kbi)node);
        }
        else if (TextFontKind.ajji.Equals(kind))
        {
            flag = EnterMaw((maw)node);
        }
        else if (TextFontKind.ajjj.Equals(kind))
        {
            flag = EnterKqi((kqi)node);
        }
        else if (TextFontKind.ajjk.Equals(kind))
        {
            flag = EnterAbj((abj)node);
        }

        // Only the return value of the matched Enter hook decides whether the subtree is visited.
        // Returning false prunes the children, but because the Leave chain below does not check
        // flag, the matching Leave hook is still called for this node.
        if (flag)
        {
            // Children are reached through FirstChild and NextSibling, so they are visited from
            // first to last, and a node whose FirstChild is null skips the loop. NextSibling is
            // read only after the child's own walk returns, so a hook that relinks or detaches
            // that child changes which node is visited next.
            for (INodeOptions text = node.FirstChild; text != null; text = text.NextSibling)
            {
                // A child with type code 1 is walked recursively only if it is also an ier; a code
                // 1 child of any other type is skipped with no call at all. Children with any type
                // code other than 1 or 3 are ignored.
                if (text.NodeType == 1)
                {
                    if (text is ier)
                    {
                        Walk((ier)text);
                    }
                }
                else if (text.NodeType == 3)
                {
                    // The cast to lie throws InvalidCastException if a type code 3 child is not a
                    // lie. Text children reach WalkText only here, between the Enter and Leave
                    // hooks of the element that contains them, and WalkText itself does no kind
                    // dispatch.
                    WalkText((lie)text);
                }
            }
        }

        // Same chain as above, tested against the same kind, so the Leave hook that runs is the
        // one paired with the Enter hook that ran, and the casts that succeeded there succeed
        // again. It runs after all children have been processed. An exception thrown by the Enter
        // hook or by a child's walk skips it, since there is no try/finally.
        if (TextFontKind.ajde.Equals(kind))
        {
            LeaveFxh((fxh)node);
        }
        else if (TextFontKind.ajhf.Equals(kind))
        {
            LeaveOaq((oaq)node);
        }
        else if (TextFontKind.ajhg.Equals(kind))
        {
            LeaveDvp((dvp)node);
        }
        else if (TextFontKind.ajhh.Equals(kind))
        {
            LeaveMrn((mrn)node);
        }
        else if (TextFontKind.ajhi.Equals(kind))
        {
            LeaveVzz((vzz)node);
        }
        else if (TextFontKind.ajhj.Equals(kind))
        {
            LeaveUcy((ucy)node);
        }
        else if (TextFontKind.ajhk.Equals(kind))
        {
            LeaveOib((oib)node);
        }
        else if (TextFontKind.ajhl.Equals(kind))
        {
            LeaveNry((nry)node);
        }
        else if (TextFontKind.ajhm.Equals(kind))
        {
            LeaveAaeq((aaeq)node);
        }
        else if (TextFontKind.ajhn.Equals(kind))
        {
            LeaveIqm((iqm)node);
        }
        else if (TextFontKind.ajho.Equals(kind))
        {
            LeaveKsf((ksf)node);
        }
        else if (TextFontKind.ajhp.Equals(kind))
        {
            LeaveXov((xov)node);
        }
        else if (TextFontKind.ajhq.Equals(kind))
        {
            LeaveRyp((ryp)node);
        }
        else if (TextFontKind.ajhr.Equals(kind))
        {
            LeaveGgl((ggl)node);
        }
        else if (TextFontKind.ajhs.Equals(kind))
        {
            LeavePwj((pwj)node);
        }
        else if (TextFontKind.ajht.Equals(kind))
        {
            LeaveCff((cff)node);
        }
        else if (TextFontKind.ajhu.Equals(kind))
        {
            LeaveLwy((lwy)node);
        }
        else if (TextFontKind.ajhv.Equals(kind))
        {
            LeaveFtx((ftx)node);
        }
        else if (TextFontKind.ajhw.Equals(kind))
        {
            LeaveAatm((aatm)node);
        }
        else if (TextFontKind.ajhx.Equals(kind))
        {
            LeaveHja((hja)node);
        }
        else if (TextFontKind.ajhy.Equals(kind))
        {
            LeaveMro((mro)node);
        }
        else if (TextFontKind.ajhz.Equals(kind))
        {
            LeaveQtt((qtt)node);
        }
        else if (TextFontKind.ajia.Equals(kind))
        {
            LeaveWvr((wvr)node);
        }
        else if (TextFontKind.ajib.Equals(kind))
        {
            LeaveAatl((aatl)node);
        }
        else if (TextFontKind.ajic.Equals(kind))
        {
            LeaveEzt((ezt)node);
        }
        else if (TextFontKind.ajid.Equals(kind))
        {
            LeaveBfw((bfw)node);
        }
        else if (TextFontKind.ajie.Equals(kind))
        {
            LeaveDvq((dvq)node);
        }
        else if (TextFontKind.ajif.Equals(kind))
        {
            LeaveAqn((aqn)node);
        }
        else if (TextFontKind.ajig.Equals(kind))
        {
            LeaveUac((uac)node);
        }
        else if (TextFontKind.ajih.Equals(kind))
        {
            LeaveWbp((wbp)node);
        }
        else if (TextFontKind.ajii.Equals(kind))
        {
            LeaveWpc((wpc)node);
        }
        else if (TextFontKind.ajij.Equals(kind))
        {
            LeaveWvs((wvs)node);
        }
        else if (TextFontKind.ajik.Equals(kind))
        {
            LeaveAafq((aafq)node);
        }
        else if (TextFontKind.ajil.Equals(kind))
        {
            LeaveToa((toa)node);
        }
        else if (TextFontKind.ajim.Equals(kind))
        {
            LeaveEsk((esk)node);
        }
        else if (TextFontKind.ajin.Equals(kind))
        {
            LeaveIep((iep)node);
        }
        else if (TextFontKind.ajio.Equals(kind))
        {
            LeaveWbx((wbx)node);
        }
        else if (TextFontKind.ajip.Equals(kind))
        {
            LeaveRmq((rmq)node);
        }
        else if (TextFontKind.ajge.Equals(kind))
        {
            LeaveIqn((iqn)node);
        }
        else if (TextFontKind.ajiq.Equals(kind))
        {
            LeaveBuc((buc)node);
        }
        else if (TextFontKind.ajir.Equals(kind))
        {
            LeaveWdd((wdd)node);
        }
        else if (TextFontKind.ajis.Equals(kind))
        {
            LeavePathSegment((IPathSegment)node);
        }
        else if (TextFontKind.ajit.Equals(kind))
        {
            LeaveFhf((fhf)node);
        }
        else if (TextFontKind.ajiu.Equals(kind))
        {
            LeaveCmc((cmc)node);
        }
        else if (TextFontKind.ajiv.Equals(kind))
        {
            LeaveBud((bud)node);
        }
        else if (TextFontKind.ajiw.Equals(kind))
        {
            LeavePix((pix)node);
        }
        else if (TextFontKind.ajix.Equals(kind))
        {
            LeaveGxc((gxc)node);
        }
        else if (TextFontKind.ajiy.Equals(kind))
        {
            LeaveVbm((vbm)node);
        }
        else if (TextFontKind.ajiz.Equals(kind))
        {
            LeaveOew((oew)node);
        }
        else if (TextFontKind.ajja.Equals(kind))
        {
            LeaveAjk((ajk)node);
        }
        else if (TextFontKind.ajjb.Equals(kind))
        {
            LeaveHjc((hjc)node);
        }
        else if (TextFontKind.ajfv.Equals(kind))
        {
            LeaveCme((cme)node);
        }
        else if (TextFontKind.ajjc.Equals(kind))
        {
            LeavePiy((piy)node);
        }
        else if (TextFontKind.ajjd.Equals(kind))
        {
            LeavePwk((pwk)node);
        }
        else if (TextFontKind.ajcb.Equals(kind))
        {
            LeaveKnt((knt)node);
        }
        else if (TextFontKind.ajgj.Equals(kind))
        {
            LeaveDvr((dvr)node);
        }
        else if (TextFontKind.ajje.Equals(kind))
        {
            LeaveSvn((svn)node);
        }
        else if (TextFontKind.ajjf.Equals(kind))
        {
            LeaveHud((hud)node);
        }
        else if (TextFontKind.ajjg.Equals(kind))
        {
            LeaveNrd((nrd)node);
        }
        else if (TextFontKind.ajjh.Equals(kind))
        {
            LeaveKlb((klb)node);
        }
        else if (TextFontKind.ajbx.Equals(kind))
        {
            LeaveKbi((kbi)node);
        }
        else if (TextFontKind.ajji.Equals(kind))
        {
            LeaveMaw((maw)node);
        }
        else if (TextFontKind.ajjj.Equals(kind))
        {
            LeaveKqi((kqi)node);
        }
        else if (TextFontKind.ajjk.Equals(kind))
        {
            LeaveAbj((abj)node);
        }
    }

    /// <summary>
    /// The default does nothing, so text content is ignored unless a subclass overrides this. It
    /// receives every type code 3 child of an element whose Enter hook returned true, but never the
    /// text inside a pruned subtree or under an unrecognised element.
    /// </summary>
    public virtual void WalkText(lie node)
    {
    }

    /// <summary>
    /// Every Enter hook in this class returns true, which tells Walk to descend into the node's
    /// children. Override one to return false to skip the subtree of that kind of element. EnterKsf
    /// is chosen when the kind equals TextFontKind.ajho.
    /// </summary>
    protected virtual bool EnterKsf(ksf node)
    {
        return true;
    }

    /// <summary>
    /// Leave hooks are empty by default. LeaveKsf is called after the ksf node's children, whether
    /// or not EnterKsf returned true, so it cannot tell from its own call whether the children were
    /// visited.
    /// </summary>
    protected virtual void LeaveKsf(ksf node)
    {
    }

    protected virtual bool EnterXov(xov node)
    {
        return true;
    }

    protected virtual void LeaveXov(xov node)
    {
    }

    protected virtual bool EnterRyp(ryp node)
    {
        return true;
    }

    protected virtual void LeaveRyp(ryp node)
    {
    }

    protected virtual bool EnterGgl(ggl node)
    {
        return true;
    }

    protected virtual void LeaveGgl(ggl node)
    {
    }

    protected virtual bool EnterPwj(pwj node)
    {
        return true;
    }

    protected virtual void LeavePwj(pwj node)
    {
    }

    protected virtual bool EnterCff(cff node)
    {
        return true;
    }

    protected virtual void LeaveCff(cff node)
    {
    }

    protected virtual bool EnterLwy(lwy node)
    {
        return true;
    }

    protected virtual void LeaveLwy(lwy node)
    {
    }

    protected virtual bool EnterFtx(ftx node)
    {
        return true;
    }

    protected virtual void LeaveFtx(ftx node)
    {
    }

    protected virtual bool EnterAatm(aatm node)
    {
        return true;
    }

    protected virtual void LeaveAatm(aatm node)
    {
    }

    protected virtual bool EnterHja(hja node)
    {
        return true;
    }

    protected virtual void LeaveHja(hja node)
    {
    }

    protected virtual bool EnterMro(mro node)
    {
        return true;
    }

    protected virtual void LeaveMro(mro node)
    {
    }

    protected virtual bool EnterQtt(qtt node)
    {
        return true;
    }

    protected virtual void LeaveQtt(qtt node)
    {
    }

    protected virtual bool EnterWvr(wvr node)
    {
        return true;
    }

    protected virtual void LeaveWvr(wvr node)
    {
    }

    protected virtual bool EnterAatl(aatl node)
    {
        return true;
    }

    protected virtual void LeaveAatl(aatl node)
    {
    }

    protected virtual bool EnterEzt(ezt node)
    {
        return true;
    }

    protected virtual void LeaveEzt(ezt node)
    {
    }

    protected virtual bool EnterBfw(bfw node)
    {
        return true;
    }

    protected virtual void LeaveBfw(bfw node)
    {
    }

    protected virtual bool EnterDvq(dvq node)
    {
        return true;
    }

    protected virtual void LeaveDvq(dvq node)
    {
    }

    protected virtual bool EnterAqn(aqn node)
    {
        return true;
    }

    protected virtual void LeaveAqn(aqn node)
    {
    }

    protected virtual bool EnterUac(uac node)
    {
        return true;
    }

    protected virtual void LeaveUac(uac node)
    {
    }

    protected virtual bool EnterWbp(wbp node)
    {
        return true;
    }

    protected virtual void LeaveWbp(wbp node)
    {
    }

    protected virtual bool EnterWpc(wpc node)
    {
        return true;
    }

    protected virtual void LeaveWpc(wpc node)
    {
    }

    protected virtual bool EnterWvs(wvs node)
    {
        return true;
    }

    protected virtual void LeaveWvs(wvs node)
    {
    }

    protected virtual bool EnterAafq(aafq node)
    {
        return true;
    }

    protected virtual void LeaveAafq(aafq node)
    {
    }

    protected virtual bool EnterToa(toa node)
    {
        return true;
    }

    protected virtual void LeaveToa(toa node)
    {
    }

    protected virtual bool EnterEsk(esk node)
    {
        return true;
    }

    protected virtual void LeaveEsk(esk node)
    {
    }

    /// <summary>
    /// Matched first in both chains, against TextFontKind.ajde. Returning false here leaves only
    /// LeaveFxh to run for that node.
    /// </summary>
    protected virtual bool EnterFxh(fxh node)
    {
        return true;
    }

    protected virtual void LeaveFxh(fxh node)
    {
    }

    protected virtual bool EnterOaq(oaq node)
    {
        return true;
    }

    protected virtual void LeaveOaq(oaq node)
    {
    }

    protected virtual bool EnterDvp(dvp node)
    {
        return true;
    }

    protected virtual void LeaveDvp(dvp node)
    {
    }

    protected virtual bool EnterMrn(mrn node)
    {
        return true;
    }

    protected virtual void LeaveMrn(mrn node)
    {
    }

    protected virtual bool EnterRjx(rjx node)
    {
        return true;
    }

    protected virtual void LeaveRjx(rjx node)
    {
    }

    protected virtual bool EnterVzz(vzz node)
    {
        return true;
    }

    protected virtual void LeaveVzz(vzz node)
    {
    }

    protected virtual bool EnterUcy(ucy node)
    {
        return true;
    }

    protected virtual void LeaveUcy(ucy node)
    {
    }

    protected virtual bool EnterRmi(rmi node)
    {
        return true;
    }

    protected virtual void LeaveRmi(rmi node)
    {
    }

    protected virtual bool EnterOib(oib node)
    {
        return true;
    }

    protected virtual void LeaveOib(oib node)
    {
    }

    protected virtual bool EnterNry(nry node)
    {
        return true;
    }

    protected virtual void LeaveNry(nry node)
    {
    }

    protected virtual bool EnterAaeq(aaeq node)
    {
        return true;
    }

    protected virtual void LeaveAaeq(aaeq node)
    {
    }

    protected virtual bool EnterIqm(iqm node)
    {
        return true;
    }

    protected virtual void LeaveIqm(iqm node)
    {
    }

    protected virtual bool EnterIep(iep node)
    {
        return true;
    }

    protected virtual void LeaveIep(iep node)
    {
    }

    protected virtual bool EnterWbx(wbx node)
    {
        return true;
    }

    protected virtual void LeaveWbx(wbx node)
    {
    }

    protected virtual bool EnterRmq(rmq node)
    {
        return true;
    }

    protected virtual void LeaveRmq(rmq node)
    {
    }

    protected virtual bool EnterRyn(ryn node)
    {
        return true;
    }

    protected virtual void LeaveRyn(ryn node)
    {
    }

    protected virtual bool EnterWbs(wbs node)
    {
        return true;
    }

    protected virtual void LeaveWbs(wbs node)
    {
    }

    protected virtual bool EnterHrq(hrq node)
    {
        return true;
    }

    protected virtual void LeaveHrq(hrq node)
    {
    }

    /// <summary>
    /// Matched against TextFontKind.ajge, which both chains test after ajip and before ajiq.
    /// </summary>
    protected virtual bool EnterIqn(iqn node)
    {
        return true;
    }

    protected virtual void LeaveIqn(iqn node)
    {
    }

    protected virtual bool EnterWdd(wdd node)
    {
        return true;
    }

    protected virtual void LeaveWdd(wdd node)
    {
    }

    protected virtual bool EnterBuc(buc node)
    {
        return true;
    }

    protected virtual void LeaveBuc(buc node)
    {
    }

    /// <summary>
    /// Receives nodes whose kind equals TextFontKind.ajis, typed as IPathSegment. Returning true
    /// lets Walk recurse into their children like any other element.
    /// </summary>
    protected virtual bool EnterPathSegment(IPathSegment node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the ajis node's children; it receives the same node object that was passed to
    /// EnterPathSegment, so state keyed on that node can be cleaned up here.
    /// </summary>
    protected virtual void LeavePathSegment(IPathSegment node)
    {
    }

    protected virtual bool EnterFhf(fhf node)
    {
        return true;
    }

    protected virtual void LeaveFhf(fhf node)
    {
    }

    protected virtual bool EnterCmc(cmc node)
    {
        return true;
    }

    protected virtual void LeaveCmc(cmc node)
    {
    }

    protected virtual bool EnterBud(bud node)
    {
        return true;
    }

    protected virtual void LeaveBud(bud node)
    {
    }

    protected virtual bool EnterPix(pix node)
    {
        return true;
    }

    protected virtual void LeavePix(pix node)
    {
    }

    protected virtual bool EnterGxc(gxc node)
    {
        return true;
    }

    protected virtual void LeaveGxc(gxc node)
    {
    }

    protected virtual bool EnterVbm(vbm node)
    {
        return true;
    }

    protected virtual void LeaveVbm(vbm node)
    {
    }

    protected virtual bool EnterOew(oew node)
    {
        return true;
    }

    protected virtual void LeaveOew(oew node)
    {
    }

    protected virtual bool EnterAjk(ajk node)
    {
        return true;
    }

    protected virtual void LeaveAjk(ajk node)
    {
    }

    protected virtual bool EnterHjc(hjc node)
    {
        return true;
    }

    protected virtual void LeaveHjc(hjc node)
    {
    }

    /// <summary>
    /// Matched against TextFontKind.ajfv, which both chains test after ajjb and before ajjc.
    /// </summary>
    protected virtual bool EnterCme(cme node)
    {
        return true;
    }

    protected virtual void LeaveCme(cme node)
    {
    }

    protected virtual bool EnterPiy(piy node)
    {
        return true;
    }

    protected virtual void LeavePiy(piy node)
    {
    }

    protected virtual bool EnterPwk(pwk node)
    {
        return true;
    }

    protected virtual void LeavePwk(pwk node)
    {
    }

    /// <summary>
    /// Matched against TextFontKind.ajcb, tested after ajjd and before ajgj in both chains.
    /// </summary>
    protected virtual bool EnterKnt(knt node)
    {
        return true;
    }

    protected virtual void LeaveKnt(knt node)
    {
    }

    protected virtual bool EnterDvr(dvr node)
    {
        return true;
    }

    protected virtual void LeaveDvr(dvr node)
    {
    }

    protected virtual bool EnterSvn(svn node)
    {
        return true;
    }

    protected virtual void LeaveSvn(svn node)
    {
    }

    protected virtual bool EnterHud(hud node)
    {
        return true;
    }

    protected virtual void LeaveHud(hud node)
    {
    }

    protected virtual bool EnterAahc(aahc node)
    {
        return true;
    }

    protected virtual void LeaveAahc(aahc node)
    {
    }

    protected virtual bool EnterNrd(nrd node)
    {
        return true;
    }

    protected virtual void LeaveNrd(nrd node)
    {
    }

    protected virtual bool EnterKlb(klb node)
    {
        return true;
    }

    protected virtual void LeaveKlb(klb node)
    {
    }

    protected virtual bool EnterIul(iul node)
    {
        return true;
    }

    protected virtual void LeaveIul(iul node)
    {
    }

    /// <summary>
    /// Matched against TextFontKind.ajbx, tested after ajjh and before ajji in both chains.
    /// </summary>
    protected virtual bool EnterKbi(kbi node)
    {
        return true;
    }

    protected virtual void LeaveKbi(kbi node)
    {
    }

    protected virtual bool EnterMaw(maw node)
    {
        return true;
    }

    protected virtual void LeaveMaw(maw node)
    {
    }

    protected virtual bool EnterKqi(kqi node)
    {
        return true;
    }

    protected virtual void LeaveKqi(kqi node)
    {
    }

    /// <summary>
    /// TextFontKind.ajjk is the last constant tested, so EnterAbj is reached only after every other
    /// comparison has failed; a kind that matches none of them gets no hook at all.
    /// </summary>
    protected virtual bool EnterAbj(abj node)
    {
        return true;
    }

    /// <summary>
    /// The final branch of the Leave chain. Like every Leave hook it returns nothing, so it cannot
    /// stop the walk and can only react after the abj node's children have been processed.
    /// </summary>
    protected virtual void LeaveAbj(abj node)
    {
    }
}
