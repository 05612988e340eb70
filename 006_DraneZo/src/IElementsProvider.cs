/*
 * COM-visible provider of a read-only Elements property of type cax, tagged with the Basic API
 * level.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Basic)]
internal interface IElementsProvider
{
	cax Elements
	{
		get;
	}
}
