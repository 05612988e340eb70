using System.Collections;

internal sealed class TokenParser : ResourceBase
{
    public TokenParser(string a, ActionBase3 b)
    {
        sourceText = a;
        context = b;
        isDirty = false;
    }

    public override void Refresh(ActionBase3 a)
    {
    }

    public override void ParseTokens()
    {
        string value;
        // Pushing every token and then popping hands them out last-first, so the final token of
        // sourceText is parsed and registered first.
        Stack stack = new Stack();
        string[] array = StreamCopier.Split(sourceText, new char[1] { ' ' });
        foreach (string item in array)
        {
            stack.Push(item);
        }
        while (stack.Count > 0)
        {
            value = (stack.Pop() as string);
            // The checks run in this order and the first match wins, so a token fitting several
            // kinds is registered only as the earliest kind. A token matching none is dropped
            // without being registered.
            if (ElementNode9.IsElement(value))
            {
                ElementNode9 elementNode = new ElementNode9(value, context);
                // Each node is parsed before it is added to context.Resources.
                elementNode.ParseTokens();
                context.Resources.Add(StringTable5.Lookup(-844737079), elementNode);
                continue;
            }
            if (AttributeNode3.IsAttribute(value, context.Settings.AttributeNames))
            {
                AttributeNode3 attributeNode = new AttributeNode3(value, context);
                attributeNode.ParseTokens();
                context.Resources.Add(StringTable5.Lookup(-844737054), attributeNode);
                continue;
            }
            if (ResourceLink.IsInBasePath(value))
            {
                ResourceLink resourceLink = new ResourceLink(value, context);
                resourceLink.Resolve();
                context.Resources.Add(StringTable5.Lookup(-844703389), resourceLink);
                continue;
            }
            if (CommentNode.IsComment(value))
            {
                CommentNode commentNode = new CommentNode(value, context);
                commentNode.ParseTokens();
                context.Resources.Add(StringTable5.Lookup(-844703365), commentNode);
                continue;
            }
            if (ImageSizeConverter.CanParse(value))
            {
                ImageSizeConverter imageSizeConverter = new ImageSizeConverter(value, context);
                imageSizeConverter.ParseTokens();
                context.Resources.Add(StringTable5.Lookup(-844703457), imageSizeConverter);
            }
        }
    }
}
