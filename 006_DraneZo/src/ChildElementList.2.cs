/*
 * Keeps an element's ordered list of child elements and, unless updateStructure is false, mirrors
 * each change into the owner's structure dictionary under an entry whose key comes from
 * StringTable. That entry holds nothing, a single reference, or an array of references. Add and
 * Insert turn a single reference into a new array holding the old and new ones, while removals
 * shrink an array or clear a single reference. Passing false changes only the in-memory list, so
 * the caller must keep the list and the dictionary in step. The file also maps short names to
 * OperatorKind values by their trailing characters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.LogicalStructure;

internal sealed class ChildElementList : ElementList
{
	/// <summary>
	/// Element whose structure dictionary is rewritten on each structural change made with
	/// updateStructure left true.
	/// </summary>
	private Element owner;

	private List<Element> elements = new List<Element>();

	internal ChildElementList(Element owner)
	{
		this.owner = owner;
	}

	public override int Count
	{
		get
		{
			return elements.Count;
		}
	}

	/// <summary>
	/// Out-of-range indexes, negative or past the end, give null rather than throwing.
	/// </summary>
	public override Element Item(int index)
	{
		if (index < 0 || index >= elements.Count)
		{
			return null;
		}
		return elements[index];
	}

	public override IEnumerator<Element> GetEnumerator()
	{
		return elements.GetEnumerator();
	}

	internal override void Add(Element element, bool updateStructure = true)
	{
		elements.Add(element);
		if (updateStructure)
		{
			IDocumentNode value = (owner.GetStructElement().GetDictionary().Contains(StringTable.GetString(516134032)) ? owner.GetStructElement().GetDictionary()[StringTable.GetString(516134032)] : null);
			// With no entry yet, the child's reference is stored directly rather than wrapped in a
			// one-item array.
			if (value == null)
			{
				value = element.GetStructElement().GetReference();
			}
			else if (value is IPdfArray)
			{
				(value as IPdfArray).Add(element.GetStructElement().GetReference());
			}
			else
			{
				// A single existing reference becomes an array with the old value first and the
				// new child's reference second.
				PdfArray array = new PdfArray(element.GetDocument());
				IPdfArray items = array;
				items.Add(value);
				items.Add(element.GetStructElement().GetReference());
				value = array;
			}
			// The value is always written back, because the null and single-reference branches
			// produce a new value rather than changing the stored one.
			owner.GetStructElement().GetDictionary().Set(StringTable.GetString(516134032), value);
		}
	}

	internal override void Insert(Element element, int index, bool updateStructure = true)
	{
		elements.Insert(index, element);
		if (updateStructure)
		{
			IDocumentNode value = (owner.GetStructElement().GetDictionary().Contains(StringTable.GetString(516134032)) ? owner.GetStructElement().GetDictionary()[StringTable.GetString(516134032)] : null);
			if (value == null)
			{
				value = element.GetStructElement().GetReference();
			}
			else if (value is IPdfArray)
			{
				(value as IPdfArray).Insert(element.GetStructElement().GetReference(), index);
			}
			else
			{
				PdfArray array = new PdfArray(element.GetDocument());
				IPdfArray items = array;
				items.Add(value);
				items.Insert(element.GetStructElement().GetReference(), index);
				value = array;
			}
			owner.GetStructElement().GetDictionary().Set(StringTable.GetString(516134032), value);
		}
	}

	internal override int Remove(Element element, bool updateStructure = true)
	{
		int index = elements.IndexOf(element);
		// An element not in the list throws before anything changes, so neither the list nor the
		// dictionary is touched.
		if (index == -1)
		{
			throw new ArgumentException(StringTable.GetString(516753229));
		}
		elements.RemoveAt(index);
		if (updateStructure)
		{
			IDocumentNode value = (owner.GetStructElement().GetDictionary().Contains(StringTable.GetString(516134032)) ? owner.GetStructElement().GetDictionary()[StringTable.GetString(516134032)] : null);
			// An array entry loses the reference; a bare reference is cleared.
			if (value is IPdfArray)
			{
				(value as IPdfArray).Remove(element.GetStructElement().GetReference());
			}
			else if (value != null)
			{
				owner.GetStructElement().GetDictionary().Set(StringTable.GetString(516134032), null);
			}
		}
		// Returns the position the element held before it was removed.
		return index;
	}

	internal override void RemoveAt(int index, bool updateStructure = true)
	{
		// Unlike Remove, the index is not checked here, so an out-of-range value throws from
		// List.RemoveAt.
		elements.RemoveAt(index);
		if (updateStructure)
		{
			IDocumentNode value = (owner.GetStructElement().GetDictionary().Contains(StringTable.GetString(516134032)) ? owner.GetStructElement().GetDictionary()[StringTable.GetString(516134032)] : null);
			// An array entry loses the item at the same index, so this relies on the array being
			// in the same order as the list.
			if (value is IPdfArray)
			{
				(value as IPdfArray).RemoveAt(index);
			}
			else if (value != null)
			{
				owner.GetStructElement().GetDictionary().Set(StringTable.GetString(516134032), null);
			}
		}
	}
}

internal static class AttributeNameResolver
{
	/// <summary>
	/// The first character is never examined. For example, any two-character name ending in 'T'
	/// gives OperatorKind.Text. A three-character name needs 'M' then 'C' in its last two places,
	/// and every other length gives an empty string.
	/// </summary>
	public static string ResolveName(StringBuilder name)
	{
		if (name.Length != 2)
		{
			if (name.Length != 3)
			{
				return string.Empty;
			}
			if (name[2] == 'C' && name[1] == 'M')
			{
				return OperatorKind.MarkedContent;
			}
		}
		else
		{
			char c = name[1];
			if (c != 'I')
			{
				if (c != 'T')
				{
					if (c != 'X')
					{
						return string.Empty;
					}
					return OperatorKind.Compatibility;
				}
				return OperatorKind.Text;
			}
			return OperatorKind.InlineImage;
		}
		return string.Empty;
	}
}
