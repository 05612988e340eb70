/*
 * Policy applied to a gbl document with source and target dictionaries of jae keyed by string.
 */
using System.Collections.Concurrent;

internal interface IMetadataPolicy
{
	[NoContextSwitch(true)]
	void Apply(gbl document, System.Collections.Generic.IDictionary<string, jae> source, System.Collections.Generic.IDictionary<string, jae> target);
}
