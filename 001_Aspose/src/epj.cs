/*
 * Groups several small types. ControlRecord lays out a style's flags and optional name in a record
 * body. Link is a state item holding text fields and an entry list, and its Close only sets a
 * flag. Chain is a read-only collection of WritableContent built from one item, an array or a
 * vector; it can reorder its items by sort keys, and it hashes and compares by opening each item.
 * ParameterValidator accepts a prime group only when its modulus meets a minimum size and its
 * modulus and prime match a group in its list.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;

internal sealed class ControlRecord : RecordBase
{
	/// <summary>
	/// Constructor. Set all data member for building data.
	/// </summary>
	internal ControlRecord(StyleRecord3 style)
	{
		this.syh  = 0x013E;
		// Six bytes hold the fields on their own; a name adds two bytes per character plus four,
		// so the name "Bad" gives 6 + 6 + 4 = 16 bytes.
		int ln = 6;
		if(style.Name != null)
			ln += style.Name.Length*2 + 4;
		this.syg = new byte[ln];
		// The two low bytes of Flags go to offset 0, in the platform's byte order; bytes 2 and 3
		// stay zero.
		Array.Copy(BitConverter.GetBytes(style.Flags), 0, syg, 0x00, 0x02);
		int temp = 0x0004;
		if (style.Name != null)
		{
			// A name sets the byte at offset 4 to 1, and the string is written from offset 6.
			syg[temp] = 0x01;
			temp += 2;
			BinaryRecordCodec.WriteEmptyableString(syg, temp, style.Name);
		}
	}
}

internal sealed class Link : RegisteredState
{
	internal string Caption = string.Empty; 
	internal string Description = string.Empty;

	internal string Notes = string.Empty;
	internal string Comment = string.Empty;

	internal System.Collections.ArrayList Entries = new ArrayList();

	/// <summary>
	/// Constructor.
	/// </summary>
	internal Link()
		:base(ItemKind.Link)
	{
	}

	internal override void Close(Context3 context)
	{ 
		// Close can be called more than once: after the first call it returns at once, and the
		// context is never used.
		if (this.Closed)
			return;
		this.Closed = true; 
	}

	internal void Reset()
	{
	}
}

internal sealed class LayoutRatios
{
	internal static int DefaultSize = 28;
	internal static float DefaultRatio = 0.5f;
}

internal abstract class Chain : BinaryObject, IReadOnlyCollection<WritableContent>
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal readonly WritableContent[] Items;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal ComparableEntry[] SortedKeys;

	protected internal Chain()
	{
		// The parameterless constructor shares the Asn1Vector.agur array and has no sort keys.
		this.Items = Asn1Vector.agur;
		this.SortedKeys = null;
	}

	protected internal Chain(WritableContent obj)
	{
		if (obj == null)
			throw new ArgumentNullException(StringTable.xjd(-301979829));
		this.Items = new WritableContent[]	{ obj };
		this.SortedKeys = null;
	}

	protected internal Chain(WritableContent[] objs, bool forBer)
	{
		if (ArrayCopier.acrq(objs))
			throw new ArgumentNullException(StringTable.xjd(-301979840), StringTable.xjd(-301979681));

		WritableContent[] arr = Asn1Vector.aguw(objs);
		ComparableEntry[] der = null;
		// Sort keys are built only when forBer is set and there are at least two items.
		// CreateSortKeys reorders arr in place, so Items ends up in key order.
		if (forBer && arr.Length > 1)
			der = CreateSortKeys(arr);
		this.Items = arr;
		this.SortedKeys = der;
	}

	protected internal Chain(Asn1Vector vector, bool forBer)
	{
		if (vector == null)
			throw new ArgumentNullException(StringTable.xjd(-301980483));

		WritableContent[] arr;
		ComparableEntry[] der;
		if (forBer && vector.Count > 1)
		{
			arr = vector.agux();
			der = CreateSortKeys(arr);
		}
		else
		{
			arr = vector.aguw();
			der = null;
		}
		this.Items = arr;
		this.SortedKeys = der;
	}

	protected internal Chain(bool clone, WritableContent[] items)
	{
		// The clone flag is ignored, and the given array is stored as the backing array without
		// sort keys.
		this.Items = items;
		this.SortedKeys = null;
	}

	/// <summary>
	/// Returns a <see cref="Chain"/> for the given object, if possible.
	/// </summary>
	/// <remarks>
	/// Note: Will also accept a <c>byte[]</c> encoding.
	/// </remarks>
	/// <param name="obj">The object to parse.</param>
	/// <returns>A <see cref="Chain"/> instance.</returns>
	/// <exception cref="ArgumentException">If the argument is not a valid sequence encoding.</exception>
	public static Chain FromObject(object obj)
	{
		// Checks are made in order: null gives null, and a Chain is returned as it is. An
		// IStreamBase that is not a BinaryObject is opened, and the result is returned if it is a
		// Chain. A byte array is parsed by the factory, with IOException wrapped in
		// ArgumentException. Any other input, including a stream that opens to a non-Chain, ends
		// in ArgumentException.
		if (obj == null)
			return null;
		Chain existing = obj as Chain;
		if (existing != null)
			return existing;
		if (obj is IStreamBase source)
		{
			if (!(obj is BinaryObject))
			{
				Chain seq = source.Open() as Chain;
				if (seq != null)
					return seq;
			}
		}
		byte[] octets = obj as byte[];
		if (octets != null)
		{
			try
			{
				return (Chain)(Chain)Chain.CollectionTypeFactory.Instance.CoerceValue(octets);
			}
			catch (IOException e)
			{
				throw new ArgumentException(StringTable.xjd(-301980505), StringTable.xjd(-301980419), e);
			}
		}

		throw new ArgumentException(
			StringTable.xjd(-301979573) + StringHelpers.GetTypeName(obj), StringTable.xjd(-301980438));
	}

	/// <summary>
	/// Creates a <see cref="Chain"/> from a cell range expression.
	/// </summary>
	/// <param name="obj">The expression to convert.</param>
	/// <param name="explicitly">Whether the conversion is explicit.</param>
	/// <returns>A <see cref="Chain"/> instance.</returns>
	public static Chain FromStream(CellRangeExpression obj, bool explicitly)
	{
		return (Chain)(Chain)CollectionTypeFactory.Instance.CoerceExpression(obj, explicitly);
	}

	public static Chain FromItem(WritableContent obj)
	{
		if (obj == null)
			throw new ArgumentNullException(StringTable.xjd(-301980441));

		// A non-null item that is not a Chain yields null instead of an exception.
		Chain result = obj as Chain;
		if (result != null)
			return result;

		return null;
	}

	public static Chain FromStreamLenient(CellRangeExpression obj, bool explicitly)
	{
		return (Chain)(Chain)Chain.CollectionTypeFactory.Instance.RequireExpression(obj, explicitly);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public virtual IEnumerator<WritableContent> GetEnumerator()
	{
		return ((IEnumerable<WritableContent>)this.Items).GetEnumerator();
	}

	[System.Runtime.CompilerServices.IndexerName("cjpw")]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public virtual WritableContent this[int index]
	{
		get { return this.Items[index]; }
	}

	public virtual int Count
	{
		get { return this.Items.Length; }
	}

	public virtual WritableContent[] CloneItems()
	{
		return Asn1Vector.aguw(this.Items);
	}

	public ReferenceBase2 CreateEnumerator()
	{
		return new ItemEnumerator(this);
	}

	protected override int GetHashCodeCore()
	{
		int num = Count;
		int hc = num + 1;
		// The hash starts at Count + 1 and folds items from last to first, so it depends on order.
		// An empty chain hashes to 1, and one item with hash h gives 514 ^ h.
		while (--num >= 0)
		{
			hc *= 257;
			hc ^= Items[num].Open().HashValue();
		}
		return hc;
	}

	protected override bool EqualsCore(BinaryObject asn1Object)
	{
		Chain other = asn1Object as Chain;
		if (other == null)
			return false;

		int count = Count;
		if (other.Count != count)
			return false;

		// Items are compared pairwise in position after opening each one, so equal contents in a
		// different order count as unequal.
		for (int i = 0; i < count; ++i)
		{
			BinaryObject o1 = this.Items[i].Open();
			BinaryObject o2 = other.Items[i].Open();
			if (!o1.IsSameAs(o2))
				return false;
		}

		return true;
	}

	public override string ToString()
	{
		return ItemCollector.bsor(this.Items);
	}

	private static ComparableEntry[] CreateSortKeys(WritableContent[] der)
	{
		ComparableEntry[] result = ArrayConverter.BindAllDefault(der);
		// Array.Sort with two arrays sorts the keys and moves der's items the same way, which
		// reorders the caller's array.
		Array.Sort(result, der);
		return result;
	}

	private sealed class ItemEnumerator : ReferenceBase2, IStreamBase
	{
		private readonly Chain owner;
		private int position;

		public ItemEnumerator(Chain outer)
		{
			this.owner = outer;
			this.position = 0;
		}
	}

	internal sealed class CollectionTypeFactory : ValueAdapter
	{
		private CollectionTypeFactory()
			: base(typeof(Chain), 0x11)
		{
		}

		internal static readonly ValueAdapter Instance = new CollectionTypeFactory();
	}
}

internal sealed class ParameterValidator : Header5
{
	/// <summary>
	/// Used when no minimum is given, and 2048 meets it.
	/// </summary>
	public static readonly int DefaultMinimumBits = 2048;

	private static readonly System.Collections.Generic.List<PrimeGroupParameters2> DefaultGroups =
		new System.Collections.Generic.List<PrimeGroupParameters2>();

	protected readonly System.Collections.Generic.IList<PrimeGroupParameters2> acceptableGroups;

	protected readonly int minimumBits;

	/// <summary>
	/// Runs once and fills DefaultGroups with ten groups, which every instance built without an
	/// explicit list copies.
	/// </summary>
	static ParameterValidator()
	{
		AddDefault(DhGroups.Group224);
		AddDefault(DhGroups.Group256);
		AddDefault(DhGroups.Group304);
		AddDefault(DhGroups.Group352);
		AddDefault(DhGroups.Group400);
		AddDefault(DhGroups.AltGroup224);
		AddDefault(DhGroups.AltGroup256);
		AddDefault(DhGroups.AltGroup304);
		AddDefault(DhGroups.AltGroup352);
		AddDefault(DhGroups.AltGroup400);
	}

	public ParameterValidator()
		: this(DefaultMinimumBits)
	{
	}

	public ParameterValidator(int minimumPrimeBits)
		: this(DefaultGroups, minimumPrimeBits)
	{
	}

	public ParameterValidator(System.Collections.Generic.IList<PrimeGroupParameters2> acceptableNamedCurves,
		int minimumPrimeBits)
	{
		// The caller's list is copied, so later changes to it do not affect this validator.
		this.acceptableGroups = new System.Collections.Generic.List<PrimeGroupParameters2>(acceptableNamedCurves);
		this.minimumBits = minimumPrimeBits;
	}

	private static void AddDefault(PrimeGroupParameters2 group)
	{
		DefaultGroups.Add(group);
	}

	public bool IsAcceptable(PrimeGroupParameters2 parameters)
	{
		// Both tests must pass. MatchesExcluded returns true when the parameters match a group in
		// acceptableGroups.
		return HasRequiredSize(parameters) && MatchesExcluded(parameters);
	}

	public int GetMinimumBits()
	{
		return this.minimumBits;
	}

	protected bool SameParameters(PrimeGroupParameters2 p, PrimeGroupParameters2 q)
	{
		// Identical references match at once; otherwise the modulus and the prime must both be
		// equal.
		return p == q || (SameValue(p.GetModulus(), q.GetModulus())
			&& SameValue(p.GetPrime(), q.GetPrime()));
	}

	protected bool SameValue(Org.BouncyCastle.Math.BigInteger p,
		Org.BouncyCastle.Math.BigInteger q)
	{
		return p == q || p.Equals(q);
	}

	protected bool MatchesExcluded(PrimeGroupParameters2 parameters)
	{
		foreach (var group in this.acceptableGroups)
		{
			if (SameParameters(parameters, group))
			{
				return true;
			}
		}
		return false;
	}

	protected bool HasRequiredSize(PrimeGroupParameters2 parameters)
	{
		// The bound is inclusive: a value of exactly minimumBits passes.
		return parameters.GetModulus().cjlc() >= GetMinimumBits();
	}
}
