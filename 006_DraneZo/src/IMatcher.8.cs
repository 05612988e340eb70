/*
 * Predicate contract that tests an IMatchInput and returns true on a match.
 */
using DraneZo;

internal interface IMatcher
{
    bool Matches(IMatchInput input);
}
