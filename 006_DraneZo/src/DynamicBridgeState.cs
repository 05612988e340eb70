/// <summary>
/// Holds an integer mode, an index and two dynamic arrays, and exposes them to a dynamic member
/// layer that dispatches on a numeric id. Each override switches on that id. GetDoubleWithFlag and
/// SetObjectWithFlag write Mode or Index, and the object path can also store either array. GetFlags
/// and GetNumberWithFlags read the values, and Invoke runs SetMode, GetMode, SetIndex or GetIndex.
/// Each field has two ids, one through its accessor method and one direct, with the same effect,
/// and any id not handled falls through to the base class.
/// </summary>
internal sealed class DynamicBridgeState : DynamicMemberBase
{
	public int Mode;
	public int Index;
	public DynamicArray<int> IntValues;
	public DynamicArray<object> ObjectValues;

	public DynamicBridgeState()
	{
		ResetDefaults(this);
	}

	/// <summary>
	/// Sets the starting state to Index -1 and Mode 1, and the constructor calls it.
	/// </summary>
	protected static void ResetDefaults(DynamicBridgeState state)
	{
		state.Index = -1;
		state.Mode = 1;
	}

	public int GetMode()
	{
		return Mode;
	}

	/// <summary>
	/// Returns the value it stored, so Invoke can hand the new mode back as the call's result.
	/// </summary>
	public int SetMode(int mode)
	{
		Mode = mode;
		return mode;
	}

	public int GetIndex()
	{
		return Index;
	}

	public int SetIndex(int index)
	{
		Index = index;
		return index;
	}

	/// <summary>
	/// For the handled ids this writes a field, and the (int) cast truncates toward zero, so 2.9
	/// stores 2 and -1.5 stores -1. The original double is still returned.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		switch (id)
		{
			case 882882954:
				SetIndex((int)value);
				return value;
			case 30369017:
				SetMode((int)value);
				return value;
			case 738666:
				Index = (int)value;
				return value;
			case 673032409:
				Mode = (int)value;
				return value;
			default:
				return base.GetDoubleWithFlag(name, id, value, flag);
		}
	}

	/// <summary>
	/// Array ids cast value to IDynamicObject, so a non-null value of another type throws
	/// InvalidCastException before anything is stored.
	/// </summary>
	public override object SetObjectWithFlag(string name, int id, object value, bool flag)
	{
		switch (id)
		{
			case 882882954:
				SetIndex(StringOps.ToInt(value));
				return value;
			case 30369017:
				SetMode(StringOps.ToInt(value));
				return value;
			case 466054123:
				ObjectValues = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
				return value;
			case 865011433:
				IntValues = (DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)value);
				return value;
			case 738666:
				Index = StringOps.ToInt(value);
				return value;
			case 673032409:
				Mode = StringOps.ToInt(value);
				return value;
			default:
				return base.SetObjectWithFlag(name, id, value, flag);
		}
	}

	/// <summary>
	/// Method ids return a new TargetMethodBinding that carries this instance and the same id that
	/// Invoke handles. Field ids return the current value, boxed.
	/// </summary>
	public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
	{
		switch (id)
		{
			case 623323475:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579424726), 623323475);
			case 466054123:
				return ObjectValues;
			case 673032409:
				return Mode;
			case 681887687:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579424711), 681887687);
			case 1273117814:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579424737), 1273117814);
			case 921245954:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579424754), 921245954);
			case 882882954:
				return GetIndex();
			case 865011433:
				return IntValues;
			case 30369017:
				return GetMode();
			case 738666:
				return Index;
			default:
				return base.GetFlags(name, id, option1, option2, option3);
		}
	}

	public override double GetNumberWithFlags(string name, int id, bool option1, bool option2)
	{
		switch (id)
		{
			case 673032409:
				return Mode;
			case 882882954:
				return GetIndex();
			case 738666:
				return Index;
			case 30369017:
				return GetMode();
			default:
				return base.GetNumberWithFlags(name, id, option1, option2);
		}
	}

	/// <summary>
	/// The setter ids read args[0] with no length check, so they need at least one argument.
	/// </summary>
	public override object Invoke(string name, int id, object[] args)
	{
		switch (id)
		{
			case 1273117814:
				return SetMode(StringOps.ToInt(args[0]));
			case 921245954:
				return GetMode();
			case 681887687:
				return SetIndex(StringOps.ToInt(args[0]));
			case 623323475:
				return GetIndex();
			default:
				return base.Invoke(name, id, args);
		}
	}

	/// <summary>
	/// Adds this class's six member names first, then passes the list to the base implementation.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1580944097));
		names.Add(StringDecoder2.GetString(1580943897));
		names.Add(StringDecoder2.GetString(1579424671));
		names.Add(StringDecoder2.GetString(1579424683));
		names.Add(StringDecoder2.GetString(1579424695));
		names.Add(StringDecoder2.GetString(1579424330));
		base.SetHandler(names);
	}
}
