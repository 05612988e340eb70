/*
 * Turns a wrapped content object into text for a node tree; the size, depth and style overrides
 * return zero or null, and both setters ignore their argument. BuildText walks Items recursively
 * through AppendText and collects text only at nodes whose content is a ranked item.
 */
using System.Text;

internal sealed class ContentNode2 : ContainerBase
{
    public object Content;
    public System.Collections.Generic.IList<IRankedItem> Children;
    public ContentNode2(object content)
    {
        Content = content;
    }

    public override int GetDepth()
    {
        return 0;
    }

    public override string GetText()
    {
        return ToString();
    }

    public override int GetWidth()
    {
        return 0;
    }

    public override void SetWidth(int fontSize)
    {
    }

    public override int GetHeight()
    {
        return 0;
    }

    public override void SetHeight(int fontSize)
    {
    }

    public override INode GetStyle()
    {
        return null;
    }

    /// <summary>
    /// A ranked item whose weight equals Defaults4.UnsetValue gives MessageKeys.PrimaryText instead
    /// of its label. Any other content uses its own ToString, so Content must be non-null.
    /// </summary>
    public override string ToString()
    {
        if (Content is IRankedItem)
        {
            var text = (IRankedItem)Content;
            if (text.GetWeight() == Defaults4.UnsetValue)
            {
                return MessageKeys.PrimaryText;
            }
            return text.GetLabel();
        }
        return Content.ToString();
    }

    public string GetTextContent()
    {
        var stringBuilder = new StringBuilder();
        if (Children != null)
        {
            for (int i = 0; i < Children.Count; i++)
            {
                var item = Children[i];
                stringBuilder.Append(item.GetLabel());
            }
        }
        var text = ToString();
        // The placeholder is dropped, so an unset-weight node yields only its Children's labels.
        if (text != MessageKeys.PrimaryText)
        {
            stringBuilder.Append(text);
        }
        return stringBuilder.ToString();
    }

    public string BuildText()
    {
        var stringBuilder = new StringBuilder();
        AppendText(stringBuilder);
        return stringBuilder.ToString();
    }

    public void AppendText(StringBuilder stringBuilder)
    {
        // A ranked-item node ends the walk without visiting its Items.
        if (Content is IRankedItem)
        {
            stringBuilder.Append(GetTextContent());
            return;
        }
        for (var i = 0; Items != null && i < Items.Count; i++)
        {
            ((ContentNode2)(object)Items[i]).AppendText(stringBuilder);
        }
    }
}
