/*
 * Tree node for a token pattern. A literal node holds text. A group node holds child nodes
 * together with a separator, a prefix, a postfix and several flags, and its text stays empty. All
 * string fields start as empty strings rather than null.
 */
using System.Collections;

internal sealed class TokenNode
{
    internal string text = string.Empty;

    internal ArrayList children = new ArrayList();

    internal string separator = string.Empty;

    internal bool literal;

    internal bool IsOptional;

    internal bool IsRepeated;

    internal string prefix = string.Empty;

    internal string postfix = string.Empty;

    internal bool IsNullable;

    internal bool IsRequired;

    internal bool IsClosed;


    internal TokenNode()
    {
    }


    /// <summary>
    /// Only this constructor sets literal.
    /// </summary>
    internal TokenNode(string text)
    {
        this.text = text;
        this.literal = true;
    }


    /// <summary>
    /// Wraps the text as a single literal child. The node itself stays non-literal with empty text,
    /// and its separator becomes the one-character string.
    /// </summary>
    internal TokenNode(string text, char separator)
    {
        this.children.Add(new TokenNode(text));
        this.separator += separator;
    }

    internal string GetText()
    {
        return this.text;
    }

    internal ArrayList GetChildren()
    {
        return this.children;
    }

    internal string GetSeparator()
    {
        return this.separator;
    }

    internal void SetSeparator(string value)
    {
        this.separator = value;
    }

    internal bool IsLiteral()
    {
        return this.literal;
    }

    internal string GetPrefix()
    {
        return this.prefix;
    }

    internal void SetPrefix(string value)
    {
        this.prefix = value;
    }

    internal string GetPostfix()
    {
        return this.postfix;
    }

    internal void SetPostfix(string value)
    {
        this.postfix = value;
    }
}
