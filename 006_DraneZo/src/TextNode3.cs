/*
 * Holds a text value for an expression statement node. The text is set only in the constructor,
 * and cloning for another host copies the same text into a new node.
 */
using System.Runtime.CompilerServices;

internal sealed class TextNode3 : ExpressionStatementNode
{
    private string text;

    public TextNode3(ListBackedPropertyHost host, string value) : base(host)
    {
        SetText(value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal string GetText()
    {
        return text;
    }

    private void SetText(string value)
    {
        text = value;
    }

    protected override ExpressionStatementNode CloneWith(ListBackedPropertyHost host)
    {
        return new TextNode3(host, GetText());
    }
}
