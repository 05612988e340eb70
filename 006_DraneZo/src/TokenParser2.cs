/*
 * A recursive-descent parser that turns integer token codes from a Tokenizer4 into nodes built by
 * an IExpressionTree, resolving names to type ids through a TypeResolver. The constructor primes
 * one token of lookahead in currentToken. Each parse method consumes the tokens it accepts and
 * returns null on the first unexpected one. Code 1 opens a sequence that 2 closes, 3 carries a
 * name, 4 an alias after a name, 5 and 6 enclose a tag, and 7 yields an any-node.
 */
using System;

internal sealed class TokenParser2
{
    public TokenParser2(Tokenizer4 tokenizer, TypeResolver typeResolver, IExpressionTree builder)
    {
        this.tokenizer = tokenizer;
        this.typeResolver = typeResolver;
        this.builder = builder;
        this.currentToken = tokenizer.NextToken();
    }

    /// <summary>
    /// A top-level sequence is returned without checking what follows it, whereas a single item
    /// must be followed by -1; any other first token gives null.
    /// </summary>
    public object Parse()
    {
        if (this.currentToken == 1)
        {
            return this.ParseSequence();
        }
        if (this.currentToken != 3)
        {
            return null;
        }
        object result = this.ParseItem();
        if (this.currentToken != -1)
        {
            return null;
        }
        return result;
    }

    /// <summary>
    /// The first item becomes the head, and each later item or nested sequence is appended to it as
    /// a child. For example, tokens 1, 3 "a", 3 "b", 2 yield node a with child b.
    /// </summary>
    public INode ParseSequence()
    {
        if (this.currentToken != 1)
        {
            return null;
        }
        this.currentToken = this.tokenizer.NextToken();
        INode head = this.ParseItem();
        if (head == null)
        {
            return null;
        }
        // Children are appended to the head item until a closing token ends the sequence; a
        // failing nested sequence fails the whole sequence.
        while (this.currentToken == 1 || this.currentToken == 3 || this.currentToken == 5 || this.currentToken == 7)
        {
            if (this.currentToken == 1)
            {
                INode sequence = this.ParseSequence();
                if (sequence == null)
                {
                    return null;
                }
                this.builder.AppendChild(head, sequence);
            }
            else
            {
                INode item = this.ParseItem();
                if (item == null)
                {
                    return null;
                }
                this.builder.AppendChild(head, item);
            }
        }
        // Anything other than the closing token 2 fails the sequence; the closing token is
        // consumed so the caller resumes after it.
        if (this.currentToken != 2)
        {
            return null;
        }
        this.currentToken = this.tokenizer.NextToken();
        return head;
    }

    public INode ParseItem()
    {
        string tag = null;
        // An optional prefix of 5, a name and 6 sets a tag for the item that follows.
        if (this.currentToken == 5)
        {
            this.currentToken = this.tokenizer.NextToken();
            if (this.currentToken != 3)
            {
                return null;
            }
            tag = this.tokenizer.TokenText.ToString();
            this.currentToken = this.tokenizer.NextToken();
            if (this.currentToken != 6)
            {
                return null;
            }
            this.currentToken = this.tokenizer.NextToken();
        }
        if (this.currentToken == 7)
        {
            this.currentToken = this.tokenizer.NextToken();
            // Token 7 yields an AnyNode without a type lookup, and it takes the tag when one was
            // read.
            TypeResolver.NamedNode anyNode = new TypeResolver.AnyNode(new TextSpan2(0, StringDecoder2.GetString(1580704052)));
            if (tag != null)
            {
                anyNode.Tag = tag;
            }
            return anyNode;
        }
        if (this.currentToken != 3)
        {
            return null;
        }
        string name = this.tokenizer.TokenText.ToString();
        this.currentToken = this.tokenizer.NextToken();
        // This one reserved name yields an empty node, and any tag read before it is dropped.
        if (name.Equals(StringDecoder2.GetString(1580711277)))
        {
            return this.builder.CreateEmptyNode();
        }
        string nodeText = name;
        string alias = null;
        // An alias replaces the node's text, while the type id still comes from the original name.
        if (this.currentToken == 4)
        {
            alias = this.tokenizer.TokenText.ToString();
            nodeText = alias;
            this.currentToken = this.tokenizer.NextToken();
        }
        int typeId = this.typeResolver.GetTypeId(name);
        // A name that the resolver maps to 0 fails the item.
        if (typeId == 0)
        {
            return null;
        }
        INode node = this.builder.CreateNodeWithText(typeId, nodeText);
        // The tag and the qualified flag are set only when the node's exact runtime type is
        // NamedNode, so derived node types stay as built.
        if (tag != null && node.GetType() == typeof(TypeResolver.NamedNode))
        {
            ((TypeResolver.NamedNode)node).Tag = tag;
        }
        if (alias != null && node.GetType() == typeof(TypeResolver.NamedNode))
        {
            ((TypeResolver.NamedNode)node).IsQualified = true;
        }
        return node;
    }

    protected Tokenizer4 tokenizer;

    protected int currentToken;

    protected TypeResolver typeResolver;

    protected IExpressionTree builder;
}
