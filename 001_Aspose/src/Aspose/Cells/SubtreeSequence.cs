/*
 * Holds a DER sequence of AddressEntry items that must not be empty. It can be built from one
 * entry, an array, an enumerable, a read-only collection, or a parsed collection. Every
 * constructor that checks a count throws ArgumentException when it finds no items, and the public
 * constructors throw ArgumentNullException for null input. GetInner and Open both return the same
 * sequence object.
 */
namespace Aspose.Cells;

using System;
using System.Collections.Generic;

internal sealed class SubtreeSequence : WritableContent
{
	private readonly DerSequence sequence;

	private SubtreeSequence(Asn1Collection collection)
	{
		if (collection.Count < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301731522));
		}
		// Each parsed element is converted through AddressEntry.FromObject.
		sequence = DerSequence.FromConverted(collection, AddressEntry.FromObject);
	}

	public SubtreeSequence(AddressEntry entry)
	{
		sequence = DerSequence.FromSingle(entry ?? throw new ArgumentNullException(StringTable.GetString(-301731541)));
	}

	public SubtreeSequence(params AddressEntry[] entries)
	{
		object[] values = entries;
		// Null elements are checked first, so an array that contains a null throws
		// ArgumentNullException.
		if (ArrayCopier.ContainsNull(values))
		{
			throw new ArgumentNullException(StringTable.GetString(-301731552), StringTable.GetString(-301979681));
		}
		if (entries.Length < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301731555));
		}
		WritableContent[] elements = entries;
		sequence = DerSequence.FromArray(elements);
	}

	public SubtreeSequence(IEnumerable<AddressEntry> entries)
	{
		if (entries == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301731574));
		}
		// The enumerable is read once into a vector, which is then counted and wrapped.
		Asn1Vector vector = Asn1Vector.FromEnumerable(entries);
		if (vector.Count < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301731577));
		}
		sequence = DerSequence.FromReadOnlyItems(vector);
	}

	public SubtreeSequence(IReadOnlyCollection<AddressEntry> entries)
	{
		if (entries == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301731460));
		}
		if (entries.Count < 1)
		{
			throw new ArgumentException(StringTable.GetString(-301728244), StringTable.GetString(-301731479));
		}
		sequence = DerSequence.FromCollection(entries);
	}

	public static SubtreeSequence FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is SubtreeSequence result)
		{
			return result;
		}
		return new SubtreeSequence(Asn1Collection.FromObject(value));
	}

	public static SubtreeSequence FromLoader(CellRangeExpression source, bool explicitTag)
	{
		return new SubtreeSequence(Asn1Collection.FromStream(source, explicitTag));
	}

	public static SubtreeSequence TryWrap(WritableContent content)
	{
		// Unlike FromObject, null input throws here instead of returning null.
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301731482));
		}
		if (content is SubtreeSequence result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new SubtreeSequence(collection);
		}
		// Null when the content does not convert to a collection.
		return null;
	}

	public static SubtreeSequence FromCodec(CellRangeExpression source, bool explicitTag)
	{
		return new SubtreeSequence(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public Asn1Collection GetInner()
	{
		return sequence;
	}

	public override BinaryObject Open()
	{
		return sequence;
	}
}
