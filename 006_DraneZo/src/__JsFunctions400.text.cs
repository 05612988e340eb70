/*
 * Implements a script-visible text node. It can split its data into a new sibling, test whether
 * its content is all whitespace, and replace itself and its children with one new node. Value and
 * text-content reads return gjhd, and both setters replace the whole range from 0 to gjhe,
 * treating null as empty.
 */
#pragma warning disable
[hdv]
[mgr("Text")]
internal class TextNode : sq
{
    [mgr("splitText")]
    public TextNode SplitText(int offset)
    {
        // The tail runs from offset to gjhe. It is copied out first, then deleted from this node,
        // then placed in a new node created by bgpq.eddm.
        int count = gjhe - offset;
        string tail = __n7437bc405659cf1e6a7ee03d(offset, count);
        __n2e6281ac731351ece6d52d97(offset, count);
        TextNode node = bgpq.eddm(tail);
        // Without a parent, the new node is returned but not inserted. With a parent, it goes
        // before this node's next sibling gjro, that is, right after this node.
        gjri?.bgqu(node, gjro);
        return node;
    }

    [mgr("isElementContentWhitespace")]
    public bool IsElementContentWhitespace
    {
        get
        {
            string data = gjhd;
            // An empty string never enters the loop and counts as whitespace.
            for (int i = 0; i < data.Length; i++)
            {
                if (!char.IsWhiteSpace(data[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    [mgr("wholeText")]
    public string WholeText
    {
        get
        {
            return gjrr;
        }
    }

    [mgr("replaceWholeText")]
    public TextNode ReplaceWholeText(string content)
    {
        eyl child = gjrl;
        while (child != null)
        {
            // The next sibling is read before each removal so the walk continues past the removed
            // child.
            eyl next = child.gjro;
            bgqw(child);
            child = next;
        }
        eyl parent = gjri;
        // The parent and previous sibling are captured before this node is detached, because they
        // fix where the replacement goes. A null gjri throws on the next line.
        eyl previous = gjrn;
        gjri.bgqw(this);
        if (string.IsNullOrEmpty(content))
        {
            // Null or empty content leaves this node removed and returns null.
            return null;
        }
        TextNode replacement = parent.bgpq.eddm(content);
        if (previous != null)
        {
            parent.bgqu(replacement, previous.gjro);
        }
        else
        {
            // With no previous sibling, the replacement is inserted before the parent's new first child.
            parent.bgqu(replacement, parent.gjrl);
        }
        return replacement;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NodeName()
    {
        return bgpq.edbm;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ushort NodeType()
    {
        return 3;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NodeValue()
    {
        return gjhd;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetNodeValue(string value)
    {
        __n1e2ff40497213c5f35f56a12(0, gjhe, value ?? string.Empty);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string TextContent()
    {
        return gjhd;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetTextContent(string value)
    {
        __n1e2ff40497213c5f35f56a12(0, gjhe, value ?? string.Empty);
    }
}
#pragma warning restore
