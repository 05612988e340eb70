/*
 * Stores a variable declaration as a list of declarators plus a VariableKind, both fixed once the
 * constructor has run. Changes go through AddDeclarator, which returns the same node when the
 * items match and otherwise builds a new node with the same kind. Traversal walks the declarators
 * through NextFromList, and visitors are dispatched to VisitGroup.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class VariableDeclarationNode : Declaration
{
    /// <summary>
    /// The constructor always replaces this initial empty array with its argument, so the
    /// initializer's value is never seen.
    /// </summary>
    private readonly ReadOnlyArray<DeclaratorNode> _collection = new ReadOnlyArray<DeclaratorNode>();
    private VariableKind _declKind;

    public VariableDeclarationNode(ReadOnlyArray<DeclaratorNode> declarators, VariableKind kind) : base(NodeKind5.VariableDeclaration)
    {
        _collection = declarators;
        SetDeclarationKind(kind);
    }

    /// <summary>
    /// Maps each of the three kinds to its keyword string; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string GetKeyword(VariableKind kind)
    {
        switch (kind)
        {
            case VariableKind.Var:
                return StringDecoder2.GetString(1580384037);
            case VariableKind.Let:
                return StringDecoder2.GetString(1579596658);
            case VariableKind.Const:
                return StringDecoder2.GetString(1580880773);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579553769), kind, StringDecoder2.GetString(1579553762));
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<DeclaratorNode> GetDeclarators()
    {
        return _collection;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal VariableKind GetDeclarationKind()
    {
        return _declKind;
    }

    private void SetDeclarationKind(VariableKind kind)
    {
        _declKind = kind;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private VariableDeclarationNode WithDeclarators(ReadOnlyArray<DeclaratorNode> declarators)
    {
        return new VariableDeclarationNode(declarators, GetDeclarationKind());
    }

    /// <summary>
    /// Hands the declarator list to the enumerator, which yields the next child from it.
    /// </summary>
    internal override ElementBase Visit(ref ExpressionContext.NodeEnumerator context)
    {
        return context.NextFromList<DeclaratorNode>(GetDeclarators());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitGroup(this);
    }

    /// <summary>
    /// Returning this for an unchanged list avoids allocating a new node; otherwise the kind
    /// carries over unchanged.
    /// </summary>
    public VariableDeclarationNode AddDeclarator(ReadOnlyArray<DeclaratorNode> declarators)
    {
        return declarators.SameItems(GetDeclarators()) ? this : WithDeclarators(declarators);
    }
}
