/*
 * Walks a tree of FallbackNode objects depth-first and calls a pair of Enter and Leave hooks
 * chosen by each node's kind. Visit reads the kind once through xkd.gadx and tests it against
 * rfv.rgp constants in a fixed order. The first match picks the Enter hook. If that hook returns
 * true, the node's children are walked in sibling order, and then the matching Leave hook runs.
 * Every Enter hook here returns true and every Leave hook is empty, so a subclass overrides only
 * the kinds it needs, and by default the whole tree is visited. Children whose NodeType is 3 go to
 * the separate Visit(aalb) overload.
 */
using System;

#nullable disable
/// <summary>
/// Declares no fields, so all walk state is whatever a subclass adds. Such state persists across
/// separate calls to Visit unless the subclass resets it.
/// </summary>
internal abstract class NodeWalkerBase : utr
{
  /// <summary>
  /// A subclass that overrides this must call the base version to keep the kind dispatch and the
  /// child walk. For a node P with a NodeType 1 child A and then a NodeType 3 child T, the call
  /// order is Enter for P, Enter for A, A's subtree, Leave for A, Visit(T), Leave for P.
  /// </summary>
  public virtual void Visit(FallbackNode node)
  {
    // The kind is read once here and reused by both chains below. A hook that alters the node
    // therefore cannot change which Leave hook runs.
    yze nodeKind = xkd.gadx((Element2) node).fqkt;
    // Stays false when no constant matches. An unrecognised kind then gets no Enter hook, no child
    // walk and no Leave hook.
    bool visitChildren = false;
    // Tests run top to bottom and the first Equals match wins. Each cast through object is checked
    // at run time and throws InvalidCastException if the node's actual type is not the hook's
    // parameter type. Adding a kind means adding it here and to the Leave chain at the same
    // position.
    if (rfv.rgp.eshx.Equals(nodeKind))
      visitChildren = this.EnterAlias((AliasNode) (object) node);
    else if (rfv.rgp.esly.Equals(nodeKind))
      visitChildren = this.EnterType((TypeNode) (object) node);
    else if (rfv.rgp.eslz.Equals(nodeKind))
      visitChildren = this.EnterList((ListNode) (object) node);
    else if (rfv.rgp.esma.Equals(nodeKind))
      visitChildren = this.EnterPointer((PointerNode) (object) node);
    else if (rfv.rgp.esmb.Equals(nodeKind))
      visitChildren = this.EnterEnum((EnumNode) (object) node);
    else if (rfv.rgp.esmc.Equals(nodeKind))
      visitChildren = this.EnterDelegate((DelegateNode) (object) node);
    else if (rfv.rgp.esmd.Equals(nodeKind))
      visitChildren = this.EnterEvent((EventNode) (object) node);
    else if (rfv.rgp.esme.Equals(nodeKind))
      visitChildren = this.EnterConstructor((ConstructorNode) (object) node);
    else if (rfv.rgp.esmf.Equals(nodeKind))
      visitChildren = this.EnterProperty((PropertyNode) (object) node);
    else if (rfv.rgp.esmg.Equals(nodeKind))
      visitChildren = this.EnterField((FieldNode) (object) node);
    else if (rfv.rgp.esmh.Equals(nodeKind))
      visitChildren = this.EnterIndexer((IndexerNode) (object) node);
    else if (rfv.rgp.esmi.Equals(nodeKind))
      visitChildren = this.EnterOperator((OperatorNode) (object) node);
    else if (rfv.rgp.esmj.Equals(nodeKind))
      visitChildren = this.EnterNamespace((NamespaceNode) (object) node);
    else if (rfv.rgp.esmk.Equals(nodeKind))
      visitChildren = this.EnterReturn((ReturnNode) (object) node);
    else if (rfv.rgp.esml.Equals(nodeKind))
      visitChildren = this.EnterThrow((ThrowNode) (object) node);
    else if (rfv.rgp.esmm.Equals(nodeKind))
      visitChildren = this.EnterIf((IfNode) (object) node);
    else if (rfv.rgp.esmn.Equals(nodeKind))
      visitChildren = this.EnterWhile((WhileNode) (object) node);
    else if (rfv.rgp.esmo.Equals(nodeKind))
      visitChildren = this.EnterDo((DoNode) (object) node);
    else if (rfv.rgp.esmp.Equals(nodeKind))
      visitChildren = this.EnterForeach((ForeachNode) (object) node);
    else if (rfv.rgp.esmq.Equals(nodeKind))
      visitChildren = this.EnterLock((LockNode) (object) node);
    else if (rfv.rgp.esmr.Equals(nodeKind))
      visitChildren = this.EnterUsing((UsingNode) (object) node);
    else if (rfv.rgp.esms.Equals(nodeKind))
      visitChildren = this.EnterTry((TryNode) (object) node);
    else if (rfv.rgp.esmt.Equals(nodeKind))
      visitChildren = this.EnterCatch((CatchNode) (object) node);
    else if (rfv.rgp.esmu.Equals(nodeKind))
      visitChildren = this.EnterFinally((FinallyNode) (object) node);
    else if (rfv.rgp.esmv.Equals(nodeKind))
      visitChildren = this.EnterSwitch((SwitchNode) (object) node);
    else if (rfv.rgp.esmw.Equals(nodeKind))
      visitChildren = this.EnterCase((CaseNode) (object) node);
    else if (rfv.rgp.esmx.Equals(nodeKind))
      visitChildren = this.EnterBreak((BreakNode) (object) node);
    else if (rfv.rgp.esmy.Equals(nodeKind))
      visitChildren = this.EnterContinue((ContinueNode) (object) node);
    else if (rfv.rgp.esmz.Equals(nodeKind))
      visitChildren = this.EnterGoto((GotoNode) (object) node);
    else if (rfv.rgp.esna.Equals(nodeKind))
      visitChildren = this.EnterLabel((LabelNode) (object) node);
    else if (rfv.rgp.esnb.Equals(nodeKind))
      visitChildren = this.EnterYield((YieldNode) (object) node);
    else if (rfv.rgp.esnc.Equals(nodeKind))
      visitChildren = this.EnterAwait((AwaitNode) (object) node);
    else if (rfv.rgp.esnd.Equals(nodeKind))
      visitChildren = this.EnterCast((CastNode) (object) node);
    else if (rfv.rgp.esne.Equals(nodeKind))
      visitChildren = this.EnterAssign((AssignNode) (object) node);
    else if (rfv.rgp.esnf.Equals(nodeKind))
      visitChildren = this.EnterInvoke((InvokeNode) (object) node);
    else if (rfv.rgp.esng.Equals(nodeKind))
      visitChildren = this.EnterMember((MemberNode) (object) node);
    else if (rfv.rgp.esnh.Equals(nodeKind))
      visitChildren = this.EnterLiteral((LiteralNode) (object) node);
    else if (rfv.rgp.esni.Equals(nodeKind))
      visitChildren = this.EnterString((StringNode) (object) node);
    else if (rfv.rgp.eskx.Equals(nodeKind))
      visitChildren = this.EnterNumber((NumberNode) (object) node);
    else if (rfv.rgp.esnj.Equals(nodeKind))
      visitChildren = this.EnterBoolean((BooleanNode) (object) node);
    else if (rfv.rgp.esnk.Equals(nodeKind))
      visitChildren = this.EnterNull((NullNode) (object) node);
    else if (rfv.rgp.esnl.Equals(nodeKind))
      visitChildren = this.EnterArrayAccess((ArrayAccessNode) (object) node);
    else if (rfv.rgp.esnm.Equals(nodeKind))
      visitChildren = this.EnterNew((NewNode) (object) node);
    else if (rfv.rgp.esnn.Equals(nodeKind))
      visitChildren = this.EnterTypeOf((TypeOfNode) (object) node);
    else if (rfv.rgp.esno.Equals(nodeKind))
      visitChildren = this.EnterSizeOf((SizeOfNode) (object) node);
    else if (rfv.rgp.esnp.Equals(nodeKind))
      visitChildren = this.EnterThis((ThisNode) (object) node);
    else if (rfv.rgp.esnq.Equals(nodeKind))
      visitChildren = this.EnterBase((BaseNode) (object) node);
    else if (rfv.rgp.esnr.Equals(nodeKind))
      visitChildren = this.EnterParam((ParamNode) (object) node);
    else if (rfv.rgp.esns.Equals(nodeKind))
      visitChildren = this.EnterLocal((LocalNode) (object) node);
    else if (rfv.rgp.esnt.Equals(nodeKind))
      visitChildren = this.EnterAttribute((AttributeNode) (object) node);
    else if (rfv.rgp.esnu.Equals(nodeKind))
      visitChildren = this.EnterGeneric((GenericNode) (object) node);
    else if (rfv.rgp.esko.Equals(nodeKind))
      visitChildren = this.EnterNullable((NullableNode) (object) node);
    else if (rfv.rgp.esnv.Equals(nodeKind))
      visitChildren = this.EnterPointerType((PointerTypeNode) (object) node);
    else if (rfv.rgp.esnw.Equals(nodeKind))
      visitChildren = this.EnterArrayType((ArrayTypeNode) (object) node);
    else if (rfv.rgp.esgu.Equals(nodeKind))
      visitChildren = this.EnterTuple((TupleNode) (object) node);
    else if (rfv.rgp.eslc.Equals(nodeKind))
      visitChildren = this.EnterDynamic((DynamicNode) (object) node);
    else if (rfv.rgp.esnx.Equals(nodeKind))
      visitChildren = this.EnterQuery((QueryNode) (object) node);
    else if (rfv.rgp.esny.Equals(nodeKind))
      visitChildren = this.EnterLambda((LambdaNode) (object) node);
    else if (rfv.rgp.esnz.Equals(nodeKind))
      visitChildren = this.EnterChecked((CheckedNode) (object) node);
    else if (rfv.rgp.esoa.Equals(nodeKind))
      visitChildren = this.EnterUnchecked((UncheckedNode) (object) node);
    else if (rfv.rgp.esgq.Equals(nodeKind))
      visitChildren = this.EnterDefault((DefaultNode) (object) node);
    else if (rfv.rgp.esob.Equals(nodeKind))
      visitChildren = this.EnterInterpolation((InterpolationNode) (object) node);
    else if (rfv.rgp.esoc.Equals(nodeKind))
      visitChildren = this.EnterRef((RefNode) (object) node);
    else if (rfv.rgp.esod.Equals(nodeKind))
      visitChildren = this.EnterOut((OutNode) (object) node);
    // An Enter hook returning false prunes the whole subtree below this node. The node's own Leave
    // hook still runs.
    if (visitChildren)
    {
      // FirstChild being null means the loop body never runs. NextSibling is read only after the
      // child's visit returns, so a hook that inserts or detaches siblings changes which node
      // comes next.
      for (DocumentNode child = node.FirstChild; child != null; child = child.NextSibling)
      {
        // Only NodeType values 1 and 3 are dispatched. A child with any other NodeType is passed
        // over silently, and nothing below it is visited.
        if (child.NodeType == (short) 1)
        {
          // The as-cast yields null for a NodeType 1 child that is not a FallbackNode, so such a
          // child is skipped rather than throwing.
          FallbackNode childElement = child as FallbackNode;
          // Recursion uses one call frame per nesting level. A child's entire subtree, including
          // its Leave hook, finishes before its next sibling starts.
          if (childElement != null)
            this.Visit(childElement);
        }
        else if (child.NodeType == (short) 3)
          this.Visit((aalb) (object) child);
      }
    }
    // Repeats the Enter chain's tests in the same order, so each node gets the Leave hook paired
    // with its Enter hook. This runs whether or not the Enter hook allowed the child walk.
    if (rfv.rgp.eshx.Equals(nodeKind))
      this.LeaveAlias((AliasNode) (object) node);
    else if (rfv.rgp.esly.Equals(nodeKind))
      this.LeaveType((TypeNode) (object) node);
    else if (rfv.rgp.eslz.Equals(nodeKind))
      this.LeaveList((ListNode) (object) node);
    else if (rfv.rgp.esma.Equals(nodeKind))
      this.LeavePointer((PointerNode) (object) node);
    else if (rfv.rgp.esmb.Equals(nodeKind))
      this.LeaveEnum((EnumNode) (object) node);
    else if (rfv.rgp.esmc.Equals(nodeKind))
      this.LeaveDelegate((DelegateNode) (object) node);
    else if (rfv.rgp.esmd.Equals(nodeKind))
      this.LeaveEvent((EventNode) (object) node);
    else if (rfv.rgp.esme.Equals(nodeKind))
      this.LeaveConstructor((ConstructorNode) (object) node);
    else if (rfv.rgp.esmf.Equals(nodeKind))
      this.LeaveProperty((PropertyNode) (object) node);
    else if (rfv.rgp.esmg.Equals(nodeKind))
      this.LeaveField((FieldNode) (object) node);
    else if (rfv.rgp.esmh.Equals(nodeKind))
      this.LeaveIndexer((IndexerNode) (object) node);
    else if (rfv.rgp.esmi.Equals(nodeKind))
      this.LeaveOperator((OperatorNode) (object) node);
    else if (rfv.rgp.esmj.Equals(nodeKind))
      this.LeaveNamespace((NamespaceNode) (object) node);
    else if (rfv.rgp.esmk.Equals(nodeKind))
      this.LeaveReturn((ReturnNode) (object) node);
    else if (rfv.rgp.esml.Equals(nodeKind))
      this.LeaveThrow((ThrowNode) (object) node);
    else if (rfv.rgp.esmm.Equals(nodeKind))
      this.LeaveIf((IfNode) (object) node);
    else if (rfv.rgp.esmn.Equals(nodeKind))
      this.LeaveWhile((WhileNode) (object) node);
    else if (rfv.rgp.esmo.Equals(nodeKind))
      this.LeaveDo((DoNode) (object) node);
    else if (rfv.rgp.esmp.Equals(nodeKind))
      this.LeaveForeach((ForeachNode) (object) node);
    else if (rfv.rgp.esmq.Equals(nodeKind))
      this.LeaveLock((LockNode) (object) node);
    else if (rfv.rgp.esmr.Equals(nodeKind))
      this.LeaveUsing((UsingNode) (object) node);
    else if (rfv.rgp.esms.Equals(nodeKind))
      this.LeaveTry((TryNode) (object) node);
    else if (rfv.rgp.esmt.Equals(nodeKind))
      this.LeaveCatch((CatchNode) (object) node);
    else if (rfv.rgp.esmu.Equals(nodeKind))
      this.LeaveFinally((FinallyNode) (object) node);
    else if (rfv.rgp.esmv.Equals(nodeKind))
      this.LeaveSwitch((SwitchNode) (object) node);
    else if (rfv.rgp.esmw.Equals(nodeKind))
      this.LeaveCase((CaseNode) (object) node);
    else if (rfv.rgp.esmx.Equals(nodeKind))
      this.LeaveBreak((BreakNode) (object) node);
    else if (rfv.rgp.esmy.Equals(nodeKind))
      this.LeaveContinue((ContinueNode) (object) node);
    else if (rfv.rgp.esmz.Equals(nodeKind))
      this.LeaveGoto((GotoNode) (object) node);
    else if (rfv.rgp.esna.Equals(nodeKind))
      this.LeaveLabel((LabelNode) (object) node);
    else if (rfv.rgp.esnb.Equals(nodeKind))
      this.LeaveYield((YieldNode) (object) node);
    else if (rfv.rgp.esnc.Equals(nodeKind))
      this.LeaveAwait((AwaitNode) (object) node);
    else if (rfv.rgp.esnd.Equals(nodeKind))
      this.LeaveCast((CastNode) (object) node);
    else if (rfv.rgp.esne.Equals(nodeKind))
      this.LeaveAssign((AssignNode) (object) node);
    else if (rfv.rgp.esnf.Equals(nodeKind))
      this.LeaveInvoke((InvokeNode) (object) node);
    else if (rfv.rgp.esng.Equals(nodeKind))
      this.LeaveMember((MemberNode) (object) node);
    else if (rfv.rgp.esnh.Equals(nodeKind))
      this.LeaveLiteral((LiteralNode) (object) node);
    else if (rfv.rgp.esni.Equals(nodeKind))
      this.LeaveString((StringNode) (object) node);
    else if (rfv.rgp.eskx.Equals(nodeKind))
      this.LeaveNumber((NumberNode) (object) node);
    else if (rfv.rgp.esnj.Equals(nodeKind))
      this.LeaveBoolean((BooleanNode) (object) node);
    else if (rfv.rgp.esnk.Equals(nodeKind))
      this.LeaveNull((NullNode) (object) node);
    else if (rfv.rgp.esnl.Equals(nodeKind))
      this.LeaveArrayAccess((ArrayAccessNode) (object) node);
    else if (rfv.rgp.esnm.Equals(nodeKind))
      this.LeaveNew((NewNode) (object) node);
    else if (rfv.rgp.esnn.Equals(nodeKind))
      this.LeaveTypeOf((TypeOfNode) (object) node);
    else if (rfv.rgp.esno.Equals(nodeKind))
      this.LeaveSizeOf((SizeOfNode) (object) node);
    else if (rfv.rgp.esnp.Equals(nodeKind))
      this.LeaveThis((ThisNode) (object) node);
    else if (rfv.rgp.esnq.Equals(nodeKind))
      this.LeaveBase((BaseNode) (object) node);
    else if (rfv.rgp.esnr.Equals(nodeKind))
      this.LeaveParam((ParamNode) (object) node);
    else if (rfv.rgp.esns.Equals(nodeKind))
      this.LeaveLocal((LocalNode) (object) node);
    else if (rfv.rgp.esnt.Equals(nodeKind))
      this.LeaveAttribute((AttributeNode) (object) node);
    else if (rfv.rgp.esnu.Equals(nodeKind))
      this.LeaveGeneric((GenericNode) (object) node);
    else if (rfv.rgp.esko.Equals(nodeKind))
      this.LeaveNullable((NullableNode) (object) node);
    else if (rfv.rgp.esnv.Equals(nodeKind))
      this.LeavePointerType((PointerTypeNode) (object) node);
    else if (rfv.rgp.esnw.Equals(nodeKind))
      this.LeaveArrayType((ArrayTypeNode) (object) node);
    else if (rfv.rgp.esgu.Equals(nodeKind))
      this.LeaveTuple((TupleNode) (object) node);
    else if (rfv.rgp.eslc.Equals(nodeKind))
      this.LeaveDynamic((DynamicNode) (object) node);
    else if (rfv.rgp.esnx.Equals(nodeKind))
      this.LeaveQuery((QueryNode) (object) node);
    else if (rfv.rgp.esny.Equals(nodeKind))
      this.LeaveLambda((LambdaNode) (object) node);
    else if (rfv.rgp.esnz.Equals(nodeKind))
      this.LeaveChecked((CheckedNode) (object) node);
    else if (rfv.rgp.esoa.Equals(nodeKind))
      this.LeaveUnchecked((UncheckedNode) (object) node);
    else if (rfv.rgp.esgq.Equals(nodeKind))
      this.LeaveDefault((DefaultNode) (object) node);
    else if (rfv.rgp.esob.Equals(nodeKind))
      this.LeaveInterpolation((InterpolationNode) (object) node);
    else if (rfv.rgp.esoc.Equals(nodeKind))
      this.LeaveRef((RefNode) (object) node);
    else if (rfv.rgp.esod.Equals(nodeKind))
      this.LeaveOut((OutNode) (object) node);
  }

