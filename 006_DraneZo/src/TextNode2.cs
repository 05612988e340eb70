/*
 * A leaf node holding a string with a change flag. The constructor clears the flag, and SetText
 * sets it even when the new value equals the old one. Enumeration yields no child nodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Internal)]
internal sealed class TextNode2 : Node2
{
    private string text;
    private bool modified;

    internal TextNode2(string value)
    {
        text = value;
        modified = false;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
        modified = true;
    }

    public override IEnumerator<Node2> GetEnumerator()
    {
        IEnumerable<Node2> empty = Enumerable.Empty<Node2>();
        IEnumerator<Node2> enumerator = empty.GetEnumerator();
        return enumerator;
    }

    internal override bool IsModified()
    {
        return modified;
    }
}
