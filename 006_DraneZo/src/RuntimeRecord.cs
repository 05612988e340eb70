/// <summary>
/// Extends RuntimeBase with two slots, an hul object and a double, reached by name hash: the
/// overrides handle 1277544538 for the object and 1569727974 for the number, and pass any other
/// hash, with all its arguments, to the base.
/// </summary>
internal sealed class RuntimeRecord : RuntimeBase
{
	public hul ObjectValue;

	public double NumericValue;

	public RuntimeRecord()
	{
		// Both slots start set by Initialize, as a new hul and 0.
		RuntimeRecord.Initialize(this);
	}

	protected static void Initialize(RuntimeRecord record)
	{
		record.ObjectValue = new hul();
		record.NumericValue = 0.0;
	}

	public override double __n2e3ef6db22ad94354b7bd1ac(string name, int hash, double value, bool flag)
	{
		int key = hash;
		if (key == 1569727974)
		{
			NumericValue = value;
			return value;
		}
		return base.__n2e3ef6db22ad94354b7bd1ac(name, hash, value, flag);
	}

	/// <summary>
	/// The object slot casts the value to hul, so any other type throws InvalidCastException; the
	/// number slot accepts any object and converts it through ValueConverter2.duqy.
	/// </summary>
	public override object __n05d420f9f21b5cfaa22d36b2(string name, int hash, object value, bool flag)
	{
		int key = hash;
		if (key != 1277544538)
		{
			if (key == 1569727974)
			{
				NumericValue = ValueConverter2.duqy(value);
				return value;
			}
		}
		else
		{
			ObjectValue = (hul)value;
			return value;
		}
		return base.__n05d420f9f21b5cfaa22d36b2(name, hash, value, flag);
	}

	/// <summary>
	/// Returns the number boxed as a double; neither getter uses the name or the flags.
	/// </summary>
	public override object __nab272dafca9862e3dd1c8cfa(string name, int hash, bool flag1, bool flag2, bool flag3)
	{
		int key = hash;
		if (key != 1277544538)
		{
			if (key == 1569727974)
			{
				return NumericValue;
			}
		}
		else
		{
			return ObjectValue;
		}
		return base.__nab272dafca9862e3dd1c8cfa(name, hash, flag1, flag2, flag3);
	}

	public override double __n16047e67715771763a799b4d(string name, int hash, bool flag1, bool flag2)
	{
		int key = hash;
		if (key == 1569727974)
		{
			return NumericValue;
		}
		return base.__n16047e67715771763a799b4d(name, hash, flag1, flag2);
	}

	/// <summary>
	/// Adds this class's two names before the base adds its own.
	/// </summary>
	public override void __nb0f5b3a184c35d061f2c8735(TypedList<string> names)
	{
		names.bqiz(StringTable2.ezih(936648897));
		names.bqiz(StringTable2.ezih(937022968));
		base.__nb0f5b3a184c35d061f2c8735(names);
	}
}
