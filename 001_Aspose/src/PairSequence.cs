/// <summary>
/// Holds parallel arrays of two integers and an optional ExtensionA for each entry, read by index
/// through Count and the three getters. The private constructor parses a sequence of inner
/// sequences and takes items 0 and 1 of each. It takes item 2 only when an entry has more than two
/// items; otherwise that entry's extension stays null. The public constructors build a single
/// entry. FromObject returns null for null, returns an existing PairSequence as is, and parses
/// anything else. Open rebuilds a DER sequence of three-slot sequences and adds each extension
/// through AddOptional.
/// </summary>
internal sealed class PairSequence : WritableContent
{
	private readonly Asn1Integer[] firstValues;

	private readonly Asn1Integer[] secondValues;

	private readonly ExtensionA[] extensions;

	private PairSequence(Asn1Collection sequence)
	{
		int count = sequence.Count;
		firstValues = new Asn1Integer[count];
		secondValues = new Asn1Integer[count];
		extensions = new ExtensionA[count];
		for (int i = 0; i != count; i++)
		{
			Asn1Collection entry = Asn1Collection.FromObject(sequence[i]);
			firstValues[i] = Asn1Integer.GetInstance(entry[0]);
			secondValues[i] = Asn1Integer.GetInstance(entry[1]);
			if (entry.Count > 2)
			{
				extensions[i] = ExtensionA.GetInstance(entry[2]);
			}
		}
	}

	public PairSequence(Asn1Integer first, Asn1Integer second)
		: this(first, second, null)
	{
	}

	public PairSequence(Asn1Integer first, Asn1Integer second, ExtensionA extension)
	{
		firstValues = new Asn1Integer[1] { first };
		secondValues = new Asn1Integer[1] { second };
		extensions = new ExtensionA[1] { extension };
	}

	public static PairSequence FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is PairSequence result)
		{
			return result;
		}
		return new PairSequence(Asn1Collection.FromObject(obj));
	}

	public static PairSequence FromTagged(CellRangeExpression expression, bool isExplicit)
	{
		return new PairSequence(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static PairSequence FromExplicit(CellRangeExpression expression, bool isExplicit)
	{
		return new PairSequence(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public int Count()
	{
		return firstValues.Length;
	}

	public Asn1Integer GetFirst(int index)
	{
		return firstValues[index];
	}

	public Asn1Integer GetSecond(int index)
	{
		return secondValues[index];
	}

	public ExtensionA GetThird(int index)
	{
		return extensions[index];
	}

	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(firstValues.Length);
		for (int i = 0; i != firstValues.Length; i++)
		{
			Asn1Vector item = new Asn1Vector(3);
			item.Add(firstValues[i]);
			item.Add(secondValues[i]);
			item.AddOptional(extensions[i]);
			vector.Add(new DerSequence(item));
		}
		return new DerSequence(vector);
	}
}