  /// <summary>
  /// Receives each NodeType 3 child found by the child walk. The walker never descends below such a
  /// child, and this default ignores it.
  /// </summary>
  public virtual void Visit(aalb node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmh. Like every Enter hook here, it returns true so children are walked,
  /// and an override returning false skips the subtree while LeaveIndexer still runs.
  /// </summary>
  protected virtual bool EnterIndexer(IndexerNode node) => true;

  /// <summary>
  /// Runs after the indexer node's subtree, or right after EnterIndexer if that returned false.
  /// </summary>
  protected virtual void LeaveIndexer(IndexerNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmi. The node reaching it is cast to OperatorNode first.
  /// </summary>
  protected virtual bool EnterOperator(OperatorNode node) => true;

  protected virtual void LeaveOperator(OperatorNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmj. Returning false here keeps the walk from reaching anything nested
  /// inside the namespace node.
  /// </summary>
  protected virtual bool EnterNamespace(NamespaceNode node) => true;

  /// <summary>
  /// If a namespace node contains other nodes, their Leave hooks all run before this one.
  /// </summary>
  protected virtual void LeaveNamespace(NamespaceNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmk.
  /// </summary>
  protected virtual bool EnterReturn(ReturnNode node) => true;

  protected virtual void LeaveReturn(ReturnNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esml.
  /// </summary>
  protected virtual bool EnterThrow(ThrowNode node) => true;

  protected virtual void LeaveThrow(ThrowNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmm. Children are visited in their stored sibling order.
  /// </summary>
  protected virtual bool EnterIf(IfNode node) => true;

  protected virtual void LeaveIf(IfNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmn.
  /// </summary>
  protected virtual bool EnterWhile(WhileNode node) => true;

  protected virtual void LeaveWhile(WhileNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmo.
  /// </summary>
  protected virtual bool EnterDo(DoNode node) => true;

  protected virtual void LeaveDo(DoNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmp.
  /// </summary>
  protected virtual bool EnterForeach(ForeachNode node) => true;

  protected virtual void LeaveForeach(ForeachNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmq.
  /// </summary>
  protected virtual bool EnterLock(LockNode node) => true;

  protected virtual void LeaveLock(LockNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmr.
  /// </summary>
  protected virtual bool EnterUsing(UsingNode node) => true;

  protected virtual void LeaveUsing(UsingNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esms. If catch or finally nodes are children of this node, their Enter and
  /// Leave hooks run between EnterTry and LeaveTry.
  /// </summary>
  protected virtual bool EnterTry(TryNode node) => true;

  protected virtual void LeaveTry(TryNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmt.
  /// </summary>
  protected virtual bool EnterCatch(CatchNode node) => true;

  protected virtual void LeaveCatch(CatchNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmu.
  /// </summary>
  protected virtual bool EnterFinally(FinallyNode node) => true;

  protected virtual void LeaveFinally(FinallyNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmv. Returning false also skips every case node nested beneath it.
  /// </summary>
  protected virtual bool EnterSwitch(SwitchNode node) => true;

  protected virtual void LeaveSwitch(SwitchNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmw.
  /// </summary>
  protected virtual bool EnterCase(CaseNode node) => true;

  protected virtual void LeaveCase(CaseNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmx.
  /// </summary>
  protected virtual bool EnterBreak(BreakNode node) => true;

  protected virtual void LeaveBreak(BreakNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmy.
  /// </summary>
  protected virtual bool EnterContinue(ContinueNode node) => true;

  protected virtual void LeaveContinue(ContinueNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmz.
  /// </summary>
  protected virtual bool EnterGoto(GotoNode node) => true;

  protected virtual void LeaveGoto(GotoNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esna.
  /// </summary>
  protected virtual bool EnterLabel(LabelNode node) => true;

  protected virtual void LeaveLabel(LabelNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnb.
  /// </summary>
  protected virtual bool EnterYield(YieldNode node) => true;

  protected virtual void LeaveYield(YieldNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnc.
  /// </summary>
  protected virtual bool EnterAwait(AwaitNode node) => true;

  protected virtual void LeaveAwait(AwaitNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnd.
  /// </summary>
  protected virtual bool EnterCast(CastNode node) => true;

  protected virtual void LeaveCast(CastNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esne.
  /// </summary>
  protected virtual bool EnterAssign(AssignNode node) => true;

  protected virtual void LeaveAssign(AssignNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnf.
  /// </summary>
  protected virtual bool EnterInvoke(InvokeNode node) => true;

  protected virtual void LeaveInvoke(InvokeNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.eshx, which is the first test in both chains.
  /// </summary>
  protected virtual bool EnterAlias(AliasNode node) => true;

  protected virtual void LeaveAlias(AliasNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esly.
  /// </summary>
  protected virtual bool EnterType(TypeNode node) => true;

  protected virtual void LeaveType(TypeNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.eslz.
  /// </summary>
  protected virtual bool EnterList(ListNode node) => true;

  protected virtual void LeaveList(ListNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esma.
  /// </summary>
  protected virtual bool EnterPointer(PointerNode node) => true;

  protected virtual void LeavePointer(PointerNode node)
  {
  }

  protected virtual bool EnterStruct(alq node) => true;

  protected virtual void LeaveStruct(alq node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmb.
  /// </summary>
  protected virtual bool EnterEnum(EnumNode node) => true;

  protected virtual void LeaveEnum(EnumNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmc.
  /// </summary>
  protected virtual bool EnterDelegate(DelegateNode node) => true;

  protected virtual void LeaveDelegate(DelegateNode node)
  {
  }

  protected virtual bool EnterMethod(aarb node) => true;

  protected virtual void LeaveMethod(aarb node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmd.
  /// </summary>
  protected virtual bool EnterEvent(EventNode node) => true;

  protected virtual void LeaveEvent(EventNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esme.
  /// </summary>
  protected virtual bool EnterConstructor(ConstructorNode node) => true;

  protected virtual void LeaveConstructor(ConstructorNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmf.
  /// </summary>
  protected virtual bool EnterProperty(PropertyNode node) => true;

  protected virtual void LeaveProperty(PropertyNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esmg.
  /// </summary>
  protected virtual bool EnterField(FieldNode node) => true;

  protected virtual void LeaveField(FieldNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esng.
  /// </summary>
  protected virtual bool EnterMember(MemberNode node) => true;

  protected virtual void LeaveMember(MemberNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnh.
  /// </summary>
  protected virtual bool EnterLiteral(LiteralNode node) => true;

  protected virtual void LeaveLiteral(LiteralNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esni.
  /// </summary>
  protected virtual bool EnterString(StringNode node) => true;

  protected virtual void LeaveString(StringNode node)
  {
  }

  protected virtual bool EnterChar(lap node) => true;

  protected virtual void LeaveChar(lap node)
  {
  }

  protected virtual bool EnterInteger(pmh node) => true;

  protected virtual void LeaveInteger(pmh node)
  {
  }

  protected virtual bool EnterReal(tln node) => true;

  protected virtual void LeaveReal(tln node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.eskx, which is tested between the esni and esnj checks.
  /// </summary>
  protected virtual bool EnterNumber(NumberNode node) => true;

  protected virtual void LeaveNumber(NumberNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnk.
  /// </summary>
  protected virtual bool EnterNull(NullNode node) => true;

  protected virtual void LeaveNull(NullNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnj.
  /// </summary>
  protected virtual bool EnterBoolean(BooleanNode node) => true;

  protected virtual void LeaveBoolean(BooleanNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnl.
  /// </summary>
  protected virtual bool EnterArrayAccess(ArrayAccessNode node) => true;

  protected virtual void LeaveArrayAccess(ArrayAccessNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnm.
  /// </summary>
  protected virtual bool EnterNew(NewNode node) => true;

  protected virtual void LeaveNew(NewNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnn.
  /// </summary>
  protected virtual bool EnterTypeOf(TypeOfNode node) => true;

  protected virtual void LeaveTypeOf(TypeOfNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esno.
  /// </summary>
  protected virtual bool EnterSizeOf(SizeOfNode node) => true;

  protected virtual void LeaveSizeOf(SizeOfNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnp.
  /// </summary>
  protected virtual bool EnterThis(ThisNode node) => true;

  protected virtual void LeaveThis(ThisNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnq.
  /// </summary>
  protected virtual bool EnterBase(BaseNode node) => true;

  protected virtual void LeaveBase(BaseNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnr.
  /// </summary>
  protected virtual bool EnterParam(ParamNode node) => true;

  protected virtual void LeaveParam(ParamNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esns.
  /// </summary>
  protected virtual bool EnterLocal(LocalNode node) => true;

  protected virtual void LeaveLocal(LocalNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnt.
  /// </summary>
  protected virtual bool EnterAttribute(AttributeNode node) => true;

  protected virtual void LeaveAttribute(AttributeNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnu.
  /// </summary>
  protected virtual bool EnterGeneric(GenericNode node) => true;

  protected virtual void LeaveGeneric(GenericNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esko, which is tested between the esnu and esnv checks.
  /// </summary>
  protected virtual bool EnterNullable(NullableNode node) => true;

  protected virtual void LeaveNullable(NullableNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnv.
  /// </summary>
  protected virtual bool EnterPointerType(PointerTypeNode node) => true;

  protected virtual void LeavePointerType(PointerTypeNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnw.
  /// </summary>
  protected virtual bool EnterArrayType(ArrayTypeNode node) => true;

  protected virtual void LeaveArrayType(ArrayTypeNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esgu.
  /// </summary>
  protected virtual bool EnterTuple(TupleNode node) => true;

  protected virtual void LeaveTuple(TupleNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.eslc.
  /// </summary>
  protected virtual bool EnterDynamic(DynamicNode node) => true;

  protected virtual void LeaveDynamic(DynamicNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnx.
  /// </summary>
  protected virtual bool EnterQuery(QueryNode node) => true;

  protected virtual void LeaveQuery(QueryNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esny. Returning false keeps the walk out of the lambda node's children.
  /// </summary>
  protected virtual bool EnterLambda(LambdaNode node) => true;

  protected virtual void LeaveLambda(LambdaNode node)
  {
  }

  protected virtual bool EnterAnonymousMethod(dye node) => true;

  protected virtual void LeaveAnonymousMethod(dye node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esnz.
  /// </summary>
  protected virtual bool EnterChecked(CheckedNode node) => true;

  protected virtual void LeaveChecked(CheckedNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esoa.
  /// </summary>
  protected virtual bool EnterUnchecked(UncheckedNode node) => true;

  protected virtual void LeaveUnchecked(UncheckedNode node)
  {
  }

  protected virtual bool EnterFixed(eel node) => true;

  protected virtual void LeaveFixed(eel node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esgq.
  /// </summary>
  protected virtual bool EnterDefault(DefaultNode node) => true;

  protected virtual void LeaveDefault(DefaultNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esob.
  /// </summary>
  protected virtual bool EnterInterpolation(InterpolationNode node) => true;

  protected virtual void LeaveInterpolation(InterpolationNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esoc.
  /// </summary>
  protected virtual bool EnterRef(RefNode node) => true;

  protected virtual void LeaveRef(RefNode node)
  {
  }

  /// <summary>
  /// Selected by rfv.rgp.esod, which is the last test in both chains.
  /// </summary>
  protected virtual bool EnterOut(OutNode node) => true;

  /// <summary>
  /// Being last in the chain, this runs only after every earlier constant has failed to match.
  /// </summary>
  protected virtual void LeaveOut(OutNode node)
  {
  }
}
