/*
 * Supplies one container item and one document-bound link entry, leaving content items to the base
 * class.
 */
using System.Collections.Generic;

internal sealed class FallbackProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new FallbackItem();
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new LinkNode(GetDocument());
	}
}
