/// <summary>
/// Walks a syntax tree depth-first using double dispatch. Dispatch hands a node to its Accept
/// method, and the node chooses which Visit method runs. Each Visit method then dispatches that
/// node's children in a fixed order, skips the children that are checked for null or for repeated
/// instances, and returns the node it was given. The results of the child dispatches are discarded,
/// and the class holds no fields, so a walk carries no state between calls. Every method is
/// virtual, so subclasses can override one node kind and still reach the default traversal for the
/// rest.
/// </summary>
[ComponentAttribute]
internal class NodeVisitor
{
    /// <summary>
    /// Dispatches the value sources in list order, then the stream, then the declared type. An
    /// override that records visit order will see the nodes in this sequence.
    /// </summary>
    protected internal virtual object VisitNode(PropertyAccessor expr)
    {
        var list = expr.GetValueSource();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetStream());
        // Only the declared type is optional here; the stream is dispatched with no null check, so
        // it must be present.
        if (expr.GetDeclaredType() != null)
        {
            Dispatch(expr.GetDeclaredType());
        }

        return expr;
    }

    protected internal virtual object VisitTypeDeclaration(ArrayExpressionNode expr)
    {
        // Null entries are skipped, so the element list may contain holes. For example, the list
        // [a, null, b] dispatches a and then b.
        var list = expr.GetElements();
        for (var index = 0; index < list.Count; ++index)
        {
            var element = list[index];
            if (element != null)
            {
                Dispatch(element);
            }
        }

        return expr;
    }

    protected internal virtual object VisitModule(ArrayPattern expr)
    {
        // Null items are skipped in the same way as array holes; every non-null item is visited in
        // index order.
        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            var item = list[index];
            if (item != null)
            {
                Dispatch(item);
            }
        }

        return expr;
    }

    /// <summary>
    /// Visits every item before the body; neither the items nor the body are null-checked.
    /// </summary>
    protected internal virtual object VisitMethodDeclaration(ResourceOperator2 expr)
    {
        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetBody());
        return expr;
    }

    /// <summary>
    /// The left side is visited before the right, so any side effects from the left subtree happen
    /// first.
    /// </summary>
    protected internal virtual object VisitAssignment(Assignment expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        return expr;
    }

    protected internal virtual object VisitWhileStatement(PatternCombiner2 expr)
    {
        Dispatch(expr.GetLeftOperand());
        Dispatch(expr.GetRightOperand());
        return expr;
    }

    protected internal virtual object VisitConversion(AwaitExpressionWrapper expr)
    {
        Dispatch(expr.GetInner());
        return expr;
    }

    protected internal virtual object VisitLambda(BinaryExpression2 expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        return expr;
    }

    protected internal virtual object VisitBlock(BlockNode2 expr)
    {
        var list = expr.GetStatements();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    /// <summary>
    /// The target is optional, and a node without one dispatches nothing and returns at once.
    /// </summary>
    protected internal virtual object VisitTryStatement(BreakNode expr)
    {
        if (expr.GetTarget() != null)
        {
            Dispatch(expr.GetTarget());
        }

        return expr;
    }

    /// <summary>
    /// The callee is dispatched before the arguments, and the arguments follow in list order.
    /// </summary>
    protected internal virtual object VisitSwitch(Switch expr)
    {
        Dispatch(expr.GetCallee());
        var list = expr.GetArguments();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    /// <summary>
    /// The body is visited before the filter even though only the body is optional; the filter is
    /// dispatched unguarded.
    /// </summary>
    protected internal virtual object VisitCase(CatchNode expr)
    {
        if (expr.GetBody() != null)
        {
            Dispatch(expr.GetBody());
        }

        Dispatch(expr.GetFilter());
        return expr;
    }

    protected internal virtual object VisitThrow(ChainWrapper expr)
    {
        Dispatch(expr.GetInner());
        return expr;
    }

    protected internal virtual object VisitSequence(EntryList4 expr)
    {
        var list = expr.GetEntries();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    /// <summary>
    /// Visits the members first, then the name and base list when each is present, and the body
    /// last; the body is required.
    /// </summary>
    protected internal virtual object VisitClassDeclaration(ClassDeclarationNode expr)
    {
        var list = expr.Members();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        if (expr.Name() != null)
        {
            Dispatch(expr.Name());
        }

        if (expr.BaseList() != null)
        {
            Dispatch(expr.BaseList());
        }

        Dispatch(expr.GetBody());
        return expr;
    }

    /// <summary>
    /// Uses the same order and null checks as VisitClassDeclaration: members, optional name,
    /// optional base list, then the required body.
    /// </summary>
    protected internal virtual object VisitDestructor(QualifiedRestriction expr)
    {
        var list = expr.Members();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        if (expr.Name() != null)
        {
            Dispatch(expr.Name());
        }

        if (expr.BaseList() != null)
        {
            Dispatch(expr.BaseList());
        }

        Dispatch(expr.GetBody());
        return expr;
    }

    /// <summary>
    /// All three parts are required and are visited in the order test, true branch, false branch.
    /// </summary>
    protected internal virtual object VisitConditional(ConditionalNode expr)
    {
        Dispatch(expr.Test());
        Dispatch(expr.IfTrue());
        Dispatch(expr.IfFalse());
        return expr;
    }

    protected internal virtual object VisitUsing(ContinueNode expr)
    {
        if (expr.GetTarget() != null)
        {
            Dispatch(expr.GetTarget());
        }

        return expr;
    }

    /// <summary>
    /// A leaf with no children, so the node is returned without any dispatch.
    /// </summary>
    protected internal virtual object VisitLiteral(PassThroughVisitor expr)
    {
        return expr;
    }

    protected internal virtual object VisitExpression(DecoratorNode expr)
    {
        Dispatch(expr.GetInner());
        return expr;
    }

    protected internal virtual object VisitIndexer(OperandPair expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        return expr;
    }

    protected internal virtual object VisitPragma(VisitorAdapter expr)
    {
        return expr;
    }

    /// <summary>
    /// The right child is visited first when present, then the left, then the items. This is the
    /// opposite order to the other left/right visits in this class.
    /// </summary>
    protected internal virtual object VisitInterface(ChainedSelector expr)
    {
        if (expr.GetRight() != null)
        {
            Dispatch(expr.GetRight());
        }

        Dispatch(expr.GetLeft());
        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitDelegate(InnerWrapper expr)
    {
        Dispatch(expr.GetInner());
        return expr;
    }

    /// <summary>
    /// Visits the optional declaration, then the specifiers, then the optional source, then the
    /// attributes. Only the two single children are null-checked; both lists are iterated directly.
    /// </summary>
    protected internal virtual object VisitRecord(ExportDeclarationNode expr)
    {
        if (expr.GetDeclaration() != null)
        {
            Dispatch(expr.GetDeclaration());
        }

        var list = expr.GetSpecifiers();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        if (expr.GetSource() != null)
        {
            Dispatch(expr.GetSource());
        }

        // A second list variable is used because the first list is still in scope; the loop index
        // is reused because each loop declares its own.
        var list2 = expr.GetAttributes();
        for (var index = 0; index < list2.Count; ++index)
        {
            Dispatch(list2[index]);
        }

        return expr;
    }

    protected internal virtual object VisitField(ExpressionStatementNode expr)
    {
        Dispatch(expr.GetExpression());
        return expr;
    }

    protected internal virtual object VisitProperty(ForInNode expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        Dispatch(expr.GetBody());
        return expr;
    }

    /// <summary>
    /// The iterable is dispatched before the binding, so side effects from the iterated expression
    /// happen before the binding is seen.
    /// </summary>
    protected internal virtual object VisitOperator(ForOfNode expr)
    {
        Dispatch(expr.GetIterable());
        Dispatch(expr.GetBinding());
        Dispatch(expr.GetBody());
        return expr;
    }

    /// <summary>
    /// Each of the three header parts is optional, but the body is not. A header with all three
    /// parts null dispatches only the body.
    /// </summary>
    protected internal virtual object VisitStruct(ForStatementNode expr)
    {
        if (expr.Initializer() != null)
        {
            Dispatch(expr.Initializer());
        }

        if (expr.Condition() != null)
        {
            Dispatch(expr.Condition());
        }

        if (expr.Increment() != null)
        {
            Dispatch(expr.Increment());
        }

        Dispatch(expr.Body());
        return expr;
    }

    /// <summary>
    /// Visits the optional target, then each item, then the result type, which is dispatched
    /// without a null check.
    /// </summary>
    protected internal virtual object VisitAttribute(FunctionDeclarationNode expr)
    {
        if (expr.GetTarget() != null)
        {
            Dispatch(expr.GetTarget());
        }

        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetResultType());
        return expr;
    }

    /// <summary>
    /// Follows the same order as VisitAttribute, but ends with the second context instead of a
    /// result type.
    /// </summary>
    protected internal virtual object VisitAccessor(FunctionNode expr)
    {
        if (expr.GetTarget() != null)
        {
            Dispatch(expr.GetTarget());
        }

        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetContext2());
        return expr;
    }

    protected internal virtual object VisitComment(IdentifierExpression2 expr)
    {
        return expr;
    }

    /// <summary>
    /// The condition and the then branch are required; the else branch is dispatched only when
    /// present.
    /// </summary>
    protected internal virtual object VisitIfStatement(IfStatementNode expr)
    {
        Dispatch(expr.Condition());
        Dispatch(expr.ThenBranch());
        if (expr.ElseBranch() != null)
        {
            Dispatch(expr.ElseBranch());
        }

        return expr;
    }

    protected internal virtual object VisitArgument(MergeableImport expr)
    {
        Dispatch(expr.GetSource());
        Dispatch(expr.GetTarget());
        return expr;
    }

    /// <summary>
    /// Visits all sources, then the single alignment, then all targets, so the alignment always
    /// falls between the two lists.
    /// </summary>
    protected internal virtual object VisitInitializer(Initializer expr)
    {
        var list = expr.GetSources();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetAlignment());
        var list2 = expr.GetTargets();
        for (var index = 0; index < list2.Count; ++index)
        {
            Dispatch(list2[index]);
        }

        return expr;
    }

    protected internal virtual object VisitName(SharedValue expr)
    {
        Dispatch(expr.GetContext());
        return expr;
    }

    /// <summary>
    /// The left operand is required and the right is optional, so a one-sided node dispatches only
    /// its left.
    /// </summary>
    protected internal virtual object VisitModifier(BinaryExpression expr)
    {
        Dispatch(expr.GetLeft());
        if (expr.GetRight() != null)
        {
            Dispatch(expr.GetRight());
        }

        return expr;
    }

    protected internal virtual object VisitReference(ReferenceNode expr)
    {
        Dispatch(expr.GetContext());
        return expr;
    }

    protected internal virtual object VisitInvocation(Invocation expr)
    {
        Dispatch(expr.GetInner());
        Dispatch(expr.GetBody());
        return expr;
    }

    protected internal virtual object VisitDirective(Directive expr)
    {
        return expr;
    }

    protected internal virtual object VisitMemberAccess(BinaryOperation expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        return expr;
    }

    protected internal virtual object VisitConditionalExpression(BinaryOperandPair expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        return expr;
    }

    /// <summary>
    /// Decorators come first in list order, followed by the stream and then the value; neither of
    /// those two is null-checked.
    /// </summary>
    protected internal virtual object VisitQuery(MethodSymbol expr)
    {
        var list = expr.GetDecorators();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetStream());
        Dispatch(expr.GetValue());
        return expr;
    }

    /// <summary>
    /// The inner node is visited before the children list.
    /// </summary>
    protected internal virtual object VisitYield(ChainedExpression expr)
    {
        Dispatch(expr.GetInner());
        var list = expr.GetChildren();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitTypeList(ObjectExpressionNode expr)
    {
        var list = expr.GetTarget();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitGenericArguments(ObjectPatternNode expr)
    {
        var list = expr.GetSource();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitNull(PrivateIdentifierNode expr)
    {
        return expr;
    }

    protected internal virtual object VisitConstraint(NodeBase4 expr)
    {
        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitAnnotation(PropertyEntry expr)
    {
        var list = expr.GetAttributes();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        Dispatch(expr.GetStream());
        if (expr.GetPropertyType() != null)
        {
            Dispatch(expr.GetPropertyType());
        }

        return expr;
    }

    protected internal virtual object VisitUnary(RestElementWrapper expr)
    {
        Dispatch(expr.GetInner());
        return expr;
    }

    /// <summary>
    /// The expression is optional; with none, this returns without visiting anything.
    /// </summary>
    protected internal virtual object VisitIterator(ReturnStatementNode expr)
    {
        if (expr.GetExpression() != null)
        {
            Dispatch(expr.GetExpression());
        }

        return expr;
    }

    protected internal virtual object VisitOrdering(SequenceExpressionNode expr)
    {
        var list = expr.GetExpressions();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitTuple(SpreadWrapper expr)
    {
        Dispatch(expr.GetInner());
        return expr;
    }

    protected internal virtual object VisitPattern(ElementBinding2 expr)
    {
        var list = expr.GetSource();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitReturnNullNode(ReturnNullVisitorNode expr)
    {
        return expr;
    }

    /// <summary>
    /// The optional expression is visited before the match set, and every entry of the match set is
    /// dispatched.
    /// </summary>
    protected internal virtual object VisitSwitchSection(SwitchCaseExpression expr)
    {
        if (expr.GetExpression() != null)
        {
            Dispatch(expr.GetExpression());
        }

        var list = expr.GetMatchSet();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitSwitchNode(SwitchNode expr)
    {
        // The selector is required and is dispatched before any item.
        Dispatch(expr.GetSelector());
        var list = expr.GetItems();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    protected internal virtual object VisitBinary(TaggedTemplateNode expr)
    {
        Dispatch(expr.GetTag());
        Dispatch(expr.GetQuasi());
        return expr;
    }

    protected internal virtual object VisitTemplate(TemplateNode expr)
    {
        return expr;
    }

    protected internal virtual object VisitKeyword(EmptyResolver expr)
    {
        return expr;
    }

    protected internal virtual object VisitIndex(ExpressionStatement expr)
    {
        Dispatch(expr.GetExpression());
        return expr;
    }

    /// <summary>
    /// The try block is required; the catch clauses and the finally block are each dispatched only
    /// when non-null, in that order.
    /// </summary>
    protected internal virtual object VisitRange(TryStatementNode expr)
    {
        Dispatch(expr.GetTryBlock());
        if (expr.GetCatchClauses() != null)
        {
            Dispatch(expr.GetCatchClauses());
        }

        if (expr.GetFinallyBlock() != null)
        {
            Dispatch(expr.GetFinallyBlock());
        }

        return expr;
    }

    protected internal virtual object VisitChecked(UnaryExpression2 expr)
    {
        Dispatch(expr.Operand());
        return expr;
    }

    protected internal virtual object VisitGroup(VariableDeclarationNode expr)
    {
        var list = expr.GetDeclarators();
        for (var index = 0; index < list.Count; ++index)
        {
            Dispatch(list[index]);
        }

        return expr;
    }

    /// <summary>
    /// The left is required and the right is optional, so a declarator without a right side visits
    /// one child.
    /// </summary>
    protected internal virtual object VisitLabel(DeclaratorNode expr)
    {
        Dispatch(expr.Left());
        if (expr.Right() != null)
        {
            Dispatch(expr.Right());
        }

        return expr;
    }

    protected internal virtual object VisitSpread(WhileStatementNode expr)
    {
        Dispatch(expr.Condition());
        Dispatch(expr.Body());
        return expr;
    }

    protected internal virtual object VisitAlias(WithStatementNode expr)
    {
        Dispatch(expr.GetLeft());
        Dispatch(expr.GetRight());
        return expr;
    }

    /// <summary>
    /// The inner node is optional; without it, nothing is dispatched.
    /// </summary>
    protected internal virtual object VisitGuard(InvertibleNode expr)
    {
        if (expr.GetInnerNode() != null)
        {
            Dispatch(expr.GetInnerNode());
        }

        return expr;
    }

    /// <summary>
    /// The single entry point for all traversal. It calls Accept on the node with no null check, so
    /// every unguarded child above must be non-null. The node decides which Visit method handles
    /// it, and Accept's result is returned unchanged to the caller.
    /// </summary>
    public virtual object Dispatch(ElementBase expr)
    {
        return expr.Accept(this);
    }

    /// <summary>
    /// The right side is skipped when it is the very same instance as the left, so a shared node is
    /// visited once. If Right() and Left() return one object, that object is dispatched once, and
    /// as the left.
    /// </summary>
    protected internal virtual object VisitParameter(NodePair expr)
    {
        Dispatch(expr.Left());
        if (!ReferenceEquals(expr.Right(), expr.Left()))
        {
            Dispatch(expr.Right());
        }

        return expr;
    }

    protected internal virtual object VisitTarget(ImportSpecifierNode expr)
    {
        // The target is skipped when it is the same instance as the context. The context is always
        // dispatched, and always after the target, so a shared object is visited once, in the
        // context position.
        if (!ReferenceEquals(expr.GetTarget(), expr.GetContext()))
        {
            Dispatch(expr.GetTarget());
        }

        Dispatch(expr.GetContext());
        return expr;
    }

    protected internal virtual object VisitCondition(PropertyBinding expr)
    {
        // The stream is visited only while the binding is not locked; the inner node is dispatched
        // either way.
        if (!expr.IsLocked())
        {
            Dispatch(expr.GetStream());
        }

        Dispatch(expr.GetInner());
        return expr;
    }

    /// <summary>
    /// Interleaves the quasis and expressions by shared index until it reaches an enabled quasi,
    /// then dispatches that quasi last. For example, with quasis q0, q1, q2 where only q2 is
    /// enabled, and expressions e0, e1, the order is q0, e0, q1, e1, q2.
    /// </summary>
    protected internal virtual object VisitPairs(TemplateLiteralNode expr)
    {
        var quasis = expr.Quasis();
        var expressions = expr.Expressions();
        var index = 0;
        TemplateNode quasi;
        // The assignment inside the condition keeps the quasi that stopped the loop, so it can
        // still be dispatched afterwards. The loop ends only at an enabled quasi, so the walk
        // relies on one being present in the list.
        while (!(quasi = quasis[index]).IsEnabled())
        {
            Dispatch(quasi);
            Dispatch(expressions[index]);
            index++;
        }

        Dispatch(quasi);
        return expr;
    }
}
