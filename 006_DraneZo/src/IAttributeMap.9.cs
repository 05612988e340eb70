/*
 * Declares a string-keyed object indexer plus getters and setters for registry, style set,
 * resolver, type map and root scope objects.
 */
using System.Runtime.CompilerServices;

internal interface IAttributeMap
{
	/// <summary>
	/// IndexerName sets the indexer's metadata name to Item, which is also the name used by
	/// default.
	/// </summary>
	[IndexerName("Item")]
	object this[string name] { get; set; }

	ItemRegistry GetRegistry();

	void SetRegistry(ItemRegistry registry);

	ArrayRef GetStyleSet();

	ReaderRef GetResolver();

	ListRef GetTypeMap();

	void SetTypeMap(ListRef typeMap);

	MapRef GetRootScope();
}
