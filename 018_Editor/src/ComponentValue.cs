/*
 * Holds one CSS component value, which is exactly one of a preserved token, a simple block or a
 * function block, tagged by BlockKind. Each of the three factories rejects null and fills only its
 * matching field, so the kind and the single non-null field always agree. The typed getters throw
 * InvalidOperationException, naming the actual kind, when asked for a different variant.
 * GetRawValue, IsComma and ToString read whichever variant is held.
 */
using System;


internal sealed class ComponentValue
{
    private readonly ComponentValue.BlockKind kind;

    private readonly Token token;

    private readonly ValueChain simpleBlock;

    private readonly ArgumentList functionBlock;

    private ComponentValue(Token token, ValueChain simpleBlock, ArgumentList functionBlock, ComponentValue.BlockKind kind)
    {
        this.token = token;
        this.simpleBlock = simpleBlock;
        this.functionBlock = functionBlock;
        this.kind = kind;
    }

    public static ComponentValue FromToken(Token token)
    {
        if (token == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069045986));
        }
        // A token for which CssParser2.IsNotBlockOpener returns false is refused with
        // ArgumentException, so such tokens never become a PreservedToken.
        if (!CssParser2.IsNotBlockOpener(token.GetKind()))
        {
            throw new ArgumentException(StringResolver.GetString(-1069045973), StringResolver.GetString(-1069046077));
        }
        return new ComponentValue(token, null, null, ComponentValue.BlockKind.PreservedToken);
    }

    public static ComponentValue FromSimpleBlock(ValueChain simpleBlock)
    {
        if (simpleBlock == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069046056));
        }
        return new ComponentValue(null, simpleBlock, null, ComponentValue.BlockKind.SimpleBlock);
    }

    public static ComponentValue FromFunctionBlock(ArgumentList functionBlock)
    {
        if (functionBlock == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069046059));
        }
        return new ComponentValue(null, null, functionBlock, ComponentValue.BlockKind.FunctionBlock);
    }

    /// <summary>
    /// Callers should check GetKind first; for example, calling GetToken on a value built by
    /// FromSimpleBlock throws, with the kind appended to the message.
    /// </summary>
    public Token GetToken()
    {
        if (this.token == null)
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069046046) + this.kind);
        }
        return this.token;
    }

    public ValueChain GetSimpleBlock()
    {
        if (this.simpleBlock == null)
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069046087) + this.kind);
        }
        return this.simpleBlock;
    }

    public ArgumentList GetFunctionBlock()
    {
        if (this.functionBlock == null)
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069046157) + this.kind);
        }
        return this.functionBlock;
    }

    public ComponentValue.BlockKind GetKind()
    {
        return this.kind;
    }

    /// <summary>
    /// Returns the source span of the held variant, checking token, simple block and function block
    /// in that order. Each factory sets exactly one field, so values built through them never reach
    /// the final throw.
    /// </summary>
    public TextSpan GetRawValue()
    {
        if (this.token != null)
        {
            return this.token.GetSpan();
        }
        if (this.simpleBlock != null)
        {
            return this.simpleBlock.GetSourceRange();
        }
        if (this.functionBlock != null)
        {
            return this.functionBlock.GetSpan();
        }
        throw new InvalidOperationException(StringResolver.GetString(-1069033013));
    }

    /// <summary>
    /// The kind test comes first, so the token is only dereferenced when it is known to be
    /// non-null.
    /// </summary>
    public bool IsComma()
    {
        return this.kind == ComponentValue.BlockKind.PreservedToken && this.token.GetKind() == CssTokenKind.CommaToken;
    }

    public override string ToString()
    {
        switch (this.kind)
        {
            case ComponentValue.BlockKind.FunctionBlock:
                return this.functionBlock.ToString();
            case ComponentValue.BlockKind.PreservedToken:
                return this.token.ToString();
            case ComponentValue.BlockKind.SimpleBlock:
                return this.simpleBlock.ToString();
            default:
                throw new InvalidOperationException(StringResolver.GetString(-1069033064));
        }
    }


    internal enum BlockKind : byte
    {
        PreservedToken,
        SimpleBlock,
        FunctionBlock
    }
}
