/*
 * Supplies no container items and three document-bound entry items in order: a text run, a node
 * walker, an image run.
 */
using System.Collections.Generic;

internal sealed class TripleSourceProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield break;
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new TextRun(GetDocument());
		yield return new NodeWalker(GetDocument());
		yield return new ImageRun(GetDocument());
	}
}
