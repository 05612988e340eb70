/// <summary>
/// Holds one arc's angles (start, sweep, end, step, padding, three optional marks and a cap) and
/// exposes them to a dynamic member layer through integer ids. Initialize derives EndAngle once
/// from start plus sweep. After that, the id-based setters write single fields, so changing Sweep
/// or StartAngle leaves EndAngle as it was. GetFlags returns field values, computed results, or a
/// TargetMethodBinding that carries the same id Invoke switches on.
/// </summary>
internal sealed class ArcSegment : DynamicMemberBase
{
	public double Sweep;
	public double OriginalSweep;
	public double StartAngle;
	public double Step;
	public double Padding;
	public double FirstMark;
	public double SecondMark;
	public double ThirdMark;
	public double MaxAngle;
	public double EndAngle;

	public ArcSegment(double startAngle, double sweep, double step, double padding)
	{
		// All field setup lives in the static Initialize, which receives the instance explicitly.
		Initialize(this, startAngle, sweep, step, padding);
	}

	protected static void Initialize(ArcSegment t, double startAngle, double sweep, double step, double padding)
	{
		t.StartAngle = startAngle;
		t.Step = step;
		t.Padding = padding;
		t.Sweep = sweep;
		// OriginalSweep starts equal to Sweep. No shown code changes either one apart from the id
		// setters.
		t.OriginalSweep = sweep;
		// Example: start 90 and sweep 45 give an EndAngle of 135.
		t.EndAngle = startAngle + t.Sweep;
		// -1 means "no mark". HasFirstMark and HasSecondMark compare against exactly -1, so a real
		// mark placed at -1 reads as unset. ThirdMark has no matching check method.
		t.FirstMark = -1.0d;
		t.SecondMark = -1.0d;
		t.ThirdMark = -1.0d;
		// The cap starts at 720 until an id setter replaces it.
		t.MaxAngle = 720.0d;
	}

	public bool HasSweep()
	{
		// The comparison is exact, so any nonzero sweep counts, however tiny, including negative
		// ones.
		return !(Sweep == 0.0d);
	}

	public double GetMidAngle()
	{
		// Averages the stored EndAngle, not start plus sweep. With 90 and 135 this gives 112.5.
		return (StartAngle + EndAngle) / 2.0d;
	}

	public bool HasFirstMark()
	{
		return FirstMark != -1.0d;
	}

	public bool HasSecondMark()
	{
		return SecondMark != -1.0d;
	}

	/// <summary>
	/// Writes the field chosen by id and returns the value written. Ids this class does not know go
	/// to the base class unchanged.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		switch (id)
		{
			case 2089909180:
				EndAngle = value;
				return value;

			case 1861792571:
				MaxAngle = value;
				return value;

			case 938490725:
				ThirdMark = value;
				return value;

			case 380557445:
				SecondMark = value;
				return value;

			case 1705631120:
				FirstMark = value;
				return value;

			case 437082891:
				Padding = value;
				return value;

			case 4202101:
				Step = value;
				return value;

			case 847852583:
				StartAngle = value;
				return value;

			case 1311884514:
				OriginalSweep = value;
				return value;

			case 457957172:
				Sweep = value;
				return value;

			default:
				return base.GetDoubleWithFlag(name, id, value, flag);
		}
	}

	/// <summary>
	/// Uses the same ids as the double setter, but the value arrives as an object. It goes through
	/// StringOps.ahgo and is then cast to double. The original object is returned, not the
	/// converted number.
	/// </summary>
	public override object __nded4f19be9a3bc56d01cb514(string name, int id, object defaultValue, bool flag)
	{
		switch (id)
		{
			case 2089909180:
				EndAngle = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 1861792571:
				MaxAngle = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 938490725:
				ThirdMark = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 380557445:
				SecondMark = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 1705631120:
				FirstMark = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 437082891:
				Padding = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 4202101:
				Step = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 847852583:
				StartAngle = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 1311884514:
				OriginalSweep = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			case 457957172:
				Sweep = (double)StringOps.ahgo(defaultValue);
				return defaultValue;

			default:
				return base.__nded4f19be9a3bc56d01cb514(name, id, defaultValue, flag);
		}
	}

	/// <summary>
	/// Besides the plain fields, some ids evaluate HasSweep, GetMidAngle, HasFirstMark or
	/// HasSecondMark on the spot. Four ids return bindings instead.
	/// </summary>
	public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
			case 4202101:
				return Step;

			case 85512599:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447042), id);

			case 380557445:
				return SecondMark;

			case 390022063:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579438502), id);

			case 437082891:
				return Padding;

			case 457957172:
				return Sweep;

			case 558480230:
				return HasSweep();

			case 847852583:
				return StartAngle;

			case 938490725:
				return ThirdMark;

			case 1311884514:
				return OriginalSweep;

			case 1705631120:
				return FirstMark;

			case 1731665091:
				return GetMidAngle();

			case 1769926862:
				return HasFirstMark();

			case 1831959770:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447260), id);

			case 1861792571:
				return MaxAngle;

			case 1970409517:
				return HasSecondMark();

			case 2078415748:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579447120), id);

			case 2089909180:
				return EndAngle;

			default:
				return base.GetFlags(name, id, flag1, flag2, flag3);
		}
	}

	/// <summary>
	/// A numeric-only counterpart of GetFlags. Boolean and binding ids are not matched here and
	/// fall through to the base class.
	/// </summary>
	public override double GetNumberWithFlags(string name, int id, bool flag1, bool flag2)
	{
		switch (id)
		{
			case 4202101:
				return Step;

			case 380557445:
				return SecondMark;

			case 437082891:
				return Padding;

			case 457957172:
				return Sweep;

			case 847852583:
				return StartAngle;

			case 938490725:
				return ThirdMark;

			case 1311884514:
				return OriginalSweep;

			case 1705631120:
				return FirstMark;

			case 1731665091:
				return GetMidAngle();

			case 1861792571:
				return MaxAngle;

			case 2089909180:
				return EndAngle;

			default:
				return base.GetNumberWithFlags(name, id, flag1, flag2);
		}
	}

	/// <summary>
	/// Each of the four binding ids maps to one query method. args is ignored.
	/// </summary>
	public override object Invoke(string name, int id, object[] args)
	{
		switch (id)
		{
			case 85512599:
				return HasFirstMark();

			case 390022063:
				return HasSweep();

			case 1831959770:
				return GetMidAngle();

			case 2078415748:
				return HasSecondMark();

			default:
				return base.Invoke(name, id, args);
		}
	}

	/// <summary>
	/// Appends fourteen names before the base class adds its own.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.DecodeString(1579438157));
		names.Add(StringDecoder2.DecodeString(1579446838));
		names.Add(StringDecoder2.DecodeString(1579447192));
		names.Add(StringDecoder2.DecodeString(1579447218));
		names.Add(StringDecoder2.DecodeString(1581166686));
		names.Add(StringDecoder2.DecodeString(1579449650));
		names.Add(StringDecoder2.DecodeString(1579438172));
		names.Add(StringDecoder2.DecodeString(1579438187));
		names.Add(StringDecoder2.DecodeString(1579438197));
		names.Add(StringDecoder2.DecodeString(1581168514));
		names.Add(StringDecoder2.DecodeString(1581218582));
		names.Add(StringDecoder2.DecodeString(1581166661));
		names.Add(StringDecoder2.DecodeString(1581149624));
		names.Add(StringDecoder2.DecodeString(1579438086));
		base.SetHandler(names);
	}
}
