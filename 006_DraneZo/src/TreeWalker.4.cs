/*
 * Walks a tree of ElementNode2 nodes depth first and lets a subclass act on each node before and
 * after its children. VisitNode gets a category for the node from NodeCategoryResolver.awtc. It
 * matches that category against members of ItemKinds.cyj in a fixed order and calls the paired
 * CanEnter hook, with the node cast to the type that goes with that category. If the hook returns
 * true, each element child is visited recursively and each text child goes to the TextNode
 * overload; then the paired Leave hook runs. Every CanEnter hook here just returns true and every
 * Leave hook is empty, so a subclass overrides only the kinds it needs.
 */
using System;
using System.Xml;
/// <summary>
/// Declares no fields, so the walk keeps no state of its own between calls; anything a subclass
/// collects lives in the subclass's own members.
/// </summary>
abstract class TreeWalker : ITreeNode2
{
    /// <summary>
    /// Entry point for an element node and also the recursive step for its element children. A call
    /// returns only after the node's whole subtree is walked and its Leave hook has run, so the
    /// recursion depth follows the tree's nesting depth.
    /// </summary>
    public virtual void VisitNode(ElementNode2 node)
    {
        // The category is computed once and used by both if-chains below, so the CanEnter and
        // Leave hooks chosen for a node always belong to the same category.
        NodeCategory category = NodeCategoryResolver.awtc((ElementRef)node).dsue;
        // Stays false when the category matches none of the branches. Then no children are
        // visited, and because the Leave chain tests the same members, no Leave hook runs either,
        // so such a node and its subtree are passed over without any callback.
        System.Boolean instanceValid = false;
        // Branches are tried top to bottom and the first match wins. For example, a category equal
        // to ItemKinds.cyj.azbd sends the node to CanEnterTicket as a MethodNode, and later
        // LeaveTicket receives the same cast.
        if (ItemKinds.cyj.aywe.Equals(category))
        {
            // The as cast yields null when the node is not a DocumentNode, so an override can
            // receive null if the category and the node's runtime type disagree; the same holds
            // for every branch below.
            instanceValid = CanEnterRoute(node as DocumentNode);
        }
        else if (ItemKinds.cyj.azaf.Equals(category))
        {
            instanceValid = CanEnterStamp(node as CommentNode);
        }
        else if (ItemKinds.cyj.azag.Equals(category))
        {
            instanceValid = CanEnterWidget(node as ProcessingInstructionNode);
        }
        else if (ItemKinds.cyj.azah.Equals(category))
        {
            instanceValid = CanEnterDocumentType(node as DocumentTypeNode);
        }
        else if (ItemKinds.cyj.azai.Equals(category))
        {
            instanceValid = CanEnterGauge(node as CDataSectionNode);
        }
        else if (ItemKinds.cyj.azaj.Equals(category))
        {
            instanceValid = CanEnterProbe(node as EntityNode);
        }
        else if (ItemKinds.cyj.azak.Equals(category))
        {
            instanceValid = CanEnterTracer(node as EntityReferenceNode);
        }
        else if (ItemKinds.cyj.azal.Equals(category))
        {
            instanceValid = CanEnterGuard(node as NotationNode);
        }
        else if (ItemKinds.cyj.azam.Equals(category))
        {
            instanceValid = CanEnterRelay(node as AttributeNode2);
        }
        else if (ItemKinds.cyj.azan.Equals(category))
        {
            instanceValid = CanEnterQueue(node as WhitespaceNode);
        }
        else if (ItemKinds.cyj.azao.Equals(category))
        {
            instanceValid = CanEnterBlock(node as DeclarationNode);
        }
        else if (ItemKinds.cyj.azap.Equals(category))
        {
            instanceValid = CanEnterFrame(node as PrologNode);
        }
        else if (ItemKinds.cyj.azaq.Equals(category))
        {
            instanceValid = CanEnterToken(node as ValueNode);
        }
        else if (ItemKinds.cyj.azar.Equals(category))
        {
            instanceValid = CanEnterMarker(node as SignificantWhitespaceNode);
        }
        else if (ItemKinds.cyj.azas.Equals(category))
        {
            instanceValid = CanEnterScope(node as FragmentNode);
        }
        else if (ItemKinds.cyj.azat.Equals(category))
        {
            instanceValid = CanEnterLabel(node as ScriptNode);
        }
        else if (ItemKinds.cyj.azau.Equals(category))
        {
            instanceValid = CanEnterRegion(node as StyleNode);
        }
        else if (ItemKinds.cyj.azav.Equals(category))
        {
            instanceValid = CanEnterSegment(node as TemplateNode);
        }
        else if (ItemKinds.cyj.azaw.Equals(category))
        {
            instanceValid = CanEnterCursor(node as ConditionNode);
        }
        else if (ItemKinds.cyj.azax.Equals(category))
        {
            instanceValid = CanEnterAnchor(node as LoopNode);
        }
        else if (ItemKinds.cyj.azay.Equals(category))
        {
            instanceValid = CanEnterPanel(node as IncludeNode);
        }
        else if (ItemKinds.cyj.azaz.Equals(category))
        {
            instanceValid = CanEnterBinding(node as ImportNode);
        }
        else if (ItemKinds.cyj.azba.Equals(category))
        {
            instanceValid = CanEnterFilter(node as ExportNode);
        }
        else if (ItemKinds.cyj.azbb.Equals(category))
        {
            instanceValid = CanEnterPolicy(node as ModuleNode);
        }
        else if (ItemKinds.cyj.azbc.Equals(category))
        {
            instanceValid = CanEnterSession(node as ClassNode);
        }
        else if (ItemKinds.cyj.azbd.Equals(category))
        {
            instanceValid = CanEnterTicket(node as MethodNode);
        }
        else if (ItemKinds.cyj.azbe.Equals(category))
        {
            instanceValid = CanEnterLedger(node as PropertyNode);
        }
        else if (ItemKinds.cyj.azbf.Equals(category))
        {
            instanceValid = CanEnterBundle(node as EventNode);
        }
        else if (ItemKinds.cyj.azbg.Equals(category))
        {
            instanceValid = CanEnterChunk(node as FieldNode);
        }
        else if (ItemKinds.cyj.azbh.Equals(category))
        {
            instanceValid = CanEnterShape(node as ConstructorNode);
        }
        else if (ItemKinds.cyj.azbi.Equals(category))
        {
            instanceValid = CanEnterRule(node as IndexerNode);
        }
        else if (ItemKinds.cyj.azbj.Equals(category))
        {
            instanceValid = CanEnterParameter(node as ParameterNode);
        }
        else if (ItemKinds.cyj.azbk.Equals(category))
        {
            instanceValid = CanEnterPath(node as ReturnNode);
        }
        else if (ItemKinds.cyj.azbl.Equals(category))
        {
            instanceValid = CanEnterLayer(node as ThrowNode);
        }
        else if (ItemKinds.cyj.azbm.Equals(category))
        {
            instanceValid = CanEnterTag(node as CatchNode);
        }
        else if (ItemKinds.cyj.azbn.Equals(category))
        {
            instanceValid = CanEnterMirror(node as FinallyNode);
        }
        else if (ItemKinds.cyj.azbo.Equals(category))
        {
            instanceValid = CanEnterPocket(node as BlockStatementNode);
        }
        else if (ItemKinds.cyj.azbp.Equals(category))
        {
            instanceValid = CanEnterExpression(node as ExpressionNode);
        }
        else if (ItemKinds.cyj.ayze.Equals(category))
        {
            instanceValid = CanEnterRibbon(node as AssignmentNode);
        }
        else if (ItemKinds.cyj.azbq.Equals(category))
        {
            instanceValid = CanEnterCanvas(node as CallNode);
        }
        else if (ItemKinds.cyj.azbr.Equals(category))
        {
            instanceValid = CanEnterSketch(node as ArgumentNode);
        }
        else if (ItemKinds.cyj.azbs.Equals(category))
        {
            instanceValid = CanEnterDial(node as OperatorNode);
        }
        else if (ItemKinds.cyj.azbt.Equals(category))
        {
            instanceValid = CanEnterLever(node as LiteralNode);
        }
        else if (ItemKinds.cyj.azbu.Equals(category))
        {
            instanceValid = CanEnterPrompt(node as IdentifierNode);
        }
        else if (ItemKinds.cyj.azbv.Equals(category))
        {
            instanceValid = CanEnterMargin(node as MemberAccessNode);
        }
        else if (ItemKinds.cyj.azbw.Equals(category))
        {
            instanceValid = CanEnterHeader(node as IndexAccessNode);
        }
        else if (ItemKinds.cyj.azbx.Equals(category))
        {
            instanceValid = CanEnterFooter(node as CastNode);
        }
        else if (ItemKinds.cyj.azby.Equals(category))
        {
            instanceValid = CanEnterCaption(node as ConditionalNode);
        }
        else if (ItemKinds.cyj.azbz.Equals(category))
        {
            instanceValid = CanEnterFootnote(node as LambdaNode);
        }
        else if (ItemKinds.cyj.azca.Equals(category))
        {
            instanceValid = CanEnterSidebar(node as QueryNode);
        }
        else if (ItemKinds.cyj.azcb.Equals(category))
        {
            instanceValid = CanEnterAwait(node as AwaitNode);
        }
        else if (ItemKinds.cyj.ayyv.Equals(category))
        {
            instanceValid = CanEnterLegend(node as YieldNode);
        }
        else if (ItemKinds.cyj.azcc.Equals(category))
        {
            instanceValid = CanEnterIndex(node as GotoNode);
        }
        else if (ItemKinds.cyj.azcd.Equals(category))
        {
            instanceValid = CanEnterHint(node as BreakNode);
        }
        else if (ItemKinds.cyj.ayvb.Equals(category))
        {
            instanceValid = CanEnterNotice(node as ContinueNode);
        }
        else if (ItemKinds.cyj.ayzj.Equals(category))
        {
            instanceValid = CanEnterBanner(node as SwitchNode);
        }
        else if (ItemKinds.cyj.azce.Equals(category))
        {
            instanceValid = CanEnterToolbar(node as CaseNode);
        }
        else if (ItemKinds.cyj.azcf.Equals(category))
        {
            instanceValid = CanEnterDock(node as DefaultNode);
        }
        else if (ItemKinds.cyj.azcg.Equals(category))
        {
            instanceValid = CanEnterSplitter(node as TryNode);
        }
        else if (ItemKinds.cyj.azch.Equals(category))
        {
            instanceValid = CanEnterStack(node as UsingNode);
        }
        else if (ItemKinds.cyj.ayux.Equals(category))
        {
            instanceValid = CanEnterRuler(node as LockNode);
        }
        else if (ItemKinds.cyj.azci.Equals(category))
        {
            instanceValid = CanEnterFixed(node as FixedNode);
        }
        else if (ItemKinds.cyj.azcj.Equals(category))
        {
            instanceValid = CanEnterFringe(node as CheckedNode);
        }
        else if (ItemKinds.cyj.azck.Equals(category))
        {
            instanceValid = CanEnterLoupe(node as UnsafeNode);
        }
        // A false result prunes only the children. The Leave hook chosen below is still called for
        // this node, so entry and leave calls stay paired.
        if (instanceValid)
        {
            // Children are read through the FirstChild and NextSibling links. A node with no
            // children skips the loop and goes straight to its Leave hook.
            ElementRef2 child = node.FirstChild;
            // NextSibling is read only after the current child's whole subtree has been visited,
            // so a hook that detaches or moves that child changes which sibling the loop continues
            // with.
            for (; child != null; child = child.NextSibling)
            {
                // Only element and text children are dispatched; children of any other
                // XmlNodeType, such as comments or processing instructions, get no callback.
                if (child.NodeType == XmlNodeType.Element)
                {
                    // An element child that is not an ElementNode2 makes this cast null, and that
                    // child is skipped rather than visited.
                    ElementNode2 xml = child as ElementNode2;
                    // The child's subtree is walked fully before the next sibling. For a root with
                    // children A and B, all of them with matched categories, the calls run
                    // CanEnter root, CanEnter A, Leave A, CanEnter B, Leave B, Leave root.
                    if (xml != null) VisitNode(xml);
                }
                else if (child.NodeType == XmlNodeType.Text) VisitNode(child as TextNode);
            }
        }
        // Mirrors the entry chain branch for branch, so each node whose category matched gets one
        // Leave call, after all of its children. Nothing here catches exceptions, so a throw from
        // a hook or a child visit ends the walk and skips the Leave calls still pending above it.
        if (ItemKinds.cyj.aywe.Equals(category))
        {
            LeaveRoute(node as DocumentNode);
        }
        else if (ItemKinds.cyj.azaf.Equals(category))
        {
            LeaveStamp(node as CommentNode);
        }
        else if (ItemKinds.cyj.azag.Equals(category))
        {
            LeaveWidget(node as ProcessingInstructionNode);
        }
        else if (ItemKinds.cyj.azah.Equals(category))
        {
            LeaveDocumentType(node as DocumentTypeNode);
        }
        else if (ItemKinds.cyj.azai.Equals(category))
        {
            LeaveGauge(node as CDataSectionNode);
        }
        else if (ItemKinds.cyj.azaj.Equals(category))
        {
            LeaveProbe(node as EntityNode);
        }
        else if (ItemKinds.cyj.azak.Equals(category))
        {
            LeaveTracer(node as EntityReferenceNode);
        }
        else if (ItemKinds.cyj.azal.Equals(category))
        {
            LeaveGuard(node as NotationNode);
        }
        else if (ItemKinds.cyj.azam.Equals(category))
        {
            LeaveRelay(node as AttributeNode2);
        }
        else if (ItemKinds.cyj.azan.Equals(category))
        {
            LeaveQueue(node as WhitespaceNode);
        }
        else if (ItemKinds.cyj.azao.Equals(category))
        {
            LeaveBlock(node as DeclarationNode);
        }
        else if (ItemKinds.cyj.azap.Equals(category))
        {
            LeaveFrame(node as PrologNode);
        }
        else if (ItemKinds.cyj.azaq.Equals(category))
        {
            LeaveToken(node as ValueNode);
        }
        else if (ItemKinds.cyj.azar.Equals(category))
        {
            LeaveMarker(node as SignificantWhitespaceNode);
        }
        else if (ItemKinds.cyj.azas.Equals(category))
        {
            LeaveScope(node as FragmentNode);
        }
        else if (ItemKinds.cyj.azat.Equals(category))
        {
            LeaveLabel(node as ScriptNode);
        }
        else if (ItemKinds.cyj.azau.Equals(category))
        {
            LeaveRegion(node as StyleNode);
        }
        else if (ItemKinds.cyj.azav.Equals(category))
        {
            LeaveSegment(node as TemplateNode);
        }
        else if (ItemKinds.cyj.azaw.Equals(category))
        {
            LeaveCursor(node as ConditionNode);
        }
        else if (ItemKinds.cyj.azax.Equals(category))
        {
            LeaveAnchor(node as LoopNode);
        }
        else if (ItemKinds.cyj.azay.Equals(category))
        {
            LeavePanel(node as IncludeNode);
        }
        else if (ItemKinds.cyj.azaz.Equals(category))
        {
            LeaveBinding(node as ImportNode);
        }
        else if (ItemKinds.cyj.azba.Equals(category))
        {
            LeaveFilter(node as ExportNode);
        }
        else if (ItemKinds.cyj.azbb.Equals(category))
        {
            LeavePolicy(node as ModuleNode);
        }
        else if (ItemKinds.cyj.azbc.Equals(category))
        {
            LeaveSession(node as ClassNode);
        }
        else if (ItemKinds.cyj.azbd.Equals(category))
        {
            LeaveTicket(node as MethodNode);
        }
        else if (ItemKinds.cyj.azbe.Equals(category))
        {
            LeaveLedger(node as PropertyNode);
        }
        else if (ItemKinds.cyj.azbf.Equals(category))
        {
            LeaveBundle(node as EventNode);
        }
        else if (ItemKinds.cyj.azbg.Equals(category))
        {
            LeaveChunk(node as FieldNode);
        }
        else if (ItemKinds.cyj.azbh.Equals(category))
        {
            LeaveShape(node as ConstructorNode);
        }
        else if (ItemKinds.cyj.azbi.Equals(category))
        {
            LeaveRule(node as IndexerNode);
        }
        else if (ItemKinds.cyj.azbj.Equals(category))
        {
            LeaveParameter(node as ParameterNode);
        }
        else if (ItemKinds.cyj.azbk.Equals(category))
        {
            LeavePath(node as ReturnNode);
        }
        else if (ItemKinds.cyj.azbl.Equals(category))
        {
            LeaveLayer(node as ThrowNode);
        }
        else if (ItemKinds.cyj.azbm.Equals(category))
        {
            LeaveTag(node as CatchNode);
        }
        else if (ItemKinds.cyj.azbn.Equals(category))
        {
            LeaveMirror(node as FinallyNode);
        }
        else if (ItemKinds.cyj.azbo.Equals(category))
        {
            LeavePocket(node as BlockStatementNode);
        }
        else if (ItemKinds.cyj.azbp.Equals(category))
        {
            LeaveExpression(node as ExpressionNode);
        }
        else if (ItemKinds.cyj.ayze.Equals(category))
        {
            LeaveRibbon(node as AssignmentNode);
        }
        else if (ItemKinds.cyj.azbq.Equals(category))
        {
            LeaveCanvas(node as CallNode);
        }
        else if (ItemKinds.cyj.azbr.Equals(category))
        {
            LeaveSketch(node as ArgumentNode);
        }
        else if (ItemKinds.cyj.azbs.Equals(category))
        {
            LeaveDial(node as OperatorNode);
        }
        else if (ItemKinds.cyj.azbt.Equals(category))
        {
            LeaveLever(node as LiteralNode);
        }
        else if (ItemKinds.cyj.azbu.Equals(category))
        {
            LeavePrompt(node as IdentifierNode);
        }
        else if (ItemKinds.cyj.azbv.Equals(category))
        {
            LeaveMargin(node as MemberAccessNode);
        }
        else if (ItemKinds.cyj.azbw.Equals(category))
        {
            LeaveHeader(node as IndexAccessNode);
        }
        else if (ItemKinds.cyj.azbx.Equals(category))
        {
            LeaveFooter(node as CastNode);
        }
        else if (ItemKinds.cyj.azby.Equals(category))
        {
            LeaveCaption(node as ConditionalNode);
        }
        else if (ItemKinds.cyj.azbz.Equals(category))
        {
            LeaveFootnote(node as LambdaNode);
        }
        else if (ItemKinds.cyj.azca.Equals(category))
        {
            LeaveSidebar(node as QueryNode);
        }
        else if (ItemKinds.cyj.azcb.Equals(category))
        {
            LeaveAwait(node as AwaitNode);
        }
        else if (ItemKinds.cyj.ayyv.Equals(category))
        {
            LeaveLegend(node as YieldNode);
        }
        else if (ItemKinds.cyj.azcc.Equals(category))
        {
            LeaveIndex(node as GotoNode);
        }
        else if (ItemKinds.cyj.azcd.Equals(category))
        {
            LeaveHint(node as BreakNode);
        }
        else if (ItemKinds.cyj.ayvb.Equals(category))
        {
            LeaveNotice(node as ContinueNode);
        }
        else if (ItemKinds.cyj.ayzj.Equals(category))
        {
            LeaveBanner(node as SwitchNode);
        }
        else if (ItemKinds.cyj.azce.Equals(category))
        {
            LeaveToolbar(node as CaseNode);
        }
        else if (ItemKinds.cyj.azcf.Equals(category))
        {
            LeaveDock(node as DefaultNode);
        }
        else if (ItemKinds.cyj.azcg.Equals(category))
        {
            LeaveSplitter(node as TryNode);
        }
        else if (ItemKinds.cyj.azch.Equals(category))
        {
            LeaveStack(node as UsingNode);
        }
        else if (ItemKinds.cyj.ayux.Equals(category))
        {
            LeaveRuler(node as LockNode);
        }
        else if (ItemKinds.cyj.azci.Equals(category))
        {
            LeaveFixed(node as FixedNode);
        }
        else if (ItemKinds.cyj.azcj.Equals(category))
        {
            LeaveFringe(node as CheckedNode);
        }
        else if (ItemKinds.cyj.azck.Equals(category))
        {
            LeaveLoupe(node as UnsafeNode);
        }
    }
    /// <summary>
    /// Receives the text children found by the element overload's loop. The cast there passes null
    /// when a text-typed child is not a TextNode. The body is empty, so text is ignored unless a
    /// subclass overrides this method.
    /// </summary>
    public virtual void VisitNode(TextNode node)
    {
    }
    /// <summary>
    /// Chosen when the category equals ItemKinds.cyj.azao, with the node cast to DeclarationNode.
    /// Returning false keeps VisitNode out of the declaration's children.
    /// </summary>
    protected virtual System.Boolean CanEnterBlock(DeclarationNode node)
    {
        return true;
    }
    /// <summary>
    /// Runs after the DeclarationNode's children, and also when CanEnterBlock returned false, so
    /// cleanup placed here matches the entry hook one to one.
    /// </summary>
    protected virtual void LeaveBlock(DeclarationNode node)
    {
    }
    /// <summary>
    /// Entry hook for category ItemKinds.cyj.azap. It receives the node as a PrologNode, or null if
    /// the cast fails.
    /// </summary>
    protected virtual System.Boolean CanEnterFrame(PrologNode node)
    {
        return true;
    }
    protected virtual void LeaveFrame(PrologNode node)
    {
    }
    /// <summary>
    /// Answers for category ItemKinds.cyj.azaq with a ValueNode; the default true lets its element
    /// and text children be walked.
    /// </summary>
    protected virtual System.Boolean CanEnterToken(ValueNode node)
    {
        return true;
    }
    protected virtual void LeaveToken(ValueNode node)
    {
    }
    /// <summary>
    /// Selected by ItemKinds.cyj.azar; the SignificantWhitespaceNode's subtree is walked unless an
    /// override returns false.
    /// </summary>
    protected virtual System.Boolean CanEnterMarker(SignificantWhitespaceNode node)
    {
        return true;
    }
    protected virtual void LeaveMarker(SignificantWhitespaceNode node)
    {
    }
    /// <summary>
    /// Handles category ItemKinds.cyj.azas as a FragmentNode; LeaveScope follows once every child
    /// of the fragment is done.
    /// </summary>
    protected virtual System.Boolean CanEnterScope(FragmentNode node)
    {
        return true;
    }
    protected virtual void LeaveScope(FragmentNode node)
    {
    }
    /// <summary>
    /// Gate for ItemKinds.cyj.azat nodes cast to ScriptNode. A false return skips the script's
    /// children, but LeaveLabel still runs.
    /// </summary>
    protected virtual System.Boolean CanEnterLabel(ScriptNode node)
    {
        return true;
    }
    protected virtual void LeaveLabel(ScriptNode node)
    {
    }
    /// <summary>
    /// Gate for category ItemKinds.cyj.azau, given the node as a StyleNode.
    /// </summary>
    protected virtual System.Boolean CanEnterRegion(StyleNode node)
    {
        return true;
    }
    protected virtual void LeaveRegion(StyleNode node)
    {
    }
    /// <summary>
    /// Reached for ItemKinds.cyj.azav with the node as a TemplateNode; the default walks into it.
    /// </summary>
    protected virtual System.Boolean CanEnterSegment(TemplateNode node)
    {
        return true;
    }
    protected virtual void LeaveSegment(TemplateNode node)
    {
    }
    /// <summary>
    /// Category ItemKinds.cyj.azaw maps here, with the node as a ConditionNode.
    /// </summary>
    protected virtual System.Boolean CanEnterCursor(ConditionNode node)
    {
        return true;
    }
    protected virtual void LeaveCursor(ConditionNode node)
    {
    }
    /// <summary>
    /// Category ItemKinds.cyj.azax maps here with a LoopNode; LeaveAnchor runs after the loop's
    /// children.
    /// </summary>
    protected virtual System.Boolean CanEnterAnchor(LoopNode node)
    {
        return true;
    }
    protected virtual void LeaveAnchor(LoopNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azay, with the node as an IncludeNode.
    /// </summary>
    protected virtual System.Boolean CanEnterPanel(IncludeNode node)
    {
        return true;
    }
    protected virtual void LeavePanel(IncludeNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azaz, with the node as an ImportNode.
    /// </summary>
    protected virtual System.Boolean CanEnterBinding(ImportNode node)
    {
        return true;
    }
    protected virtual void LeaveBinding(ImportNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azba, with the node as an ExportNode.
    /// </summary>
    protected virtual System.Boolean CanEnterFilter(ExportNode node)
    {
        return true;
    }
    protected virtual void LeaveFilter(ExportNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbb as a ModuleNode. Returning false here prunes every node nested
    /// below the module.
    /// </summary>
    protected virtual System.Boolean CanEnterPolicy(ModuleNode node)
    {
        return true;
    }
    protected virtual void LeavePolicy(ModuleNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbc as a ClassNode. Because VisitNode recurses, nodes nested in the
    /// class reach their own hooks between this call and LeaveSession.
    /// </summary>
    protected virtual System.Boolean CanEnterSession(ClassNode node)
    {
        return true;
    }
    /// <summary>
    /// Called once per ClassNode, after every hook for its nested nodes has returned, so any state
    /// an override gathered from those children is complete here.
    /// </summary>
    protected virtual void LeaveSession(ClassNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbd as a MethodNode, the case traced in VisitNode.
    /// </summary>
    protected virtual System.Boolean CanEnterTicket(MethodNode node)
    {
        return true;
    }
    protected virtual void LeaveTicket(MethodNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbe, with the node as a PropertyNode.
    /// </summary>
    protected virtual System.Boolean CanEnterLedger(PropertyNode node)
    {
        return true;
    }
    protected virtual void LeaveLedger(PropertyNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbf, with the node as an EventNode.
    /// </summary>
    protected virtual System.Boolean CanEnterBundle(EventNode node)
    {
        return true;
    }
    protected virtual void LeaveBundle(EventNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbg, with the node as a FieldNode.
    /// </summary>
    protected virtual System.Boolean CanEnterChunk(FieldNode node)
    {
        return true;
    }
    protected virtual void LeaveChunk(FieldNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbh, with the node as a ConstructorNode.
    /// </summary>
    protected virtual System.Boolean CanEnterShape(ConstructorNode node)
    {
        return true;
    }
    protected virtual void LeaveShape(ConstructorNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbi, with the node as an IndexerNode.
    /// </summary>
    protected virtual System.Boolean CanEnterRule(IndexerNode node)
    {
        return true;
    }
    protected virtual void LeaveRule(IndexerNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbj, with the node as a ParameterNode.
    /// </summary>
    protected virtual System.Boolean CanEnterParameter(ParameterNode node)
    {
        return true;
    }
    protected virtual void LeaveParameter(ParameterNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbk, with the node as a ReturnNode.
    /// </summary>
    protected virtual System.Boolean CanEnterPath(ReturnNode node)
    {
        return true;
    }
    protected virtual void LeavePath(ReturnNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbl, with the node as a ThrowNode.
    /// </summary>
    protected virtual System.Boolean CanEnterLayer(ThrowNode node)
    {
        return true;
    }
    protected virtual void LeaveLayer(ThrowNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbm, with the node as a CatchNode; its children are walked before
    /// LeaveTag.
    /// </summary>
    protected virtual System.Boolean CanEnterTag(CatchNode node)
    {
        return true;
    }
    protected virtual void LeaveTag(CatchNode node)
    {
    }
    /// <summary>
    /// First branch VisitNode tests: category ItemKinds.cyj.aywe with the node as a DocumentNode.
    /// Returning false here skips the document's children, though LeaveRoute still runs.
    /// </summary>
    protected virtual System.Boolean CanEnterRoute(DocumentNode node)
    {
        return true;
    }
    /// <summary>
    /// For a document root whose category matched, this is the last callback of the walk, because
    /// it runs after every descendant's Leave hook.
    /// </summary>
    protected virtual void LeaveRoute(DocumentNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azaf, with the node as a CommentNode.
    /// </summary>
    protected virtual System.Boolean CanEnterStamp(CommentNode node)
    {
        return true;
    }
    protected virtual void LeaveStamp(CommentNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azag, with the node as a ProcessingInstructionNode.
    /// </summary>
    protected virtual System.Boolean CanEnterWidget(ProcessingInstructionNode node)
    {
        return true;
    }
    protected virtual void LeaveWidget(ProcessingInstructionNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azah, with the node as a DocumentTypeNode.
    /// </summary>
    protected virtual System.Boolean CanEnterDocumentType(DocumentTypeNode node)
    {
        return true;
    }
    protected virtual void LeaveDocumentType(DocumentTypeNode node)
    {
    }
    protected virtual System.Boolean CanEnterCounter(DelegateNode node)
    {
        return true;
    }
    protected virtual void LeaveCounter(DelegateNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azai, with the node as a CDataSectionNode.
    /// </summary>
    protected virtual System.Boolean CanEnterGauge(CDataSectionNode node)
    {
        return true;
    }
    protected virtual void LeaveGauge(CDataSectionNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azaj, with the node as an EntityNode.
    /// </summary>
    protected virtual System.Boolean CanEnterProbe(EntityNode node)
    {
        return true;
    }
    protected virtual void LeaveProbe(EntityNode node)
    {
    }
    protected virtual System.Boolean CanEnterSignal(EnumNode node)
    {
        return true;
    }
    protected virtual void LeaveSignal(EnumNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azak, with the node as an EntityReferenceNode.
    /// </summary>
    protected virtual System.Boolean CanEnterTracer(EntityReferenceNode node)
    {
        return true;
    }
    protected virtual void LeaveTracer(EntityReferenceNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azal, with the node as a NotationNode.
    /// </summary>
    protected virtual System.Boolean CanEnterGuard(NotationNode node)
    {
        return true;
    }
    protected virtual void LeaveGuard(NotationNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azam, with the node as an AttributeNode2.
    /// </summary>
    protected virtual System.Boolean CanEnterRelay(AttributeNode2 node)
    {
        return true;
    }
    protected virtual void LeaveRelay(AttributeNode2 node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azan, with the node as a WhitespaceNode.
    /// </summary>
    protected virtual System.Boolean CanEnterQueue(WhitespaceNode node)
    {
        return true;
    }
    protected virtual void LeaveQueue(WhitespaceNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbn, with the node as a FinallyNode.
    /// </summary>
    protected virtual System.Boolean CanEnterMirror(FinallyNode node)
    {
        return true;
    }
    protected virtual void LeaveMirror(FinallyNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbo, with the node as a BlockStatementNode.
    /// </summary>
    protected virtual System.Boolean CanEnterPocket(BlockStatementNode node)
    {
        return true;
    }
    protected virtual void LeavePocket(BlockStatementNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbp, with the node as an ExpressionNode.
    /// </summary>
    protected virtual System.Boolean CanEnterExpression(ExpressionNode node)
    {
        return true;
    }
    protected virtual void LeaveExpression(ExpressionNode node)
    {
    }
    protected virtual System.Boolean CanEnterBadge(ArrayNode node)
    {
        return true;
    }
    protected virtual void LeaveBadge(ArrayNode node)
    {
    }
    protected virtual System.Boolean CanEnterTuple(TupleNode node)
    {
        return true;
    }
    protected virtual void LeaveTuple(TupleNode node)
    {
    }
    protected virtual System.Boolean CanEnterGrid(PatternNode node)
    {
        return true;
    }
    protected virtual void LeaveGrid(PatternNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.ayze, with the node as an AssignmentNode. VisitNode tests it between
    /// azbp and azbq.
    /// </summary>
    protected virtual System.Boolean CanEnterRibbon(AssignmentNode node)
    {
        return true;
    }
    protected virtual void LeaveRibbon(AssignmentNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbr, with the node as an ArgumentNode.
    /// </summary>
    protected virtual System.Boolean CanEnterSketch(ArgumentNode node)
    {
        return true;
    }
    protected virtual void LeaveSketch(ArgumentNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbq, with the node as a CallNode. Argument nodes nested in the call
    /// are visited before LeaveCanvas.
    /// </summary>
    protected virtual System.Boolean CanEnterCanvas(CallNode node)
    {
        return true;
    }
    protected virtual void LeaveCanvas(CallNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbs, with the node as an OperatorNode.
    /// </summary>
    protected virtual System.Boolean CanEnterDial(OperatorNode node)
    {
        return true;
    }
    protected virtual void LeaveDial(OperatorNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbt, with the node as a LiteralNode.
    /// </summary>
    protected virtual System.Boolean CanEnterLever(LiteralNode node)
    {
        return true;
    }
    protected virtual void LeaveLever(LiteralNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbu, with the node as an IdentifierNode.
    /// </summary>
    protected virtual System.Boolean CanEnterPrompt(IdentifierNode node)
    {
        return true;
    }
    protected virtual void LeavePrompt(IdentifierNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbv, with the node as a MemberAccessNode.
    /// </summary>
    protected virtual System.Boolean CanEnterMargin(MemberAccessNode node)
    {
        return true;
    }
    protected virtual void LeaveMargin(MemberAccessNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbw, with the node as an IndexAccessNode.
    /// </summary>
    protected virtual System.Boolean CanEnterHeader(IndexAccessNode node)
    {
        return true;
    }
    protected virtual void LeaveHeader(IndexAccessNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbx, with the node as a CastNode.
    /// </summary>
    protected virtual System.Boolean CanEnterFooter(CastNode node)
    {
        return true;
    }
    protected virtual void LeaveFooter(CastNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azby, with the node as a ConditionalNode.
    /// </summary>
    protected virtual System.Boolean CanEnterCaption(ConditionalNode node)
    {
        return true;
    }
    protected virtual void LeaveCaption(ConditionalNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azbz, with the node as a LambdaNode.
    /// </summary>
    protected virtual System.Boolean CanEnterFootnote(LambdaNode node)
    {
        return true;
    }
    protected virtual void LeaveFootnote(LambdaNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azca, with the node as a QueryNode.
    /// </summary>
    protected virtual System.Boolean CanEnterSidebar(QueryNode node)
    {
        return true;
    }
    protected virtual void LeaveSidebar(QueryNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azcb, with the node as an AwaitNode.
    /// </summary>
    protected virtual System.Boolean CanEnterAwait(AwaitNode node)
    {
        return true;
    }
    protected virtual void LeaveAwait(AwaitNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.ayyv, with the node as a YieldNode.
    /// </summary>
    protected virtual System.Boolean CanEnterLegend(YieldNode node)
    {
        return true;
    }
    protected virtual void LeaveLegend(YieldNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azcc, with the node as a GotoNode.
    /// </summary>
    protected virtual System.Boolean CanEnterIndex(GotoNode node)
    {
        return true;
    }
    protected virtual void LeaveIndex(GotoNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azcd, with the node as a BreakNode.
    /// </summary>
    protected virtual System.Boolean CanEnterHint(BreakNode node)
    {
        return true;
    }
    protected virtual void LeaveHint(BreakNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.ayvb, with the node as a ContinueNode.
    /// </summary>
    protected virtual System.Boolean CanEnterNotice(ContinueNode node)
    {
        return true;
    }
    protected virtual void LeaveNotice(ContinueNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.ayzj, with the node as a SwitchNode. Returning false skips the case
    /// and default nodes beneath it.
    /// </summary>
    protected virtual System.Boolean CanEnterBanner(SwitchNode node)
    {
        return true;
    }
    protected virtual void LeaveBanner(SwitchNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azce, with the node as a CaseNode.
    /// </summary>
    protected virtual System.Boolean CanEnterToolbar(CaseNode node)
    {
        return true;
    }
    protected virtual void LeaveToolbar(CaseNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azcf, with the node as a DefaultNode.
    /// </summary>
    protected virtual System.Boolean CanEnterDock(DefaultNode node)
    {
        return true;
    }
    protected virtual void LeaveDock(DefaultNode node)
    {
    }
    protected virtual System.Boolean CanEnterTabset(GenericNode node)
    {
        return true;
    }
    protected virtual void LeaveTabset(GenericNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azcg, with the node as a TryNode.
    /// </summary>
    protected virtual System.Boolean CanEnterSplitter(TryNode node)
    {
        return true;
    }
    protected virtual void LeaveSplitter(TryNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azch, with the node as a UsingNode.
    /// </summary>
    protected virtual System.Boolean CanEnterStack(UsingNode node)
    {
        return true;
    }
    protected virtual void LeaveStack(UsingNode node)
    {
    }
    protected virtual System.Boolean CanEnterSpinner(StructNode node)
    {
        return true;
    }
    protected virtual void LeaveSpinner(StructNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.ayux, with the node as a LockNode.
    /// </summary>
    protected virtual System.Boolean CanEnterRuler(LockNode node)
    {
        return true;
    }
    protected virtual void LeaveRuler(LockNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azci, with the node as a FixedNode.
    /// </summary>
    protected virtual System.Boolean CanEnterFixed(FixedNode node)
    {
        return true;
    }
    protected virtual void LeaveFixed(FixedNode node)
    {
    }
    /// <summary>
    /// Entry for ItemKinds.cyj.azcj, with the node as a CheckedNode.
    /// </summary>
    protected virtual System.Boolean CanEnterFringe(CheckedNode node)
    {
        return true;
    }
    protected virtual void LeaveFringe(CheckedNode node)
    {
    }
    /// <summary>
    /// Last branch VisitNode tests: category ItemKinds.cyj.azck with the node as an UnsafeNode. A
    /// category past this point matches nothing.
    /// </summary>
    protected virtual System.Boolean CanEnterLoupe(UnsafeNode node)
    {
        return true;
    }
    /// <summary>
    /// Paired with CanEnterLoupe and called after the UnsafeNode's children, whatever that hook
    /// returned.
    /// </summary>
    protected virtual void LeaveLoupe(UnsafeNode node)
    {
    }
}
