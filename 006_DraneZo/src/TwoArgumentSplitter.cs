using System.Collections.Generic;

/// <summary>
/// Defines a pure function with exactly two named parameters. SplitArguments parses the call's
/// token into at most two arguments, and repeats the first when only one is given. Each argument
/// goes under one of the two names that ParameterNames lists in the same order.
/// </summary>
internal sealed class TwoArgumentSplitter : ArgumentListBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return StringTable5.Lookup(-844700325);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Category()
    {
        return ValueKind3.geej;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsPure()
    {
        return true;
    }

    public override CssValue ReturnType()
    {
        return Registry6.Defaults.emxn;
    }

    protected override Dictionary<string, IList<Token4>> SplitArguments(ParseContext context, Token4 token)
    {
        IList<Token4> list = ExpressionParser3.expr(token);
        // A third argument raises the error built from that argument's own token data, so the
        // message can point at it.
        if (list.Count > 2)
        {
            throw ErrorFactory.dwyj(list[2].__n8122039cc8f56f8135d1af73());
        }

        if (list.Count == 1)
        {
            // One argument fills both parameters: f(x) is treated as f(x, x).
            list.Add(list[0]);
        }

        return new Dictionary<string, IList<Token4>>
        {
            {
                StringTable5.Lookup(-844956828),
                new List<Token4> { list[0] }
            },
            {
                StringTable5.Lookup(-844954518),
                new List<Token4> { list[1] }
            }
        };
    }

    public override List<string> ParameterNames()
    {
        return new List<string>
        {
            StringTable5.Lookup(-844956828),
            StringTable5.Lookup(-844954518)
        };
    }
}
