/*
 * Sorts the tokens of one rule into six named lists for block arguments, which do not allow
 * nesting. ClassifyRuns expands the rule with ExpressionParser3.expr and splits the tokens at the
 * first Separator into a first and a second part. It classifies each part on its own, but literals
 * and operators from both parts go into one shared list each. GetGroupKeys returns the same six
 * lookup keys that ClassifyRuns uses as dictionary keys, so a change to one set of keys must be
 * matched in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class BlockClassifier : ArgumentListBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GroupLabel()
    {
        return StringTable5.Lookup(-844987285);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind()
    {
        return ValueKind3.BlockArguments;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool AllowsNesting()
    {
        return false;
    }

    /// <summary>
    /// Keys come back in the order first operands, second operands, literals, first conditions,
    /// second conditions, operators, which matches the dictionaries built by ClassifyRuns.
    /// </summary>
    public override List<string> GetGroupKeys()
    {
        return new List<string>
        {
            StringTable5.Lookup(-844955735),
            StringTable5.Lookup(-844955755),
            StringTable5.Lookup(-844957632),
            StringTable5.Lookup(-844955416),
            StringTable5.Lookup(-844955451),
            StringTable5.Lookup(-844955427)
        };
    }

    protected override Dictionary<string, IList<Token4>> ClassifyRuns(ParseContext expression, Token4 rule)
    {
        var firstOperands = new List<Token4>();
        var secondOperands = new List<Token4>();
        var literals = new List<Token4>();
        var firstConditions = new List<Token4>();
        var secondConditions = new List<Token4>();
        var operators = new List<Token4>();

        // A rule whose __n9974b8eb284b77717ada0960() is null and whose kind is Identifier is not
        // expanded; the result still has all six keys, each with an empty list.
        if (rule.__n9974b8eb284b77717ada0960() == null)
        {
            if (rule.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier)
            {
                return new Dictionary<string, IList<Token4>>
                {
                    { StringTable5.Lookup(-844955735), firstOperands },
                    { StringTable5.Lookup(-844955755), secondOperands },
                    { StringTable5.Lookup(-844957632), literals },
                    { StringTable5.Lookup(-844955416), firstConditions },
                    { StringTable5.Lookup(-844955451), secondConditions },
                    { StringTable5.Lookup(-844955427), operators }
                };
            }
        }

        var tokens = ExpressionParser3.expr(rule).ToArray();
        // Only the first Separator splits the run, and the separator itself belongs to neither
        // part. Example: tokens [A, Sep, B, K] give firstPart [A] and, since 1 < 4, secondPart =
        // Skip(2) = [B, K].
        var firstPart = tokens
            .TakeWhile(token => token.__n8122039cc8f56f8135d1af73() != ValueKind3.Separator)
            .ToList();

        var secondPart = new List<Token4>();
        // With no Separator, firstPart holds every token and secondPart stays empty; any later
        // Separator falls into the second part's lists like an ordinary token.
        if (firstPart.Count() < tokens.Length)
        {
            secondPart = tokens
                .Skip(firstPart.Count() + 1)
                .ToList();
        }

        // This is decided once for the whole part, before the loop: if any identifier in the part
        // matches the -844985217 lookup, every token that is not a literal or an operator goes to
        // that part's conditions list instead of its operands list.
        var firstHasAnd = firstPart.Any(x => x.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier && x.__nbdf3de18be5b39524ca52f8e() == StringTable5.Lookup(-844985217));

        foreach (var token in firstPart)
        {
            if (token.__n8122039cc8f56f8135d1af73() == ValueKind3.Literal)
            {
                literals.Add(token);
            }
            else if (token.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier
                && token.__nbdf3de18be5b39524ca52f8e() == StringTable5.Lookup(-844985217))
            {
                // The matched identifier is not kept; a new token built by ExpressionParser3.expe
                // from a part-specific lookup string takes its place in operators.
                operators.Add(ExpressionParser3.expe(null, StringTable5.Lookup(-845015280)));
            }
            else if (token.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier
                && token.__nbdf3de18be5b39524ca52f8e() == StringTable5.Lookup(-844985237))
            {
                operators.Add(token);
            }
            else if (firstHasAnd)
            {
                firstConditions.Add(token);
            }
            else
            {
                firstOperands.Add(token);
            }
        }

        // Continuing the example, [B, K] contains the matching identifier K, so B lands in
        // secondConditions and K becomes a replacement operator built from a different lookup
        // string than the one the first part uses.
        var secondHasAnd = secondPart.Any(x => x.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier && x.__nbdf3de18be5b39524ca52f8e() == StringTable5.Lookup(-844985217));

        foreach (var token in secondPart)
        {
            if (token.__n8122039cc8f56f8135d1af73() == ValueKind3.Literal)
            {
                literals.Add(token);
            }
            else if (token.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier &&
                token.__nbdf3de18be5b39524ca52f8e() == StringTable5.Lookup(-844985217))
            {
                operators.Add(ExpressionParser3.expe(null, StringTable5.Lookup(-844725359)));
            }

            else if (token.__n8122039cc8f56f8135d1af73() == ValueKind3.Identifier &&
                token.__nbdf3de18be5b39524ca52f8e() == StringTable5.Lookup(-844985237))
            {
                operators.Add(token);
            }

            else if (secondHasAnd)
            {
                secondConditions.Add(token);
            }
            else
            {
                secondOperands.Add(token);
            }
        }

        return new Dictionary<string, IList<Token4>>
        {
            { StringTable5.Lookup(-844955735), firstOperands },
            { StringTable5.Lookup(-844955755), secondOperands },
            { StringTable5.Lookup(-844957632), literals },
            { StringTable5.Lookup(-844955416), firstConditions },
            { StringTable5.Lookup(-844955451), secondConditions },
            { StringTable5.Lookup(-844955427), operators }
        };
    }
}
