/*
 * Supplies an enumerable sequence of ISessionState values through its single GetXnvs method.
 */
using System.Collections.Generic;

internal interface IXnvSource
{
	IEnumerable<ISessionState> GetXnvs();
}
