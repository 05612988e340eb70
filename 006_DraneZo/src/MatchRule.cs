/*
 * An abstract base whose subclasses decide whether a given Url matches.
 */
using DraneZo.Tagged;
using DraneZo;

internal abstract class MatchRule
{
	public abstract bool Matches(Url node);
}
