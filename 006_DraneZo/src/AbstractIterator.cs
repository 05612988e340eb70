/// <summary>
/// Walks a tree of element and text nodes depth first, letting subclasses react to each of
/// seventy-one element kinds through a pair of overridable hooks. Visit(ElementNode) reads the
/// node's kind once and calls the matching VisitElementNN hook. If that hook returns true, it goes
/// through the children in sibling order, sending element children back into Visit(ElementNode) and
/// text children to Visit(TextNode). After the children, or straight away when the hook returned
/// false, it calls the matching LeaveElementNN hook, so enter and leave calls nest like the tree
/// itself. Every default hook allows descent and does nothing else, so a subclass overrides only
/// the kinds it needs.
/// </summary>
internal abstract class AbstractIterator : IteratorCommons
{
    /// <summary>
    /// Type code that marks a child as an element; such children are handed back to
    /// Visit(ElementNode) for their own dispatch.
    /// </summary>
    private const int ElementNodeType = 1;
    /// <summary>
    /// Type code that marks a child as text; such children go to Visit(TextNode). The child loop
    /// passes over children with any other code without making a call.
    /// </summary>
    private const int TextNodeType = 3;

    /// <summary>
    /// Entry point for one element and its whole subtree; a caller starts a walk by passing the
    /// root here. An override of this method replaces both the kind dispatch and the child loop
    /// unless it calls the base version.
    /// </summary>
    public virtual void Visit(ElementNode node)
    {
        // The kind is read once and kept in a local, so the Leave dispatch below uses the same
        // kind as the Visit dispatch even if a hook changes the node's properties. The explicit
        // cast to IElementNode throws InvalidCastException at run time if the node does not
        // implement that interface.
        NodeKind kind = PropertyAccess.Of((IElementNode)node).Kind;
        // Starts false so that a kind matching none of the constants leaves the subtree unvisited;
        // only a matching hook that returns true turns descent on.
        bool doVisitChildren = false;
        // The comparisons call Equals on each constant in turn and stop at the first match, so at
        // most one Visit hook runs per node. Each branch casts the node to the class paired with
        // its kind. If the kind and the runtime class disagree, that cast throws
        // InvalidCastException before this node's hook runs.
        if (PropertyKeys.NodeKinds.Element01.Equals(kind)) {
            doVisitChildren = VisitElement01((Element01)node);
        } else if (PropertyKeys.NodeKinds.Element02.Equals(kind)) {
            doVisitChildren = VisitElement02((Element02)node);
        } else if (PropertyKeys.NodeKinds.Element03.Equals(kind)) {
            doVisitChildren = VisitElement03((Element03)node);
        } else if (PropertyKeys.NodeKinds.Element04.Equals(kind)) {
            doVisitChildren = VisitElement04((Element04)node);
        } else if (PropertyKeys.NodeKinds.Element05.Equals(kind)) {
            doVisitChildren = VisitElement05((Element05)node);
        } else if (PropertyKeys.NodeKinds.Element06.Equals(kind)) {
            doVisitChildren = VisitElement06((Element06)node);
        } else if (PropertyKeys.NodeKinds.Element07.Equals(kind)) {
            doVisitChildren = VisitElement07((Element07)node);
        } else if (PropertyKeys.NodeKinds.Element08.Equals(kind)) {
            doVisitChildren = VisitElement08((Element08)node);
        } else if (PropertyKeys.NodeKinds.Element09.Equals(kind)) {
            doVisitChildren = VisitElement09((Element09)node);
        } else if (PropertyKeys.NodeKinds.Element10.Equals(kind)) {
            doVisitChildren = VisitElement10((Element10)node);
        } else if (PropertyKeys.NodeKinds.Element11.Equals(kind)) {
            doVisitChildren = VisitElement11((Element11)node);
        } else if (PropertyKeys.NodeKinds.Element12.Equals(kind)) {
            doVisitChildren = VisitElement12((Element12)node);
        } else if (PropertyKeys.NodeKinds.Element13.Equals(kind)) {
            doVisitChildren = VisitElement13((Element13)node);
        } else if (PropertyKeys.NodeKinds.Element14.Equals(kind)) {
            doVisitChildren = VisitElement14((Element14)node);
        } else if (PropertyKeys.NodeKinds.Element15.Equals(kind)) {
            doVisitChildren = VisitElement15((Element15)node);
        } else if (PropertyKeys.NodeKinds.Element16.Equals(kind)) {
            doVisitChildren = VisitElement16((Element16)node);
        } else if (PropertyKeys.NodeKinds.Element17.Equals(kind)) {
            doVisitChildren = VisitElement17((Element17)node);
        } else if (PropertyKeys.NodeKinds.Element18.Equals(kind)) {
            doVisitChildren = VisitElement18((Element18)node);
        } else if (PropertyKeys.NodeKinds.Element19.Equals(kind)) {
            doVisitChildren = VisitElement19((Element19)node);
        } else if (PropertyKeys.NodeKinds.Element20.Equals(kind)) {
            doVisitChildren = VisitElement20((Element20)node);
        } else if (PropertyKeys.NodeKinds.Element21.Equals(kind)) {
            doVisitChildren = VisitElement21((Element21)node);
        } else if (PropertyKeys.NodeKinds.Element22.Equals(kind)) {
            doVisitChildren = VisitElement22((Element22)node);
        } else if (PropertyKeys.NodeKinds.Element23.Equals(kind)) {
            doVisitChildren = VisitElement23((Element23)node);
        } else if (PropertyKeys.NodeKinds.Element24.Equals(kind)) {
            doVisitChildren = VisitElement24((Element24)node);
        } else if (PropertyKeys.NodeKinds.Element25.Equals(kind)) {
            doVisitChildren = VisitElement25((Element25)node);
        } else if (PropertyKeys.NodeKinds.Element26.Equals(kind)) {
            doVisitChildren = VisitElement26((Element26)node);
        } else if (PropertyKeys.NodeKinds.Element27.Equals(kind)) {
            doVisitChildren = VisitElement27((Element27)node);
        } else if (PropertyKeys.NodeKinds.Element28.Equals(kind)) {
            doVisitChildren = VisitElement28((Element28)node);
        } else if (PropertyKeys.NodeKinds.Element29.Equals(kind)) {
            doVisitChildren = VisitElement29((Element29)node);
        } else if (PropertyKeys.NodeKinds.Element30.Equals(kind)) {
            doVisitChildren = VisitElement30((Element30)node);
        } else if (PropertyKeys.NodeKinds.Element31.Equals(kind)) {
            doVisitChildren = VisitElement31((Element31)node);
        } else if (PropertyKeys.NodeKinds.Element32.Equals(kind)) {
            doVisitChildren = VisitElement32((Element32)node);
        } else if (PropertyKeys.NodeKinds.Element33.Equals(kind)) {
            doVisitChildren = VisitElement33((Element33)node);
        } else if (PropertyKeys.NodeKinds.Element34.Equals(kind)) {
            doVisitChildren = VisitElement34((Element34)node);
        } else if (PropertyKeys.NodeKinds.Element35.Equals(kind)) {
            doVisitChildren = VisitElement35((Element35)node);
        } else if (PropertyKeys.NodeKinds.Element36.Equals(kind)) {
            doVisitChildren = VisitElement36((Element36)node);
        } else if (PropertyKeys.NodeKinds.Element37.Equals(kind)) {
            doVisitChildren = VisitElement37((Element37)node);
        } else if (PropertyKeys.NodeKinds.Element38.Equals(kind)) {
            doVisitChildren = VisitElement38((Element38)node);
        } else if (PropertyKeys.NodeKinds.Element39.Equals(kind)) {
            doVisitChildren = VisitElement39((Element39)node);
        } else if (PropertyKeys.NodeKinds.Element40.Equals(kind)) {
            doVisitChildren = VisitElement40((Element40)node);
        } else if (PropertyKeys.NodeKinds.Element41.Equals(kind)) {
            doVisitChildren = VisitElement41((Element41)node);
        } else if (PropertyKeys.NodeKinds.Element42.Equals(kind)) {
            doVisitChildren = VisitElement42((Element42)node);
        } else if (PropertyKeys.NodeKinds.Element43.Equals(kind)) {
            doVisitChildren = VisitElement43((Element43)node);
        } else if (PropertyKeys.NodeKinds.Element44.Equals(kind)) {
            doVisitChildren = VisitElement44((Element44)node);
        } else if (PropertyKeys.NodeKinds.Element45.Equals(kind)) {
            doVisitChildren = VisitElement45((Element45)node);
        } else if (PropertyKeys.NodeKinds.Element46.Equals(kind)) {
            doVisitChildren = VisitElement46((Element46)node);
        } else if (PropertyKeys.NodeKinds.Element47.Equals(kind)) {
            doVisitChildren = VisitElement47((Element47)node);
        } else if (PropertyKeys.NodeKinds.Element48.Equals(kind)) {
            doVisitChildren = VisitElement48((Element48)node);
        } else if (PropertyKeys.NodeKinds.Element49.Equals(kind)) {
            doVisitChildren = VisitElement49((Element49)node);
        } else if (PropertyKeys.NodeKinds.Element50.Equals(kind)) {
            doVisitChildren = VisitElement50((Element50)node);
        } else if (PropertyKeys.NodeKinds.Element51.Equals(kind)) {
            doVisitChildren = VisitElement51((Element51)node);
        } else if (PropertyKeys.NodeKinds.Element52.Equals(kind)) {
            doVisitChildren = VisitElement52((Element52)node);
        } else if (PropertyKeys.NodeKinds.Element53.Equals(kind)) {
            doVisitChildren = VisitElement53((Element53)node);
        } else if (PropertyKeys.NodeKinds.Element54.Equals(kind)) {
            doVisitChildren = VisitElement54((Element54)node);
        } else if (PropertyKeys.NodeKinds.Element55.Equals(kind)) {
            doVisitChildren = VisitElement55((Element55)node);
        } else if (PropertyKeys.NodeKinds.Element56.Equals(kind)) {
            doVisitChildren = VisitElement56((Element56)node);
        } else if (PropertyKeys.NodeKinds.Element57.Equals(kind)) {
            doVisitChildren = VisitElement57((Element57)node);
        } else if (PropertyKeys.NodeKinds.Element58.Equals(kind)) {
            doVisitChildren = VisitElement58((Element58)node);
        } else if (PropertyKeys.NodeKinds.Element59.Equals(kind)) {
            doVisitChildren = VisitElement59((Element59)node);
        } else if (PropertyKeys.NodeKinds.Element60.Equals(kind)) {
            doVisitChildren = VisitElement60((Element60)node);
        } else if (PropertyKeys.NodeKinds.Element61.Equals(kind)) {
            doVisitChildren = VisitElement61((Element61)node);
        } else if (PropertyKeys.NodeKinds.Element62.Equals(kind)) {
            doVisitChildren = VisitElement62((Element62)node);
        } else if (PropertyKeys.NodeKinds.Element63.Equals(kind)) {
            doVisitChildren = VisitElement63((Element63)node);
        } else if (PropertyKeys.NodeKinds.Element64.Equals(kind)) {
            doVisitChildren = VisitElement64((Element64)node);
        } else if (PropertyKeys.NodeKinds.Element65.Equals(kind)) {
            doVisitChildren = VisitElement65((Element65)node);
        } else if (PropertyKeys.NodeKinds.Element66.Equals(kind)) {
            doVisitChildren = VisitElement66((Element66)node);
        } else if (PropertyKeys.NodeKinds.Element67.Equals(kind)) {
            doVisitChildren = VisitElement67((Element67)node);
        } else if (PropertyKeys.NodeKinds.Element68.Equals(kind)) {
            doVisitChildren = VisitElement68((Element68)node);
        } else if (PropertyKeys.NodeKinds.Element69.Equals(kind)) {
            doVisitChildren = VisitElement69((Element69)node);
        } else if (PropertyKeys.NodeKinds.Element70.Equals(kind)) {
            doVisitChildren = VisitElement70((Element70)node);
        } else if (PropertyKeys.NodeKinds.Element71.Equals(kind)) {
            doVisitChildren = VisitElement71((Element71)node);
        }
        // Children are walked only when the hook returned true, but the Leave dispatch below runs
        // either way for a recognised kind. For example, take an Element03 node with an Element07
        // child followed by a text child, where both hooks return true. The calls are
        // VisitElement03, VisitElement07, the Element07 child's own subtree, LeaveElement07,
        // Visit(TextNode), and finally LeaveElement03.
        if (doVisitChildren) {
            // Siblings are taken in order starting at FirstChild. NextSibling is read only after
            // the child's own visit returns, so if a hook detaches or moves that child, the loop
            // carries on from whatever its NextSibling is at that moment. Each nested element adds
            // one recursive call, so stack use grows with nesting depth.
            for (ChildNode child = node.FirstChild; child != null; child = child.NextSibling) {
                // The choice between element and text is made on the numeric type code, not on the
                // runtime class.
                if (child.NodeType == ElementNodeType) {
                    // The soft cast means that a child which reports the element code but is not
                    // an ElementNode is passed over without any call.
                    ElementNode element = child as ElementNode;
                    if (element != null) {
                        Visit(element);
                    }
                } else if (child.NodeType == TextNodeType) {
                    // This is a hard cast: a child that reports the text code but is not a
                    // TextNode throws InvalidCastException. Because Visit(TextNode) is virtual, an
                    // override in the subclass is the one that receives the text.
                    Visit((TextNode)child);
                }
            }
        }
        // The same kind is matched a second time to call the paired Leave hook, which runs after
        // all descendants are finished. Every matched branch returns at once, so one Leave hook
        // runs for a recognised kind and none runs for an unknown kind. A kind added to the first
        // chain has to be added here too, or its Visit hook will run while its Leave hook never
        // does.
        if (PropertyKeys.NodeKinds.Element01.Equals(kind)) {
            // The cast here matches the one made on entry, so it succeeds whenever the entry cast
            // did.
            LeaveElement01((Element01)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element02.Equals(kind)) {
            LeaveElement02((Element02)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element03.Equals(kind)) {
            LeaveElement03((Element03)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element04.Equals(kind)) {
            LeaveElement04((Element04)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element05.Equals(kind)) {
            LeaveElement05((Element05)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element06.Equals(kind)) {
            LeaveElement06((Element06)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element07.Equals(kind)) {
            LeaveElement07((Element07)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element08.Equals(kind)) {
            LeaveElement08((Element08)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element09.Equals(kind)) {
            LeaveElement09((Element09)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element10.Equals(kind)) {
            LeaveElement10((Element10)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element11.Equals(kind)) {
            LeaveElement11((Element11)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element12.Equals(kind)) {
            LeaveElement12((Element12)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element13.Equals(kind)) {
            LeaveElement13((Element13)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element14.Equals(kind)) {
            LeaveElement14((Element14)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element15.Equals(kind)) {
            LeaveElement15((Element15)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element16.Equals(kind)) {
            LeaveElement16((Element16)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element17.Equals(kind)) {
            LeaveElement17((Element17)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element18.Equals(kind)) {
            LeaveElement18((Element18)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element19.Equals(kind)) {
            LeaveElement19((Element19)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element20.Equals(kind)) {
            LeaveElement20((Element20)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element21.Equals(kind)) {
            LeaveElement21((Element21)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element22.Equals(kind)) {
            LeaveElement22((Element22)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element23.Equals(kind)) {
            LeaveElement23((Element23)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element24.Equals(kind)) {
            LeaveElement24((Element24)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element25.Equals(kind)) {
            LeaveElement25((Element25)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element26.Equals(kind)) {
            LeaveElement26((Element26)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element27.Equals(kind)) {
            LeaveElement27((Element27)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element28.Equals(kind)) {
            LeaveElement28((Element28)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element29.Equals(kind)) {
            LeaveElement29((Element29)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element30.Equals(kind)) {
            LeaveElement30((Element30)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element31.Equals(kind)) {
            LeaveElement31((Element31)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element32.Equals(kind)) {
            LeaveElement32((Element32)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element33.Equals(kind)) {
            LeaveElement33((Element33)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element34.Equals(kind)) {
            LeaveElement34((Element34)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element35.Equals(kind)) {
            LeaveElement35((Element35)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element36.Equals(kind)) {
            LeaveElement36((Element36)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element37.Equals(kind)) {
            LeaveElement37((Element37)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element38.Equals(kind)) {
            LeaveElement38((Element38)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element39.Equals(kind)) {
            LeaveElement39((Element39)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element40.Equals(kind)) {
            LeaveElement40((Element40)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element41.Equals(kind)) {
            LeaveElement41((Element41)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element42.Equals(kind)) {
            LeaveElement42((Element42)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element43.Equals(kind)) {
            LeaveElement43((Element43)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element44.Equals(kind)) {
            LeaveElement44((Element44)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element45.Equals(kind)) {
            LeaveElement45((Element45)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element46.Equals(kind)) {
            LeaveElement46((Element46)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element47.Equals(kind)) {
            LeaveElement47((Element47)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element48.Equals(kind)) {
            LeaveElement48((Element48)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element49.Equals(kind)) {
            LeaveElement49((Element49)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element50.Equals(kind)) {
            LeaveElement50((Element50)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element51.Equals(kind)) {
            LeaveElement51((Element51)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element52.Equals(kind)) {
            LeaveElement52((Element52)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element53.Equals(kind)) {
            LeaveElement53((Element53)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element54.Equals(kind)) {
            LeaveElement54((Element54)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element55.Equals(kind)) {
            LeaveElement55((Element55)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element56.Equals(kind)) {
            LeaveElement56((Element56)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element57.Equals(kind)) {
            LeaveElement57((Element57)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element58.Equals(kind)) {
            LeaveElement58((Element58)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element59.Equals(kind)) {
            LeaveElement59((Element59)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element60.Equals(kind)) {
            LeaveElement60((Element60)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element61.Equals(kind)) {
            LeaveElement61((Element61)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element62.Equals(kind)) {
            LeaveElement62((Element62)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element63.Equals(kind)) {
            LeaveElement63((Element63)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element64.Equals(kind)) {
            LeaveElement64((Element64)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element65.Equals(kind)) {
            LeaveElement65((Element65)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element66.Equals(kind)) {
            LeaveElement66((Element66)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element67.Equals(kind)) {
            LeaveElement67((Element67)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element68.Equals(kind)) {
            LeaveElement68((Element68)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element69.Equals(kind)) {
            LeaveElement69((Element69)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element70.Equals(kind)) {
            LeaveElement70((Element70)node);
            return;
        }
        if (PropertyKeys.NodeKinds.Element71.Equals(kind)) {
            // The last branch needs no return because nothing follows it. A kind that gets past
            // this check falls off the end of the method without a Leave call.
            LeaveElement71((Element71)node);
        }
    }
    /// <summary>
    /// Receives each text child of an element whose hook allowed descent. The default ignores text.
    /// Text has no Leave counterpart, and no children are walked below it.
    /// </summary>
    public virtual void Visit(TextNode node)
    {
    }
    /// <summary>
    /// Called on entering an Element01 node, before any of its children. Returning true, as here,
    /// walks the children. An override that returns false skips the whole subtree, but
    /// LeaveElement01 is still called.
    /// </summary>
    protected virtual bool VisitElement01(Element01 node)
    {
        return true;
    }
    /// <summary>
    /// Called after the Element01 node's subtree is finished, or right after VisitElement01 if that
    /// returned false. The default does nothing.
    /// </summary>
    protected virtual void LeaveElement01(Element01 node)
    {
    }
    /// <summary>
    /// Each VisitElementNN hook receives the node already cast to its own class, so an override can
    /// use Element02 members without casting again.
    /// </summary>
    protected virtual bool VisitElement02(Element02 node)
    {
        return true;
    }
    /// <summary>
    /// A subclass that calls this hook directly gets no child walk and no pairing with
    /// VisitElement02. The pairing comes only from going through Visit(ElementNode).
    /// </summary>
    protected virtual void LeaveElement02(Element02 node)
    {
    }
    protected virtual bool VisitElement03(Element03 node)
    {
        return true;
    }
    protected virtual void LeaveElement03(Element03 node)
    {
    }
    /// <summary>
    /// An override can record state here and undo it in LeaveElement04, because the two calls
    /// bracket every Element04 node's descendants on the same instance.
    /// </summary>
    protected virtual bool VisitElement04(Element04 node)
    {
        return true;
    }
    protected virtual void LeaveElement04(Element04 node)
    {
    }
    /// <summary>
    /// The node is the same reference the dispatcher received, so state stored on it here is
    /// visible to the hooks of its children and to LeaveElement05.
    /// </summary>
    protected virtual bool VisitElement05(Element05 node)
    {
        return true;
    }
    protected virtual void LeaveElement05(Element05 node)
    {
    }
    /// <summary>
    /// A LeaveElement06 override cannot assume the children were seen, because this hook may return
    /// false while LeaveElement06 still runs.
    /// </summary>
    protected virtual bool VisitElement06(Element06 node)
    {
        return true;
    }
    protected virtual void LeaveElement06(Element06 node)
    {
    }
    protected virtual bool VisitElement07(Element07 node)
    {
        return true;
    }
    protected virtual void LeaveElement07(Element07 node)
    {
    }
    protected virtual bool VisitElement08(Element08 node)
    {
        return true;
    }
    protected virtual void LeaveElement08(Element08 node)
    {
    }
    protected virtual bool VisitElement09(Element09 node)
    {
        return true;
    }
    protected virtual void LeaveElement09(Element09 node)
    {
    }
    /// <summary>
    /// If an Element10 sits inside another Element10, the calls nest as outer Visit, inner Visit,
    /// inner Leave, outer Leave. Per-kind state kept on a stack therefore stays balanced.
    /// </summary>
    protected virtual bool VisitElement10(Element10 node)
    {
        return true;
    }
    protected virtual void LeaveElement10(Element10 node)
    {
    }
    protected virtual bool VisitElement11(Element11 node)
    {
        return true;
    }
    protected virtual void LeaveElement11(Element11 node)
    {
    }
    protected virtual bool VisitElement12(Element12 node)
    {
        return true;
    }
    protected virtual void LeaveElement12(Element12 node)
    {
    }
    protected virtual bool VisitElement13(Element13 node)
    {
        return true;
    }
    protected virtual void LeaveElement13(Element13 node)
    {
    }
    protected virtual bool VisitElement14(Element14 node)
    {
        return true;
    }
    protected virtual void LeaveElement14(Element14 node)
    {
    }
    /// <summary>
    /// An override that wants to keep the default outcome alongside its own work can return
    /// base.VisitElement15(node), which is always true.
    /// </summary>
    protected virtual bool VisitElement15(Element15 node)
    {
        return true;
    }
    protected virtual void LeaveElement15(Element15 node)
    {
    }
    protected virtual bool VisitElement16(Element16 node)
    {
        return true;
    }
    protected virtual void LeaveElement16(Element16 node)
    {
    }
    protected virtual bool VisitElement17(Element17 node)
    {
        return true;
    }
    protected virtual void LeaveElement17(Element17 node)
    {
    }
    protected virtual bool VisitElement18(Element18 node)
    {
        return true;
    }
    protected virtual void LeaveElement18(Element18 node)
    {
    }
    protected virtual bool VisitElement19(Element19 node)
    {
        return true;
    }
    protected virtual void LeaveElement19(Element19 node)
    {
    }
    /// <summary>
    /// An exception thrown from this hook leaves Visit(ElementNode) at once, because the dispatcher
    /// has no try or finally. LeaveElement20 and the Leave hooks of every enclosing element are
    /// then not called.
    /// </summary>
    protected virtual bool VisitElement20(Element20 node)
    {
        return true;
    }
    protected virtual void LeaveElement20(Element20 node)
    {
    }
    protected virtual bool VisitElement21(Element21 node)
    {
        return true;
    }
    protected virtual void LeaveElement21(Element21 node)
    {
    }
    protected virtual bool VisitElement22(Element22 node)
    {
        return true;
    }
    protected virtual void LeaveElement22(Element22 node)
    {
    }
    protected virtual bool VisitElement23(Element23 node)
    {
        return true;
    }
    protected virtual void LeaveElement23(Element23 node)
    {
    }
    protected virtual bool VisitElement24(Element24 node)
    {
        return true;
    }
    protected virtual void LeaveElement24(Element24 node)
    {
    }
    /// <summary>
    /// Child edits made in this hook are seen by the walk, because FirstChild is read only after
    /// the hook returns. A child inserted here is visited, and a removed one is not.
    /// </summary>
    protected virtual bool VisitElement25(Element25 node)
    {
        return true;
    }
    protected virtual void LeaveElement25(Element25 node)
    {
    }
    protected virtual bool VisitElement26(Element26 node)
    {
        return true;
    }
    protected virtual void LeaveElement26(Element26 node)
    {
    }
    protected virtual bool VisitElement27(Element27 node)
    {
        return true;
    }
    protected virtual void LeaveElement27(Element27 node)
    {
    }
    protected virtual bool VisitElement28(Element28 node)
    {
        return true;
    }
    protected virtual void LeaveElement28(Element28 node)
    {
    }
    protected virtual bool VisitElement29(Element29 node)
    {
        return true;
    }
    protected virtual void LeaveElement29(Element29 node)
    {
    }
    /// <summary>
    /// If this hook changes the node's kind property, dispatch is unaffected: LeaveElement30 is
    /// still chosen from the kind read on entry.
    /// </summary>
    protected virtual bool VisitElement30(Element30 node)
    {
        return true;
    }
    protected virtual void LeaveElement30(Element30 node)
    {
    }
    protected virtual bool VisitElement31(Element31 node)
    {
        return true;
    }
    protected virtual void LeaveElement31(Element31 node)
    {
    }
    protected virtual bool VisitElement32(Element32 node)
    {
        return true;
    }
    protected virtual void LeaveElement32(Element32 node)
    {
    }
    protected virtual bool VisitElement33(Element33 node)
    {
        return true;
    }
    protected virtual void LeaveElement33(Element33 node)
    {
    }
    protected virtual bool VisitElement34(Element34 node)
    {
        return true;
    }
    protected virtual void LeaveElement34(Element34 node)
    {
    }
    protected virtual bool VisitElement35(Element35 node)
    {
        return true;
    }
    protected virtual void LeaveElement35(Element35 node)
    {
    }
    /// <summary>
    /// An override may call Visit(ElementNode) on another node to start a nested walk. That walk
    /// runs on this same instance, so any per-instance state has to tolerate the interleaved calls.
    /// </summary>
    protected virtual bool VisitElement36(Element36 node)
    {
        return true;
    }
    protected virtual void LeaveElement36(Element36 node)
    {
    }
    protected virtual bool VisitElement37(Element37 node)
    {
        return true;
    }
    protected virtual void LeaveElement37(Element37 node)
    {
    }
    protected virtual bool VisitElement38(Element38 node)
    {
        return true;
    }
    protected virtual void LeaveElement38(Element38 node)
    {
    }
    protected virtual bool VisitElement39(Element39 node)
    {
        return true;
    }
    protected virtual void LeaveElement39(Element39 node)
    {
    }
    protected virtual bool VisitElement40(Element40 node)
    {
        return true;
    }
    protected virtual void LeaveElement40(Element40 node)
    {
    }
    protected virtual bool VisitElement41(Element41 node)
    {
        return true;
    }
    protected virtual void LeaveElement41(Element41 node)
    {
    }
    protected virtual bool VisitElement42(Element42 node)
    {
        return true;
    }
    protected virtual void LeaveElement42(Element42 node)
    {
    }
    protected virtual bool VisitElement43(Element43 node)
    {
        return true;
    }
    protected virtual void LeaveElement43(Element43 node)
    {
    }
    protected virtual bool VisitElement44(Element44 node)
    {
        return true;
    }
    protected virtual void LeaveElement44(Element44 node)
    {
    }
    /// <summary>
    /// Returning false here also suppresses Visit(TextNode) for the Element45 node's direct text
    /// children, because text is reached only through the child loop.
    /// </summary>
    protected virtual bool VisitElement45(Element45 node)
    {
        return true;
    }
    protected virtual void LeaveElement45(Element45 node)
    {
    }
    protected virtual bool VisitElement46(Element46 node)
    {
        return true;
    }
    protected virtual void LeaveElement46(Element46 node)
    {
    }
    protected virtual bool VisitElement47(Element47 node)
    {
        return true;
    }
    protected virtual void LeaveElement47(Element47 node)
    {
    }
    protected virtual bool VisitElement48(Element48 node)
    {
        return true;
    }
    protected virtual void LeaveElement48(Element48 node)
    {
    }
    protected virtual bool VisitElement49(Element49 node)
    {
        return true;
    }
    protected virtual void LeaveElement49(Element49 node)
    {
    }
    protected virtual bool VisitElement50(Element50 node)
    {
        return true;
    }
    protected virtual void LeaveElement50(Element50 node)
    {
    }
    /// <summary>
    /// An override must use the override keyword. A method with the same name that is declared
    /// without it hides this one, and the dispatcher keeps calling this default.
    /// </summary>
    protected virtual bool VisitElement51(Element51 node)
    {
        return true;
    }
    protected virtual void LeaveElement51(Element51 node)
    {
    }
    protected virtual bool VisitElement52(Element52 node)
    {
        return true;
    }
    protected virtual void LeaveElement52(Element52 node)
    {
    }
    protected virtual bool VisitElement53(Element53 node)
    {
        return true;
    }
    protected virtual void LeaveElement53(Element53 node)
    {
    }
    protected virtual bool VisitElement54(Element54 node)
    {
        return true;
    }
    protected virtual void LeaveElement54(Element54 node)
    {
    }
    protected virtual bool VisitElement55(Element55 node)
    {
        return true;
    }
    /// <summary>
    /// Leave hooks fire bottom-up. For an Element55 inside an Element60 inside an Element65, the
    /// order is LeaveElement55, then LeaveElement60, then LeaveElement65.
    /// </summary>
    protected virtual void LeaveElement55(Element55 node)
    {
    }
    protected virtual bool VisitElement56(Element56 node)
    {
        return true;
    }
    protected virtual void LeaveElement56(Element56 node)
    {
    }
    protected virtual bool VisitElement57(Element57 node)
    {
        return true;
    }
    protected virtual void LeaveElement57(Element57 node)
    {
    }
    protected virtual bool VisitElement58(Element58 node)
    {
        return true;
    }
    protected virtual void LeaveElement58(Element58 node)
    {
    }
    protected virtual bool VisitElement59(Element59 node)
    {
        return true;
    }
    protected virtual void LeaveElement59(Element59 node)
    {
    }
    protected virtual bool VisitElement60(Element60 node)
    {
        return true;
    }
    protected virtual void LeaveElement60(Element60 node)
    {
    }
    protected virtual bool VisitElement61(Element61 node)
    {
        return true;
    }
    protected virtual void LeaveElement61(Element61 node)
    {
    }
    /// <summary>
    /// When the root handed to Visit(ElementNode) is an Element62 and this hook returns false, the
    /// whole walk consists of this call and LeaveElement62.
    /// </summary>
    protected virtual bool VisitElement62(Element62 node)
    {
        return true;
    }
    protected virtual void LeaveElement62(Element62 node)
    {
    }
    protected virtual bool VisitElement63(Element63 node)
    {
        return true;
    }
    protected virtual void LeaveElement63(Element63 node)
    {
    }
    protected virtual bool VisitElement64(Element64 node)
    {
        return true;
    }
    protected virtual void LeaveElement64(Element64 node)
    {
    }
    protected virtual bool VisitElement65(Element65 node)
    {
        return true;
    }
    protected virtual void LeaveElement65(Element65 node)
    {
    }
    protected virtual bool VisitElement66(Element66 node)
    {
        return true;
    }
    protected virtual void LeaveElement66(Element66 node)
    {
    }
    protected virtual bool VisitElement67(Element67 node)
    {
        return true;
    }
    protected virtual void LeaveElement67(Element67 node)
    {
    }
    protected virtual bool VisitElement68(Element68 node)
    {
        return true;
    }
    protected virtual void LeaveElement68(Element68 node)
    {
    }
    /// <summary>
    /// Called once per Element69 node reached in a walk. Nodes under an ancestor whose hook
    /// returned false are never reached.
    /// </summary>
    protected virtual bool VisitElement69(Element69 node)
    {
        return true;
    }
    protected virtual void LeaveElement69(Element69 node)
    {
    }
    protected virtual bool VisitElement70(Element70 node)
    {
        return true;
    }
    protected virtual void LeaveElement70(Element70 node)
    {
    }
    /// <summary>
    /// Element71 is checked last in both dispatch chains. Reaching this hook costs seventy-one
    /// Equals calls, and reaching LeaveElement71 costs seventy-one more.
    /// </summary>
    protected virtual bool VisitElement71(Element71 node)
    {
        return true;
    }
    /// <summary>
    /// Like every other Leave hook, this runs even when VisitElement71 returned false. When the
    /// root is an Element71, it is the last call of the walk.
    /// </summary>
    protected virtual void LeaveElement71(Element71 node)
    {
    }
}
