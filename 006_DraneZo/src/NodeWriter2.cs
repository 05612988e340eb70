/*
 * Wraps another TextWriter and declares empty Enter, Exit, Visit and child-list hooks for
 * documents, handlers, identities, item sets, format options and content nodes, which subclasses
 * override to emit text while a tree is walked. String and char writes go to the wrapped writer.
 * WriteNode prints a bounded summary of a content node chosen by its kind.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal abstract class NodeWriter2 : TextWriter
{
    /// <summary>
    /// Character cap for rule text, and the length above which an element's HTML is cut down to its
    /// opening tag.
    /// </summary>
    private const int MaxTextLength = 500;

    private readonly TextWriter inner;

    protected NodeWriter2(TextWriter inner)
    {
        this.inner = inner;
    }

    /// <summary>
    /// Every hook does nothing and ignores the scope, so a subclass overrides only the node kinds
    /// it wants to print.
    /// </summary>
    public virtual void Enter(Document3 document, ExecutionScope scope)
    {
    }

    public virtual void Enter(IHandler handler, ExecutionScope scope)
    {
    }

    public virtual void Enter(IIdentityProvider identity, ExecutionScope scope)
    {
    }

    public virtual void Enter(NamedItemSet items, ExecutionScope scope)
    {
    }

    public virtual void Enter(IFormatOptions options, ExecutionScope scope)
    {
    }

    public virtual void Enter(ContentWrapper2 node, ExecutionScope scope)
    {
    }

    public virtual void Exit(Document3 document, ExecutionScope scope)
    {
    }

    public virtual void Exit(IHandler handler, ExecutionScope scope)
    {
    }

    public virtual void EnterChildren(IList<ResultFilter> children, ExecutionScope scope)
    {
    }

    public virtual void ExitChildren(IList<ResultFilter> children, ExecutionScope scope)
    {
    }

    public virtual void Exit(IIdentityProvider identity, ExecutionScope scope)
    {
    }

    public virtual void Exit(NamedItemSet items, ExecutionScope scope)
    {
    }

    public virtual void Exit(IFormatOptions options, ExecutionScope scope)
    {
    }

    public virtual void Exit(ContentWrapper2 node, ExecutionScope scope)
    {
    }

    public virtual void Visit(Document3 document, ExecutionScope scope)
    {
    }

    public virtual void Visit(IIdentityProvider identity, ExecutionScope scope)
    {
    }

    public virtual void Visit(NamedItemSet items, ExecutionScope scope)
    {
    }

    public virtual void Visit(IFormatOptions options, ExecutionScope scope)
    {
    }

    public virtual void WriteNode(ContentWrapper2 node, ExecutionScope scope)
    {
        Write(GetNodeText(node));
    }

    public override void Write(string value)
    {
        inner.Write(value);
    }

    public override void Write(char value)
    {
        // Each char is forwarded as a one-character string, so it reaches inner through its string
        // overload.
        inner.Write(value.ToString());
    }

    public override Encoding Encoding
    {
        get { return inner.Encoding; }
    }

    protected string GetNodeText(ContentWrapper2 node)
    {
        // A null node, an unlisted kind or empty text all give string.Empty, never null.
        if (node != null)
        {
            string text = string.Empty;
            switch (node.GetKind())
            {
                case ObjectKind5.Rule:
                    text = ((ICssStyleRule)node.GetWrappedObject()).hqzv;
                    if (text.Length > MaxTextLength)
                    {
                        text = text.Substring(0, MaxTextLength);
                    }
                    break;
                case ObjectKind5.StyleSheet:
                    // A null title is treated as empty text.
                    text = ((StyleSheet)node.GetWrappedObject()).Title ?? string.Empty;
                    break;
                case ObjectKind5.Element:
                    string html = ((DomElement)node.GetWrappedObject()).OuterHTML;
                    // An element over 500 characters is cut after its first '>', so a
                    // 900-character "<div class="x">…</div>" gives "<div class="x">"; if there is
                    // no '>' past index 0, the full HTML is kept.
                    int tagEnd = html.IndexOf('>');
                    if (html.Length > MaxTextLength && tagEnd > 0)
                    {
                        text = html.Substring(0, tagEnd + 1);
                    }
                    else
                    {
                        text = html;
                    }
                    break;
                default:
                    break;
            }
            if (text.Length > 0)
            {
                return text;
            }
        }
        return string.Empty;
    }
}
