using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds the arguments of a function and its closing bracket.
/// </summary>
internal sealed class ArgumentList
{
    private readonly TokenFunction target;
    private readonly List<ComponentValue> arguments;
    private PunctuatorToken closingBracket;

    internal ArgumentList(TokenFunction context)
    {
        target = context;
        arguments = new List<ComponentValue>();
    }

    /// <summary>
    /// Gets the function.
    /// </summary>
    public TokenFunction GetTarget()
    {
        return target;
    }

    /// <summary>
    /// Gets the list of arguments collected so far.
    /// </summary>
    public List<ComponentValue> GetArguments()
    {
        return arguments;
    }

    /// <summary>
    /// Gets the closing token.
    /// </summary>
    public PunctuatorToken GetClosingBracket()
    {
        return closingBracket;
    }

    /// <summary>
    /// Sets the closing token.
    /// </summary>
    public void SetClosingBracket(PunctuatorToken token)
    {
        if (token == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069035116));
        }

        if (token.Kind() != CssTokenKind.ClosingRoundBracketToken)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069035103));
        }

        closingBracket = token;
    }

    /// <summary>
    /// Gets the span from the function start to its closing bracket or last argument.
    /// </summary>
    public TextSpan GetSpan()
    {
        if (GetClosingBracket() != null)
        {
            return TextSpan.bxv(
                ((NamedDeclarationBase)GetTarget()).GetParent().Source(),
                ((NamedDeclarationBase)GetTarget()).GetParent().Start(),
                GetClosingBracket().Kind().End());
        }

        if (!CollectionHelpers.IsEmpty<ComponentValue>(arguments))
        {
            return TextSpan.bxv(
                ((NamedDeclarationBase)GetTarget()).GetParent().Source(),
                ((NamedDeclarationBase)GetTarget()).GetParent().Start(),
                arguments[arguments.Count - 1].GetRawValue().End());
        }

        return TextSpan.bxv(
            ((NamedDeclarationBase)GetTarget()).GetParent().Source(),
            ((NamedDeclarationBase)GetTarget()).GetParent().Start(),
            ((NamedDeclarationBase)GetTarget()).GetParent().End());
    }

    public override string ToString()
    {
        StringBuilder builder = StringBuilderPool.Acquire();
        builder.Append(string.Format(StringResolver.bsm(-1069035074), target.GetName()));
        foreach (ComponentValue argument in arguments)
        {
            builder.Append(argument.ToString());
        }

        builder.Append(')');
        return StringBuilderPool.Release(builder);
    }
}
