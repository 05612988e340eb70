/*
 * A rule node whose name is a looked-up string, built from a DocumentSaver, that passes itself to
 * a visitor's Visit.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.Level1)]
internal sealed partial class ElementNode3 : ExcludingRuleBase
{
    internal override string GetName()
    {
        return StringTable5.Lookup(-845064370);
    }

    public override void Accept(IResultVisitor visitor)
    {
        // Double dispatch: the Visit overload for ElementNode3 is picked at compile time.
        visitor.Visit(this);
    }

    internal static ElementNode3 Create(DocumentSaver saver)
    {
        DocumentSaver documentSaver = saver;
        ElementNode3 node = new ElementNode3(documentSaver);
        return node;
    }
}
