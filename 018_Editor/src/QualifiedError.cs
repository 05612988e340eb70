/*
 * A named element with an optional message. ToString uses a name-only format when the message is
 * null or empty, otherwise a format with both.
 */
using GalnoRas.Editor;

internal sealed class QualifiedError : NamedElement
{
    private readonly string message;

    internal QualifiedError(DocumentContext context, LayoutNode node, string name, string message)
        : base(context, node, name)
    {
        this.message = message;
    }

    public override string ToString()
    {
        return string.IsNullOrEmpty(message) ? string.Format(StringTable.Lookup(2080314171), GetName()) : string.Format(StringTable.Lookup(2080314181), GetName(), message);
    }
}
