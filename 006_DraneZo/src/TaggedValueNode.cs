using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class TaggedValueNode : SyntaxNode, IBindable
{

    /// <summary>
    /// Null is a legal value; display and emit paths substitute an empty string, but the explicit
    /// string conversion returns null as is.
    /// </summary>
    private string? text;
    private NodeAnnotation annotation;

    internal TaggedValueNode(BindContext context, Binding binding)
    {
        Initialize(context, binding);
    }

    public TaggedValueNode(string value)
    {
        SetText(value);
    }

    internal string? GetText()
    {
        return text;
    }

    internal void SetText(string? value)
    {
        text = value;
    }

    internal NodeAnnotation GetAnnotation()
    {
        return annotation;
    }

    internal void SetAnnotation(NodeAnnotation value)
    {
        annotation = value;
    }

    internal override void Bind(Binding binding)
    {
        // Binding is always rejected; instances are initialized through the constructor or
        // IBindable.BindTo instead.
        throw new NotSupportedException($"Element {this} cannot be short.");
    }

    internal override void Emit(EmitContext context, EmitOptions options)
    {
        // A null text is emitted as an empty string, and the emit state is passed both as is and
        // as a separate copy.
        context.Emit(
            new EmittedNode(
                GetNodeName(),
                GetEmitState(),
                (GetText() != null) ? GetText() : string.Empty,
                GetAnnotation(),
                GetEmitState().Copy(),
                false));
    }

    /// <summary>
    /// Accepts the specified visitor of type <see cref="NodeVisitor"/>.
    /// </summary>
    /// <param name="visitor">The visitor instance to accept.</param>
    public override void Accept(NodeVisitor visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare.</param>
    /// <returns><c>true</c> if equal; otherwise <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // Equality compares emit state and text only; the annotation is ignored, so two nodes
        // differing just in annotation are equal and hash alike.
        TaggedValueNode? other = obj as TaggedValueNode;
        return other != null && Equals(GetEmitState(), other.GetEmitState()) &&
               Equals(GetText(), other.GetText());
    }

    public override int GetHashCode()
    {
        return HashUtility.Combine(GetEmitState().GetHashCode(), GetText());
    }

    public static explicit operator string(TaggedValueNode node)
    {
        return node.GetText();
    }

    internal override string GetDisplayText(DisplayOptions options)
    {
        return (GetText() != null) ? GetText() : string.Empty;
    }

    internal override IEnumerable<SyntaxNode> GetChildren(DisplayOptions options)
    {
        // The node reports itself as its only child, so traversals that recurse into children must
        // stop at scalar nodes.
        yield return this;
    }

    /// <summary>
    /// Type of the current object.
    /// </summary>
    [SpecialName]
    public override NodeKind Kind() => NodeKind.Scalar;

    void IBindable.BindTo(BindContext context, System.Type type, BindingType bindingType)
    {
        // The requested type and binding kind are ignored; a fresh default binding is always used.
        Initialize(context, new Binding());
    }

    void IBindable.Render(EmitContext context, RenderContext renderContext)
    {
        Emit(context, new EmitOptions());
    }
}
