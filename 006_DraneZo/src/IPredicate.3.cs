/*
 * Tests whether a Candidate matches, returning a bool.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IPredicate
{
	bool Matches(Candidate candidate);
}

#pragma warning restore 1591
