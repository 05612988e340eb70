/*
 * A node holding a minimum and maximum range, an owner, parent and next links, and an enabled
 * flag, with members reachable by numeric id through the dynamic-access overrides. Each override
 * switches on the id, handles its own fields and passes any other id to the base class.
 */
#nullable disable

internal sealed class TreeNode10 : DynamicMemberBase
{
	public double Minimum;

	public double Maximum;

	public ArgumentDispatcher Owner;

	public TreeNode10 Parent;

	public TreeNode10 Next;

	public bool IsEnabled;

	public TreeNode10(ArgumentDispatcher owner, double minimum, double maximum)
	{
		Initialize(this, owner, minimum, maximum);
	}

	/// <summary>
	/// The node starts disabled with the given range; Parent and Next stay null until they are set.
	/// </summary>
	protected static void Initialize(TreeNode10 node, ArgumentDispatcher owner, double minimum, double maximum)
	{
		node.IsEnabled = false;
		node.Owner = owner;
		node.Minimum = minimum;
		node.Maximum = maximum;
	}

	/// <summary>
	/// For the range ids this stores the value into Maximum or Minimum and echoes it back.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		switch (id)
		{
		case 679246149:
			Maximum = value;
			return value;
		case 813914181:
			Minimum = value;
			return value;
		default:
			return base.GetDoubleWithFlag(name, id, value, flag);
		}
	}

	public override object SetValue(string name, int id, object value, bool flag)
	{
		switch (id)
		{
		case 573867665:
			// Boolean and numeric fields are converted through StringOps, while reference fields
			// are cast directly, so a value of the wrong type throws InvalidCastException.
			IsEnabled = StringOps.ToBoolean(value);
			return value;
		case 598785079:
			Next = (TreeNode10)value;
			return value;
		case 1224901875:
			Parent = (TreeNode10)value;
			return value;
		case 5695307:
			Owner = (ArgumentDispatcher)value;
			return value;
		case 679246149:
			Maximum = StringOps.ToDouble(value);
			return value;
		case 813914181:
			Minimum = StringOps.ToDouble(value);
			return value;
		default:
			return base.SetValue(name, id, value, flag);
		}
	}

	public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
		case 5695307:
			return Owner;
		case 573867665:
			return IsEnabled;
		case 598785079:
			return Next;
		case 1224901875:
			return Parent;
		case 679246149:
			return Maximum;
		case 813914181:
			return Minimum;
		default:
			return base.GetFlags(name, id, flag1, flag2, flag3);
		}
	}

	public override double GetNumberWithFlags(string name, int id, bool flag1, bool flag2)
	{
		switch (id)
		{
		case 679246149:
			return Maximum;
		case 813914181:
			return Minimum;
		default:
			return base.GetNumberWithFlags(name, id, flag1, flag2);
		}
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		// Registers six names before the base class adds its own.
		names.Add(StringDecoder2.GetString(1579372347));
		names.Add(StringDecoder2.GetString(1580919773));
		names.Add(StringDecoder2.GetString(1580664529));
		names.Add(StringDecoder2.GetString(1580654096));
		names.Add(StringDecoder2.GetString(1579370729));
		names.Add(StringDecoder2.GetString(1579374473));
		base.SetHandler(names);
	}
}
