/*
 * Declares one Apply call that takes a node and two string-keyed dictionaries, an owner context
 * and a current context.
 */
using System.Collections.Generic;

internal interface IStyleResolver2
{
	[xbw(true)]
	void Apply(ih parentNode, IDictionary<string, hfv> ownerContext, IDictionary<string, hfv> currentContext);
}
