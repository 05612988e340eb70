/// <summary>
/// Adapts a Value2 to ElementBase9. Count, text, copy, hash code and equality all come from the
/// wrapped value. IsReady is always false, and both slot and both scale queries always return zero.
/// </summary>
internal sealed class ValueWrapper2 : ElementBase9
{
	public ValueWrapper2(Value2 value)
	{
		this.value = value;
	}

	public override int GetCount()
	{
		return this.value.GetCount();
	}

	public override bool IsReady()
	{
		return false;
	}

	public override int GetSlot()
	{
		return 0;
	}

	public override int GetSlot(Argument2 argument)
	{
		return 0;
	}

	public override double MeasureScale()
	{
		return 0.0;
	}

	public override double MeasureScale(Argument2 argument)
	{
		return 0.0;
	}

	public override string GetText()
	{
		return this.value.ToString();
	}

	public override object Copy()
	{
		// The wrapped value's copy is returned, not a new wrapper.
		return this.value.Copy();
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		// Equality first checks reference identity, then requires another ValueWrapper2, then
		// compares the two wrapped values with EqualityHelper.
		bool flag = this == obj;
		bool result;
		if (flag)
		{
			result = true;
		}
		else
		{
			ValueWrapper2 other = obj as ValueWrapper2;
			bool flag2 = other == null;
			if (flag2)
			{
				result = false;
			}
			else
			{
				result = EqualityHelper.ObjectsEqual(this.value, other.value);
			}
		}
		return result;
	}

	private Value2 value;
}
