/*
 * Stores an identifier's text as a syntax node of kind Identifier, produces no expression when
 * resolved, and passes itself to a visitor.
 */
using System.Runtime.CompilerServices;

internal sealed class IdentifierNode : SyntaxNode
{
    private string text;

    public IdentifierNode(string text)
        : base(JsxNodeKind.Identifier)
    {
        // The text is stored as given, with no check for null or empty.
        SetText(text);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal string GetText()
    {
        return this.text;
    }

    private void SetText(string text)
    {
        this.text = text;
    }

    internal override Expression Resolve(ref EvalSupport.EvalContext context)
    {
        return null;
    }

    /// <summary>
    /// Passing this node selects the visitor's Visit overload for IdentifierNode.
    /// </summary>
    protected internal override object Accept(INodeVisitor2 visitor)
    {
        return visitor.Visit(this);
    }
}
