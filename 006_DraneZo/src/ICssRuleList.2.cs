/// <summary>
/// CSSRuleList binding for script: an enumerable of ICssRule with a length and an indexer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("CSSRuleList")]
[ApiVersionAttribute(ApiVersionKind.Version3)]
internal interface ICssRuleList : System.Collections.Generic.IEnumerable<ICssRule>, System.Collections.IEnumerable {
	// Метаданные: Свойства
	[DomName("length")]
	int Length { get; }
	/// <summary>
	/// IndexerName sets the name the indexer is emitted under to Item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[DomName("item")]
	[Optional]
	ICssRule this[int p0] { get; }
}
