[ComponentAttribute]
internal partial class Rewriter : NodeVisitor
{
    /// <summary>
    /// Rewrites the element list through the shared helper with its flag set to true, as
    /// VisitModule also does, and rebuilds the node from the resulting array.
    /// </summary>
    protected internal override object VisitTypeDeclaration(ArrayExpressionNode node)
    {
        ReadOnlyArray<ListBackedPropertyHost> casted = default;
        __nb99558aab9e2c09643e8b598<ListBackedPropertyHost>(node.GetElements(), out casted, true, null);
        return node.WithElements(casted);
    }

    protected internal override object VisitModule(ArrayPattern node)
    {
        ReadOnlyArray<ElementBase> casted = default;
        __nb99558aab9e2c09643e8b598<ElementBase>(node.GetItems(), out casted, true, null);
        return node.WithItems(casted);
    }

    /// <summary>
    /// From here on, every visit calls the helper with the flag set to false. The rest follow the
    /// same shape: read the child array, rewrite it into casted, and return the node rebuilt with
    /// it.
    /// </summary>
    protected internal override object VisitBlock(BlockNode2 node)
    {
        ReadOnlyArray<FillableResource> casted = default;
        __nb99558aab9e2c09643e8b598<FillableResource>(node.cegt(), out casted, false, null);
        return node.cegv(casted);
    }

    protected internal override object VisitSequence(EntryList4 node)
    {
        ReadOnlyArray<MemberInfo2> casted = default;
        __nb99558aab9e2c09643e8b598<MemberInfo2>(node.GetEntries(), out casted, false, null);
        return node.WithEntries(casted);
    }

    protected internal override object VisitTypeList(ObjectExpressionNode node)
    {
        ReadOnlyArray<ElementBase> casted = default;
        __nb99558aab9e2c09643e8b598<ElementBase>(node.GetTarget(), out casted, false, null);
        return node.Merge(casted);
    }

    protected internal override object VisitGenericArguments(ObjectPatternNode node)
    {
        ReadOnlyArray<ElementBase> casted = default;
        __nb99558aab9e2c09643e8b598<ElementBase>(node.GetSource(), out casted, false, null);
        return node.WithSource(casted);
    }

    protected internal override object VisitConstraint(NodeBase4 node)
    {
        ReadOnlyArray<FillableResource> casted = default;
        __nb99558aab9e2c09643e8b598<FillableResource>(node.GetItems(), out casted, false, null);
        return node.WithItems(casted);
    }

    protected internal override object VisitOrdering(SequenceExpressionNode node)
    {
        ReadOnlyArray<ListBackedPropertyHost> casted = default;
        __nb99558aab9e2c09643e8b598<ListBackedPropertyHost>(node.GetExpressions(), out casted, false, null);
        return node.WithExpressions(casted);
    }

    protected internal override object VisitPattern(ElementBinding2 node)
    {
        ReadOnlyArray<FillableResource> casted = default;
        __nb99558aab9e2c09643e8b598<FillableResource>(node.GetSource(), out casted, false, null);
        return node.WithSource(casted);
    }

    /// <summary>
    /// Quasis and expressions are rewritten as two separate arrays, quasis first, and both go into
    /// one WithParts call.
    /// </summary>
    protected internal override object VisitPairs(TemplateLiteralNode node)
    {
        ReadOnlyArray<TemplateNode> quasis = default;
        __nb99558aab9e2c09643e8b598<TemplateNode>(node.Quasis(), out quasis, false, null);
        ReadOnlyArray<ListBackedPropertyHost> expressions = default;
        this.__nb99558aab9e2c09643e8b598<ListBackedPropertyHost>(node.Expressions(), out expressions, false, null);
        return node.WithParts(quasis, expressions);
    }

    /// <summary>
    /// AddDeclarator receives the whole rewritten declarator array in a single call.
    /// </summary>
    protected internal override object VisitGroup(VariableDeclarationNode node)
    {
        ReadOnlyArray<DeclaratorNode> casted = default;
        __nb99558aab9e2c09643e8b598<DeclaratorNode>(node.GetDeclarators(), out casted, false, null);
        return node.AddDeclarator(casted);
    }

    /// <summary>
    /// Visits the specified node and returns the result cast to the requested type.</summary>
    public virtual T RequireType<T>(T node, bool optional, string paramName) where T : ElementBase
    {
        // A null node returns default(T) only when optional. Otherwise it throws
        // ArgumentNullException before any dispatch takes place.
        if ((object)node == null)
        {
            if (optional)
            {
                return default(T);
            }

            throw new System.ArgumentNullException(StringDecoder2.GetString(1579580971));
        }

        // Dispatch may return an object of any type, so the result is type-checked rather than
        // cast directly.
        object castedResult = Dispatch((ElementBase)node);
        if (castedResult is T)
        {
            return (T)castedResult;
        }

        // A null result is accepted only for optional requests. Both operands are plain bools, so
        // the non-short-circuit & gives the same answer as &&.
        if (castedResult == null & optional)
        {
            return default(T);
        }

        if (castedResult == null)
        {
            throw CreateCastException(typeof(T), paramName);
        }

        // For example, a non-null result of the wrong type throws the optional variant when
        // optional is true, and CreateCastException when it is false.
        if (optional)
        {
            throw CreateOptionalCastException(typeof(T), paramName);
        }

        throw CreateCastException(typeof(T), paramName);
    }

    /// <summary>
    /// Formats paramName twice, with the type between them, into a decoded message. Apart from that
    /// message, CreateOptionalCastException below is identical.
    /// </summary>
    private static System.Exception CreateCastException(System.Type type, string paramName)
    {
        return new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1579580988), paramName, type, paramName));
    }

    private static System.Exception CreateOptionalCastException(System.Type type, string paramName)
    {
        return new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1579579754), paramName, type, paramName));
    }
}
