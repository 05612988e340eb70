/*
 * Matches two paint-mode or uint sets, given as arrays or uint-keyed dictionaries, under a name,
 * returning a RequestContext.
 */
using System.Collections.Generic;

internal interface IMatchCalculator
{
    RequestContext Match(IPaintMode[] first, IPaintMode[] second, string name);
    RequestContext Match(uint[] first, uint[] second, string name);
    RequestContext Match(IDictionary<uint, IPaintMode> first, IDictionary<uint, IPaintMode> second, string name);
}
