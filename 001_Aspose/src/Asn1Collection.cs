/*
 * Keeps an ordered array of WritableContent items in a readonly field and exposes it as an
 * indexable, enumerable, read-only collection, leaving the abstract accessors to subclasses.
 * Constructors reject null arguments, except the internal (items, copy) overload. The static From
 * helpers turn an object, byte array or expression into a collection, and the byte-array and
 * expression paths go through the shared CollectionFactory. Equality and hashing open each item
 * and compare position by position, so item order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal abstract partial class Asn1Collection : BinaryObject, IReadOnlyCollection<WritableContent>, IEnumerable<WritableContent>, IEnumerable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly WritableContent[] Items;

	internal abstract ByteBuffer4 GetEncoding();

	internal abstract iy GetKeyInfo();

	internal abstract BodyBlock GetParameters();

	internal abstract Chain GetObjectId();

	protected internal Asn1Collection()
	{
		Items = Asn1Vector.agur;
	}

	protected internal Asn1Collection(WritableContent item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301979773));
		}
		Items = new WritableContent[1] { item };
	}

	protected internal Asn1Collection(WritableContent first, WritableContent second)
	{
		if (first == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301979656));
		}
		if (second == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301979659));
		}
		Items = new WritableContent[2] { first, second };
	}

	protected internal Asn1Collection(params WritableContent[] items)
	{
		if (ArrayCopier.acrq(items))
		{
			throw new ArgumentNullException(StringTable.xjd(-301979678), StringTable.xjd(-301979681));
		}
		Items = Asn1Vector.aguw(items);
	}

	/// <summary>
	/// With copy false, the caller's array becomes Items itself, so later writes to that array show
	/// through the collection.
	/// </summary>
	internal Asn1Collection(WritableContent[] items, bool copy)
	{
		Items = (copy ? Asn1Vector.aguw(items) : items);
	}

	protected internal Asn1Collection(Asn1Vector vector)
	{
		if (vector == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301979855));
		}
		Items = vector.aguw();
	}

	/// <summary>
	/// Cases are checked in order. Null returns null, and a collection is returned as is. An
	/// IStreamBase that is not a BinaryObject is opened and kept only if it yields a collection. A
	/// byte array is parsed by the factory. Every other case throws ArgumentException.
	/// </summary>
	public static Asn1Collection FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is Asn1Collection result)
		{
			return result;
		}
		if (value is IStreamBase source)
		{
			if (!(value is BinaryObject) && source.Open() is Asn1Collection result2)
			{
				return result2;
			}
		}
		else if (value is byte[] data)
		{
			// A parse failure surfacing as IOException is rethrown as ArgumentException, with the
			// original kept as the inner exception.
			try
			{
				return (Asn1Collection)CollectionFactory.Factory.CoerceValue(data);
			}
			catch (IOException innerException)
			{
				throw new ArgumentException(StringTable.xjd(-301979877), StringTable.xjd(-301979788), innerException);
			}
		}
		throw new ArgumentException(StringTable.xjd(-301979573) + StringHelpers.GetTypeName(value), StringTable.xjd(-301979807));
	}

	public static Asn1Collection FromStream(CellRangeExpression expression, bool isExplicit)
	{
		return (Asn1Collection)CollectionFactory.Factory.CoerceExpression(expression, isExplicit);
	}

	/// <summary>
	/// Only a null item throws; an item that is not a collection gives null rather than an
	/// exception.
	/// </summary>
	public static Asn1Collection FromItem(WritableContent item)
	{
		if (item == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301979810));
		}
		if (item is Asn1Collection result)
		{
			return result;
		}
		return null;
	}

	public static Asn1Collection FromStreamOptional(CellRangeExpression expression, bool isExplicit)
	{
		return (Asn1Collection)CollectionFactory.Factory.RequireExpression(expression, isExplicit);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public virtual IEnumerator<WritableContent> GetEnumerator()
	{
		return ((IEnumerable<WritableContent>)Items).GetEnumerator();
	}

	public virtual AlgorithmInfo GetCursor()
	{
		return new CollectionCursor(this);
	}

	[System.Runtime.CompilerServices.IndexerName("cjrv")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public virtual WritableContent this[int index] => Items[index];

	public virtual int Count => Items.Length;

	public virtual WritableContent[] CopyItems()
	{
		return Asn1Vector.aguw(Items);
	}

	/// <summary>
	/// Sizes the result from the summed Count values, then copies each collection's Items at a
	/// running offset; counts 2 and 3 give five slots, with the second collection starting at
	/// offset 2.
	/// </summary>
	internal static WritableContent[] Flatten(Asn1Collection[] collections)
	{
		int collectionCount = collections.Length;
		int total = 0;
		for (int i = 0; i < collectionCount; i++)
		{
			total += collections[i].Count;
		}
		WritableContent[] result = new WritableContent[total];
		int offset = 0;
		for (int j = 0; j < collectionCount; j++)
		{
			WritableContent[] items = collections[j].Items;
			Array.Copy(items, 0, result, offset, items.Length);
			offset += items.Length;
		}
		return result;
	}

	/// <summary>
	/// Starts at Count + 1 and folds items from last to first, multiplying by 257 and XORing in
	/// each opened item's HashValue; an empty collection hashes to 1.
	/// </summary>
	protected override int GetHashCodeCore()
	{
		int index = Count;
		int hash = index + 1;
		while (--index >= 0)
		{
			hash *= 257;
			hash ^= Items[index].Open().HashValue();
		}
		return hash;
	}

	protected override bool EqualsCore(BinaryObject other)
	{
		if (!(other is Asn1Collection collection))
		{
			return false;
		}
		int count = Count;
		if (collection.Count != count)
		{
			return false;
		}
		for (int i = 0; i < count; i++)
		{
			BinaryObject value = Items[i].Open();
			BinaryObject value2 = collection.Items[i].Open();
			if (!value.IsSameAs(value2))
			{
				return false;
			}
		}
		return true;
	}

	public override string ToString()
	{
		return ItemCollector.bsor(Items);
	}
}
