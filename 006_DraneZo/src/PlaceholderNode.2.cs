using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Stands for a value that cannot be bound, emitted or visited; only naming, display, equality and
/// kind are usable.
/// </summary>
internal sealed class PlaceholderNode : SyntaxNode
{
    internal PlaceholderNode(NodeName name)
    {
        SetNodeName(name);
    }

    internal override void Bind(Binding binding)
    {
        throw new NotSupportedException($"Element {this} cannot be short.");
    }

    internal override void Emit(EmitContext context, EmitOptions options)
    {
        // Emitting always throws, so this node must be replaced before the tree is emitted.
        throw new NotSupportedException("Current date element must be evaluated at PDF time.");
    }

    public override void Accept(NodeVisitor visitor)
    {
        // Visiting throws too, so visitors walking a tree must not reach this node.
        throw new NotSupportedException("Current datetime cannot be visited for processing.");
    }

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare.</param>
    /// <returns><c>true</c> if equal; otherwise <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        PlaceholderNode? other = obj as PlaceholderNode;
        // Requires both the base equality and a matching node name; the hash uses only the base
        // hash, which keeps equal instances hashing alike.
        return other != null && base.Equals(other) && Equals(GetNodeName(), other.GetNodeName());
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    internal override string GetDisplayText(DisplayOptions options)
    {
        return "Current" + GetNodeName();
    }

    internal override IEnumerable<SyntaxNode> GetChildren(DisplayOptions options)
    {
        yield return this;
    }

    /// <summary>
    /// Type of the current object.
    /// </summary>
    [SpecialName]
    public override NodeKind Kind() => NodeKind.Alias;
}
