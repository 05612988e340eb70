internal sealed partial class LinkedPropertyBag<T> : MemberAccessor, IConvertTarget, ICollectionLike, IPropertyAccessor
{
	/// <summary>
	/// Nodes are linked through each node's cojt; Head and Tail are null when empty, and Count is
	/// decremented by Remove and can be overwritten through the field setters below.
	/// </summary>
	public ChainNode2<T> Head;

	public ChainNode2<T> Tail;

	public int Count;

	public LinkedPropertyBag()
	{
		// Generic inference binds T_0 to T here, so this call simply zeroes this instance's Count.
		LinkedPropertyBag<object>.ResetCount(this);
	}

	protected static void ResetCount<T_0>(LinkedPropertyBag<T_0> bag)
	{
		bag.Count = 0;
	}

	public static object ConvertFrom<T_0>(IConvertTarget source)
	{
		if (source == null)
		{
			return null;
		}
		return source.ConvertTo<T_0>();
	}

	public object ConvertTo<T_0>()
	{
		// Returns this when cpzi accepts the two types; otherwise builds a LinkedPropertyBag<T_0>
		// and, for each name from ctti, hands the value ctte gives for this instance to cttf on
		// the new bag.
		if (ValueConverter2.cpzi(typeof(T), typeof(T_0)))
		{
			return this;
		}
		LinkedPropertyBag<T_0> bag = new LinkedPropertyBag<T_0>(default(BaseArgs));
		ElementList3<string> fieldNames = ReflectionHelper.ctti(this);
		int index = 0;
		while (index < fieldNames.eviz)
		{
			string fieldName = fieldNames[index++];
			ReflectionHelper.cttf(bag, fieldName, ReflectionHelper.ctte(this, fieldName));
		}
		return bag;
	}

	public bool Remove(T value)
	{
		ChainNode2<T> previous = null;
		// Removes only the first node whose cojs matches value by cpzi; for example, removing B
		// from A -> B links A to B's successor (null) and moves Tail back to A.
		for (ChainNode2<T> node = Head; node != null; node = node.cojt)
		{
			if (ValueConverter2.cpzi((object)node.cojs, (object)value))
			{
				if (previous == null)
				{
					Head = node.cojt;
				}
				else
				{
					previous.cojt = node.cojt;
				}
				if (Tail == node)
				{
					Tail = previous;
				}
				Count--;
				return true;
			}
			previous = node;
		}
		return false;
	}

	public LinkedView<T> CreateView()
	{
		return new LinkedView<T>(Head);
	}

	/// <summary>
	/// Key 520590566 selects Count in every accessor here; the double is cast to int, so 2.9 is
	/// stored as 2. Other keys fall through to the base class.
	/// </summary>
	public override double SetNumberField(string nameTable, int nameHash, double value, bool throwException)
	{
		int num = nameHash;
		if (num == 520590566)
		{
			Count = (int)value;
			return value;
		}
		return base.SetNumberField(nameTable, nameHash, value, throwException);
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string nameTable, int nameHash, object value, bool throwException)
	{
		switch (nameHash)
		{
		case 113:
			Tail = (ChainNode2<T>)ChainNode2<object>.cojv<T>((IFactory3)value);
			return value;
		case 104:
			Head = (ChainNode2<T>)ChainNode2<object>.cojv<T>((IFactory3)value);
			return value;
		case 520590566:
			Count = ValueConverter2.cpzl(value);
			return value;
		default:
			return base.__nccbf0bf152ed9c36c4ffae95(nameTable, nameHash, value, throwException);
		}
	}

	public override object GetField(string nameTable, int nameHash, bool returnRef, bool throwException, bool generateNewObject)
	{
		// Keys 104 and 113 return the Head and Tail nodes; the other listed keys return a
		// PropertyAccessor bound to this instance and that same key.
		switch (nameHash)
		{
		case 4846113:
			return new PropertyAccessor(this, StringTable5.Lookup(-844875976), 4846113);
		case 113:
			return Tail;
		case 104:
			return Head;
		case 328878574:
			return new PropertyAccessor(this, StringTable5.Lookup(-843811669), 328878574);
		case 76061764:
			return new PropertyAccessor(this, StringTable5.Lookup(-845011311), 76061764);
		case 1247875546:
			return new PropertyAccessor(this, StringTable5.Lookup(-844424416), 1247875546);
		case 520590566:
			return Count;
		default:
			return base.GetField(nameTable, nameHash, returnRef, throwException, generateNewObject);
		}
	}

	public override double GetNumberField(string nameTable, int nameHash, bool returnRef, bool throwException)
	{
		int num = nameHash;
		if (num == 520590566)
		{
			return Count;
		}
		return base.GetNumberField(nameTable, nameHash, returnRef, throwException);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844736312));
		names.Add(StringTable5.Lookup(-844883810));
		names.Add(StringTable5.Lookup(-844726521));
		base.ListProperties(names);
	}
}
