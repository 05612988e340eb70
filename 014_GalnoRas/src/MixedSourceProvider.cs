/*
 * Supplies a header block followed by a document walker as container items, and no entry items.
 */
using System.Collections.Generic;

internal sealed class MixedSourceProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new HeaderBlock();
		yield return new NodeWalker(GetDocument());
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield break;
	}
}
