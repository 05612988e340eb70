/*
 * Base for nodes that hold a store of localized parsers and a table of resource scopes, both keyed
 * by string, and pass them outward. Each MergeInto overload hands the whole store or scope table
 * to a target in a single call. MergeAll instead copies pair by pair into dictionaries the caller
 * supplies, so a key that already exists there is overwritten by this node's value.
 */
using System.Collections.Generic;

internal abstract class CallNodeBase
{
	protected readonly ITextProcessor textProcessor;

	protected readonly AttributeNamespace attributeNamespace;

	private readonly string key;

	internal abstract CallNodeBase CreateChild(List<string> items);

	private readonly EntryStore entryStore = new EntryStore();

	private readonly Dictionary<string, ResourceScope4> scopes = new Dictionary<string, ResourceScope4>();

	internal CallNodeBase(ITextProcessor textProcessor, AttributeNamespace attributeNamespace, string key)
	{
		this.textProcessor = textProcessor;
		this.attributeNamespace = attributeNamespace;
		this.key = key;
	}

	internal void MergeInto(LocalizedParser parser)
	{
		LocalizedParser target = parser;
		
		CallNodeBase node = this;
		
		target.__n4deed728285d7e8fddd012cd(node.entryStore.Entries());
	}

	internal void MergeInto(ResourceScope4 scope)
	{
		ResourceScope4 target = scope;
		
		CallNodeBase node = this;
		
		target.__n4deed728285d7e8fddd012cd(node.scopes);
	}

	internal void MergeAll(Dictionary<string, LocalizedParser> parsers, Dictionary<string, ResourceScope4> scopeTable)
	{
		foreach (KeyValuePair<string, LocalizedParser> item in entryStore.Entries())
		{
			parsers[item.Key] = item.Value;
		}
		foreach (KeyValuePair<string, ResourceScope4> entry in scopes)
		{
			scopeTable[entry.Key] = entry.Value;
		}
	}

	/// <summary>
	/// Does nothing by default; subclasses override it to consume the item list.
	/// </summary>
	internal virtual void Initialize(List<string> items)
	{
	}
}
