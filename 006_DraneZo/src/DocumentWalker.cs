/// <summary>
/// Walks an element tree depth first and gives a subclass two hooks for each element: CanEnter
/// before the element's children and OnLeave after them, both overloaded by element type. VisitNode
/// reads the element's kind once through lvz.ddcs and finds the first matching hcb.hcd constant in
/// an if chain. It casts the element to the type paired with that constant and calls that type's
/// CanEnter, whose result decides whether the children are walked. Element children that are
/// SvgElement instances recurse into VisitNode, and text children go to VisitText, in sibling
/// order. A second chain, with the same kinds and types in the same order, then calls the matching
/// OnLeave. Every default CanEnter returns true and every default OnLeave and VisitText does
/// nothing, so a subclass overrides only the hooks it needs; the class declares no fields.
/// </summary>
internal abstract class DocumentWalker : PathSegmentVisitor {
    /// <summary>
    /// Visits one element and its whole entered subtree before returning, so the call stack grows
    /// one VisitNode frame per nesting level. For an element whose kind is hcb.hcd.cegk, the order
    /// is CanEnter(bjt), then each child's complete visit, then OnLeave(bjt).
    /// </summary>
    public virtual void VisitNode(SvgElement element) {
        // The kind is read once, before any child is visited, and the leave chain further down
        // tests this same local value rather than reading the kind again.
        fkk kind = lvz.ddcs((DomElement)element).bsvt;
        // Stays false when the kind equals none of the constants below. Such an element then has
        // no CanEnter call, its children are not walked, and because the leave chain has the same
        // constants, it gets no OnLeave call either.
        bool visitChildren = false;
        // The branches are tested top to bottom with Equals, and the first match wins. Once one
        // branch runs, the later constants are not compared, so a value equal to two constants
        // reaches only the earlier branch.
        if (hcb.hcd.ceci.Equals(kind)) {
            // Casting through object turns the conversion into a run-time check. If the instance
            // is not a cbg, an InvalidCastException is thrown here before any hook runs. The
            // static type of the cast is what picks the CanEnter overload at compile time.
            visitChildren = CanEnter((cbg)(object)element);
        } else if (hcb.hcd.cegj.Equals(kind)) {
            visitChildren = CanEnter((afm)(object)element);
        } else if (hcb.hcd.cegk.Equals(kind)) {
            visitChildren = CanEnter((bjt)(object)element);
        } else if (hcb.hcd.cegl.Equals(kind)) {
            visitChildren = CanEnter((aawq)(object)element);
        } else if (hcb.hcd.cegm.Equals(kind)) {
            visitChildren = CanEnter((aauq)(object)element);
        } else if (hcb.hcd.cegn.Equals(kind)) {
            visitChildren = CanEnter((lgs)(object)element);
        } else if (hcb.hcd.cego.Equals(kind)) {
            visitChildren = CanEnter((atv)(object)element);
        } else if (hcb.hcd.cegp.Equals(kind)) {
            visitChildren = CanEnter((awh)(object)element);
        } else if (hcb.hcd.cegq.Equals(kind)) {
            visitChildren = CanEnter((ufq)(object)element);
        } else if (hcb.hcd.cegr.Equals(kind)) {
            visitChildren = CanEnter((upx)(object)element);
        } else if (hcb.hcd.cegs.Equals(kind)) {
            visitChildren = CanEnter((ngk)(object)element);
        } else if (hcb.hcd.cegt.Equals(kind)) {
            visitChildren = CanEnter((knn)(object)element);
        } else if (hcb.hcd.cegu.Equals(kind)) {
            visitChildren = CanEnter((bzs)(object)element);
        } else if (hcb.hcd.cegv.Equals(kind)) {
            visitChildren = CanEnter((psj)(object)element);
        } else if (hcb.hcd.cegw.Equals(kind)) {
            visitChildren = CanEnter((wib)(object)element);
        } else if (hcb.hcd.cegx.Equals(kind)) {
            visitChildren = CanEnter((rxc)(object)element);
        } else if (hcb.hcd.cegy.Equals(kind)) {
            visitChildren = CanEnter((aaei)(object)element);
        } else if (hcb.hcd.cegz.Equals(kind)) {
            visitChildren = CanEnter((llt)(object)element);
        } else if (hcb.hcd.ceha.Equals(kind)) {
            visitChildren = CanEnter((aawh)(object)element);
        } else if (hcb.hcd.cehb.Equals(kind)) {
            visitChildren = CanEnter((wha)(object)element);
        } else if (hcb.hcd.cehc.Equals(kind)) {
            visitChildren = CanEnter((fyi)(object)element);
        } else if (hcb.hcd.cehd.Equals(kind)) {
            visitChildren = CanEnter((arj)(object)element);
        } else if (hcb.hcd.cehe.Equals(kind)) {
            visitChildren = CanEnter((lls)(object)element);
        } else if (hcb.hcd.cehf.Equals(kind)) {
            visitChildren = CanEnter((hyi)(object)element);
        } else if (hcb.hcd.cehg.Equals(kind)) {
            visitChildren = CanEnter((kwe)(object)element);
        } else if (hcb.hcd.cehh.Equals(kind)) {
            visitChildren = CanEnter((euf)(object)element);
        } else if (hcb.hcd.cehi.Equals(kind)) {
            visitChildren = CanEnter((aqi)(object)element);
        } else if (hcb.hcd.cehj.Equals(kind)) {
            visitChildren = CanEnter((kwf)(object)element);
        } else if (hcb.hcd.cehk.Equals(kind)) {
            // Reaches the FeMorphologyElement overload. As in every branch, the instance handed to
            // the hook is the same element VisitNode received, only viewed through a narrower
            // type.
            visitChildren = CanEnter((FeMorphologyElement)(object)element);
        } else if (hcb.hcd.cehl.Equals(kind)) {
            visitChildren = CanEnter((hly)(object)element);
        } else if (hcb.hcd.cehm.Equals(kind)) {
            visitChildren = CanEnter((wia)(object)element);
        } else if (hcb.hcd.cehn.Equals(kind)) {
            visitChildren = CanEnter((vmt)(object)element);
        } else if (hcb.hcd.ceho.Equals(kind)) {
            visitChildren = CanEnter((wvl)(object)element);
        } else if (hcb.hcd.cehp.Equals(kind)) {
            visitChildren = CanEnter((hae)(object)element);
        } else if (hcb.hcd.cehq.Equals(kind)) {
            visitChildren = CanEnter((jvr)(object)element);
        } else if (hcb.hcd.cehr.Equals(kind)) {
            visitChildren = CanEnter((abpb)(object)element);
        } else if (hcb.hcd.cehs.Equals(kind)) {
            visitChildren = CanEnter((jdg)(object)element);
        } else if (hcb.hcd.ceht.Equals(kind)) {
            visitChildren = CanEnter((smt)(object)element);
        } else if (hcb.hcd.cefi.Equals(kind)) {
            visitChildren = CanEnter((iwu)(object)element);
        } else if (hcb.hcd.cehu.Equals(kind)) {
            visitChildren = CanEnter((tsf)(object)element);
        } else if (hcb.hcd.cehv.Equals(kind)) {
            visitChildren = CanEnter((biq)(object)element);
        } else if (hcb.hcd.cehw.Equals(kind)) {
            visitChildren = CanEnter((rdg)(object)element);
        } else if (hcb.hcd.cehx.Equals(kind)) {
            visitChildren = CanEnter((dgh)(object)element);
        } else if (hcb.hcd.cehy.Equals(kind)) {
            visitChildren = CanEnter((oof)(object)element);
        } else if (hcb.hcd.cehz.Equals(kind)) {
            visitChildren = CanEnter((oqq)(object)element);
        } else if (hcb.hcd.ceia.Equals(kind)) {
            // Kind hcb.hcd.ceia maps to ContextBase. Both this chain and the leave chain cast to
            // that same type, so the CanEnter and OnLeave overrides for it see the same instance.
            visitChildren = CanEnter((ContextBase)(object)element);
        } else if (hcb.hcd.ceib.Equals(kind)) {
            visitChildren = CanEnter((wsf)(object)element);
        } else if (hcb.hcd.ceic.Equals(kind)) {
            visitChildren = CanEnter((lso)(object)element);
        } else if (hcb.hcd.ceid.Equals(kind)) {
            visitChildren = CanEnter((uye)(object)element);
        } else if (hcb.hcd.ceie.Equals(kind)) {
            visitChildren = CanEnter((efp)(object)element);
        } else if (hcb.hcd.ceif.Equals(kind)) {
            visitChildren = CanEnter((RectElement)(object)element);
        } else if (hcb.hcd.ceez.Equals(kind)) {
            visitChildren = CanEnter((ijo)(object)element);
        } else if (hcb.hcd.ceig.Equals(kind)) {
            visitChildren = CanEnter((ldo)(object)element);
        } else if (hcb.hcd.ceih.Equals(kind)) {
            visitChildren = CanEnter((lsn)(object)element);
        } else if (hcb.hcd.cebf.Equals(kind)) {
            visitChildren = CanEnter((aauv)(object)element);
        } else if (hcb.hcd.cefn.Equals(kind)) {
            visitChildren = CanEnter((jvt)(object)element);
        } else if (hcb.hcd.ceii.Equals(kind)) {
            visitChildren = CanEnter((ejl)(object)element);
        } else if (hcb.hcd.ceij.Equals(kind)) {
            visitChildren = CanEnter((ygj)(object)element);
        } else if (hcb.hcd.ceik.Equals(kind)) {
            visitChildren = CanEnter((ibg)(object)element);
        } else if (hcb.hcd.ceil.Equals(kind)) {
            visitChildren = CanEnter((zwg)(object)element);
        } else if (hcb.hcd.cebb.Equals(kind)) {
            visitChildren = CanEnter((izy)(object)element);
        } else if (hcb.hcd.ceim.Equals(kind)) {
            visitChildren = CanEnter((aaus)(object)element);
        } else if (hcb.hcd.cein.Equals(kind)) {
            visitChildren = CanEnter((tzl)(object)element);
        } else if (hcb.hcd.ceio.Equals(kind)) {
            // The last kind tested. An element that fails every comparison up to here falls out of
            // the chain with visitChildren still false.
            visitChildren = CanEnter((prj)(object)element);
        }
        // A false result from CanEnter skips only this loop; the leave chain below still runs. For
        // example, if CanEnter(bjt) returns false for an element with one element child and one
        // text child, neither child is visited, but OnLeave(bjt) is still called.
        if (visitChildren) {
            // Walks the direct children in sibling order. NextSibling is read only after the
            // current child's whole visit has returned. The loop ends when it reaches null, so an
            // element with no children goes straight to the leave chain.
            for (EvaluationContext2 child = element.FirstChild; child != null; child = child.NextSibling) {
                // Dispatches on the DOM node type codes 1 (element) and 3 (text). Nodes with any
                // other code are passed over without a call.
                if (child.NodeType == 1) {
                    // The as-conversion yields null for an element node that is not an SvgElement.
                    // Such a node is skipped together with its whole subtree, because VisitNode is
                    // never called for it.
                    SvgElement childElement = (object)child as SvgElement;
                    if (childElement != null) {
                        // A recursive call that returns only after the child's own CanEnter,
                        // descendants and OnLeave are done. Each element's OnLeave therefore comes
                        // after the OnLeave of all its entered descendants.
                        VisitNode(childElement);
                    }
                } else if (child.NodeType == 3) {
                    // This is a hard cast, unlike the as-conversion used for elements. A type-3
                    // node that is not an ojk throws InvalidCastException instead of being
                    // skipped.
                    VisitText((ojk)(object)child);
                }
            }
        }
        // Mirrors the first chain constant for constant and type for type. The early return after
        // each match means at most one OnLeave runs per element.
        if (hcb.hcd.ceci.Equals(kind)) {
            OnLeave((cbg)(object)element);
            // Without this return the chain would go on comparing the kind against the remaining
            // constants, even though only one branch can match before the first one that does.
            return;
        }
        if (hcb.hcd.cegj.Equals(kind)) {
            OnLeave((afm)(object)element);
            return;
        }
        if (hcb.hcd.cegk.Equals(kind)) {
            OnLeave((bjt)(object)element);
            return;
        }
        if (hcb.hcd.cegl.Equals(kind)) {
            OnLeave((aawq)(object)element);
            return;
        }
        if (hcb.hcd.cegm.Equals(kind)) {
            OnLeave((aauq)(object)element);
            return;
        }
        if (hcb.hcd.cegn.Equals(kind)) {
            OnLeave((lgs)(object)element);
            return;
        }
        if (hcb.hcd.cego.Equals(kind)) {
            OnLeave((atv)(object)element);
            return;
        }
        if (hcb.hcd.cegp.Equals(kind)) {
            OnLeave((awh)(object)element);
            return;
        }
        if (hcb.hcd.cegq.Equals(kind)) {
            OnLeave((ufq)(object)element);
            return;
        }
        if (hcb.hcd.cegr.Equals(kind)) {
            OnLeave((upx)(object)element);
            return;
        }
        if (hcb.hcd.cegs.Equals(kind)) {
            OnLeave((ngk)(object)element);
            return;
        }
        if (hcb.hcd.cegt.Equals(kind)) {
            OnLeave((knn)(object)element);
            return;
        }
        if (hcb.hcd.cegu.Equals(kind)) {
            OnLeave((bzs)(object)element);
            return;
        }
        if (hcb.hcd.cegv.Equals(kind)) {
            OnLeave((psj)(object)element);
            return;
        }
        if (hcb.hcd.cegw.Equals(kind)) {
            OnLeave((wib)(object)element);
            return;
        }
        if (hcb.hcd.cegx.Equals(kind)) {
            OnLeave((rxc)(object)element);
            return;
        }
        if (hcb.hcd.cegy.Equals(kind)) {
            OnLeave((aaei)(object)element);
            return;
        }
        if (hcb.hcd.cegz.Equals(kind)) {
            OnLeave((llt)(object)element);
            return;
        }
        if (hcb.hcd.ceha.Equals(kind)) {
            OnLeave((aawh)(object)element);
            return;
        }
        if (hcb.hcd.cehb.Equals(kind)) {
            OnLeave((wha)(object)element);
            return;
        }
        if (hcb.hcd.cehc.Equals(kind)) {
            OnLeave((fyi)(object)element);
            return;
        }
        if (hcb.hcd.cehd.Equals(kind)) {
            OnLeave((arj)(object)element);
            return;
        }
        if (hcb.hcd.cehe.Equals(kind)) {
            OnLeave((lls)(object)element);
            return;
        }
        if (hcb.hcd.cehf.Equals(kind)) {
            OnLeave((hyi)(object)element);
            return;
        }
        if (hcb.hcd.cehg.Equals(kind)) {
            OnLeave((kwe)(object)element);
            return;
        }
        if (hcb.hcd.cehh.Equals(kind)) {
            OnLeave((euf)(object)element);
            return;
        }
        if (hcb.hcd.cehi.Equals(kind)) {
            OnLeave((aqi)(object)element);
            return;
        }
        if (hcb.hcd.cehj.Equals(kind)) {
            OnLeave((kwf)(object)element);
            return;
        }
        if (hcb.hcd.cehk.Equals(kind)) {
            OnLeave((FeMorphologyElement)(object)element);
            return;
        }
        if (hcb.hcd.cehl.Equals(kind)) {
            OnLeave((hly)(object)element);
            return;
        }
        if (hcb.hcd.cehm.Equals(kind)) {
            OnLeave((wia)(object)element);
            return;
        }
        if (hcb.hcd.cehn.Equals(kind)) {
            OnLeave((vmt)(object)element);
            return;
        }
        if (hcb.hcd.ceho.Equals(kind)) {
            OnLeave((wvl)(object)element);
            return;
        }
        if (hcb.hcd.cehp.Equals(kind)) {
            OnLeave((hae)(object)element);
            return;
        }
        if (hcb.hcd.cehq.Equals(kind)) {
            OnLeave((jvr)(object)element);
            return;
        }
        if (hcb.hcd.cehr.Equals(kind)) {
            OnLeave((abpb)(object)element);
            return;
        }
        if (hcb.hcd.cehs.Equals(kind)) {
            OnLeave((jdg)(object)element);
            return;
        }
        if (hcb.hcd.ceht.Equals(kind)) {
            OnLeave((smt)(object)element);
            return;
        }
        if (hcb.hcd.cefi.Equals(kind)) {
            OnLeave((iwu)(object)element);
            return;
        }
        if (hcb.hcd.cehu.Equals(kind)) {
            OnLeave((tsf)(object)element);
            return;
        }
        if (hcb.hcd.cehv.Equals(kind)) {
            OnLeave((biq)(object)element);
            return;
        }
        if (hcb.hcd.cehw.Equals(kind)) {
            OnLeave((rdg)(object)element);
            return;
        }
        if (hcb.hcd.cehx.Equals(kind)) {
            OnLeave((dgh)(object)element);
            return;
        }
        if (hcb.hcd.cehy.Equals(kind)) {
            OnLeave((oof)(object)element);
            return;
        }
        if (hcb.hcd.cehz.Equals(kind)) {
            OnLeave((oqq)(object)element);
            return;
        }
        if (hcb.hcd.ceia.Equals(kind)) {
            OnLeave((ContextBase)(object)element);
            return;
        }
        if (hcb.hcd.ceib.Equals(kind)) {
            OnLeave((wsf)(object)element);
            return;
        }
        if (hcb.hcd.ceic.Equals(kind)) {
            OnLeave((lso)(object)element);
            return;
        }
        if (hcb.hcd.ceid.Equals(kind)) {
            OnLeave((uye)(object)element);
            return;
        }
        if (hcb.hcd.ceie.Equals(kind)) {
            OnLeave((efp)(object)element);
            return;
        }
        if (hcb.hcd.ceif.Equals(kind)) {
            OnLeave((RectElement)(object)element);
            return;
        }
        if (hcb.hcd.ceez.Equals(kind)) {
            OnLeave((ijo)(object)element);
            return;
        }
        if (hcb.hcd.ceig.Equals(kind)) {
            OnLeave((ldo)(object)element);
            return;
        }
        if (hcb.hcd.ceih.Equals(kind)) {
            OnLeave((lsn)(object)element);
            return;
        }
        if (hcb.hcd.cebf.Equals(kind)) {
            OnLeave((aauv)(object)element);
            return;
        }
        if (hcb.hcd.cefn.Equals(kind)) {
            OnLeave((jvt)(object)element);
            return;
        }
        if (hcb.hcd.ceii.Equals(kind)) {
            OnLeave((ejl)(object)element);
            return;
        }
        if (hcb.hcd.ceij.Equals(kind)) {
            OnLeave((ygj)(object)element);
            return;
        }
        if (hcb.hcd.ceik.Equals(kind)) {
            OnLeave((ibg)(object)element);
            return;
        }
        if (hcb.hcd.ceil.Equals(kind)) {
            OnLeave((zwg)(object)element);
            return;
        }
        if (hcb.hcd.cebb.Equals(kind)) {
            OnLeave((izy)(object)element);
            return;
        }
        if (hcb.hcd.ceim.Equals(kind)) {
            OnLeave((aaus)(object)element);
            return;
        }
        if (hcb.hcd.cein.Equals(kind)) {
            OnLeave((tzl)(object)element);
            return;
        }
        // The final branch needs no return, because the method ends right after it.
        if (hcb.hcd.ceio.Equals(kind)) {
            OnLeave((prj)(object)element);
        }
    }
    /// <summary>
    /// Called only for text children of an element whose CanEnter returned true. A text node passed
    /// directly to VisitNode is never routed here, and the default ignores text.
    /// </summary>
    public virtual void VisitText(ojk node) {
    }
    /// <summary>
    /// Reached when the kind equals hcb.hcd.cegs. Returning true walks the children. An override
    /// returning false prunes only the subtree, since OnLeave(ngk) still runs for the same element.
    /// </summary>
    protected virtual bool CanEnter(ngk element) {
        return true;
    }
    /// <summary>
    /// Runs after the ngk element's children, or right after CanEnter when that returned false. An
    /// override can therefore assume every entered descendant has already had its OnLeave.
    /// </summary>
    protected virtual void OnLeave(ngk element) {
    }
    /// <summary>
    /// Reached for kind hcb.hcd.cegt. An override can return a decision that depends on the
    /// element, for example entering some knn instances and pruning others.
    /// </summary>
    protected virtual bool CanEnter(knn element) {
        return true;
    }
    protected virtual void OnLeave(knn element) {
    }
    protected virtual bool CanEnter(bzs element) {
        return true;
    }
    protected virtual void OnLeave(bzs element) {
    }
    protected virtual bool CanEnter(psj element) {
        return true;
    }
    protected virtual void OnLeave(psj element) {
    }
    protected virtual bool CanEnter(wib element) {
        return true;
    }
    protected virtual void OnLeave(wib element) {
    }
    protected virtual bool CanEnter(rxc element) {
        return true;
    }
    protected virtual void OnLeave(rxc element) {
    }
    protected virtual bool CanEnter(aaei element) {
        return true;
    }
    protected virtual void OnLeave(aaei element) {
    }
    protected virtual bool CanEnter(llt element) {
        return true;
    }
    protected virtual void OnLeave(llt element) {
    }
    protected virtual bool CanEnter(aawh element) {
        return true;
    }
    protected virtual void OnLeave(aawh element) {
    }
    protected virtual bool CanEnter(wha element) {
        return true;
    }
    protected virtual void OnLeave(wha element) {
    }
    /// <summary>
    /// Kind hcb.hcd.cehc leads here. Whatever this returns, the fyi element itself has already been
    /// reported, because this call is the report for it.
    /// </summary>
    protected virtual bool CanEnter(fyi element) {
        return true;
    }
    protected virtual void OnLeave(fyi element) {
    }
    protected virtual bool CanEnter(arj element) {
        return true;
    }
    protected virtual void OnLeave(arj element) {
    }
    protected virtual bool CanEnter(lls element) {
        return true;
    }
    protected virtual void OnLeave(lls element) {
    }
    protected virtual bool CanEnter(hyi element) {
        return true;
    }
    protected virtual void OnLeave(hyi element) {
    }
    protected virtual bool CanEnter(kwe element) {
        return true;
    }
    protected virtual void OnLeave(kwe element) {
    }
    protected virtual bool CanEnter(euf element) {
        return true;
    }
    protected virtual void OnLeave(euf element) {
    }
    protected virtual bool CanEnter(aqi element) {
        return true;
    }
    protected virtual void OnLeave(aqi element) {
    }
    protected virtual bool CanEnter(kwf element) {
        return true;
    }
    protected virtual void OnLeave(kwf element) {
    }
    /// <summary>
    /// Reached for kind hcb.hcd.cehk. Pruning here stops recursion only below this element; its
    /// siblings are still visited by the parent's loop.
    /// </summary>
    protected virtual bool CanEnter(FeMorphologyElement element) {
        return true;
    }
    /// <summary>
    /// Paired with the CanEnter above through the same kind, hcb.hcd.cehk. An override that keeps
    /// per-element state can rely on this running after CanEnter for the same instance, with only
    /// descendant calls in between.
    /// </summary>
    protected virtual void OnLeave(FeMorphologyElement element) {
    }
    protected virtual bool CanEnter(hly element) {
        return true;
    }
    protected virtual void OnLeave(hly element) {
    }
    protected virtual bool CanEnter(wia element) {
        return true;
    }
    protected virtual void OnLeave(wia element) {
    }
    protected virtual bool CanEnter(vmt element) {
        return true;
    }
    protected virtual void OnLeave(vmt element) {
    }
    protected virtual bool CanEnter(wvl element) {
        return true;
    }
    protected virtual void OnLeave(wvl element) {
    }
    protected virtual bool CanEnter(hae element) {
        return true;
    }
    protected virtual void OnLeave(hae element) {
    }
    protected virtual bool CanEnter(jvr element) {
        return true;
    }
    protected virtual void OnLeave(jvr element) {
    }
    /// <summary>
    /// hcb.hcd.ceci is the first constant VisitNode compares, so a kind equal to it never reaches
    /// any later comparison.
    /// </summary>
    protected virtual bool CanEnter(cbg element) {
        return true;
    }
    /// <summary>
    /// For a cbg element, this is the last hook called before VisitNode returns to its caller.
    /// </summary>
    protected virtual void OnLeave(cbg element) {
    }
    protected virtual bool CanEnter(afm element) {
        return true;
    }
    protected virtual void OnLeave(afm element) {
    }
    protected virtual bool CanEnter(bjt element) {
        return true;
    }
    protected virtual void OnLeave(bjt element) {
    }
    protected virtual bool CanEnter(aawq element) {
        return true;
    }
    protected virtual void OnLeave(aawq element) {
    }
    protected virtual bool CanEnter(vem element) {
        return true;
    }
    protected virtual void OnLeave(vem element) {
    }
    protected virtual bool CanEnter(aauq element) {
        return true;
    }
    protected virtual void OnLeave(aauq element) {
    }
    protected virtual bool CanEnter(lgs element) {
        return true;
    }
    protected virtual void OnLeave(lgs element) {
    }
    protected virtual bool CanEnter(ynw element) {
        return true;
    }
    protected virtual void OnLeave(ynw element) {
    }
    protected virtual bool CanEnter(atv element) {
        return true;
    }
    protected virtual void OnLeave(atv element) {
    }
    protected virtual bool CanEnter(awh element) {
        return true;
    }
    protected virtual void OnLeave(awh element) {
    }
    /// <summary>
    /// Reached for kind hcb.hcd.cegq. Returning false also keeps text children of the ufq element
    /// from reaching VisitText.
    /// </summary>
    protected virtual bool CanEnter(ufq element) {
        return true;
    }
    protected virtual void OnLeave(ufq element) {
    }
    protected virtual bool CanEnter(upx element) {
        return true;
    }
    protected virtual void OnLeave(upx element) {
    }
    protected virtual bool CanEnter(abpb element) {
        return true;
    }
    protected virtual void OnLeave(abpb element) {
    }
    protected virtual bool CanEnter(jdg element) {
        return true;
    }
    protected virtual void OnLeave(jdg element) {
    }
    protected virtual bool CanEnter(smt element) {
        return true;
    }
    protected virtual void OnLeave(smt element) {
    }
    protected virtual bool CanEnter(SvgElementBase element) {
        return true;
    }
    protected virtual void OnLeave(SvgElementBase element) {
    }
    protected virtual bool CanEnter(axt element) {
        return true;
    }
    protected virtual void OnLeave(axt element) {
    }
    protected virtual bool CanEnter(vpi element) {
        return true;
    }
    protected virtual void OnLeave(vpi element) {
    }
    protected virtual bool CanEnter(iwu element) {
        return true;
    }
    protected virtual void OnLeave(iwu element) {
    }
    protected virtual bool CanEnter(biq element) {
        return true;
    }
    protected virtual void OnLeave(biq element) {
    }
    protected virtual bool CanEnter(tsf element) {
        return true;
    }
    protected virtual void OnLeave(tsf element) {
    }
    protected virtual bool CanEnter(rdg element) {
        return true;
    }
    protected virtual void OnLeave(rdg element) {
    }
    protected virtual bool CanEnter(dgh element) {
        return true;
    }
    protected virtual void OnLeave(dgh element) {
    }
    protected virtual bool CanEnter(oof element) {
        return true;
    }
    protected virtual void OnLeave(oof element) {
    }
    protected virtual bool CanEnter(oqq element) {
        return true;
    }
    protected virtual void OnLeave(oqq element) {
    }
    /// <summary>
    /// Kind hcb.hcd.ceia maps here. Entry is allowed by default, so a subclass that overrides
    /// nothing walks every ContextBase subtree.
    /// </summary>
    protected virtual bool CanEnter(ContextBase element) {
        return true;
    }
    /// <summary>
    /// Called even when the CanEnter for ContextBase returned false, so cleanup placed here runs
    /// for pruned elements as well.
    /// </summary>
    protected virtual void OnLeave(ContextBase element) {
    }
    protected virtual bool CanEnter(wsf element) {
        return true;
    }
    protected virtual void OnLeave(wsf element) {
    }
    protected virtual bool CanEnter(lso element) {
        return true;
    }
    protected virtual void OnLeave(lso element) {
    }
    protected virtual bool CanEnter(uye element) {
        return true;
    }
    protected virtual void OnLeave(uye element) {
    }
    protected virtual bool CanEnter(efp element) {
        return true;
    }
    protected virtual void OnLeave(efp element) {
    }
    /// <summary>
    /// Reached for kind hcb.hcd.ceif. Its children are walked like any other element's: SvgElement
    /// children recurse and text children go to VisitText.
    /// </summary>
    protected virtual bool CanEnter(RectElement element) {
        return true;
    }
    /// <summary>
    /// RectElement's leave hook. Returning from it ends the VisitNode call, because the leave chain
    /// returns right after the match.
    /// </summary>
    protected virtual void OnLeave(RectElement element) {
    }
    protected virtual bool CanEnter(ijo element) {
        return true;
    }
    protected virtual void OnLeave(ijo element) {
    }
    protected virtual bool CanEnter(ldo element) {
        return true;
    }
    protected virtual void OnLeave(ldo element) {
    }
    protected virtual bool CanEnter(lsn element) {
        return true;
    }
    protected virtual void OnLeave(lsn element) {
    }
    protected virtual bool CanEnter(aauv element) {
        return true;
    }
    protected virtual void OnLeave(aauv element) {
    }
    protected virtual bool CanEnter(jvt element) {
        return true;
    }
    protected virtual void OnLeave(jvt element) {
    }
    /// <summary>
    /// Kind hcb.hcd.ceii leads here. The same element instance is later passed to OnLeave(ejl).
    /// </summary>
    protected virtual bool CanEnter(ejl element) {
        return true;
    }
    protected virtual void OnLeave(ejl element) {
    }
    protected virtual bool CanEnter(ygj element) {
        return true;
    }
    protected virtual void OnLeave(ygj element) {
    }
    protected virtual bool CanEnter(kty element) {
        return true;
    }
    protected virtual void OnLeave(kty element) {
    }
    protected virtual bool CanEnter(ibg element) {
        return true;
    }
    protected virtual void OnLeave(ibg element) {
    }
    protected virtual bool CanEnter(zwg element) {
        return true;
    }
    protected virtual void OnLeave(zwg element) {
    }
    protected virtual bool CanEnter(pqo element) {
        return true;
    }
    protected virtual void OnLeave(pqo element) {
    }
    protected virtual bool CanEnter(izy element) {
        return true;
    }
    protected virtual void OnLeave(izy element) {
    }
    /// <summary>
    /// Kind hcb.hcd.ceim leads here. Like every CanEnter, this runs before any of the element's
    /// children are looked at.
    /// </summary>
    protected virtual bool CanEnter(aaus element) {
        return true;
    }
    protected virtual void OnLeave(aaus element) {
    }
    /// <summary>
    /// Reached for kind hcb.hcd.cein, the second-to-last constant in both chains.
    /// </summary>
    protected virtual bool CanEnter(tzl element) {
        return true;
    }
    protected virtual void OnLeave(tzl element) {
    }
    /// <summary>
    /// Reached for kind hcb.hcd.ceio, the last constant VisitNode tests. Elements whose kind
    /// matches none of the chain's constants never get here; they get no hook calls at all.
    /// </summary>
    protected virtual bool CanEnter(prj element) {
        return true;
    }
    /// <summary>
    /// The prj leave hook is the final branch of the leave chain, and the method ends right after
    /// it runs.
    /// </summary>
    protected virtual void OnLeave(prj element) {
    }
}
