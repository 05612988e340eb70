/*
 * COM-visible parent-node contract over IElementNavigation: children collection, first and last
 * element child, child count, and selector queries returning one grl or a tay of all matches.
 */
using System.Runtime.InteropServices;

[exh]
[qgm((lff)3)]
[ComVisible(true)]
internal interface IParentNode : IElementNavigation
{
	[qua("children")]
	gcw Children
	{
		get;
	}

	grl FirstElementChild
	{
		get;
	}

	grl LastElementChild
	{
		get;
	}

	int ChildElementCount
	{
		get;
	}

	[qua("querySelector")]
	[gwq]
	grl QuerySelector(string selectors);

	[qua("querySelectorAll")]
	tay QuerySelectorAll(string selectors);
}
