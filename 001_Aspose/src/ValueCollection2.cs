/*
 * Keeps FormulaValue3 items in an inner list. Each typed Add method wraps a value in its node
 * type, appends the node and returns it. CopyFrom builds a new node for each item of another
 * collection, while AppendRange adds the other collection's items themselves and ignores null.
 */
using Aspose.Cells;

/// <summary>
/// represent a collection of non-null valueholder.
/// </summary>
internal sealed class ValueCollection2 : CollectionBase<FormulaValue3>
{
	internal ValueCollection2()
	{
	}
	internal ValueCollection2(int capacity) : base(capacity)
	{
	}

	/// <summary>
	/// add a non-null valueholder to collection.
	/// </summary>
	public void AddItem(FormulaValue3 o)
	{
		InnerList.Add(o);
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public FormulaValue3 this[ int index ]
	{
		get { return InnerList[ index ]; }
	}

	#region Add methods

	public FormulaValue3 AddBoolean(bool b)
	{
		FormulaValue3 bool1 = new FlagNode(b);
		InnerList.Add(bool1);
		return bool1;
	}

	public FormulaValue3 AddDouble(double d)
	{
		FormulaValue3 orr = new NumberValue(d);
		InnerList.Add(orr);
		return orr;
	}

	public FormulaValue3 AddShort(short s)
	{
		FormulaValue3 int1 = new ShortValueNode(s);
		InnerList.Add(int1);
		return int1;
	}

	public FormulaValue3 AddReal(double d)
	{
		FormulaValue3 number = new DateCellValue(d);
		InnerList.Add(number);
		return number;
	}

	public FormulaValue3 AddString(string s)
	{
		FormulaValue3 str = new StringValue(s);
		InnerList.Add(str);
		return str;
	}

	public FormulaValue3 AddByte(byte b)
	{
		FormulaValue3 err = new ErrorValue(b);
		InnerList.Add(err);
		return err;
	}

	public FormulaValue3 AddEmpty()
	{
		FormulaValue3 blank = new MissingArgument();
		InnerList.Add(blank);
		return blank;
	}

	#endregion

	internal void AppendRange(ValueCollection2 c)
	{
		if (c == null)
		{
			return;
		}
		// Both collections then hold the same item objects; CopyFrom instead makes new nodes.
		InnerList.AddRange(c.InnerList);
	}

	/// <summary>
	/// The new node depends on this switch, not on the name of the kind. Number becomes a
	/// DateCellValue through AddReal. Boolean becomes a NumberValue from GetNumber. Integer becomes
	/// a FlagNode from IsError. Any kind not listed becomes a MissingArgument.
	/// </summary>
	public void CopyFrom(ValueCollection2 coll, CopyOptions options)
	{
		foreach (FormulaValue3 item in coll)
		{
			FormulaValue3 f = null;
			switch (item.GetKind())
			{
				case ValueKind7.Blank:
					f = AddEmpty();
					break;
				case ValueKind7.Number:
					f = AddReal(item.GetNumber());
					break;
				case ValueKind7.Boolean:
					f = AddDouble(item.GetNumber());
					break;
				case ValueKind7.String:
					f = AddString(item.GetStringValue());
					break;
				case ValueKind7.Error:
					f = AddByte(item.GetByteValue());
					break;
				case ValueKind7.Integer:
					f = AddBoolean(item.IsError());
					break;

				default:
					f = AddEmpty();
					break;
			}

			// This runs for every case, so the source item's flags pass to whichever node was
			// added.
			f.CopyFlagsFrom(item);
		}

	}
}
