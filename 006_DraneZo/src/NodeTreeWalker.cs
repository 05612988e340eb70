/*
 * Walks a node tree depth first and gives subclasses a pair of hooks for each node kind: a
 * CanEnter hook called before a node's children and a Leave hook called after them. WalkNode
 * resolves an element's kind once and dispatches to the matching CanEnter method. Only if that
 * method returns true does it visit the children in sibling order, recursing into element children
 * and handing text children to a separate overload. It then dispatches the same kind to the
 * matching Leave method, so the Leave hook runs even when the children were skipped. The base
 * hooks enter every node and do nothing, so a subclass overrides only the kinds it cares about.
 */
using System;

/// <summary>
/// Declares no abstract members of its own. A working walker is a subclass that overrides some
/// hooks. Any state those overrides build up lives on the walker instance, so one instance used for
/// two walks at once would mix their state.
/// </summary>
internal abstract class NodeTreeWalker : NodeVisitorBase
{
    /// <summary>
    /// Entry point for an element and also the recursive step for every element child. Because the
    /// method is virtual and the recursion calls it virtually, an override sees every nested
    /// element, not only the first. Example: a node of kind NodeKinds.zfw.gnoa with children row
    /// element A, text T and row element B (both of kind gnob) produces CanEnterXmlTable,
    /// CanEnterXmlRow(A), A's subtree, LeaveXmlRow(A), WalkNode(T), CanEnterXmlRow(B), B's subtree,
    /// LeaveXmlRow(B), then LeaveXmlTable.
    /// </summary>
    public virtual void WalkNode(ElementHost node)
    {
        // The kind is computed once and reused for the Leave dispatch below, so both dispatches
        // pick the same pair of hooks even if a hook changes the node in between. The cast
        // requires the node to also be a DomElement; otherwise it throws InvalidCastException
        // before any hook runs.
        NodeKind kind = NodeKindResolver.fkjv((DomElement)node).ecjk;
        // Stays false when no branch below matches the kind. In that case the child loop is
        // skipped and neither a CanEnter nor a Leave hook is called, so a node of an unrecognised
        // kind hides its whole subtree from the walk.
        bool flag = false;

        // First-match chain compared with NodeKind.Equals. Each branch casts the node to its
        // hook's parameter type, so a node whose runtime type does not fit the cast for its kind
        // throws InvalidCastException here. The checks run in sequence, so kinds near the end of
        // the list, such as gnpb, take the most comparisons. Adding a kind needs a branch here and
        // a matching branch in the Leave chain below; missing either one breaks the enter/leave
        // pairing for that kind.
        if (NodeKinds.zfw.gniv.Equals(kind))
        {
            // The value a CanEnter hook returns decides only whether the children are walked; the
            // Leave hook for this node is called either way.
            flag = CanEnterXmlComment((XmlComment)node);
        }
        else if (NodeKinds.zfw.gnmw.Equals(kind))
        {
            flag = CanEnterXmlDeclaration((XmlDeclaration)node);
        }
        else if (NodeKinds.zfw.gnmx.Equals(kind))
        {
            flag = CanEnterXmlDocumentType((XmlDocumentType)node);
        }
        else if (NodeKinds.zfw.gnmy.Equals(kind))
        {
            flag = CanEnterXmlProcessingInstruction((XmlProcessingInstruction)node);
        }
        else if (NodeKinds.zfw.gnmz.Equals(kind))
        {
            flag = CanEnterXmlEntityReference((XmlEntityReference)node);
        }
        else if (NodeKinds.zfw.gnna.Equals(kind))
        {
            flag = CanEnterXmlAttribute((XmlAttribute2)node);
        }
        else if (NodeKinds.zfw.gnnb.Equals(kind))
        {
            flag = CanEnterXmlEntity((XmlEntity)node);
        }
        else if (NodeKinds.zfw.gnnc.Equals(kind))
        {
            flag = CanEnterXmlDocumentFragment((XmlDocumentFragment)node);
        }
        else if (NodeKinds.zfw.gnnd.Equals(kind))
        {
            flag = CanEnterXmlNotation((XmlNotation)node);
        }
        else if (NodeKinds.zfw.gnne.Equals(kind))
        {
            flag = CanEnterXmlWhitespace((XmlWhitespace)node);
        }
        else if (NodeKinds.zfw.gnnf.Equals(kind))
        {
            // If a node of kind gnnf returns false here, none of its descendants is visited, yet
            // LeaveXmlDocument is still called for it. A walker that stops early at the top node
            // must allow for that.
            flag = CanEnterXmlDocument((XmlDocument2)node);
        }
        else if (NodeKinds.zfw.gnng.Equals(kind))
        {
            flag = CanEnterXmlSignificantWhitespace((XmlSignificantWhitespace)node);
        }
        else if (NodeKinds.zfw.gnnh.Equals(kind))
        {
            flag = CanEnterXmlLinkNode((XmlLinkNode)node);
        }
        else if (NodeKinds.zfw.gnni.Equals(kind))
        {
            flag = CanEnterXmlCharacterData((XmlCharacterData)node);
        }
        else if (NodeKinds.zfw.gnnj.Equals(kind))
        {
            flag = CanEnterXmlDocumentRoot((XmlDocumentRoot)node);
        }
        else if (NodeKinds.zfw.gnnk.Equals(kind))
        {
            flag = CanEnterXmlAttributeList((XmlAttributeList)node);
        }
        else if (NodeKinds.zfw.gnnl.Equals(kind))
        {
            flag = CanEnterXmlNamespaceDeclaration((XmlNamespaceDeclaration)node);
        }
        else if (NodeKinds.zfw.gnnm.Equals(kind))
        {
            flag = CanEnterXmlSchemaNode((XmlSchemaNode)node);
        }
        else if (NodeKinds.zfw.gnnn.Equals(kind))
        {
            flag = CanEnterXmlStyleSheet((XmlStyleSheet)node);
        }
        else if (NodeKinds.zfw.gnno.Equals(kind))
        {
            flag = CanEnterXmlPath((XmlPath)node);
        }
        else if (NodeKinds.zfw.gnnp.Equals(kind))
        {
            flag = CanEnterXmlPrefix((XmlPrefix)node);
        }
        else if (NodeKinds.zfw.gnnq.Equals(kind))
        {
            flag = CanEnterXmlLocalName((XmlLocalName)node);
        }
        else if (NodeKinds.zfw.gnnr.Equals(kind))
        {
            flag = CanEnterXmlQualifiedName((XmlQualifiedName)node);
        }
        else if (NodeKinds.zfw.gnns.Equals(kind))
        {
            flag = CanEnterXmlBinding((XmlBinding)node);
        }
        else if (NodeKinds.zfw.gnnt.Equals(kind))
        {
            flag = CanEnterXmlMarkupSection((XmlMarkupSection)node);
        }
        else if (NodeKinds.zfw.gnnu.Equals(kind))
        {
            flag = CanEnterXmlScript((XmlScript)node);
        }
        else if (NodeKinds.zfw.gnnv.Equals(kind))
        {
            flag = CanEnterXmlTemplate((XmlTemplate)node);
        }
        else if (NodeKinds.zfw.gnnw.Equals(kind))
        {
            flag = CanEnterXmlDataIsland((XmlDataIsland)node);
        }
        else if (NodeKinds.zfw.gnnx.Equals(kind))
        {
            flag = CanEnterXmlFragment((XmlFragment)node);
        }
        else if (NodeKinds.zfw.gnny.Equals(kind))
        {
            flag = CanEnterXmlSubtree((XmlSubtree)node);
        }
        else if (NodeKinds.zfw.gnnz.Equals(kind))
        {
            flag = CanEnterXmlRange((XmlRange)node);
        }
        else if (NodeKinds.zfw.gnoa.Equals(kind))
        {
            flag = CanEnterXmlTable((XmlTable)node);
        }
        else if (NodeKinds.zfw.gnob.Equals(kind))
        {
            flag = CanEnterXmlRow((XmlRow)node);
        }
        else if (NodeKinds.zfw.gnoc.Equals(kind))
        {
            flag = CanEnterXmlCell((XmlCell)node);
        }
        else if (NodeKinds.zfw.gnod.Equals(kind))
        {
            flag = CanEnterXmlField((XmlField)node);
        }
        else if (NodeKinds.zfw.gnoe.Equals(kind))
        {
            flag = CanEnterXmlLabel((XmlLabel)node);
        }
        else if (NodeKinds.zfw.gnof.Equals(kind))
        {
            flag = CanEnterXmlHeader((XmlHeader)node);
        }
        else if (NodeKinds.zfw.gnog.Equals(kind))
        {
            flag = CanEnterXmlFooter((XmlFooter)node);
        }
        else if (NodeKinds.zfw.gnlv.Equals(kind))
        {
            // Both chains test the kinds in the same order, so each branch here sits at the same
            // position as its partner in the Leave chain. Keeping that order when editing makes a
            // missing partner easy to spot.
            flag = CanEnterXmlSection((XmlSection)node);
        }
        else if (NodeKinds.zfw.gnoh.Equals(kind))
        {
            flag = CanEnterXmlParagraph((XmlParagraph)node);
        }
        else if (NodeKinds.zfw.gnoi.Equals(kind))
        {
            flag = CanEnterXmlList((XmlList)node);
        }
        else if (NodeKinds.zfw.gnoj.Equals(kind))
        {
            flag = CanEnterXmlListItem((FontAttribute)node);
        }
        else if (NodeKinds.zfw.gnok.Equals(kind))
        {
            flag = CanEnterXmlLink((XmlLink)node);
        }
        else if (NodeKinds.zfw.gnol.Equals(kind))
        {
            flag = CanEnterXmlImage((XmlImage)node);
        }
        else if (NodeKinds.zfw.gnom.Equals(kind))
        {
            flag = CanEnterXmlFrame((XmlFrame)node);
        }
        else if (NodeKinds.zfw.gnon.Equals(kind))
        {
            flag = CanEnterXmlForm((SvgPathElement)node);
        }
        else if (NodeKinds.zfw.gnoo.Equals(kind))
        {
            flag = CanEnterXmlInput((XmlInput)node);
        }
        else if (NodeKinds.zfw.gnop.Equals(kind))
        {
            flag = CanEnterXmlButton((XmlButton)node);
        }
        else if (NodeKinds.zfw.gnoq.Equals(kind))
        {
            flag = CanEnterXmlSelect((XmlSelect)node);
        }
        else if (NodeKinds.zfw.gnor.Equals(kind))
        {
            flag = CanEnterXmlOption((XmlOption)node);
        }
        else if (NodeKinds.zfw.gnos.Equals(kind))
        {
            flag = CanEnterXmlTextArea((XmlTextArea)node);
        }
        else if (NodeKinds.zfw.gnlm.Equals(kind))
        {
            flag = CanEnterXmlMeta((XmlMeta)node);
        }
        else if (NodeKinds.zfw.gnot.Equals(kind))
        {
            flag = CanEnterXmlStyleLink((XmlStyleLink)node);
        }
        else if (NodeKinds.zfw.gnou.Equals(kind))
        {
            flag = CanEnterXmlObject((XmlObject)node);
        }
        else if (NodeKinds.zfw.gnhs.Equals(kind))
        {
            flag = CanEnterXmlEmbed((XmlEmbed)node);
        }
        else if (NodeKinds.zfw.gnma.Equals(kind))
        {
            flag = CanEnterXmlAudio((XmlAudio)node);
        }
        else if (NodeKinds.zfw.gnov.Equals(kind))
        {
            flag = CanEnterXmlVideo((XmlVideo)node);
        }
        else if (NodeKinds.zfw.gnow.Equals(kind))
        {
            flag = CanEnterXmlCanvas((XmlCanvas)node);
        }
        else if (NodeKinds.zfw.gnox.Equals(kind))
        {
            flag = CanEnterXmlMath((XmlMath)node);
        }
        else if (NodeKinds.zfw.gnoy.Equals(kind))
        {
            flag = CanEnterXmlChart((XmlChart)node);
        }
        else if (NodeKinds.zfw.gnho.Equals(kind))
        {
            flag = CanEnterXmlMap((XmlMap)node);
        }
        else if (NodeKinds.zfw.gnoz.Equals(kind))
        {
            flag = CanEnterXmlGroup((XmlGroup)node);
        }
        else if (NodeKinds.zfw.gnpa.Equals(kind))
        {
            flag = CanEnterXmlDetails((XmlDetails)node);
        }
        else if (NodeKinds.zfw.gnpb.Equals(kind))
        {
            // Last kind in the enter chain. A node that matched none of the branches above leaves
            // flag false and reaches the loop below without any children being walked.
            flag = CanEnterXmlSummary((XmlSummary)node);
        }

        // Returning false from a CanEnter hook prunes the subtree, but the node's own Leave hook
        // still runs below. Leave code therefore cannot assume that its node's children were
        // visited.
        if (flag)
        {
            // Walks the direct children in order, starting at FirstChild and following
            // NextSibling. NextSibling is read only after the previous child's whole walk has
            // returned. If a hook detaches or moves that child, the next node visited follows the
            // child's links at that moment, not the list as it was when the loop began. If
            // FirstChild is null, control goes straight to the Leave dispatch.
            for (NodeRef firstChild = node.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
            {
                // Only children reporting NodeType 1 or 3 are visited. A child with any other
                // NodeType is passed over with no hook called, and none of its descendants is
                // reached.
                if (firstChild.NodeType == 1)
                {
                    // A soft cast: a NodeType 1 child that is not an ElementHost yields null and
                    // is skipped instead of throwing.
                    ElementHost child = firstChild as ElementHost;
                    if (child != null)
                    {
                        // Each nesting level adds one recursive stack frame, so how deep the walk
                        // can go is bounded by the depth of the tree and the available stack.
                        WalkNode(child);
                    }
                }
                else if (firstChild.NodeType == 3)
                {
                    // A hard cast, unlike the element case: a NodeType 3 child that is not an
                    // XmlText throws InvalidCastException. The cast's static type selects the
                    // XmlText overload, which does nothing by default. Text is therefore seen only
                    // by subclasses that override that overload, and only under parents whose
                    // CanEnter hook returned true.
                    WalkNode((XmlText)firstChild);
                }
            }
        }

        // Mirrors the CanEnter chain branch for branch, using the kind resolved at the top. Each
        // recognised node gets one Leave call after its children, so the hooks form matched pairs
        // around every subtree: entry in pre-order, exit in post-order.
        if (NodeKinds.zfw.gniv.Equals(kind))
        {
            // Leave hooks return nothing and cannot steer the walk. Whatever they compute reaches
            // callers only through state kept on the walker instance.
            LeaveXmlComment((XmlComment)node);
        }
        else if (NodeKinds.zfw.gnmw.Equals(kind))
        {
            LeaveXmlDeclaration((XmlDeclaration)node);
        }
        else if (NodeKinds.zfw.gnmx.Equals(kind))
        {
            LeaveXmlDocumentType((XmlDocumentType)node);
        }
        else if (NodeKinds.zfw.gnmy.Equals(kind))
        {
            LeaveXmlProcessingInstruction((XmlProcessingInstruction)node);
        }
        else if (NodeKinds.zfw.gnmz.Equals(kind))
        {
            LeaveXmlEntityReference((XmlEntityReference)node);
        }
        else if (NodeKinds.zfw.gnna.Equals(kind))
        {
            LeaveXmlAttribute((XmlAttribute2)node);
        }
        else if (NodeKinds.zfw.gnnb.Equals(kind))
        {
            LeaveXmlEntity((XmlEntity)node);
        }
        else if (NodeKinds.zfw.gnnc.Equals(kind))
        {
            LeaveXmlDocumentFragment((XmlDocumentFragment)node);
        }
        else if (NodeKinds.zfw.gnnd.Equals(kind))
        {
            LeaveXmlNotation((XmlNotation)node);
        }
        else if (NodeKinds.zfw.gnne.Equals(kind))
        {
            LeaveXmlWhitespace((XmlWhitespace)node);
        }
        else if (NodeKinds.zfw.gnnf.Equals(kind))
        {
            LeaveXmlDocument((XmlDocument2)node);
        }
        else if (NodeKinds.zfw.gnng.Equals(kind))
        {
            LeaveXmlSignificantWhitespace((XmlSignificantWhitespace)node);
        }
        else if (NodeKinds.zfw.gnnh.Equals(kind))
        {
            LeaveXmlLinkNode((XmlLinkNode)node);
        }
        else if (NodeKinds.zfw.gnni.Equals(kind))
        {
            LeaveXmlCharacterData((XmlCharacterData)node);
        }
        else if (NodeKinds.zfw.gnnj.Equals(kind))
        {
            LeaveXmlDocumentRoot((XmlDocumentRoot)node);
        }
        else if (NodeKinds.zfw.gnnk.Equals(kind))
        {
            LeaveXmlAttributeList((XmlAttributeList)node);
        }
        else if (NodeKinds.zfw.gnnl.Equals(kind))
        {
            LeaveXmlNamespaceDeclaration((XmlNamespaceDeclaration)node);
        }
        else if (NodeKinds.zfw.gnnm.Equals(kind))
        {
            LeaveXmlSchemaNode((XmlSchemaNode)node);
        }
        else if (NodeKinds.zfw.gnnn.Equals(kind))
        {
            LeaveXmlStyleSheet((XmlStyleSheet)node);
        }
        else if (NodeKinds.zfw.gnno.Equals(kind))
        {
            LeaveXmlPath((XmlPath)node);
        }
        else if (NodeKinds.zfw.gnnp.Equals(kind))
        {
            LeaveXmlPrefix((XmlPrefix)node);
        }
        else if (NodeKinds.zfw.gnnq.Equals(kind))
        {
            LeaveXmlLocalName((XmlLocalName)node);
        }
        else if (NodeKinds.zfw.gnnr.Equals(kind))
        {
            LeaveXmlQualifiedName((XmlQualifiedName)node);
        }
        else if (NodeKinds.zfw.gnns.Equals(kind))
        {
            LeaveXmlBinding((XmlBinding)node);
        }
        else if (NodeKinds.zfw.gnnt.Equals(kind))
        {
            LeaveXmlMarkupSection((XmlMarkupSection)node);
        }
        else if (NodeKinds.zfw.gnnu.Equals(kind))
        {
            LeaveXmlScript((XmlScript)node);
        }
        else if (NodeKinds.zfw.gnnv.Equals(kind))
        {
            LeaveXmlTemplate((XmlTemplate)node);
        }
        else if (NodeKinds.zfw.gnnw.Equals(kind))
        {
            LeaveXmlDataIsland((XmlDataIsland)node);
        }
        else if (NodeKinds.zfw.gnnx.Equals(kind))
        {
            LeaveXmlFragment((XmlFragment)node);
        }
        else if (NodeKinds.zfw.gnny.Equals(kind))
        {
            LeaveXmlSubtree((XmlSubtree)node);
        }
        else if (NodeKinds.zfw.gnnz.Equals(kind))
        {
            LeaveXmlRange((XmlRange)node);
        }
        else if (NodeKinds.zfw.gnoa.Equals(kind))
        {
            LeaveXmlTable((XmlTable)node);
        }
        else if (NodeKinds.zfw.gnob.Equals(kind))
        {
            LeaveXmlRow((XmlRow)node);
        }
        else if (NodeKinds.zfw.gnoc.Equals(kind))
        {
            LeaveXmlCell((XmlCell)node);
        }
        else if (NodeKinds.zfw.gnod.Equals(kind))
        {
            LeaveXmlField((XmlField)node);
        }
        else if (NodeKinds.zfw.gnoe.Equals(kind))
        {
            LeaveXmlLabel((XmlLabel)node);
        }
        else if (NodeKinds.zfw.gnof.Equals(kind))
        {
            LeaveXmlHeader((XmlHeader)node);
        }
        else if (NodeKinds.zfw.gnog.Equals(kind))
        {
            LeaveXmlFooter((XmlFooter)node);
        }
        else if (NodeKinds.zfw.gnlv.Equals(kind))
        {
            LeaveXmlSection((XmlSection)node);
        }
        else if (NodeKinds.zfw.gnoh.Equals(kind))
        {
            LeaveXmlParagraph((XmlParagraph)node);
        }
        else if (NodeKinds.zfw.gnoi.Equals(kind))
        {
            LeaveXmlList((XmlList)node);
        }
        else if (NodeKinds.zfw.gnoj.Equals(kind))
        {
            LeaveXmlListItem((FontAttribute)node);
        }
        else if (NodeKinds.zfw.gnok.Equals(kind))
        {
            LeaveXmlLink((XmlLink)node);
        }
        else if (NodeKinds.zfw.gnol.Equals(kind))
        {
            LeaveXmlImage((XmlImage)node);
        }
        else if (NodeKinds.zfw.gnom.Equals(kind))
        {
            LeaveXmlFrame((XmlFrame)node);
        }
        else if (NodeKinds.zfw.gnon.Equals(kind))
        {
            LeaveXmlForm((SvgPathElement)node);
        }
        else if (NodeKinds.zfw.gnoo.Equals(kind))
        {
            LeaveXmlInput((XmlInput)node);
        }
        else if (NodeKinds.zfw.gnop.Equals(kind))
        {
            LeaveXmlButton((XmlButton)node);
        }
        else if (NodeKinds.zfw.gnoq.Equals(kind))
        {
            LeaveXmlSelect((XmlSelect)node);
        }
        else if (NodeKinds.zfw.gnor.Equals(kind))
        {
            LeaveXmlOption((XmlOption)node);
        }
        else if (NodeKinds.zfw.gnos.Equals(kind))
        {
            LeaveXmlTextArea((XmlTextArea)node);
        }
        else if (NodeKinds.zfw.gnlm.Equals(kind))
        {
            LeaveXmlMeta((XmlMeta)node);
        }
        else if (NodeKinds.zfw.gnot.Equals(kind))
        {
            LeaveXmlStyleLink((XmlStyleLink)node);
        }
        else if (NodeKinds.zfw.gnou.Equals(kind))
        {
            LeaveXmlObject((XmlObject)node);
        }
        else if (NodeKinds.zfw.gnhs.Equals(kind))
        {
            LeaveXmlEmbed((XmlEmbed)node);
        }
        else if (NodeKinds.zfw.gnma.Equals(kind))
        {
            LeaveXmlAudio((XmlAudio)node);
        }
        else if (NodeKinds.zfw.gnov.Equals(kind))
        {
            LeaveXmlVideo((XmlVideo)node);
        }
        else if (NodeKinds.zfw.gnow.Equals(kind))
        {
            LeaveXmlCanvas((XmlCanvas)node);
        }
        else if (NodeKinds.zfw.gnox.Equals(kind))
        {
            LeaveXmlMath((XmlMath)node);
        }
        else if (NodeKinds.zfw.gnoy.Equals(kind))
        {
            LeaveXmlChart((XmlChart)node);
        }
        else if (NodeKinds.zfw.gnho.Equals(kind))
        {
            LeaveXmlMap((XmlMap)node);
        }
        else if (NodeKinds.zfw.gnoz.Equals(kind))
        {
            LeaveXmlGroup((XmlGroup)node);
        }
        else if (NodeKinds.zfw.gnpa.Equals(kind))
        {
            LeaveXmlDetails((XmlDetails)node);
        }
        else if (NodeKinds.zfw.gnpb.Equals(kind))
        {
            // The method returns after this chain. There is no try/finally, so an exception from
            // any hook or child walk propagates out, and the remaining siblings and all pending
            // Leave hooks of ancestors are never called.
            LeaveXmlSummary((XmlSummary)node);
        }
    }

    /// <summary>
    /// Receives each text child of an entered element. The default body is empty, so text is
    /// ignored unless a subclass overrides this overload. Text has no CanEnter/Leave pair, and
    /// nothing is walked below it.
    /// </summary>
    public virtual void WalkNode(XmlText node) { }

    /// <summary>
    /// Each CanEnter hook returns true by default, so a walker that overrides nothing visits every
    /// element and text child reachable through recognised kinds. Override a hook to return false
    /// to prune that node's subtree.
    /// </summary>
    protected virtual bool CanEnterXmlDocument(XmlDocument2 node) { return true; }
    /// <summary>
    /// Each Leave hook defaults to doing nothing. Override it for work that must happen after a
    /// node's children, such as closing something opened in the matching CanEnter hook. The base
    /// bodies do no work, so an override need not call them.
    /// </summary>
    protected virtual void LeaveXmlDocument(XmlDocument2 node) { }

    protected virtual bool CanEnterXmlSignificantWhitespace(XmlSignificantWhitespace node) { return true; }
    protected virtual void LeaveXmlSignificantWhitespace(XmlSignificantWhitespace node) { }

    protected virtual bool CanEnterXmlLinkNode(XmlLinkNode node) { return true; }
    protected virtual void LeaveXmlLinkNode(XmlLinkNode node) { }

    protected virtual bool CanEnterXmlCharacterData(XmlCharacterData node) { return true; }
    protected virtual void LeaveXmlCharacterData(XmlCharacterData node) { }

    protected virtual bool CanEnterXmlDocumentRoot(XmlDocumentRoot node) { return true; }
    protected virtual void LeaveXmlDocumentRoot(XmlDocumentRoot node) { }

    protected virtual bool CanEnterXmlAttributeList(XmlAttributeList node) { return true; }
    protected virtual void LeaveXmlAttributeList(XmlAttributeList node) { }

    protected virtual bool CanEnterXmlNamespaceDeclaration(XmlNamespaceDeclaration node) { return true; }
    protected virtual void LeaveXmlNamespaceDeclaration(XmlNamespaceDeclaration node) { }

    protected virtual bool CanEnterXmlSchemaNode(XmlSchemaNode node) { return true; }
    protected virtual void LeaveXmlSchemaNode(XmlSchemaNode node) { }

    protected virtual bool CanEnterXmlStyleSheet(XmlStyleSheet node) { return true; }
    protected virtual void LeaveXmlStyleSheet(XmlStyleSheet node) { }

    protected virtual bool CanEnterXmlPath(XmlPath node) { return true; }
    protected virtual void LeaveXmlPath(XmlPath node) { }

    protected virtual bool CanEnterXmlPrefix(XmlPrefix node) { return true; }
    protected virtual void LeaveXmlPrefix(XmlPrefix node) { }

    protected virtual bool CanEnterXmlLocalName(XmlLocalName node) { return true; }
    protected virtual void LeaveXmlLocalName(XmlLocalName node) { }

    protected virtual bool CanEnterXmlQualifiedName(XmlQualifiedName node) { return true; }
    protected virtual void LeaveXmlQualifiedName(XmlQualifiedName node) { }

    protected virtual bool CanEnterXmlBinding(XmlBinding node) { return true; }
    protected virtual void LeaveXmlBinding(XmlBinding node) { }

    protected virtual bool CanEnterXmlMarkupSection(XmlMarkupSection node) { return true; }
    protected virtual void LeaveXmlMarkupSection(XmlMarkupSection node) { }

    protected virtual bool CanEnterXmlScript(XmlScript node) { return true; }
    protected virtual void LeaveXmlScript(XmlScript node) { }

    protected virtual bool CanEnterXmlTemplate(XmlTemplate node) { return true; }
    protected virtual void LeaveXmlTemplate(XmlTemplate node) { }

    protected virtual bool CanEnterXmlDataIsland(XmlDataIsland node) { return true; }
    protected virtual void LeaveXmlDataIsland(XmlDataIsland node) { }

    protected virtual bool CanEnterXmlFragment(XmlFragment node) { return true; }
    protected virtual void LeaveXmlFragment(XmlFragment node) { }

    protected virtual bool CanEnterXmlSubtree(XmlSubtree node) { return true; }
    protected virtual void LeaveXmlSubtree(XmlSubtree node) { }

    protected virtual bool CanEnterXmlRange(XmlRange node) { return true; }
    protected virtual void LeaveXmlRange(XmlRange node) { }

    /// <summary>
    /// If CanEnterXmlTable returns false, the walk never descends into that node. Row and cell
    /// hooks are then not reached for anything inside it, while LeaveXmlTable is still called.
    /// </summary>
    protected virtual bool CanEnterXmlTable(XmlTable node) { return true; }
    protected virtual void LeaveXmlTable(XmlTable node) { }

    protected virtual bool CanEnterXmlRow(XmlRow node) { return true; }
    protected virtual void LeaveXmlRow(XmlRow node) { }

    protected virtual bool CanEnterXmlCell(XmlCell node) { return true; }
    protected virtual void LeaveXmlCell(XmlCell node) { }

    protected virtual bool CanEnterXmlField(XmlField node) { return true; }
    protected virtual void LeaveXmlField(XmlField node) { }

    /// <summary>
    /// Reached for kind gniv, the first branch of both chains, so it is dispatched after a single
    /// Equals comparison.
    /// </summary>
    protected virtual bool CanEnterXmlComment(XmlComment node) { return true; }
    protected virtual void LeaveXmlComment(XmlComment node) { }

    protected virtual bool CanEnterXmlDeclaration(XmlDeclaration node) { return true; }
    protected virtual void LeaveXmlDeclaration(XmlDeclaration node) { }

    protected virtual bool CanEnterXmlDocumentType(XmlDocumentType node) { return true; }
    protected virtual void LeaveXmlDocumentType(XmlDocumentType node) { }

    protected virtual bool CanEnterXmlProcessingInstruction(XmlProcessingInstruction node) { return true; }
    protected virtual void LeaveXmlProcessingInstruction(XmlProcessingInstruction node) { }

    protected virtual bool CanEnterXmlAnchor(XmlAnchor node) { return true; }
    protected virtual void LeaveXmlAnchor(XmlAnchor node) { }

    protected virtual bool CanEnterXmlEntityReference(XmlEntityReference node) { return true; }
    protected virtual void LeaveXmlEntityReference(XmlEntityReference node) { }

    protected virtual bool CanEnterXmlAttribute(XmlAttribute2 node) { return true; }
    protected virtual void LeaveXmlAttribute(XmlAttribute2 node) { }

    protected virtual bool CanEnterXmlQuote(XmlQuote node) { return true; }
    protected virtual void LeaveXmlQuote(XmlQuote node) { }

    protected virtual bool CanEnterXmlEntity(XmlEntity node) { return true; }
    protected virtual void LeaveXmlEntity(XmlEntity node) { }

    protected virtual bool CanEnterXmlDocumentFragment(XmlDocumentFragment node) { return true; }
    protected virtual void LeaveXmlDocumentFragment(XmlDocumentFragment node) { }

    protected virtual bool CanEnterXmlNotation(XmlNotation node) { return true; }
    protected virtual void LeaveXmlNotation(XmlNotation node) { }

    protected virtual bool CanEnterXmlWhitespace(XmlWhitespace node) { return true; }
    protected virtual void LeaveXmlWhitespace(XmlWhitespace node) { }

    protected virtual bool CanEnterXmlLabel(XmlLabel node) { return true; }
    protected virtual void LeaveXmlLabel(XmlLabel node) { }

    protected virtual bool CanEnterXmlHeader(XmlHeader node) { return true; }
    protected virtual void LeaveXmlHeader(XmlHeader node) { }

    protected virtual bool CanEnterXmlFooter(XmlFooter node) { return true; }
    protected virtual void LeaveXmlFooter(XmlFooter node) { }

    protected virtual bool CanEnterXmlHeading(SvgElementBase node) { return true; }
    protected virtual void LeaveXmlHeading(SvgElementBase node) { }

    protected virtual bool CanEnterXmlNote(XmlNote node) { return true; }
    protected virtual void LeaveXmlNote(XmlNote node) { }

    protected virtual bool CanEnterXmlAside(GlyphInfo node) { return true; }
    protected virtual void LeaveXmlAside(GlyphInfo node) { }

    protected virtual bool CanEnterXmlSection(XmlSection node) { return true; }
    protected virtual void LeaveXmlSection(XmlSection node) { }

    protected virtual bool CanEnterXmlList(XmlList node) { return true; }
    protected virtual void LeaveXmlList(XmlList node) { }

    protected virtual bool CanEnterXmlParagraph(XmlParagraph node) { return true; }
    protected virtual void LeaveXmlParagraph(XmlParagraph node) { }

    protected virtual bool CanEnterXmlListItem(FontAttribute node) { return true; }
    protected virtual void LeaveXmlListItem(FontAttribute node) { }

    protected virtual bool CanEnterXmlLink(XmlLink node) { return true; }
    protected virtual void LeaveXmlLink(XmlLink node) { }

    protected virtual bool CanEnterXmlImage(XmlImage node) { return true; }
    protected virtual void LeaveXmlImage(XmlImage node) { }

    protected virtual bool CanEnterXmlFrame(XmlFrame node) { return true; }
    protected virtual void LeaveXmlFrame(XmlFrame node) { }

    protected virtual bool CanEnterXmlForm(SvgPathElement node) { return true; }
    protected virtual void LeaveXmlForm(SvgPathElement node) { }

    protected virtual bool CanEnterXmlInput(XmlInput node) { return true; }
    protected virtual void LeaveXmlInput(XmlInput node) { }

    protected virtual bool CanEnterXmlButton(XmlButton node) { return true; }
    protected virtual void LeaveXmlButton(XmlButton node) { }

    protected virtual bool CanEnterXmlSelect(XmlSelect node) { return true; }
    protected virtual void LeaveXmlSelect(XmlSelect node) { }

    protected virtual bool CanEnterXmlOption(XmlOption node) { return true; }
    protected virtual void LeaveXmlOption(XmlOption node) { }

    protected virtual bool CanEnterXmlTextArea(XmlTextArea node) { return true; }
    protected virtual void LeaveXmlTextArea(XmlTextArea node) { }

    protected virtual bool CanEnterXmlMeta(XmlMeta node) { return true; }
    protected virtual void LeaveXmlMeta(XmlMeta node) { }

    protected virtual bool CanEnterXmlStyleLink(XmlStyleLink node) { return true; }
    protected virtual void LeaveXmlStyleLink(XmlStyleLink node) { }

    protected virtual bool CanEnterXmlObject(XmlObject node) { return true; }
    protected virtual void LeaveXmlObject(XmlObject node) { }

    protected virtual bool CanEnterXmlEmbed(XmlEmbed node) { return true; }
    protected virtual void LeaveXmlEmbed(XmlEmbed node) { }

    protected virtual bool CanEnterXmlAudio(XmlAudio node) { return true; }
    protected virtual void LeaveXmlAudio(XmlAudio node) { }

    protected virtual bool CanEnterXmlVideo(XmlVideo node) { return true; }
    protected virtual void LeaveXmlVideo(XmlVideo node) { }

    protected virtual bool CanEnterXmlCanvas(XmlCanvas node) { return true; }
    protected virtual void LeaveXmlCanvas(XmlCanvas node) { }

    protected virtual bool CanEnterXmlCode(XmlCode node) { return true; }
    protected virtual void LeaveXmlCode(XmlCode node) { }

    protected virtual bool CanEnterXmlMath(XmlMath node) { return true; }
    protected virtual void LeaveXmlMath(XmlMath node) { }

    protected virtual bool CanEnterXmlChart(XmlChart node) { return true; }
    protected virtual void LeaveXmlChart(XmlChart node) { }

    protected virtual bool CanEnterXmlBlock(XmlBlock node) { return true; }
    protected virtual void LeaveXmlBlock(XmlBlock node) { }

    protected virtual bool CanEnterXmlMap(XmlMap node) { return true; }
    protected virtual void LeaveXmlMap(XmlMap node) { }

    protected virtual bool CanEnterXmlGroup(XmlGroup node) { return true; }
    protected virtual void LeaveXmlGroup(XmlGroup node) { }

    protected virtual bool CanEnterXmlDetails(XmlDetails node) { return true; }
    protected virtual void LeaveXmlDetails(XmlDetails node) { }

    protected virtual bool CanEnterXmlSummary(XmlSummary node) { return true; }
    protected virtual void LeaveXmlSummary(XmlSummary node) { }
}
