/// <summary>
/// Options collection exposed to COM that can be enumerated and reached by integer index, by the
/// name indexer or by namedItem, with a length count.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("HTMLOptionsCollection")]
[Provider(ProviderKind.Dom)]
internal interface HtmlOptionsCollection : System.Collections.Generic.IEnumerable<ElementStore>, System.Collections.IEnumerable
{
	ElementStore this[string name] { get; }

	[SerialName("item")]
	ElementStore this[int index] { get; }

	[SerialName("length")]
	int Length { get; }

	[SerialName("namedItem")]
	ElementStore NamedItem(string name);
}
