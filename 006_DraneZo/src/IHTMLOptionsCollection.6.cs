/*
 * COM-visible collection of Element2 options that enumerates, reports a length and looks items up
 * by position or by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[ApiName("HTMLOptionsCollection")]
[ComponentVersion(AttributeTarget.Level1)]
internal interface IHTMLOptionsCollection : IEnumerable<Element2>, IEnumerable
{
	/// <summary>
	/// Unlike item and namedItem, this string indexer carries no ApiName attribute.
	/// </summary>
	Element2 this[string name] { get; }

	[ApiName("item")]
	Element2 this[int index] { get; }

	[ApiName("length")]
	int Length { get; }

	[ApiName("namedItem")]
	Element2 NamedItem(string name);
}
