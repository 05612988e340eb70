/*
 * Walks an element tree depth first, calling a type-specific Enter hook before an element's
 * children and the matching Leave hook after them. Visit reads the element's key through
 * AttributeHelper.brqu(...).argj and compares it against the ElementDefaults.ovc keys in a fixed
 * order. It casts the element to the class paired with the first equal key and calls that Enter
 * overload. If Enter returns true, element children are visited recursively and node-type-3
 * children go to Visit(dck); the same key then selects the Leave overload. Subclasses change the
 * walk by overriding single Enter, Leave or Visit overloads, whose defaults here enter everything
 * and do nothing else.
 */
using System;

/// <summary>
/// Abstract base for walkers that declares no fields, so any state a walk collects lives in
/// subclasses. The Enter and Leave overloads are chosen at compile time by the cast in each Visit
/// branch, so an override only runs if its parameter type is exactly the class that Visit casts to
/// for that key.
/// </summary>
abstract class NodeWalker : kks
{
    /// <summary>
    /// Handles one element in three phases: the Enter hook chosen by key, then the children if
    /// Enter allowed them, then the Leave hook chosen by the same key. It returns nothing, so a
    /// walk's result is whatever the overridden hooks accumulate. An element whose key equals none
    /// of the tested keys gets neither Enter nor Leave, and its children are not walked. Its whole
    /// subtree is therefore skipped: a descendant under such an element is never reached, even if
    /// that descendant's own key would match.
    /// </summary>
    public virtual void Visit(ElementBase element)
    {
        // The key is read once, before Enter runs, and is reused for the Leave chain, so Leave is
        // chosen by this key even if an Enter override alters the element. The cast to IElement is
        // a hard cast, so an ElementBase that does not implement it throws InvalidCastException
        // here.
        AttributeKey ty = AttributeHelper.brqu((
            IElement)
            element).argj;
        // Stays false when no key below matches; then no Enter runs and the child loop is skipped.
        bool process = false;
        // Keys are tested top to bottom with Equals, called on the ovc key with the element's key
        // as argument, and only the first equal key acts. Each branch uses a hard cast, so an
        // element whose key matches but whose runtime class is not the paired class throws
        // InvalidCastException rather than being skipped.
        if ((ElementDefaults.ovc.eamc.Equals(ty)))
        {
            // The cast type, not the element's runtime type, selects the overload, so an instance
            // of a class derived from bbd that arrives under this key still goes to Enter(bbd).
            process = this.Enter((
                bbd)
                element);
        }
        else if ((ElementDefaults.ovc.eaqd.Equals(ty)))
        {
            process = this.Enter((
                slr)
                element);
        }
        else if ((ElementDefaults.ovc.eaqe.Equals(ty)))
        {
            process = this.Enter((
                aadt)
                element);
        }
        else if ((ElementDefaults.ovc.eaqf.Equals(ty)))
        {
            process = this.Enter((
                bzs)
                element);
        }
        else if ((ElementDefaults.ovc.eaqg.Equals(ty)))
        {
            process = this.Enter((
                eic)
                element);
        }
        else if ((ElementDefaults.ovc.eaqh.Equals(ty)))
        {
            process = this.Enter((
                ziu)
                element);
        }
        else if ((ElementDefaults.ovc.eaqi.Equals(ty)))
        {
            process = this.Enter((
                klx)
                element);
        }
        else if ((ElementDefaults.ovc.eaqj.Equals(ty)))
        {
            process = this.Enter((
                vsa)
                element);
        }
        else if ((ElementDefaults.ovc.eaqk.Equals(ty)))
        {
            process = this.Enter((
                kzx)
                element);
        }
        else if ((ElementDefaults.ovc.eaql.Equals(ty)))
        {
            process = this.Enter((
                luc)
                element);
        }
        else if ((ElementDefaults.ovc.eaqm.Equals(ty)))
        {
            process = this.Enter((
                kll)
                element);
        }
        else if ((ElementDefaults.ovc.eaqn.Equals(ty)))
        {
            process = this.Enter((
                riv)
                element);
        }
        else if ((ElementDefaults.ovc.eaqo.Equals(ty)))
        {
            process = this.Enter((
                zxt)
                element);
        }
        else if ((ElementDefaults.ovc.eaqp.Equals(ty)))
        {
            process = this.Enter((
                fby)
                element);
        }
        else if ((ElementDefaults.ovc.eaqq.Equals(ty)))
        {
            process = this.Enter((
                lad)
                element);
        }
        else if ((ElementDefaults.ovc.eaqr.Equals(ty)))
        {
            process = this.Enter((
                gme)
                element);
        }
        else if ((ElementDefaults.ovc.eaqs.Equals(ty)))
        {
            process = this.Enter((
                ehz)
                element);
        }
        else if ((ElementDefaults.ovc.eaqt.Equals(ty)))
        {
            process = this.Enter((
                tjo)
                element);
        }
        else if ((ElementDefaults.ovc.eaqu.Equals(ty)))
        {
            process = this.Enter((
                crd)
                element);
        }
        else if ((ElementDefaults.ovc.eaqv.Equals(ty)))
        {
            process = this.Enter((
                FeFloodElement)
                element);
        }
        else if ((ElementDefaults.ovc.eaqw.Equals(ty)))
        {
            process = this.Enter((
                lgj)
                element);
        }
        else if ((ElementDefaults.ovc.eaqx.Equals(ty)))
        {
            process = this.Enter((
                vsb)
                element);
        }
        else if ((ElementDefaults.ovc.eaqy.Equals(ty)))
        {
            process = this.Enter((
                tcw)
                element);
        }
        else if ((ElementDefaults.ovc.eaqz.Equals(ty)))
        {
            process = this.Enter((
                oi)
                element);
        }
        else if ((ElementDefaults.ovc.eara.Equals(ty)))
        {
            process = this.Enter((
                bew)
                element);
        }
        else if ((ElementDefaults.ovc.earb.Equals(ty)))
        {
            process = this.Enter((
                tzh)
                element);
        }
        else if ((ElementDefaults.ovc.earc.Equals(ty)))
        {
            process = this.Enter((
                aaqn)
                element);
        }
        else if ((ElementDefaults.ovc.eard.Equals(ty)))
        {
            process = this.Enter((
                dso)
                element);
        }
        else if ((ElementDefaults.ovc.eare.Equals(ty)))
        {
            process = this.Enter((
                hnh)
                element);
        }
        else if ((ElementDefaults.ovc.earf.Equals(ty)))
        {
            process = this.Enter((
                swq)
                element);
        }
        else if ((ElementDefaults.ovc.earg.Equals(ty)))
        {
            process = this.Enter((
                kgm)
                element);
        }
        else if ((ElementDefaults.ovc.earh.Equals(ty)))
        {
            process = this.Enter((
                bbc)
                element);
        }
        else if ((ElementDefaults.ovc.eari.Equals(ty)))
        {
            process = this.Enter((
                dkb)
                element);
        }
        else if ((ElementDefaults.ovc.earj.Equals(ty)))
        {
            process = this.Enter((
                pzy)
                element);
        }
        else if ((ElementDefaults.ovc.eark.Equals(ty)))
        {
            process = this.Enter((
                omv)
                element);
        }
        else if ((ElementDefaults.ovc.earl.Equals(ty)))
        {
            process = this.Enter((
                isn)
                element);
        }
        else if ((ElementDefaults.ovc.earm.Equals(ty)))
        {
            process = this.Enter((
                ilb)
                element);
        }
        else if ((ElementDefaults.ovc.earn.Equals(ty)))
        {
            process = this.Enter((
                vbm)
                element);
        }
        else if ((ElementDefaults.ovc.eapc.Equals(ty)))
        {
            // eapc is tested here, between earn and earo, and pairs with klm; the position of a
            // branch matters only for which branch wins when two keys compare equal.
            process = this.Enter((
                klm)
                element);
        }
        else if ((ElementDefaults.ovc.earo.Equals(ty)))
        {
            process = this.Enter((
                gmc)
                element);
        }
        else if ((ElementDefaults.ovc.earp.Equals(ty)))
        {
            process = this.Enter((
                tna)
                element);
        }
        else if ((ElementDefaults.ovc.earq.Equals(ty)))
        {
            process = this.Enter((
                kmu)
                element);
        }
        else if ((ElementDefaults.ovc.earr.Equals(ty)))
        {
            process = this.Enter((
                gqy)
                element);
        }
        else if ((ElementDefaults.ovc.ears.Equals(ty)))
        {
            process = this.Enter((
                tcv)
                element);
        }
        else if ((ElementDefaults.ovc.eart.Equals(ty)))
        {
            process = this.Enter((
                rcf)
                element);
        }
        else if ((ElementDefaults.ovc.earu.Equals(ty)))
        {
            process = this.Enter((
                rzm)
                element);
        }
        else if ((ElementDefaults.ovc.earv.Equals(ty)))
        {
            process = this.Enter((
                ij)
                element);
        }
        else if ((ElementDefaults.ovc.earw.Equals(ty)))
        {
            process = this.Enter((
                vnj)
                element);
        }
        else if ((ElementDefaults.ovc.earx.Equals(ty)))
        {
            process = this.Enter((
                tnb)
                element);
        }
        else if ((ElementDefaults.ovc.eary.Equals(ty)))
        {
            process = this.Enter((
                wfb)
                element);
        }
        else if ((ElementDefaults.ovc.earz.Equals(ty)))
        {
            process = this.Enter((
                heb)
                element);
        }
        else if ((ElementDefaults.ovc.eaot.Equals(ty)))
        {
            // eaot is tested after earz and before the eas keys, and pairs with hbo.
            process = this.Enter((
                hbo)
                element);
        }
        else if ((ElementDefaults.ovc.easa.Equals(ty)))
        {
            process = this.Enter((
                aaqo)
                element);
        }
        else if ((ElementDefaults.ovc.easb.Equals(ty)))
        {
            process = this.Enter((
                qqb)
                element);
        }
        else if ((ElementDefaults.ovc.eakz.Equals(ty)))
        {
            process = this.Enter((
                kih)
                element);
        }
        else if ((ElementDefaults.ovc.eaph.Equals(ty)))
        {
            process = this.Enter((
                cql)
                element);
        }
        else if ((ElementDefaults.ovc.easc.Equals(ty)))
        {
            process = this.Enter((
                txe)
                element);
        }
        else if ((ElementDefaults.ovc.easd.Equals(ty)))
        {
            process = this.Enter((
                jmq)
                element);
        }
        else if ((ElementDefaults.ovc.ease.Equals(ty)))
        {
            process = this.Enter((
                hbj)
                element);
        }
        else if ((ElementDefaults.ovc.easf.Equals(ty)))
        {
            process = this.Enter((
                aadz)
                element);
        }
        else if ((ElementDefaults.ovc.eakv.Equals(ty)))
        {
            process = this.Enter((
                zxs)
                element);
        }
        else if ((ElementDefaults.ovc.easg.Equals(ty)))
        {
            process = this.Enter((
                brg)
                element);
        }
        else if ((ElementDefaults.ovc.eash.Equals(ty)))
        {
            process = this.Enter((
                bsi)
                element);
        }
        else if ((ElementDefaults.ovc.easi.Equals(ty)))
        {
            // This is the last key tested; an element whose key fell through every branch reaches
            // the child check with process still false.
            process = this.Enter((
                cre)
                element);
        }
        // Enter's return value gates only the children. An override that returns false prunes this
        // element's subtree, yet the Leave chain below still runs for the element itself. For
        // example, if an override of Enter(bbd) returns false, a bbd element's children are never
        // visited, but Leave(bbd) is still called once for that element.
        if ((process == true))
        {
            // Children are walked in sibling order, from FirstChild through NextSibling until
            // null, so an element with no children simply skips the loop. NextSibling is read only
            // after the current child has been visited, so a hook that relinks that child changes
            // which node is taken next. Each nesting level adds one Visit frame to the call stack.
            for (lvq child = element.FirstChild; (null != child); child = child.NextSibling)
            {
                // Node type 1 marks an element child; it goes back through Visit, so its own key
                // picks its Enter and Leave hooks.
                if ((child.NodeType == 1))
                {
                    // The as-cast turns a type-1 node that is not an ElementBase into null instead
                    // of throwing.
                    ElementBase processChild = (child as ElementBase);
                    // A null here skips that node without any hook, and the loop moves on to its
                    // next sibling.
                    if ((null != processChild))
                    {
                        this.Visit(processChild);
                    }
                    // Moves straight to the next sibling, so an element child never also reaches
                    // the type-3 branch.
                    continue;
                }
                else if ((child.NodeType == 3))
                {
                    // Node-type-3 children are handed to Visit(dck) with a hard cast, so a type-3
                    // node of another class throws InvalidCastException. Nodes of any type other
                    // than 1 or 3 are passed over without a call.
                    this.Visit((
                        dck)
                        child);
                }
            }
        }
        // This chain mirrors the first in key order and in the class each key pairs with. Every
        // element that got an Enter call therefore gets the Leave overload of the same class,
        // after all its descendants have been walked, and it gets it whether or not Enter returned
        // true. When adding an element type, add a branch to both chains with the same key and
        // cast; otherwise the element gets Enter without Leave, or the reverse.
        if ((ElementDefaults.ovc.eamc.Equals(ty)))
        {
            // Leave(bbd) runs after the bbd element's descendants, whether or not Enter(bbd) let
            // them be walked.
            this.Leave((
                bbd)
                element);
        }
        else if ((ElementDefaults.ovc.eaqd.Equals(ty)))
        {
            this.Leave((
                slr)
                element);
        }
        else if ((ElementDefaults.ovc.eaqe.Equals(ty)))
        {
            this.Leave((
                aadt)
                element);
        }
        else if ((ElementDefaults.ovc.eaqf.Equals(ty)))
        {
            this.Leave((
                bzs)
                element);
        }
        else if ((ElementDefaults.ovc.eaqg.Equals(ty)))
        {
            this.Leave((
                eic)
                element);
        }
        else if ((ElementDefaults.ovc.eaqh.Equals(ty)))
        {
            this.Leave((
                ziu)
                element);
        }
        else if ((ElementDefaults.ovc.eaqi.Equals(ty)))
        {
            this.Leave((
                klx)
                element);
        }
        else if ((ElementDefaults.ovc.eaqj.Equals(ty)))
        {
            this.Leave((
                vsa)
                element);
        }
        else if ((ElementDefaults.ovc.eaqk.Equals(ty)))
        {
            this.Leave((
                kzx)
                element);
        }
        else if ((ElementDefaults.ovc.eaql.Equals(ty)))
        {
            this.Leave((
                luc)
                element);
        }
        else if ((ElementDefaults.ovc.eaqm.Equals(ty)))
        {
            this.Leave((
                kll)
                element);
        }
        else if ((ElementDefaults.ovc.eaqn.Equals(ty)))
        {
            this.Leave((
                riv)
                element);
        }
        else if ((ElementDefaults.ovc.eaqo.Equals(ty)))
        {
            this.Leave((
                zxt)
                element);
        }
        else if ((ElementDefaults.ovc.eaqp.Equals(ty)))
        {
            this.Leave((
                fby)
                element);
        }
        else if ((ElementDefaults.ovc.eaqq.Equals(ty)))
        {
            this.Leave((
                lad)
                element);
        }
        else if ((ElementDefaults.ovc.eaqr.Equals(ty)))
        {
            this.Leave((
                gme)
                element);
        }
        else if ((ElementDefaults.ovc.eaqs.Equals(ty)))
        {
            this.Leave((
                ehz)
                element);
        }
        else if ((ElementDefaults.ovc.eaqt.Equals(ty)))
        {
            this.Leave((
                tjo)
                element);
        }
        else if ((ElementDefaults.ovc.eaqu.Equals(ty)))
        {
            this.Leave((
                crd)
                element);
        }
        else if ((ElementDefaults.ovc.eaqv.Equals(ty)))
        {
            this.Leave((
                FeFloodElement)
                element);
        }
        else if ((ElementDefaults.ovc.eaqw.Equals(ty)))
        {
            this.Leave((
                lgj)
                element);
        }
        else if ((ElementDefaults.ovc.eaqx.Equals(ty)))
        {
            this.Leave((
                vsb)
                element);
        }
        else if ((ElementDefaults.ovc.eaqy.Equals(ty)))
        {
            this.Leave((
                tcw)
                element);
        }
        else if ((ElementDefaults.ovc.eaqz.Equals(ty)))
        {
            this.Leave((
                oi)
                element);
        }
        else if ((ElementDefaults.ovc.eara.Equals(ty)))
        {
            this.Leave((
                bew)
                element);
        }
        else if ((ElementDefaults.ovc.earb.Equals(ty)))
        {
            this.Leave((
                tzh)
                element);
        }
        else if ((ElementDefaults.ovc.earc.Equals(ty)))
        {
            this.Leave((
                aaqn)
                element);
        }
        else if ((ElementDefaults.ovc.eard.Equals(ty)))
        {
            this.Leave((
                dso)
                element);
        }
        else if ((ElementDefaults.ovc.eare.Equals(ty)))
        {
            this.Leave((
                hnh)
                element);
        }
        else if ((ElementDefaults.ovc.earf.Equals(ty)))
        {
            this.Leave((
                swq)
                element);
        }
        else if ((ElementDefaults.ovc.earg.Equals(ty)))
        {
            this.Leave((
                kgm)
                element);
        }
        else if ((ElementDefaults.ovc.earh.Equals(ty)))
        {
            this.Leave((
                bbc)
                element);
        }
        else if ((ElementDefaults.ovc.eari.Equals(ty)))
        {
            this.Leave((
                dkb)
                element);
        }
        else if ((ElementDefaults.ovc.earj.Equals(ty)))
        {
            this.Leave((
                pzy)
                element);
        }
        else if ((ElementDefaults.ovc.eark.Equals(ty)))
        {
            this.Leave((
                omv)
                element);
        }
        else if ((ElementDefaults.ovc.earl.Equals(ty)))
        {
            this.Leave((
                isn)
                element);
        }
        else if ((ElementDefaults.ovc.earm.Equals(ty)))
        {
            this.Leave((
                ilb)
                element);
        }
        else if ((ElementDefaults.ovc.earn.Equals(ty)))
        {
            this.Leave((
                vbm)
                element);
        }
        else if ((ElementDefaults.ovc.eapc.Equals(ty)))
        {
            this.Leave((
                klm)
                element);
        }
        else if ((ElementDefaults.ovc.earo.Equals(ty)))
        {
            this.Leave((
                gmc)
                element);
        }
        else if ((ElementDefaults.ovc.earp.Equals(ty)))
        {
            this.Leave((
                tna)
                element);
        }
        else if ((ElementDefaults.ovc.earq.Equals(ty)))
        {
            this.Leave((
                kmu)
                element);
        }
        else if ((ElementDefaults.ovc.earr.Equals(ty)))
        {
            this.Leave((
                gqy)
                element);
        }
        else if ((ElementDefaults.ovc.ears.Equals(ty)))
        {
            this.Leave((
                tcv)
                element);
        }
        else if ((ElementDefaults.ovc.eart.Equals(ty)))
        {
            this.Leave((
                rcf)
                element);
        }
        else if ((ElementDefaults.ovc.earu.Equals(ty)))
        {
            this.Leave((
                rzm)
                element);
        }
        else if ((ElementDefaults.ovc.earv.Equals(ty)))
        {
            this.Leave((
                ij)
                element);
        }
        else if ((ElementDefaults.ovc.earw.Equals(ty)))
        {
            this.Leave((
                vnj)
                element);
        }
        else if ((ElementDefaults.ovc.earx.Equals(ty)))
        {
            this.Leave((
                tnb)
                element);
        }
        else if ((ElementDefaults.ovc.eary.Equals(ty)))
        {
            this.Leave((
                wfb)
                element);
        }
        else if ((ElementDefaults.ovc.earz.Equals(ty)))
        {
            this.Leave((
                heb)
                element);
        }
        else if ((ElementDefaults.ovc.eaot.Equals(ty)))
        {
            this.Leave((
                hbo)
                element);
        }
        else if ((ElementDefaults.ovc.easa.Equals(ty)))
        {
            this.Leave((
                aaqo)
                element);
        }
        else if ((ElementDefaults.ovc.easb.Equals(ty)))
        {
            this.Leave((
                qqb)
                element);
        }
        else if ((ElementDefaults.ovc.eakz.Equals(ty)))
        {
            this.Leave((
                kih)
                element);
        }
        else if ((ElementDefaults.ovc.eaph.Equals(ty)))
        {
            this.Leave((
                cql)
                element);
        }
        else if ((ElementDefaults.ovc.easc.Equals(ty)))
        {
            this.Leave((
                txe)
                element);
        }
        else if ((ElementDefaults.ovc.easd.Equals(ty)))
        {
            this.Leave((
                jmq)
                element);
        }
        else if ((ElementDefaults.ovc.ease.Equals(ty)))
        {
            this.Leave((
                hbj)
                element);
        }
        else if ((ElementDefaults.ovc.easf.Equals(ty)))
        {
            this.Leave((
                aadz)
                element);
        }
        else if ((ElementDefaults.ovc.eakv.Equals(ty)))
        {
            this.Leave((
                zxs)
                element);
        }
        else if ((ElementDefaults.ovc.easg.Equals(ty)))
        {
            this.Leave((
                brg)
                element);
        }
        else if ((ElementDefaults.ovc.eash.Equals(ty)))
        {
            this.Leave((
                bsi)
                element);
        }
        else if ((ElementDefaults.ovc.easi.Equals(ty)))
        {
            // This is the last Leave branch and no else follows, so an unmatched key ends Visit
            // without any hook call.
            this.Leave((
                cre)
                element);
        }
    }
    /// <summary>
    /// Receives each node-type-3 child of an element whose Enter returned true; the default ignores
    /// it. This class walks nothing below such a node, so an override sees it as a leaf.
    /// </summary>
    public virtual void Visit(dck node)
    {
    }
    /// <summary>
    /// The default Enter hooks return true, so a walker that overrides nothing visits every matched
    /// element and all of its matched descendants. Each overload is reached only from the Visit
    /// branch whose key pairs with its class; kll is reached through eaqm.
    /// </summary>
    protected virtual bool Enter(kll element)
    {
        return true;
    }
    /// <summary>
    /// The default Leave hooks do nothing. Because Leave runs after the element's children, an
    /// override sees whatever Enter and the descendants' hooks have already produced.
    /// </summary>
    protected virtual void Leave(kll element)
    {
    }
    /// <summary>
    /// riv is reached through the eaqn key, right after the eaqm branch for kll.
    /// </summary>
    protected virtual bool Enter(riv element)
    {
        return true;
    }
    protected virtual void Leave(riv element)
    {
    }
    protected virtual bool Enter(zxt element)
    {
        return true;
    }
    protected virtual void Leave(zxt element)
    {
    }
    /// <summary>
    /// fby pairs with eaqp in both chains.
    /// </summary>
    protected virtual bool Enter(fby element)
    {
        return true;
    }
    protected virtual void Leave(fby element)
    {
    }
    protected virtual bool Enter(lad element)
    {
        return true;
    }
    protected virtual void Leave(lad element)
    {
    }
    protected virtual bool Enter(gme element)
    {
        return true;
    }
    protected virtual void Leave(gme element)
    {
    }
    protected virtual bool Enter(ehz element)
    {
        return true;
    }
    protected virtual void Leave(ehz element)
    {
    }
    protected virtual bool Enter(tjo element)
    {
        return true;
    }
    protected virtual void Leave(tjo element)
    {
    }
    protected virtual bool Enter(crd element)
    {
        return true;
    }
    protected virtual void Leave(crd element)
    {
    }
    /// <summary>
    /// FeFloodElement is reached through the eaqv key, in the middle of the eaq run of branches.
    /// </summary>
    protected virtual bool Enter(FeFloodElement element)
    {
        return true;
    }
    protected virtual void Leave(FeFloodElement element)
    {
    }
    protected virtual bool Enter(lgj element)
    {
        return true;
    }
    protected virtual void Leave(lgj element)
    {
    }
    protected virtual bool Enter(vsb element)
    {
        return true;
    }
    protected virtual void Leave(vsb element)
    {
    }
    protected virtual bool Enter(tcw element)
    {
        return true;
    }
    protected virtual void Leave(tcw element)
    {
    }
    /// <summary>
    /// oi pairs with eaqz, the last key of the eaq run; the eara branch for bew follows it.
    /// </summary>
    protected virtual bool Enter(oi element)
    {
        return true;
    }
    protected virtual void Leave(oi element)
    {
    }
    protected virtual bool Enter(bew element)
    {
        return true;
    }
    protected virtual void Leave(bew element)
    {
    }
    protected virtual bool Enter(tzh element)
    {
        return true;
    }
    protected virtual void Leave(tzh element)
    {
    }
    protected virtual bool Enter(aaqn element)
    {
        return true;
    }
    protected virtual void Leave(aaqn element)
    {
    }
    protected virtual bool Enter(dso element)
    {
        return true;
    }
    protected virtual void Leave(dso element)
    {
    }
    protected virtual bool Enter(hnh element)
    {
        return true;
    }
    protected virtual void Leave(hnh element)
    {
    }
    protected virtual bool Enter(swq element)
    {
        return true;
    }
    protected virtual void Leave(swq element)
    {
    }
    /// <summary>
    /// kgm pairs with earg in both chains.
    /// </summary>
    protected virtual bool Enter(kgm element)
    {
        return true;
    }
    protected virtual void Leave(kgm element)
    {
    }
    protected virtual bool Enter(bbc element)
    {
        return true;
    }
    protected virtual void Leave(bbc element)
    {
    }
    protected virtual bool Enter(dkb element)
    {
        return true;
    }
    protected virtual void Leave(dkb element)
    {
    }
    protected virtual bool Enter(pzy element)
    {
        return true;
    }
    protected virtual void Leave(pzy element)
    {
    }
    protected virtual bool Enter(omv element)
    {
        return true;
    }
    protected virtual void Leave(omv element)
    {
    }
    /// <summary>
    /// bbd pairs with eamc, the first key tested in both chains, so a bbd element needs no other
    /// comparison before its hooks run.
    /// </summary>
    protected virtual bool Enter(bbd element)
    {
        return true;
    }
    protected virtual void Leave(bbd element)
    {
    }
    /// <summary>
    /// slr pairs with eaqd, the second key tested.
    /// </summary>
    protected virtual bool Enter(slr element)
    {
        return true;
    }
    protected virtual void Leave(slr element)
    {
    }
    protected virtual bool Enter(aadt element)
    {
        return true;
    }
    protected virtual void Leave(aadt element)
    {
    }
    protected virtual bool Enter(bzs element)
    {
        return true;
    }
    protected virtual void Leave(bzs element)
    {
    }
    protected virtual bool Enter(ioj element)
    {
        return true;
    }
    protected virtual void Leave(ioj element)
    {
    }
    protected virtual bool Enter(eic element)
    {
        return true;
    }
    protected virtual void Leave(eic element)
    {
    }
    protected virtual bool Enter(ziu element)
    {
        return true;
    }
    protected virtual void Leave(ziu element)
    {
    }
    protected virtual bool Enter(jxm element)
    {
        return true;
    }
    protected virtual void Leave(jxm element)
    {
    }
    protected virtual bool Enter(klx element)
    {
        return true;
    }
    protected virtual void Leave(klx element)
    {
    }
    protected virtual bool Enter(vsa element)
    {
        return true;
    }
    protected virtual void Leave(vsa element)
    {
    }
    protected virtual bool Enter(kzx element)
    {
        return true;
    }
    protected virtual void Leave(kzx element)
    {
    }
    protected virtual bool Enter(luc element)
    {
        return true;
    }
    protected virtual void Leave(luc element)
    {
    }
    /// <summary>
    /// isn pairs with earl, tested just before earm for ilb.
    /// </summary>
    protected virtual bool Enter(isn element)
    {
        return true;
    }
    protected virtual void Leave(isn element)
    {
    }
    protected virtual bool Enter(ilb element)
    {
        return true;
    }
    protected virtual void Leave(ilb element)
    {
    }
    protected virtual bool Enter(vbm element)
    {
        return true;
    }
    protected virtual void Leave(vbm element)
    {
    }
    protected virtual bool Enter(gmu element)
    {
        return true;
    }
    protected virtual void Leave(gmu element)
    {
    }
    protected virtual bool Enter(hbl element)
    {
        return true;
    }
    protected virtual void Leave(hbl element)
    {
    }
    protected virtual bool Enter(exq element)
    {
        return true;
    }
    protected virtual void Leave(exq element)
    {
    }
    /// <summary>
    /// klm pairs with eapc, which sits between earn and earo in both chains.
    /// </summary>
    protected virtual bool Enter(klm element)
    {
        return true;
    }
    protected virtual void Leave(klm element)
    {
    }
    /// <summary>
    /// tna pairs with earp, which is tested after earo for gmc even though this overload is
    /// declared first; the order in which overloads are declared has no effect on dispatch.
    /// </summary>
    protected virtual bool Enter(tna element)
    {
        return true;
    }
    protected virtual void Leave(tna element)
    {
    }
    protected virtual bool Enter(gmc element)
    {
        return true;
    }
    protected virtual void Leave(gmc element)
    {
    }
    protected virtual bool Enter(kmu element)
    {
        return true;
    }
    protected virtual void Leave(kmu element)
    {
    }
    protected virtual bool Enter(gqy element)
    {
        return true;
    }
    protected virtual void Leave(gqy element)
    {
    }
    protected virtual bool Enter(tcv element)
    {
        return true;
    }
    protected virtual void Leave(tcv element)
    {
    }
    protected virtual bool Enter(rcf element)
    {
        return true;
    }
    protected virtual void Leave(rcf element)
    {
    }
    protected virtual bool Enter(rzm element)
    {
        return true;
    }
    protected virtual void Leave(rzm element)
    {
    }
    /// <summary>
    /// ij pairs with earv in both chains.
    /// </summary>
    protected virtual bool Enter(ij element)
    {
        return true;
    }
    protected virtual void Leave(ij element)
    {
    }
    protected virtual bool Enter(vnj element)
    {
        return true;
    }
    protected virtual void Leave(vnj element)
    {
    }
    protected virtual bool Enter(tnb element)
    {
        return true;
    }
    protected virtual void Leave(tnb element)
    {
    }
    /// <summary>
    /// wfb pairs with eary, tested just before earz for heb.
    /// </summary>
    protected virtual bool Enter(wfb element)
    {
        return true;
    }
    protected virtual void Leave(wfb element)
    {
    }
    protected virtual bool Enter(heb element)
    {
        return true;
    }
    protected virtual void Leave(heb element)
    {
    }
    /// <summary>
    /// hbo pairs with eaot, which is tested after earz rather than with the other eao-prefixed
    /// keys.
    /// </summary>
    protected virtual bool Enter(hbo element)
    {
        return true;
    }
    protected virtual void Leave(hbo element)
    {
    }
    protected virtual bool Enter(aaqo element)
    {
        return true;
    }
    protected virtual void Leave(aaqo element)
    {
    }
    protected virtual bool Enter(qqb element)
    {
        return true;
    }
    protected virtual void Leave(qqb element)
    {
    }
    /// <summary>
    /// kih pairs with eakz, tested after easb and before eaph.
    /// </summary>
    protected virtual bool Enter(kih element)
    {
        return true;
    }
    protected virtual void Leave(kih element)
    {
    }
    /// <summary>
    /// cql pairs with eaph, tested between eakz and easc.
    /// </summary>
    protected virtual bool Enter(cql element)
    {
        return true;
    }
    protected virtual void Leave(cql element)
    {
    }
    protected virtual bool Enter(txe element)
    {
        return true;
    }
    protected virtual void Leave(txe element)
    {
    }
    protected virtual bool Enter(jmq element)
    {
        return true;
    }
    protected virtual void Leave(jmq element)
    {
    }
    protected virtual bool Enter(yxk element)
    {
        return true;
    }
    protected virtual void Leave(yxk element)
    {
    }
    /// <summary>
    /// hbj pairs with ease in both chains.
    /// </summary>
    protected virtual bool Enter(hbj element)
    {
        return true;
    }
    protected virtual void Leave(hbj element)
    {
    }
    protected virtual bool Enter(aadz element)
    {
        return true;
    }
    protected virtual void Leave(aadz element)
    {
    }
    protected virtual bool Enter(aij element)
    {
        return true;
    }
    protected virtual void Leave(aij element)
    {
    }
    /// <summary>
    /// zxs pairs with eakv, tested between easf and easg.
    /// </summary>
    protected virtual bool Enter(zxs element)
    {
        return true;
    }
    protected virtual void Leave(zxs element)
    {
    }
    protected virtual bool Enter(brg element)
    {
        return true;
    }
    protected virtual void Leave(brg element)
    {
    }
    protected virtual bool Enter(bsi element)
    {
        return true;
    }
    protected virtual void Leave(bsi element)
    {
    }
    /// <summary>
    /// cre pairs with easi, the last key tested in both chains, so a cre element is matched only
    /// after every other comparison has failed.
    /// </summary>
    protected virtual bool Enter(cre element)
    {
        return true;
    }
    /// <summary>
    /// Called once per cre element, after its descendants have been walked, whether or not
    /// Enter(cre) returned true.
    /// </summary>
    protected virtual void Leave(cre element)
    {
    }
}
