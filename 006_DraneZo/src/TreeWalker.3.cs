/// <summary>
/// Walks an element tree depth-first, calling a pair of overridable hooks around each element whose
/// kind it recognizes. Walk looks up the element's name once and finds the first equal entry in a
/// fixed chain of comparisons against NodeKinds.sxs. It casts the element to that kind's node type
/// and calls the kind's Enter hook, whose Boolean result decides whether the children are walked.
/// Element children recurse through Walk, text children go to the text overload (empty by default),
/// and then the matching Leave hook runs. All default Enter hooks return true and all default Leave
/// hooks are empty, and the class declares no fields besides two constants.
/// </summary>
internal abstract class TreeWalker
    : NodeVisitorBase
{
    /// <summary>
    /// Compared with each child's NodeType in the child loop; a child with this value is walked as
    /// an element, and only if it is also an ElementNode3.
    /// </summary>
    private const int ElementNodeType = 1;
    /// <summary>
    /// Children with this NodeType go to the text overload of Walk; a child whose NodeType is
    /// neither this nor ElementNodeType is passed over with no call at all.
    /// </summary>
    private const int TextNodeType = 3;

    /// <summary>
    /// Visits each element in pre-order and post-order in one pass: for a root with children A and
    /// B, the order is the root's Enter hook, the whole walk of A, the whole walk of B, then the
    /// root's Leave hook. Recursion depth equals the element depth of the tree, so deep trees use
    /// call stack in proportion. An exception from a hook or a cast below this element ends the
    /// walk there without calling this element's Leave hook.
    /// </summary>
    public virtual void Walk(ElementNode3 element)
    {
        // The name is computed once and kept in a local, and the Enter and Leave chains below test
        // it against the same 64 kinds in the same order, so an element reaches the Leave hook
        // paired with the Enter hook it got.
        ElementName name = ElementLookup.cngs((AttributeContext)element).bsmj;
        // Stays false when no kind matches; an unrecognized element then gets no hooks, and none
        // of its descendants are visited, even ones whose own names would match a kind.
        bool visitChildren = false;
        // The chain is if/else, so only the first kind equal to the name fires, and a kind listed
        // later that compared equal to the same name would never be reached. Each branch casts the
        // element to its hook's parameter type, and that cast throws InvalidCastException when the
        // name matches but the object is of another type.
        if (NodeKinds.sxs.fauv.Equals(name))
        {
            visitChildren = EnterComment((CommentNode)element);
        }
        else if (NodeKinds.sxs.fayw.Equals(name))
        {
            visitChildren = EnterDocumentType((DocumentTypeNode)element);
        }
        else if (NodeKinds.sxs.fayx.Equals(name))
        {
            visitChildren = EnterEntity((EntityNode)element);
        }
        else if (NodeKinds.sxs.fayy.Equals(name))
        {
            visitChildren = EnterProcessingInstruction((ProcessingInstructionNode)element);
        }
        else if (NodeKinds.sxs.fayz.Equals(name))
        {
            visitChildren = EnterCdata((SvgCircleElement)element);
        }
        else if (NodeKinds.sxs.faza.Equals(name))
        {
            visitChildren = EnterNamespace((NamespaceNode)element);
        }
        else if (NodeKinds.sxs.fazb.Equals(name))
        {
            visitChildren = EnterDeclaration((DeclarationNode2)element);
        }
        else if (NodeKinds.sxs.fazc.Equals(name))
        {
            visitChildren = EnterScript((ScriptNode2)element);
        }
        else if (NodeKinds.sxs.fazd.Equals(name))
        {
            visitChildren = EnterStyle((StyleNode)element);
        }
        else if (NodeKinds.sxs.faze.Equals(name))
        {
            visitChildren = EnterForm((FormNode)element);
        }
        else if (NodeKinds.sxs.fazf.Equals(name))
        {
            visitChildren = EnterTable((TableNode)element);
        }
        else if (NodeKinds.sxs.fazg.Equals(name))
        {
            visitChildren = EnterRow((RowNode)element);
        }
        else if (NodeKinds.sxs.fazh.Equals(name))
        {
            visitChildren = EnterCell((CellNode)element);
        }
        else if (NodeKinds.sxs.fazi.Equals(name))
        {
            visitChildren = EnterList((ListNode)element);
        }
        else if (NodeKinds.sxs.fazj.Equals(name))
        {
            visitChildren = EnterItem((ItemNode)element);
        }
        else if (NodeKinds.sxs.fazk.Equals(name))
        {
            visitChildren = EnterLink((LinkNode)element);
        }
        else if (NodeKinds.sxs.fazl.Equals(name))
        {
            visitChildren = EnterImage((SvgDisplacementMapElement)element);
        }
        else if (NodeKinds.sxs.fazm.Equals(name))
        {
            visitChildren = EnterFrame((FrameNode)element);
        }
        else if (NodeKinds.sxs.fazn.Equals(name))
        {
            visitChildren = EnterInput((InputNode)element);
        }
        else if (NodeKinds.sxs.fazo.Equals(name))
        {
            visitChildren = EnterButton((ButtonNode)element);
        }
        else if (NodeKinds.sxs.fazp.Equals(name))
        {
            visitChildren = EnterSelect((SelectNode)element);
        }
        else if (NodeKinds.sxs.fazq.Equals(name))
        {
            visitChildren = EnterOption((OptionNode)element);
        }
        else if (NodeKinds.sxs.fazr.Equals(name))
        {
            visitChildren = EnterTextarea((TextareaNode)element);
        }
        else if (NodeKinds.sxs.fazs.Equals(name))
        {
            visitChildren = EnterLabel((LabelNode2)element);
        }
        else if (NodeKinds.sxs.fazt.Equals(name))
        {
            visitChildren = EnterFieldset((FieldsetNode)element);
        }
        else if (NodeKinds.sxs.fazu.Equals(name))
        {
            visitChildren = EnterLegend((LegendNode)element);
        }
        else if (NodeKinds.sxs.fazv.Equals(name))
        {
            visitChildren = EnterMeta((SVGFEMergeElement)element);
        }
        else if (NodeKinds.sxs.fazw.Equals(name))
        {
            visitChildren = EnterHead((HeadNode)element);
        }
        else if (NodeKinds.sxs.fazx.Equals(name))
        {
            visitChildren = EnterTitle((TitleNode)element);
        }
        else if (NodeKinds.sxs.fazy.Equals(name))
        {
            visitChildren = EnterBody((BodyNode)element);
        }
        else if (NodeKinds.sxs.fazz.Equals(name))
        {
            visitChildren = EnterParagraph((ParagraphNode)element);
        }
        else if (NodeKinds.sxs.fbaa.Equals(name))
        {
            visitChildren = EnterHeading((HeadingNode)element);
        }
        else if (NodeKinds.sxs.fbab.Equals(name))
        {
            visitChildren = EnterListItem((ListItemNode)element);
        }
        else if (NodeKinds.sxs.fbac.Equals(name))
        {
            visitChildren = EnterQuote((QuoteNode)element);
        }
        else if (NodeKinds.sxs.fbad.Equals(name))
        {
            visitChildren = EnterPreformatted((PreformattedNode)element);
        }
        else if (NodeKinds.sxs.fbae.Equals(name))
        {
            visitChildren = EnterDivision((DivisionNode)element);
        }
        else if (NodeKinds.sxs.fbaf.Equals(name))
        {
            visitChildren = EnterSpan((SpanNode)element);
        }
        else if (NodeKinds.sxs.fbag.Equals(name))
        {
            visitChildren = EnterEmphasis((EmphasisNode)element);
        }
        else if (NodeKinds.sxs.faxv.Equals(name))
        {
            visitChildren = EnterStrong((StrongNode)element);
        }
        else if (NodeKinds.sxs.fbah.Equals(name))
        {
            visitChildren = EnterCode((SvgLineElement)element);
        }
        else if (NodeKinds.sxs.fbai.Equals(name))
        {
            visitChildren = EnterAnchor((AnchorNode)element);
        }
        else if (NodeKinds.sxs.fbaj.Equals(name))
        {
            visitChildren = EnterScriptBlock((ScriptBlockNode)element);
        }
        else if (NodeKinds.sxs.fbak.Equals(name))
        {
            visitChildren = EnterObject((ObjectNode)element);
        }
        else if (NodeKinds.sxs.fbal.Equals(name))
        {
            visitChildren = EnterEmbed((EmbedNode)element);
        }
        else if (NodeKinds.sxs.fbam.Equals(name))
        {
            visitChildren = EnterMap((MapNode)element);
        }
        else if (NodeKinds.sxs.fban.Equals(name))
        {
            visitChildren = EnterArea((AreaNode)element);
        }
        else if (NodeKinds.sxs.fbao.Equals(name))
        {
            visitChildren = EnterTime((TimeNode)element);
        }
        else if (NodeKinds.sxs.fbap.Equals(name))
        {
            visitChildren = EnterProgress((ProgressNode)element);
        }
        else if (NodeKinds.sxs.fbaq.Equals(name))
        {
            visitChildren = EnterMeter((MeterNode)element);
        }
        else if (NodeKinds.sxs.fbar.Equals(name))
        {
            visitChildren = EnterOutput((OutputNode)element);
        }
        else if (NodeKinds.sxs.fbas.Equals(name))
        {
            visitChildren = EnterDetails((DetailsNode)element);
        }
        else if (NodeKinds.sxs.faxm.Equals(name))
        {
            visitChildren = EnterSummary((SummaryNode)element);
        }
        else if (NodeKinds.sxs.fbat.Equals(name))
        {
            visitChildren = EnterDialog((DialogNode)element);
        }
        else if (NodeKinds.sxs.fbau.Equals(name))
        {
            visitChildren = EnterMenu((MenuNode)element);
        }
        else if (NodeKinds.sxs.fats.Equals(name))
        {
            visitChildren = EnterTemplate((TemplateNode)element);
        }
        else if (NodeKinds.sxs.faya.Equals(name))
        {
            visitChildren = EnterSlot((SlotNode)element);
        }
        else if (NodeKinds.sxs.fbav.Equals(name))
        {
            visitChildren = EnterCanvas((CanvasNode)element);
        }
        else if (NodeKinds.sxs.fbaw.Equals(name))
        {
            visitChildren = EnterVideo((VideoNode)element);
        }
        else if (NodeKinds.sxs.fbax.Equals(name))
        {
            visitChildren = EnterSource((SourceNode)element);
        }
        else if (NodeKinds.sxs.fbay.Equals(name))
        {
            visitChildren = EnterTrack((TrackNode)element);
        }
        else if (NodeKinds.sxs.fato.Equals(name))
        {
            visitChildren = EnterImport((ImportNode2)element);
        }
        else if (NodeKinds.sxs.fbaz.Equals(name))
        {
            visitChildren = EnterInclude((IncludeNode)element);
        }
        else if (NodeKinds.sxs.fbba.Equals(name))
        {
            visitChildren = EnterScope((ScopeNode)element);
        }
        else if (NodeKinds.sxs.fbbb.Equals(name))
        {
            visitChildren = EnterRuby((RubyNode)element);
        }
        // Checked only after the Enter hook has returned, so a hook that returns false prunes the
        // subtree. For example, an element equal to fazf whose EnterTable override returns false
        // has none of its children walked, yet LeaveTable still runs in the second chain.
        if (visitChildren)
        {
            // Iterates by sibling links, not over a collection. NextSibling is read only after the
            // current child's subtree has been walked, so if a hook detaches or moves that child,
            // the loop continues from wherever its NextSibling then points. A null link ends the
            // loop, and an element with no FirstChild runs zero iterations.
            for (SourceItem child = element.FirstChild; child != null; child = child.NextSibling)
            {
                if (child.NodeType == ElementNodeType)
                {
                    // The as-cast yields null instead of throwing, so a node that reports the
                    // element type code but is not an ElementNode3 is skipped together with its
                    // whole subtree.
                    ElementNode3 childElement = child as ElementNode3;
                    if (childElement != null)
                    {
                        // Calls back through the virtual Walk, so a subclass override of Walk
                        // applies at every level of the tree, not just at the root.
                        Walk(childElement);
                    }
                }
                else if (child.NodeType == TextNodeType)
                {
                    // Unlike the element branch, this is a direct cast: a node reporting the text
                    // code that is not a TextNode3 throws InvalidCastException and stops the walk.
                    Walk((TextNode3)child);
                }
            }
        }
        // Runs whether or not the children were visited, but only for elements that matched a kind
        // above. The comparisons are repeated rather than the earlier branch being remembered, so
        // each recognized element pays for the chain twice. The element is cast again, so the
        // Leave hook receives the same object the Enter hook did.
        if (NodeKinds.sxs.fauv.Equals(name))
        {
            LeaveComment((CommentNode)element);
        }
        else if (NodeKinds.sxs.fayw.Equals(name))
        {
            LeaveDocumentType((DocumentTypeNode)element);
        }
        else if (NodeKinds.sxs.fayx.Equals(name))
        {
            LeaveEntity((EntityNode)element);
        }
        else if (NodeKinds.sxs.fayy.Equals(name))
        {
            LeaveProcessingInstruction((ProcessingInstructionNode)element);
        }
        else if (NodeKinds.sxs.fayz.Equals(name))
        {
            LeaveCdata((SvgCircleElement)element);
        }
        else if (NodeKinds.sxs.faza.Equals(name))
        {
            LeaveNamespace((NamespaceNode)element);
        }
        else if (NodeKinds.sxs.fazb.Equals(name))
        {
            LeaveDeclaration((DeclarationNode2)element);
        }
        else if (NodeKinds.sxs.fazc.Equals(name))
        {
            LeaveScript((ScriptNode2)element);
        }
        else if (NodeKinds.sxs.fazd.Equals(name))
        {
            LeaveStyle((StyleNode)element);
        }
        else if (NodeKinds.sxs.faze.Equals(name))
        {
            LeaveForm((FormNode)element);
        }
        else if (NodeKinds.sxs.fazf.Equals(name))
        {
            LeaveTable((TableNode)element);
        }
        else if (NodeKinds.sxs.fazg.Equals(name))
        {
            LeaveRow((RowNode)element);
        }
        else if (NodeKinds.sxs.fazh.Equals(name))
        {
            LeaveCell((CellNode)element);
        }
        else if (NodeKinds.sxs.fazi.Equals(name))
        {
            LeaveList((ListNode)element);
        }
        else if (NodeKinds.sxs.fazj.Equals(name))
        {
            LeaveItem((ItemNode)element);
        }
        else if (NodeKinds.sxs.fazk.Equals(name))
        {
            LeaveLink((LinkNode)element);
        }
        else if (NodeKinds.sxs.fazl.Equals(name))
        {
            LeaveImage((SvgDisplacementMapElement)element);
        }
        else if (NodeKinds.sxs.fazm.Equals(name))
        {
            LeaveFrame((FrameNode)element);
        }
        else if (NodeKinds.sxs.fazn.Equals(name))
        {
            LeaveInput((InputNode)element);
        }
        else if (NodeKinds.sxs.fazo.Equals(name))
        {
            LeaveButton((ButtonNode)element);
        }
        else if (NodeKinds.sxs.fazp.Equals(name))
        {
            LeaveSelect((SelectNode)element);
        }
        else if (NodeKinds.sxs.fazq.Equals(name))
        {
            LeaveOption((OptionNode)element);
        }
        else if (NodeKinds.sxs.fazr.Equals(name))
        {
            LeaveTextarea((TextareaNode)element);
        }
        else if (NodeKinds.sxs.fazs.Equals(name))
        {
            LeaveLabel((LabelNode2)element);
        }
        else if (NodeKinds.sxs.fazt.Equals(name))
        {
            LeaveFieldset((FieldsetNode)element);
        }
        else if (NodeKinds.sxs.fazu.Equals(name))
        {
            LeaveLegend((LegendNode)element);
        }
        else if (NodeKinds.sxs.fazv.Equals(name))
        {
            LeaveMeta((SVGFEMergeElement)element);
        }
        else if (NodeKinds.sxs.fazw.Equals(name))
        {
            LeaveHead((HeadNode)element);
        }
        else if (NodeKinds.sxs.fazx.Equals(name))
        {
            LeaveTitle((TitleNode)element);
        }
        else if (NodeKinds.sxs.fazy.Equals(name))
        {
            LeaveBody((BodyNode)element);
        }
        else if (NodeKinds.sxs.fazz.Equals(name))
        {
            LeaveParagraph((ParagraphNode)element);
        }
        else if (NodeKinds.sxs.fbaa.Equals(name))
        {
            LeaveHeading((HeadingNode)element);
        }
        else if (NodeKinds.sxs.fbab.Equals(name))
        {
            LeaveListItem((ListItemNode)element);
        }
        else if (NodeKinds.sxs.fbac.Equals(name))
        {
            LeaveQuote((QuoteNode)element);
        }
        else if (NodeKinds.sxs.fbad.Equals(name))
        {
            LeavePreformatted((PreformattedNode)element);
        }
        else if (NodeKinds.sxs.fbae.Equals(name))
        {
            LeaveDivision((DivisionNode)element);
        }
        else if (NodeKinds.sxs.fbaf.Equals(name))
        {
            LeaveSpan((SpanNode)element);
        }
        else if (NodeKinds.sxs.fbag.Equals(name))
        {
            LeaveEmphasis((EmphasisNode)element);
        }
        else if (NodeKinds.sxs.faxv.Equals(name))
        {
            LeaveStrong((StrongNode)element);
        }
        else if (NodeKinds.sxs.fbah.Equals(name))
        {
            LeaveCode((SvgLineElement)element);
        }
        else if (NodeKinds.sxs.fbai.Equals(name))
        {
            LeaveAnchor((AnchorNode)element);
        }
        else if (NodeKinds.sxs.fbaj.Equals(name))
        {
            LeaveScriptBlock((ScriptBlockNode)element);
        }
        else if (NodeKinds.sxs.fbak.Equals(name))
        {
            LeaveObject((ObjectNode)element);
        }
        else if (NodeKinds.sxs.fbal.Equals(name))
        {
            LeaveEmbed((EmbedNode)element);
        }
        else if (NodeKinds.sxs.fbam.Equals(name))
        {
            LeaveMap((MapNode)element);
        }
        else if (NodeKinds.sxs.fban.Equals(name))
        {
            LeaveArea((AreaNode)element);
        }
        else if (NodeKinds.sxs.fbao.Equals(name))
        {
            LeaveTime((TimeNode)element);
        }
        else if (NodeKinds.sxs.fbap.Equals(name))
        {
            LeaveProgress((ProgressNode)element);
        }
        else if (NodeKinds.sxs.fbaq.Equals(name))
        {
            LeaveMeter((MeterNode)element);
        }
        else if (NodeKinds.sxs.fbar.Equals(name))
        {
            LeaveOutput((OutputNode)element);
        }
        else if (NodeKinds.sxs.fbas.Equals(name))
        {
            LeaveDetails((DetailsNode)element);
        }
        else if (NodeKinds.sxs.faxm.Equals(name))
        {
            LeaveSummary((SummaryNode)element);
        }
        else if (NodeKinds.sxs.fbat.Equals(name))
        {
            LeaveDialog((DialogNode)element);
        }
        else if (NodeKinds.sxs.fbau.Equals(name))
        {
            LeaveMenu((MenuNode)element);
        }
        else if (NodeKinds.sxs.fats.Equals(name))
        {
            LeaveTemplate((TemplateNode)element);
        }
        else if (NodeKinds.sxs.faya.Equals(name))
        {
            LeaveSlot((SlotNode)element);
        }
        else if (NodeKinds.sxs.fbav.Equals(name))
        {
            LeaveCanvas((CanvasNode)element);
        }
        else if (NodeKinds.sxs.fbaw.Equals(name))
        {
            LeaveVideo((VideoNode)element);
        }
        else if (NodeKinds.sxs.fbax.Equals(name))
        {
            LeaveSource((SourceNode)element);
        }
        else if (NodeKinds.sxs.fbay.Equals(name))
        {
            LeaveTrack((TrackNode)element);
        }
        else if (NodeKinds.sxs.fato.Equals(name))
        {
            LeaveImport((ImportNode2)element);
        }
        else if (NodeKinds.sxs.fbaz.Equals(name))
        {
            LeaveInclude((IncludeNode)element);
        }
        else if (NodeKinds.sxs.fbba.Equals(name))
        {
            LeaveScope((ScopeNode)element);
        }
        else if (NodeKinds.sxs.fbbb.Equals(name))
        {
            LeaveRuby((RubyNode)element);
        }
    }

    /// <summary>
    /// Receives each child whose NodeType is TextNodeType under an element whose Enter hook
    /// returned true. The default does nothing, so text is ignored unless a subclass overrides
    /// this.
    /// </summary>
    public virtual void Walk(TextNode3 text)
    {
    }

    /// <summary>
    /// Returning true keeps the walk descending into the node's children. An override that returns
    /// false skips them, while Walk still calls LeaveTable afterwards.
    /// </summary>
    protected virtual bool EnterTable(TableNode node)
    {
        return true;
    }

    /// <summary>
    /// Called after the table's children have been walked, or straight after EnterTable when that
    /// returned false; the default does nothing.
    /// </summary>
    protected virtual void LeaveTable(TableNode node)
    {
    }

    /// <summary>
    /// Rows under a table whose EnterTable returned false are never reached, because Walk makes no
    /// other pass over that table's descendants.
    /// </summary>
    protected virtual bool EnterRow(RowNode node)
    {
        return true;
    }

    protected virtual void LeaveRow(RowNode node)
    {
    }

    /// <summary>
    /// Reached for a cell only when the Enter hooks of all recognized ancestors returned true,
    /// since a single false higher up stops descent.
    /// </summary>
    protected virtual bool EnterCell(CellNode node)
    {
        return true;
    }

    protected virtual void LeaveCell(CellNode node)
    {
    }

    protected virtual bool EnterList(ListNode node)
    {
        return true;
    }

    protected virtual void LeaveList(ListNode node)
    {
    }

    /// <summary>
    /// Enter hooks run before any child is visited, so state set here is in place while the item's
    /// descendants are walked and can be undone in LeaveItem.
    /// </summary>
    protected virtual bool EnterItem(ItemNode node)
    {
        return true;
    }

    protected virtual void LeaveItem(ItemNode node)
    {
    }

    protected virtual bool EnterLink(LinkNode node)
    {
        return true;
    }

    protected virtual void LeaveLink(LinkNode node)
    {
    }

    /// <summary>
    /// The parameter type must match the cast Walk performs in its fazl branches. Changing it means
    /// changing both that cast and the one in the Leave chain, or the calls no longer compile.
    /// </summary>
    protected virtual bool EnterImage(SvgDisplacementMapElement node)
    {
        return true;
    }

    protected virtual void LeaveImage(SvgDisplacementMapElement node)
    {
    }

    protected virtual bool EnterFrame(FrameNode node)
    {
        return true;
    }

    protected virtual void LeaveFrame(FrameNode node)
    {
    }

    /// <summary>
    /// Keeps the default of true even for elements that may have no children. With no FirstChild
    /// the child loop does nothing, and LeaveInput follows immediately.
    /// </summary>
    protected virtual bool EnterInput(InputNode node)
    {
        return true;
    }

    protected virtual void LeaveInput(InputNode node)
    {
    }

    protected virtual bool EnterButton(ButtonNode node)
    {
        return true;
    }

    protected virtual void LeaveButton(ButtonNode node)
    {
    }

    protected virtual bool EnterSelect(SelectNode node)
    {
        return true;
    }

    protected virtual void LeaveSelect(SelectNode node)
    {
    }

    /// <summary>
    /// Reached for options only when every recognized enclosing element, such as a select, let the
    /// walk descend. A false from EnterSelect hides its options from this hook.
    /// </summary>
    protected virtual bool EnterOption(OptionNode node)
    {
        return true;
    }

    protected virtual void LeaveOption(OptionNode node)
    {
    }

    protected virtual bool EnterTextarea(TextareaNode node)
    {
        return true;
    }

    protected virtual void LeaveTextarea(TextareaNode node)
    {
    }

    protected virtual bool EnterLabel(LabelNode2 node)
    {
        return true;
    }

    protected virtual void LeaveLabel(LabelNode2 node)
    {
    }

    protected virtual bool EnterFieldset(FieldsetNode node)
    {
        return true;
    }

    protected virtual void LeaveFieldset(FieldsetNode node)
    {
    }

    protected virtual bool EnterLegend(LegendNode node)
    {
        return true;
    }

    protected virtual void LeaveLegend(LegendNode node)
    {
    }

    protected virtual bool EnterMeta(SVGFEMergeElement node)
    {
        return true;
    }

    protected virtual void LeaveMeta(SVGFEMergeElement node)
    {
    }

    /// <summary>
    /// Returning false here skips the head's children, including any title elements, so overrides
    /// of EnterTitle are not reached for them.
    /// </summary>
    protected virtual bool EnterHead(HeadNode node)
    {
        return true;
    }

    protected virtual void LeaveHead(HeadNode node)
    {
    }

    protected virtual bool EnterTitle(TitleNode node)
    {
        return true;
    }

    protected virtual void LeaveTitle(TitleNode node)
    {
    }

    /// <summary>
    /// Returning false prunes everything below the body element in one step, since Walk has no
    /// other route to those descendants.
    /// </summary>
    protected virtual bool EnterBody(BodyNode node)
    {
        return true;
    }

    /// <summary>
    /// Runs after every body descendant that was walked has had both of its hooks called, so
    /// anything gathered during the body walk is complete here.
    /// </summary>
    protected virtual void LeaveBody(BodyNode node)
    {
    }

    protected virtual bool EnterParagraph(ParagraphNode node)
    {
        return true;
    }

    protected virtual void LeaveParagraph(ParagraphNode node)
    {
    }

    protected virtual bool EnterHeading(HeadingNode node)
    {
        return true;
    }

    protected virtual void LeaveHeading(HeadingNode node)
    {
    }

    protected virtual bool EnterListItem(ListItemNode node)
    {
        return true;
    }

    protected virtual void LeaveListItem(ListItemNode node)
    {
    }

    protected virtual bool EnterQuote(QuoteNode node)
    {
        return true;
    }

    protected virtual void LeaveQuote(QuoteNode node)
    {
    }

    protected virtual bool EnterPreformatted(PreformattedNode node)
    {
        return true;
    }

    protected virtual void LeavePreformatted(PreformattedNode node)
    {
    }

    /// <summary>
    /// Its kind is the first one tested in both of Walk's chains, so a name equal to fauv is never
    /// compared against any later kind.
    /// </summary>
    protected virtual bool EnterComment(CommentNode node)
    {
        return true;
    }

    protected virtual void LeaveComment(CommentNode node)
    {
    }

    /// <summary>
    /// Receives the node already cast by Walk; for a mismatched object the cast to DocumentTypeNode
    /// fails in Walk, before this hook is entered.
    /// </summary>
    protected virtual bool EnterDocumentType(DocumentTypeNode node)
    {
        return true;
    }

    protected virtual void LeaveDocumentType(DocumentTypeNode node)
    {
    }

    protected virtual bool EnterEntity(EntityNode node)
    {
        return true;
    }

    protected virtual void LeaveEntity(EntityNode node)
    {
    }

    protected virtual bool EnterProcessingInstruction(ProcessingInstructionNode node)
    {
        return true;
    }

    protected virtual void LeaveProcessingInstruction(ProcessingInstructionNode node)
    {
    }

    protected virtual bool EnterCustom(CustomNode node)
    {
        return true;
    }

    protected virtual void LeaveCustom(CustomNode node)
    {
    }

    /// <summary>
    /// Receives the type Walk casts to in the fayz branches. Both of those casts and this parameter
    /// type have to change together.
    /// </summary>
    protected virtual bool EnterCdata(SvgCircleElement node)
    {
        return true;
    }

    protected virtual void LeaveCdata(SvgCircleElement node)
    {
    }

    protected virtual bool EnterNamespace(NamespaceNode node)
    {
        return true;
    }

    protected virtual void LeaveNamespace(NamespaceNode node)
    {
    }

    protected virtual bool EnterContent(ContentNode node)
    {
        return true;
    }

    protected virtual void LeaveContent(ContentNode node)
    {
    }

    protected virtual bool EnterDeclaration(DeclarationNode2 node)
    {
        return true;
    }

    protected virtual void LeaveDeclaration(DeclarationNode2 node)
    {
    }

    /// <summary>
    /// LeaveScript receives the same object, because Walk casts the same element reference again
    /// rather than storing the result of the first cast.
    /// </summary>
    protected virtual bool EnterScript(ScriptNode2 node)
    {
        return true;
    }

    protected virtual void LeaveScript(ScriptNode2 node)
    {
    }

    protected virtual bool EnterStyle(StyleNode node)
    {
        return true;
    }

    protected virtual void LeaveStyle(StyleNode node)
    {
    }

    /// <summary>
    /// Overrides that keep per-form state can rely on strict nesting. Each call Walk makes here is
    /// followed by exactly one LeaveForm for the same node before the parent's Leave hook runs,
    /// unless an exception interrupts the walk.
    /// </summary>
    protected virtual bool EnterForm(FormNode node)
    {
        return true;
    }

    protected virtual void LeaveForm(FormNode node)
    {
    }

    protected virtual bool EnterDivision(DivisionNode node)
    {
        return true;
    }

    protected virtual void LeaveDivision(DivisionNode node)
    {
    }

    protected virtual bool EnterSpan(SpanNode node)
    {
        return true;
    }

    protected virtual void LeaveSpan(SpanNode node)
    {
    }

    protected virtual bool EnterEmphasis(EmphasisNode node)
    {
        return true;
    }

    protected virtual void LeaveEmphasis(EmphasisNode node)
    {
    }

    protected virtual bool EnterNote(NoteNode node)
    {
        return true;
    }

    protected virtual void LeaveNote(NoteNode node)
    {
    }

    protected virtual bool EnterWarning(WarningNode node)
    {
        return true;
    }

    protected virtual void LeaveWarning(WarningNode node)
    {
    }

    protected virtual bool EnterHint(HintNode node)
    {
        return true;
    }

    protected virtual void LeaveHint(HintNode node)
    {
    }

    protected virtual bool EnterStrong(StrongNode node)
    {
        return true;
    }

    protected virtual void LeaveStrong(StrongNode node)
    {
    }

    /// <summary>
    /// Walk reads the element's FirstChild only after this returns, so children an override adds or
    /// removes here change what gets visited next.
    /// </summary>
    protected virtual bool EnterAnchor(AnchorNode node)
    {
        return true;
    }

    protected virtual void LeaveAnchor(AnchorNode node)
    {
    }

    protected virtual bool EnterCode(SvgLineElement node)
    {
        return true;
    }

    protected virtual void LeaveCode(SvgLineElement node)
    {
    }

    protected virtual bool EnterScriptBlock(ScriptBlockNode node)
    {
        return true;
    }

    protected virtual void LeaveScriptBlock(ScriptBlockNode node)
    {
    }

    protected virtual bool EnterObject(ObjectNode node)
    {
        return true;
    }

    protected virtual void LeaveObject(ObjectNode node)
    {
    }

    protected virtual bool EnterEmbed(EmbedNode node)
    {
        return true;
    }

    protected virtual void LeaveEmbed(EmbedNode node)
    {
    }

    /// <summary>
    /// Area elements inside a map are reached through the same child loop, so returning false here
    /// also suppresses EnterArea and LeaveArea for them.
    /// </summary>
    protected virtual bool EnterMap(MapNode node)
    {
        return true;
    }

    protected virtual void LeaveMap(MapNode node)
    {
    }

    protected virtual bool EnterArea(AreaNode node)
    {
        return true;
    }

    protected virtual void LeaveArea(AreaNode node)
    {
    }

    protected virtual bool EnterTime(TimeNode node)
    {
        return true;
    }

    protected virtual void LeaveTime(TimeNode node)
    {
    }

    protected virtual bool EnterProgress(ProgressNode node)
    {
        return true;
    }

    protected virtual void LeaveProgress(ProgressNode node)
    {
    }

    protected virtual bool EnterMeter(MeterNode node)
    {
        return true;
    }

    protected virtual void LeaveMeter(MeterNode node)
    {
    }

    protected virtual bool EnterOutput(OutputNode node)
    {
        return true;
    }

    protected virtual void LeaveOutput(OutputNode node)
    {
    }

    /// <summary>
    /// Its summary child is walked only if this returns true, since a false result skips every
    /// child of the details element.
    /// </summary>
    protected virtual bool EnterDetails(DetailsNode node)
    {
        return true;
    }

    protected virtual void LeaveDetails(DetailsNode node)
    {
    }

    protected virtual bool EnterSummary(SummaryNode node)
    {
        return true;
    }

    protected virtual void LeaveSummary(SummaryNode node)
    {
    }

    protected virtual bool EnterDialog(DialogNode node)
    {
        return true;
    }

    protected virtual void LeaveDialog(DialogNode node)
    {
    }

    protected virtual bool EnterMenu(MenuNode node)
    {
        return true;
    }

    protected virtual void LeaveMenu(MenuNode node)
    {
    }

    protected virtual bool EnterTemplate(TemplateNode node)
    {
        return true;
    }

    protected virtual void LeaveTemplate(TemplateNode node)
    {
    }

    protected virtual bool EnterSlot(SlotNode node)
    {
        return true;
    }

    protected virtual void LeaveSlot(SlotNode node)
    {
    }

    /// <summary>
    /// Keeps the default of true; Walk then visits whatever children the canvas element has in the
    /// tree, in sibling order.
    /// </summary>
    protected virtual bool EnterCanvas(CanvasNode node)
    {
        return true;
    }

    protected virtual void LeaveCanvas(CanvasNode node)
    {
    }

    /// <summary>
    /// Source and track elements under a video are visited through the same child loop, so
    /// returning false here also suppresses EnterSource and EnterTrack for them.
    /// </summary>
    protected virtual bool EnterVideo(VideoNode node)
    {
        return true;
    }

    protected virtual void LeaveVideo(VideoNode node)
    {
    }

    protected virtual bool EnterAudio(SvgTextContentElement node)
    {
        return true;
    }

    protected virtual void LeaveAudio(SvgTextContentElement node)
    {
    }

    protected virtual bool EnterSource(SourceNode node)
    {
        return true;
    }

    protected virtual void LeaveSource(SourceNode node)
    {
    }

    protected virtual bool EnterTrack(TrackNode node)
    {
        return true;
    }

    protected virtual void LeaveTrack(TrackNode node)
    {
    }

    protected virtual bool EnterEmbedded(EmbeddedNode node)
    {
        return true;
    }

    protected virtual void LeaveEmbedded(EmbeddedNode node)
    {
    }

    /// <summary>
    /// Walk visits only nodes reachable by FirstChild and NextSibling from here, so an import
    /// node's children are exactly those already linked into the tree.
    /// </summary>
    protected virtual bool EnterImport(ImportNode2 node)
    {
        return true;
    }

    protected virtual void LeaveImport(ImportNode2 node)
    {
    }

    protected virtual bool EnterInclude(IncludeNode node)
    {
        return true;
    }

    protected virtual void LeaveInclude(IncludeNode node)
    {
    }

    /// <summary>
    /// Per-scope state pushed here can be popped in LeaveScope, because Walk calls the two hooks
    /// for one node with that node's entire walked subtree between them.
    /// </summary>
    protected virtual bool EnterScope(ScopeNode node)
    {
        return true;
    }

    protected virtual void LeaveScope(ScopeNode node)
    {
    }

    /// <summary>
    /// Its kind is the last one tested in Walk's chain; a name that fails this comparison too
    /// leaves visitChildren false.
    /// </summary>
    protected virtual bool EnterRuby(RubyNode node)
    {
        return true;
    }

    /// <summary>
    /// The last branch of the Leave chain; when it does not match either, Walk returns without
    /// calling any Leave hook.
    /// </summary>
    protected virtual void LeaveRuby(RubyNode node)
    {
    }
}
