internal sealed class GlyphClassMatcher : BoolExpression<ScopeContext2>
{
    /// <summary>
    /// Checks scope levels from the first onward. It moves to the next level only while the current
    /// level is Inherited and is not the last one. A match at any visited level succeeds. An empty
    /// scope array throws, because index 0 is read.
    /// </summary>
    public override bool Evaluate222(ScopeContext2 context)
    {
        var scopes = context.GetScopeArray();
        int i = 0;
        while (true)
        {
            foreach (var value in levels)
            {
                if (scopes[i] == value)
                {
                    return true;
                }
            }

            if (scopes[i] != AccessLevel.Inherited || i >= scopes.Length - 1)
            {
                break;
            }

            i++;
        }

        return false;
    }

    private readonly AccessLevel[] levels;

    public GlyphClassMatcher(params AccessLevel[] levels)
    {
        this.levels = levels;
    }
}
