/*
 * Holds an ASN.1 structure made of an integer prefix, two required members and a chain of items,
 * and encodes it as a DER sequence. The public constructor sets the prefix to Asn1Integer.axfl and
 * throws on a null first or second member. The other factories decode from an object or a stream
 * through Asn1Collection. FromObject returns an existing CompositeRecord unchanged and returns
 * null for null. Every item keyed by ChartKey059 must carry exactly one value, or construction
 * throws.
 */
using System;

internal sealed partial class CompositeRecord : WritableContent
{
	private readonly Asn1Integer prefix;
	private readonly ConfigDefaults first;
	private readonly ValueWrapper second;
	private readonly Chain items;
	public CompositeRecord(ConfigDefaults c, ValueWrapper e, Chain g)
	{
		this.prefix = Asn1Integer.axfl;
		this.first = c ?? throw new ArgumentNullException(StringTable.xjd(-301966532));
		this.second = e ?? throw new ArgumentNullException(StringTable.xjd(-301966551));
		this.items = CompositeRecord.ValidateItems(g);
	}
	public static CompositeRecord FromObject(object c)
	{
		if (c == null)
		{
			return null;
		}
		CompositeRecord result;
		if ((result = (c as CompositeRecord)) == null)
		{
			result = new CompositeRecord(Asn1Collection.FromObject(c));
		}
		return result;
	}
	public static CompositeRecord FromSource(CellRangeExpression c, bool e)
	{
		return new CompositeRecord(Asn1Collection.FromStream(c, e));
	}
	public static CompositeRecord FromSourceLenient(CellRangeExpression c, bool e)
	{
		return new CompositeRecord(Asn1Collection.FromStreamOptional(c, e));
	}
	public Asn1Integer GetPrefix()
	{
		return this.prefix;
	}
	public ConfigDefaults GetFirst()
	{
		return this.first;
	}
	public ValueWrapper GetSecond()
	{
		return this.second;
	}
	public Chain GetItems()
	{
		return this.items;
	}
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(4);
		vector.aguv(new WritableContent[]
		{
			this.prefix,
			this.first,
			this.second
		});
		// The items go in through a separate call with the arguments false and 0, after the three
		// fixed members, so the encoded order is prefix, first, second, items.
		vector.aguv(false, 0, this.items);
		return new DerSequence(vector);
	}
	private static Chain ValidateItems(Chain c)
	{
		// A null chain passes unchecked and is stored as null.
		if (c != null)
		{
			foreach (WritableContent item in c)
			{
				ValuePair pair = ValuePair.Wrap(item);
				if (ChartRecordKeys.ChartKey059.IsSameAs(pair.GetFirst()) && pair.GetSecond().Count != 1)
				{
					throw new ArgumentException(StringTable.xjd(-301966584));
				}
			}
		}
		return c;
	}
}
