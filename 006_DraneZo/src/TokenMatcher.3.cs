/*
 * Abstract matcher that decides whether an IMatchTarget matches.
 */
using DraneZo;


internal abstract class TokenMatcher
{
    public abstract bool Matches(IMatchTarget target);
}
