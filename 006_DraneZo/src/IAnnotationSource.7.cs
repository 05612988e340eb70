/*
 * Returns a list of IMetadataSource items drawn from a wci source, with a flag that asks for
 * recursion.
 */
using System.Collections.Generic;

internal interface IAnnotationSource
{
	IList<IMetadataSource> GetItems(wci source, bool recursive);
}
