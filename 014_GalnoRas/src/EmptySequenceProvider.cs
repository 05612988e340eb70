/*
 * Each overridden sequence stops before yielding, leaving consumers with no content, entry or
 * container items.
 */
using System.Collections.Generic;

internal sealed class EmptySequenceProvider : DocumentSource
{
	protected override IEnumerable<ContentItem> GetContentItems()
	{
		yield break;
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield break;
	}

	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield break;
	}
}
