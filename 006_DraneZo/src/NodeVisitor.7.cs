/// <summary>
/// Walks an element tree. For every element the matching ShouldVisit hook decides
/// whether the children are visited, after which the matching Visit hook is called.
/// </summary>
internal abstract class NodeVisitor : VisitorBase
{
    /// <summary>
    /// Children whose NodeType equals this value are walked by a recursive VisitElement call, but
    /// only if they are also ElementNode instances. Any child with a NodeType other than this one
    /// or TextNodeType is passed over and gets no hook.
    /// </summary>
    private const int ElementNodeType = 1;
    /// <summary>
    /// Children with this NodeType are cast straight to TextNode and handed to VisitText. The cast
    /// throws InvalidCastException if such a child is some other runtime type.
    /// </summary>
    private const int TextNodeType = 3;

    /// <summary>
    /// Visits one element in post-order. It picks the ShouldVisit hook for the element's kind,
    /// walks the direct children if that hook returned true, then calls the matching Visit hook.
    /// Nothing is returned, so any result lives in state kept by overriding hooks. Each level of
    /// element nesting adds one recursive call.
    /// </summary>
    public virtual void VisitElement(ElementNode element)
    {
        // The element is held as object so the same reference can be cast to Context here and to
        // each kind-specific node type below. Each of these casts throws InvalidCastException if
        // the object is not of that type.
        object node = element;
        // The kind is read once, before any child is visited, and the same value drives both
        // dispatch chains. So anything the child walk changes in the state cannot alter which
        // Visit hook runs for this element.
        CssValueFactory kind = DocumentState.Of((Context)node).Kind;
        // Stays false when the kind matches none of the checks below. Such an element has its
        // children skipped, and since the second chain then finds no match either, it gets no hook
        // call at all.
        bool visitChildren = false;
        // Kinds are tested in this fixed order and the first Equals match wins, so if two
        // NodeKinds entries compared equal only the earlier hook would run. Example: a
        // DocumentType kind calls ShouldVisitDocumentType and none of the other ShouldVisit hooks.
        if (KindSchema.NodeKinds.DocumentType.Equals(kind))
        {
            // Each branch passes the same element reference, cast to the kind's node type, so the
            // hook sees exactly the object that VisitElement was given.
            visitChildren = ShouldVisitDocumentType((DocumentTypeNode)node);
        }
        else if (KindSchema.NodeKinds.ProcessingInstruction.Equals(kind))
        {
            visitChildren = ShouldVisitProcessingInstruction((ProcessingInstructionNode)node);
        }
        else if (KindSchema.NodeKinds.Comment.Equals(kind))
        {
            visitChildren = ShouldVisitComment((CommentNode)node);
        }
        else if (KindSchema.NodeKinds.CDataSection.Equals(kind))
        {
            visitChildren = ShouldVisitCDataSection((CDataSectionNode)node);
        }
        else if (KindSchema.NodeKinds.Entity.Equals(kind))
        {
            visitChildren = ShouldVisitEntity((EntityNode)node);
        }
        else if (KindSchema.NodeKinds.EntityReference.Equals(kind))
        {
            visitChildren = ShouldVisitEntityReference((EntityReferenceNode)node);
        }
        else if (KindSchema.NodeKinds.Notation.Equals(kind))
        {
            visitChildren = ShouldVisitNotation((NotationNode)node);
        }
        else if (KindSchema.NodeKinds.DocumentFragment.Equals(kind))
        {
            visitChildren = ShouldVisitDocumentFragment((DocumentFragmentNode)node);
        }
        else if (KindSchema.NodeKinds.Attribute.Equals(kind))
        {
            visitChildren = ShouldVisitAttribute((AttributeNode)node);
        }
        else if (KindSchema.NodeKinds.Whitespace.Equals(kind))
        {
            visitChildren = ShouldVisitWhitespace((WhitespaceNode)node);
        }
        else if (KindSchema.NodeKinds.Document.Equals(kind))
        {
            visitChildren = ShouldVisitDocument((DocumentNode)node);
        }
        else if (KindSchema.NodeKinds.XmlDeclaration.Equals(kind))
        {
            visitChildren = ShouldVisitXmlDeclaration((XmlDeclarationNode)node);
        }
        else if (KindSchema.NodeKinds.SignificantWhitespace.Equals(kind))
        {
            visitChildren = ShouldVisitSignificantWhitespace((SignificantWhitespaceNode)node);
        }
        else if (KindSchema.NodeKinds.NamespaceDeclaration.Equals(kind))
        {
            visitChildren = ShouldVisitNamespaceDeclaration((NamespaceDeclarationNode)node);
        }
        else if (KindSchema.NodeKinds.ProcessingDirective.Equals(kind))
        {
            visitChildren = ShouldVisitProcessingDirective((ProcessingDirectiveNode)node);
        }
        else if (KindSchema.NodeKinds.Fragment.Equals(kind))
        {
            visitChildren = ShouldVisitFragment((FragmentNode)node);
        }
        else if (KindSchema.NodeKinds.Annotation.Equals(kind))
        {
            visitChildren = ShouldVisitAnnotation((AnnotationNode)node);
        }
        else if (KindSchema.NodeKinds.Label.Equals(kind))
        {
            visitChildren = ShouldVisitLabel((LabelNode)node);
        }
        else if (KindSchema.NodeKinds.Property.Equals(kind))
        {
            visitChildren = ShouldVisitProperty((PropertyNode)node);
        }
        else if (KindSchema.NodeKinds.Event.Equals(kind))
        {
            visitChildren = ShouldVisitEvent((EventNode)node);
        }
        else if (KindSchema.NodeKinds.Field.Equals(kind))
        {
            visitChildren = ShouldVisitField((FieldNode)node);
        }
        else if (KindSchema.NodeKinds.Method.Equals(kind))
        {
            visitChildren = ShouldVisitMethod((MethodNode)node);
        }
        else if (KindSchema.NodeKinds.Constructor.Equals(kind))
        {
            visitChildren = ShouldVisitConstructor((ConstructorNode)node);
        }
        else if (KindSchema.NodeKinds.Indexer.Equals(kind))
        {
            visitChildren = ShouldVisitIndexer((IndexerNode)node);
        }
        else if (KindSchema.NodeKinds.Operator.Equals(kind))
        {
            visitChildren = ShouldVisitOperator((OperatorNode)node);
        }
        else if (KindSchema.NodeKinds.Delegate.Equals(kind))
        {
            visitChildren = ShouldVisitDelegate((DelegateNode)node);
        }
        else if (KindSchema.NodeKinds.Enumeration.Equals(kind))
        {
            visitChildren = ShouldVisitEnumeration((EnumerationNode)node);
        }
        else if (KindSchema.NodeKinds.Interface.Equals(kind))
        {
            visitChildren = ShouldVisitInterface((InterfaceNode)node);
        }
        else if (KindSchema.NodeKinds.Struct.Equals(kind))
        {
            visitChildren = ShouldVisitStruct((StructNode)node);
        }
        else if (KindSchema.NodeKinds.Record.Equals(kind))
        {
            visitChildren = ShouldVisitRecord((RecordNode)node);
        }
        else if (KindSchema.NodeKinds.Alias.Equals(kind))
        {
            visitChildren = ShouldVisitAlias((AliasNode)node);
        }
        else if (KindSchema.NodeKinds.Import.Equals(kind))
        {
            visitChildren = ShouldVisitImport((ImportNode)node);
        }
        else if (KindSchema.NodeKinds.Export.Equals(kind))
        {
            visitChildren = ShouldVisitExport((ExportNode)node);
        }
        else if (KindSchema.NodeKinds.Global.Equals(kind))
        {
            visitChildren = ShouldVisitGlobal((GlobalNode)node);
        }
        else if (KindSchema.NodeKinds.Using.Equals(kind))
        {
            visitChildren = ShouldVisitUsing((UsingNode)node);
        }
        else if (KindSchema.NodeKinds.Decorator.Equals(kind))
        {
            visitChildren = ShouldVisitDecorator((DecoratorNode)node);
        }
        else if (KindSchema.NodeKinds.Pragma.Equals(kind))
        {
            visitChildren = ShouldVisitPragma((PragmaNode)node);
        }
        else if (KindSchema.NodeKinds.Macro.Equals(kind))
        {
            visitChildren = ShouldVisitMacro((MacroNode)node);
        }
        else if (KindSchema.NodeKinds.Template.Equals(kind))
        {
            visitChildren = ShouldVisitTemplate((TemplateNode)node);
        }
        else if (KindSchema.NodeKinds.Generic.Equals(kind))
        {
            visitChildren = ShouldVisitGeneric((GenericNode)node);
        }
        else if (KindSchema.NodeKinds.Constraint.Equals(kind))
        {
            visitChildren = ShouldVisitConstraint((ConstraintNode)node);
        }
        else if (KindSchema.NodeKinds.Variable.Equals(kind))
        {
            visitChildren = ShouldVisitVariable((VariableNode)node);
        }
        else if (KindSchema.NodeKinds.Literal.Equals(kind))
        {
            visitChildren = ShouldVisitLiteral((LiteralNode)node);
        }
        else if (KindSchema.NodeKinds.Expression.Equals(kind))
        {
            visitChildren = ShouldVisitExpression((ExpressionNode)node);
        }
        else if (KindSchema.NodeKinds.Statement.Equals(kind))
        {
            visitChildren = ShouldVisitStatement((StatementNode)node);
        }
        else if (KindSchema.NodeKinds.Block.Equals(kind))
        {
            visitChildren = ShouldVisitBlock((BlockNode)node);
        }
        else if (KindSchema.NodeKinds.Loop.Equals(kind))
        {
            visitChildren = ShouldVisitLoop((LoopNode)node);
        }
        else if (KindSchema.NodeKinds.Branch.Equals(kind))
        {
            visitChildren = ShouldVisitBranch((BranchNode)node);
        }
        else if (KindSchema.NodeKinds.Condition.Equals(kind))
        {
            visitChildren = ShouldVisitCondition((ConditionNode)node);
        }
        else if (KindSchema.NodeKinds.Assignment.Equals(kind))
        {
            visitChildren = ShouldVisitAssignment((AssignmentNode)node);
        }
        else if (KindSchema.NodeKinds.Invocation.Equals(kind))
        {
            visitChildren = ShouldVisitInvocation((InvocationNode)node);
        }
        else if (KindSchema.NodeKinds.Return.Equals(kind))
        {
            visitChildren = ShouldVisitReturn((ReturnNode)node);
        }
        else if (KindSchema.NodeKinds.Throw.Equals(kind))
        {
            visitChildren = ShouldVisitThrow((ThrowNode)node);
        }
        else if (KindSchema.NodeKinds.Try.Equals(kind))
        {
            visitChildren = ShouldVisitTry((TryNode)node);
        }
        else if (KindSchema.NodeKinds.Catch.Equals(kind))
        {
            visitChildren = ShouldVisitCatch((CatchNode)node);
        }
        else if (KindSchema.NodeKinds.Finally.Equals(kind))
        {
            visitChildren = ShouldVisitFinally((FinallyNode)node);
        }
        else if (KindSchema.NodeKinds.Lambda.Equals(kind))
        {
            visitChildren = ShouldVisitLambda((LambdaNode)node);
        }
        else if (KindSchema.NodeKinds.Query.Equals(kind))
        {
            visitChildren = ShouldVisitQuery((QueryNode)node);
        }
        else if (KindSchema.NodeKinds.Await.Equals(kind))
        {
            visitChildren = ShouldVisitAwait((AwaitNode)node);
        }
        else if (KindSchema.NodeKinds.Yield.Equals(kind))
        {
            visitChildren = ShouldVisitYield((YieldNode)node);
        }
        else if (KindSchema.NodeKinds.Switch.Equals(kind))
        {
            visitChildren = ShouldVisitSwitch((SwitchNode)node);
        }
        else if (KindSchema.NodeKinds.Case.Equals(kind))
        {
            visitChildren = ShouldVisitCase((CaseNode)node);
        }
        else if (KindSchema.NodeKinds.Default.Equals(kind))
        {
            visitChildren = ShouldVisitDefault((DefaultNode)node);
        }
        else if (KindSchema.NodeKinds.Goto.Equals(kind))
        {
            visitChildren = ShouldVisitGoto((GotoNode)node);
        }

        // This is the pruning point. When the ShouldVisit hook returned false the whole subtree is
        // skipped, including all text beneath it, yet the element's own Visit hook below still
        // runs.
        if (visitChildren)
        {
            // Children are followed through the FirstChild and NextSibling links in order, and the
            // loop stops at the first null link; an element with no FirstChild visits nothing
            // here. Each child's subtree finishes before the next sibling starts, so the walk is
            // depth-first.
            for (ChildNode child = element.FirstChild; child != null; child = child.NextSibling)
            {
                // Holding the child as object lets the same reference be type-tested as
                // ElementNode and cast to TextNode below.
                object childNode = child;
                // Both the NodeType and the runtime type must agree before recursing. A child
                // reporting NodeType 1 that is not an ElementNode is skipped silently instead of
                // throwing.
                if (child.NodeType == ElementNodeType)
                {
                    if (childNode is ElementNode childElement)
                    {
                        // The recursion goes through the virtual VisitElement, so a subclass
                        // override of it applies to every nested element and not only to the root.
                        VisitElement(childElement);
                    }
                }
                else if (child.NodeType == TextNodeType)
                {
                    // Text children reach VisitText only through this branch. The element
                    // originally passed to VisitElement is never treated as text itself.
                    VisitText((TextNode)childNode);
                }
            }
        }

        // This chain mirrors the first in the same order, and every branch returns after its hook.
        // So at most one Visit hook runs per element, always after all its children are handled.
        // Example: a Method element with two element children runs VisitElement on both, then
        // VisitMethod once.
        if (KindSchema.NodeKinds.DocumentType.Equals(kind))
        {
            // The hook is reached whether or not ShouldVisitDocumentType allowed the child walk.
            // It can therefore close anything the ShouldVisit hook opened.
            VisitDocumentType((DocumentTypeNode)node);
            return;
        }
        if (KindSchema.NodeKinds.ProcessingInstruction.Equals(kind))
        {
            VisitProcessingInstruction((ProcessingInstructionNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Comment.Equals(kind))
        {
            VisitComment((CommentNode)node);
            return;
        }
        if (KindSchema.NodeKinds.CDataSection.Equals(kind))
        {
            VisitCDataSection((CDataSectionNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Entity.Equals(kind))
        {
            VisitEntity((EntityNode)node);
            return;
        }
        if (KindSchema.NodeKinds.EntityReference.Equals(kind))
        {
            VisitEntityReference((EntityReferenceNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Notation.Equals(kind))
        {
            VisitNotation((NotationNode)node);
            return;
        }
        if (KindSchema.NodeKinds.DocumentFragment.Equals(kind))
        {
            VisitDocumentFragment((DocumentFragmentNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Attribute.Equals(kind))
        {
            VisitAttribute((AttributeNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Whitespace.Equals(kind))
        {
            VisitWhitespace((WhitespaceNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Document.Equals(kind))
        {
            VisitDocument((DocumentNode)node);
            return;
        }
        if (KindSchema.NodeKinds.XmlDeclaration.Equals(kind))
        {
            VisitXmlDeclaration((XmlDeclarationNode)node);
            return;
        }
        if (KindSchema.NodeKinds.SignificantWhitespace.Equals(kind))
        {
            VisitSignificantWhitespace((SignificantWhitespaceNode)node);
            return;
        }
        if (KindSchema.NodeKinds.NamespaceDeclaration.Equals(kind))
        {
            VisitNamespaceDeclaration((NamespaceDeclarationNode)node);
            return;
        }
        if (KindSchema.NodeKinds.ProcessingDirective.Equals(kind))
        {
            VisitProcessingDirective((ProcessingDirectiveNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Fragment.Equals(kind))
        {
            VisitFragment((FragmentNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Annotation.Equals(kind))
        {
            VisitAnnotation((AnnotationNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Label.Equals(kind))
        {
            VisitLabel((LabelNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Property.Equals(kind))
        {
            VisitProperty((PropertyNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Event.Equals(kind))
        {
            VisitEvent((EventNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Field.Equals(kind))
        {
            VisitField((FieldNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Method.Equals(kind))
        {
            VisitMethod((MethodNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Constructor.Equals(kind))
        {
            VisitConstructor((ConstructorNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Indexer.Equals(kind))
        {
            VisitIndexer((IndexerNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Operator.Equals(kind))
        {
            VisitOperator((OperatorNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Delegate.Equals(kind))
        {
            VisitDelegate((DelegateNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Enumeration.Equals(kind))
        {
            VisitEnumeration((EnumerationNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Interface.Equals(kind))
        {
            VisitInterface((InterfaceNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Struct.Equals(kind))
        {
            VisitStruct((StructNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Record.Equals(kind))
        {
            VisitRecord((RecordNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Alias.Equals(kind))
        {
            VisitAlias((AliasNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Import.Equals(kind))
        {
            VisitImport((ImportNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Export.Equals(kind))
        {
            VisitExport((ExportNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Global.Equals(kind))
        {
            VisitGlobal((GlobalNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Using.Equals(kind))
        {
            VisitUsing((UsingNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Decorator.Equals(kind))
        {
            VisitDecorator((DecoratorNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Pragma.Equals(kind))
        {
            VisitPragma((PragmaNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Macro.Equals(kind))
        {
            VisitMacro((MacroNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Template.Equals(kind))
        {
            VisitTemplate((TemplateNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Generic.Equals(kind))
        {
            VisitGeneric((GenericNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Constraint.Equals(kind))
        {
            VisitConstraint((ConstraintNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Variable.Equals(kind))
        {
            VisitVariable((VariableNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Literal.Equals(kind))
        {
            VisitLiteral((LiteralNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Expression.Equals(kind))
        {
            VisitExpression((ExpressionNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Statement.Equals(kind))
        {
            VisitStatement((StatementNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Block.Equals(kind))
        {
            VisitBlock((BlockNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Loop.Equals(kind))
        {
            VisitLoop((LoopNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Branch.Equals(kind))
        {
            VisitBranch((BranchNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Condition.Equals(kind))
        {
            VisitCondition((ConditionNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Assignment.Equals(kind))
        {
            VisitAssignment((AssignmentNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Invocation.Equals(kind))
        {
            VisitInvocation((InvocationNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Return.Equals(kind))
        {
            VisitReturn((ReturnNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Throw.Equals(kind))
        {
            VisitThrow((ThrowNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Try.Equals(kind))
        {
            VisitTry((TryNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Catch.Equals(kind))
        {
            VisitCatch((CatchNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Finally.Equals(kind))
        {
            VisitFinally((FinallyNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Lambda.Equals(kind))
        {
            VisitLambda((LambdaNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Query.Equals(kind))
        {
            VisitQuery((QueryNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Await.Equals(kind))
        {
            VisitAwait((AwaitNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Yield.Equals(kind))
        {
            VisitYield((YieldNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Switch.Equals(kind))
        {
            VisitSwitch((SwitchNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Case.Equals(kind))
        {
            VisitCase((CaseNode)node);
            return;
        }
        if (KindSchema.NodeKinds.Default.Equals(kind))
        {
            VisitDefault((DefaultNode)node);
            return;
        }
        // This is the last kind in the chain, so no return is needed. A kind that matched nothing
        // above falls through to the end of the method with no Visit hook called.
        if (KindSchema.NodeKinds.Goto.Equals(kind))
        {
            VisitGoto((GotoNode)node);
        }
    }

    /// <summary>
    /// Empty default, so subclasses override it only when they need text. It is called once for
    /// each direct child with NodeType 3 of every element whose children are walked.
    /// </summary>
    public virtual void VisitText(TextNode text)
    {
    }

    /// <summary>
    /// Every ShouldVisit default returns true, so a subclass that overrides nothing walks the whole
    /// tree. Overriding one hook to return false prunes only the subtrees under elements of that
    /// kind.
    /// </summary>
    protected virtual bool ShouldVisitDocument(DocumentNode node)
    {
        return true;
    }

    /// <summary>
    /// Every Visit hook defaults to doing nothing. It runs after the node's children, so an
    /// override can use results gathered while its descendants were visited.
    /// </summary>
    protected virtual void VisitDocument(DocumentNode node)
    {
    }

    /// <summary>
    /// Runs before any child of an XmlDeclaration element is looked at. It is the place for setup
    /// that the children's hooks should already see.
    /// </summary>
    protected virtual bool ShouldVisitXmlDeclaration(XmlDeclarationNode node)
    {
        return true;
    }

    protected virtual void VisitXmlDeclaration(XmlDeclarationNode node)
    {
    }

    /// <summary>
    /// Returning false skips every descendant of a SignificantWhitespace element, including its
    /// text children, because the child loop is not entered at all.
    /// </summary>
    protected virtual bool ShouldVisitSignificantWhitespace(SignificantWhitespaceNode node)
    {
        return true;
    }

    protected virtual void VisitSignificantWhitespace(SignificantWhitespaceNode node)
    {
    }

    /// <summary>
    /// A false result hides everything under a NamespaceDeclaration element from all hooks.
    /// VisitNamespaceDeclaration is still called for the declaration itself.
    /// </summary>
    protected virtual bool ShouldVisitNamespaceDeclaration(NamespaceDeclarationNode node)
    {
        return true;
    }

    protected virtual void VisitNamespaceDeclaration(NamespaceDeclarationNode node)
    {
    }

    /// <summary>
    /// Like every ShouldVisit hook, this is consulted only when the element's kind equals
    /// ProcessingDirective. It is never called for text children.
    /// </summary>
    protected virtual bool ShouldVisitProcessingDirective(ProcessingDirectiveNode node)
    {
        return true;
    }

    protected virtual void VisitProcessingDirective(ProcessingDirectiveNode node)
    {
    }

    protected virtual bool ShouldVisitFragment(FragmentNode node)
    {
        return true;
    }

    protected virtual void VisitFragment(FragmentNode node)
    {
    }

    /// <summary>
    /// Since ShouldVisit runs before the children and Visit runs after them for the same element,
    /// an override can push state here and pop it in VisitAnnotation. The pair stays balanced even
    /// when this returns false.
    /// </summary>
    protected virtual bool ShouldVisitAnnotation(AnnotationNode node)
    {
        return true;
    }

    protected virtual void VisitAnnotation(AnnotationNode node)
    {
    }

    protected virtual bool ShouldVisitLabel(LabelNode node)
    {
        return true;
    }

    protected virtual void VisitLabel(LabelNode node)
    {
    }

    /// <summary>
    /// To record properties without walking into their contents, return false here and do the work
    /// in VisitProperty, which still fires for the property itself.
    /// </summary>
    protected virtual bool ShouldVisitProperty(PropertyNode node)
    {
        return true;
    }

    protected virtual void VisitProperty(PropertyNode node)
    {
    }

    protected virtual bool ShouldVisitEvent(EventNode node)
    {
        return true;
    }

    protected virtual void VisitEvent(EventNode node)
    {
    }

    protected virtual bool ShouldVisitField(FieldNode node)
    {
        return true;
    }

    protected virtual void VisitField(FieldNode node)
    {
    }

    /// <summary>
    /// Called before any element inside the method is visited. An override that resets a per-method
    /// counter here starts each method from zero.
    /// </summary>
    protected virtual bool ShouldVisitMethod(MethodNode node)
    {
        return true;
    }

    /// <summary>
    /// Runs after the method's whole subtree, so counts gathered in hooks such as VisitInvocation
    /// for that subtree are complete here. Example: a method holding three Invocation elements has
    /// had VisitInvocation called three times before this runs.
    /// </summary>
    protected virtual void VisitMethod(MethodNode node)
    {
    }

    /// <summary>
    /// Returning false skips the constructor's descendants only; sibling elements of the
    /// constructor are still visited by the parent's loop.
    /// </summary>
    protected virtual bool ShouldVisitConstructor(ConstructorNode node)
    {
        return true;
    }

    protected virtual void VisitConstructor(ConstructorNode node)
    {
    }

    protected virtual bool ShouldVisitIndexer(IndexerNode node)
    {
        return true;
    }

    protected virtual void VisitIndexer(IndexerNode node)
    {
    }

    protected virtual bool ShouldVisitOperator(OperatorNode node)
    {
        return true;
    }

    protected virtual void VisitOperator(OperatorNode node)
    {
    }

    /// <summary>
    /// Each ShouldVisit hook receives the node before its children, so its answer cannot depend on
    /// anything the children's hooks compute.
    /// </summary>
    protected virtual bool ShouldVisitDelegate(DelegateNode node)
    {
        return true;
    }

    protected virtual void VisitDelegate(DelegateNode node)
    {
    }

    protected virtual bool ShouldVisitEnumeration(EnumerationNode node)
    {
        return true;
    }

    protected virtual void VisitEnumeration(EnumerationNode node)
    {
    }

    /// <summary>
    /// A false result for an Interface element prunes all nested member elements. None of their
    /// ShouldVisit or Visit hooks are called.
    /// </summary>
    protected virtual bool ShouldVisitInterface(InterfaceNode node)
    {
        return true;
    }

    protected virtual void VisitInterface(InterfaceNode node)
    {
    }

    protected virtual bool ShouldVisitStruct(StructNode node)
    {
        return true;
    }

    protected virtual void VisitStruct(StructNode node)
    {
    }

    /// <summary>
    /// Record elements are dispatched through their own branch of both chains. Overriding
    /// ShouldVisitStruct or ShouldVisitInterface has no effect on them.
    /// </summary>
    protected virtual bool ShouldVisitRecord(RecordNode node)
    {
        return true;
    }

    protected virtual void VisitRecord(RecordNode node)
    {
    }

    protected virtual bool ShouldVisitAlias(AliasNode node)
    {
        return true;
    }

    protected virtual void VisitAlias(AliasNode node)
    {
    }

    /// <summary>
    /// Import elements get the same default as every other kind: their children are walked unless
    /// an override returns false.
    /// </summary>
    protected virtual bool ShouldVisitImport(ImportNode node)
    {
        return true;
    }

    protected virtual void VisitImport(ImportNode node)
    {
    }

    protected virtual bool ShouldVisitExport(ExportNode node)
    {
        return true;
    }

    protected virtual void VisitExport(ExportNode node)
    {
    }

    protected virtual bool ShouldVisitGlobal(GlobalNode node)
    {
        return true;
    }

    protected virtual void VisitGlobal(GlobalNode node)
    {
    }

    protected virtual bool ShouldVisitUsing(UsingNode node)
    {
        return true;
    }

    protected virtual void VisitUsing(UsingNode node)
    {
    }

    /// <summary>
    /// DocumentType is the first kind tested in both chains, so it is matched with a single Equals
    /// call.
    /// </summary>
    protected virtual bool ShouldVisitDocumentType(DocumentTypeNode node)
    {
        return true;
    }

    protected virtual void VisitDocumentType(DocumentTypeNode node)
    {
    }

    protected virtual bool ShouldVisitProcessingInstruction(ProcessingInstructionNode node)
    {
        return true;
    }

    protected virtual void VisitProcessingInstruction(ProcessingInstructionNode node)
    {
    }

    /// <summary>
    /// The child walk for a Comment element follows the same element and text rules as any other
    /// kind, so text under a comment reaches VisitText when this returns true.
    /// </summary>
    protected virtual bool ShouldVisitComment(CommentNode node)
    {
        return true;
    }

    protected virtual void VisitComment(CommentNode node)
    {
    }

    protected virtual bool ShouldVisitCDataSection(CDataSectionNode node)
    {
        return true;
    }

    protected virtual void VisitCDataSection(CDataSectionNode node)
    {
    }

    protected virtual bool ShouldVisitChecked(CheckedNode node)
    {
        return true;
    }

    protected virtual void VisitChecked(CheckedNode node)
    {
    }

    protected virtual bool ShouldVisitEntity(EntityNode node)
    {
        return true;
    }

    protected virtual void VisitEntity(EntityNode node)
    {
    }

    protected virtual bool ShouldVisitEntityReference(EntityReferenceNode node)
    {
        return true;
    }

    protected virtual void VisitEntityReference(EntityReferenceNode node)
    {
    }

    protected virtual bool ShouldVisitUnchecked(UncheckedNode node)
    {
        return true;
    }

    protected virtual void VisitUnchecked(UncheckedNode node)
    {
    }

    protected virtual bool ShouldVisitNotation(NotationNode node)
    {
        return true;
    }

    protected virtual void VisitNotation(NotationNode node)
    {
    }

    protected virtual bool ShouldVisitDocumentFragment(DocumentFragmentNode node)
    {
        return true;
    }

    protected virtual void VisitDocumentFragment(DocumentFragmentNode node)
    {
    }

    /// <summary>
    /// Attribute elements are handled like other kinds. Their children are walked through
    /// FirstChild and NextSibling only when this returns true.
    /// </summary>
    protected virtual bool ShouldVisitAttribute(AttributeNode node)
    {
        return true;
    }

    protected virtual void VisitAttribute(AttributeNode node)
    {
    }

    protected virtual bool ShouldVisitWhitespace(WhitespaceNode node)
    {
        return true;
    }

    protected virtual void VisitWhitespace(WhitespaceNode node)
    {
    }

    protected virtual bool ShouldVisitDecorator(DecoratorNode node)
    {
        return true;
    }

    protected virtual void VisitDecorator(DecoratorNode node)
    {
    }

    protected virtual bool ShouldVisitPragma(PragmaNode node)
    {
        return true;
    }

    protected virtual void VisitPragma(PragmaNode node)
    {
    }

    protected virtual bool ShouldVisitMacro(MacroNode node)
    {
        return true;
    }

    protected virtual void VisitMacro(MacroNode node)
    {
    }

    protected virtual bool ShouldVisitLock(LockNode node)
    {
        return true;
    }

    protected virtual void VisitLock(LockNode node)
    {
    }

    protected virtual bool ShouldVisitFixed(FixedNode node)
    {
        return true;
    }

    protected virtual void VisitFixed(FixedNode node)
    {
    }

    protected virtual bool ShouldVisitUnsafe(UnsafeNode node)
    {
        return true;
    }

    protected virtual void VisitUnsafe(UnsafeNode node)
    {
    }

    protected virtual bool ShouldVisitTemplate(TemplateNode node)
    {
        return true;
    }

    protected virtual void VisitTemplate(TemplateNode node)
    {
    }

    protected virtual bool ShouldVisitConstraint(ConstraintNode node)
    {
        return true;
    }

    protected virtual void VisitConstraint(ConstraintNode node)
    {
    }

    protected virtual bool ShouldVisitGeneric(GenericNode node)
    {
        return true;
    }

    protected virtual void VisitGeneric(GenericNode node)
    {
    }

    protected virtual bool ShouldVisitVariable(VariableNode node)
    {
        return true;
    }

    protected virtual void VisitVariable(VariableNode node)
    {
    }

    protected virtual bool ShouldVisitLiteral(LiteralNode node)
    {
        return true;
    }

    protected virtual void VisitLiteral(LiteralNode node)
    {
    }

    protected virtual bool ShouldVisitExpression(ExpressionNode node)
    {
        return true;
    }

    protected virtual void VisitExpression(ExpressionNode node)
    {
    }

    protected virtual bool ShouldVisitStatement(StatementNode node)
    {
        return true;
    }

    protected virtual void VisitStatement(StatementNode node)
    {
    }

    /// <summary>
    /// Pushing a scope here and popping it in VisitBlock brackets exactly the block's descendants,
    /// because both hooks run once per Block element, around its children.
    /// </summary>
    protected virtual bool ShouldVisitBlock(BlockNode node)
    {
        return true;
    }

    /// <summary>
    /// Called after every nested element of the block, including nested blocks, has had both of its
    /// hooks run.
    /// </summary>
    protected virtual void VisitBlock(BlockNode node)
    {
    }

    /// <summary>
    /// Returning false stops the walk into the loop body. VisitLoop still runs, so a subclass can
    /// count loops without visiting their contents.
    /// </summary>
    protected virtual bool ShouldVisitLoop(LoopNode node)
    {
        return true;
    }

    protected virtual void VisitLoop(LoopNode node)
    {
    }

    protected virtual bool ShouldVisitBranch(BranchNode node)
    {
        return true;
    }

    protected virtual void VisitBranch(BranchNode node)
    {
    }

    protected virtual bool ShouldVisitCondition(ConditionNode node)
    {
        return true;
    }

    protected virtual void VisitCondition(ConditionNode node)
    {
    }

    /// <summary>
    /// Called before the assignment's child elements. Anything these children's hooks set is not
    /// yet available here.
    /// </summary>
    protected virtual bool ShouldVisitAssignment(AssignmentNode node)
    {
        return true;
    }

    protected virtual void VisitAssignment(AssignmentNode node)
    {
    }

    protected virtual bool ShouldVisitInvocation(InvocationNode node)
    {
        return true;
    }

    protected virtual void VisitInvocation(InvocationNode node)
    {
    }

    protected virtual bool ShouldVisitReturn(ReturnNode node)
    {
        return true;
    }

    protected virtual void VisitReturn(ReturnNode node)
    {
    }

    protected virtual bool ShouldVisitThrow(ThrowNode node)
    {
        return true;
    }

    protected virtual void VisitThrow(ThrowNode node)
    {
    }

    /// <summary>
    /// A false result skips every descendant of the Try element. Catch or Finally elements are
    /// visited only where they appear in the child walk that actually runs.
    /// </summary>
    protected virtual bool ShouldVisitTry(TryNode node)
    {
        return true;
    }

    protected virtual void VisitTry(TryNode node)
    {
    }

    protected virtual bool ShouldVisitCatch(CatchNode node)
    {
        return true;
    }

    protected virtual void VisitCatch(CatchNode node)
    {
    }

    protected virtual bool ShouldVisitFinally(FinallyNode node)
    {
        return true;
    }

    protected virtual void VisitFinally(FinallyNode node)
    {
    }

    protected virtual bool ShouldVisitLambda(LambdaNode node)
    {
        return true;
    }

    protected virtual void VisitLambda(LambdaNode node)
    {
    }

    /// <summary>
    /// Query elements follow the same order: this hook, then the children if it returned true, then
    /// VisitQuery.
    /// </summary>
    protected virtual bool ShouldVisitQuery(QueryNode node)
    {
        return true;
    }

    protected virtual void VisitQuery(QueryNode node)
    {
    }

    protected virtual bool ShouldVisitBreak(BreakNode node)
    {
        return true;
    }

    protected virtual void VisitBreak(BreakNode node)
    {
    }

    protected virtual bool ShouldVisitAwait(AwaitNode node)
    {
        return true;
    }

    protected virtual void VisitAwait(AwaitNode node)
    {
    }

    protected virtual bool ShouldVisitYield(YieldNode node)
    {
        return true;
    }

    protected virtual void VisitYield(YieldNode node)
    {
    }

    protected virtual bool ShouldVisitContinue(ContinueNode node)
    {
        return true;
    }

    protected virtual void VisitContinue(ContinueNode node)
    {
    }

    /// <summary>
    /// Returning false prunes all descendants of the Switch element, so none of the Case or Default
    /// hooks fire for elements under it.
    /// </summary>
    protected virtual bool ShouldVisitSwitch(SwitchNode node)
    {
        return true;
    }

    protected virtual void VisitSwitch(SwitchNode node)
    {
    }

    /// <summary>
    /// Called once for each Case element reached, before its children. With the default true,
    /// everything beneath each case is walked in sibling order.
    /// </summary>
    protected virtual bool ShouldVisitCase(CaseNode node)
    {
        return true;
    }

    protected virtual void VisitCase(CaseNode node)
    {
    }

    protected virtual bool ShouldVisitDefault(DefaultNode node)
    {
        return true;
    }

    protected virtual void VisitDefault(DefaultNode node)
    {
    }

    /// <summary>
    /// Goto is the last kind tested in the first chain. Every other kind's Equals check runs and
    /// fails before this hook is reached.
    /// </summary>
    protected virtual bool ShouldVisitGoto(GotoNode node)
    {
        return true;
    }

    /// <summary>
    /// Goto is also the last branch in the second chain. This hook runs after the Goto element's
    /// children, or right after ShouldVisitGoto when it returned false.
    /// </summary>
    protected virtual void VisitGoto(GotoNode node)
    {
    }
}
