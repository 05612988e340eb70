/*
 * Yields page streams as a sequence.
 */
using System.Collections.Generic;

internal interface IObjectSource
{
	IEnumerable<IPageStream> GetStreams();
}
