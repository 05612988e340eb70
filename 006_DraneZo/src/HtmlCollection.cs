/*
 * An abstract, script-exposed collection of elements. Subclasses supply the indexer, the length
 * and the enumerator, and NamedItem searches through that enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLCollection")]
[Scope(ElementKind.Collection)]
internal abstract class HtmlCollection : ObservableModel, IEnumerable<Element6>, IEnumerable
{
	[Tag("item")]
	public abstract Element6 this[int index] { get; }

	[Tag("length")]
	public abstract int Length { get; }

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public abstract IEnumerator<Element6> GetEnumerator();

	[Tag("namedItem")]
	[Exposed]
	public Element6 NamedItem(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		using IEnumerator<Element6> enumerator = GetEnumerator();
		while (enumerator.MoveNext())
		{
			Element6 current = enumerator.Current;
			string text = current.Id;
			if (name.Equals(text))
			{
				return current;
			}
			// On each element the Id is checked before the attribute.
			DomAttribute attribute = current.GetAttributeNode(StringDecoder2.GetString(1580696750));
			if (attribute != null && name.Equals(attribute.Value))
			{
				return current;
			}
		}
		return null;
	}

	public override Type GetExposedType()
	{
		return typeof(HtmlCollection);
	}
}
