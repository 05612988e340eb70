/*
 * A DocumentSource whose content, entry and container sequences all end immediately, contributing
 * no items at all.
 */
using System.Collections.Generic;

internal sealed class EmptyOutcomeProvider : DocumentSource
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
