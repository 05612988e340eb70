/// <summary>
/// Exposes twelve public option fields through a name-and-hash member protocol. SetField and
/// GetField map each known hash to one field, the number variants handle only level and index, and
/// any other hash falls through to MemberAccessor. GetContent returns the object itself. It is
/// reached by invoking hash 26879829, and GetField wraps that same hash in a PropertyAccessor.
/// </summary>
internal sealed class RenderOptions4 : MemberAccessor, IContentProvider
{
	public bool isEnabled;

	public bool isHidden;

	public bool isLocked;

	public bool isSelected;

	public bool isReadOnly;

	public CompareOptions2 mode;

	public CompareOptions2 alignment;

	public bool isVisible;

	public int level;

	public int index;

	public bool isDirty;

	public bool isActive;

	public RenderOptions4()
	{
		// Applies the defaults; mode and isSelected are not touched and keep their type defaults.
		ApplyDefaults(this);
	}

	protected static void ApplyDefaults(RenderOptions4 options)
	{
		options.level = 1;
		options.index = -1;
		options.alignment = CompareOptions2.Default;
		options.isVisible = true;
		options.isReadOnly = false;
		options.isHidden = false;
		options.isDirty = false;
		options.isEnabled = false;
		options.isActive = true;
		options.isLocked = false;
	}

	public RenderOptions4 GetContent()
	{
		RenderOptions4 p_style = this;
		return p_style;
	}

	public override double SetNumberField(string name, int hash, double value, bool flag)
	{
		int num = hash;
		// Hash 622343089 sets level and 2043132842 sets index. The cast truncates toward zero, so
		// 2.9 becomes 2. Every other hash, including those of the boolean fields, goes to the base
		// class.
		if (num != 622343089)
		{
			if (num == 2043132842)
			{
				index = (int)value;
				return value;
			}
		}
		else
		{
			level = (int)value;
			return value;
		}
		return base.SetNumberField(name, hash, value, flag);
	}

	public override object SetField(string name, int hash, object value, bool flag)
	{
		// Returns the incoming value unchanged, not the converted one. The known hashes are split
		// across two switches, and any hash absent from both reaches base.SetField.
		switch (hash)
		{
		case 622343089:
			level = ValueConverter2.ToInt32(value);
			return value;
		case 2043132842:
			index = ValueConverter2.ToInt32(value);
			return value;
		case 232905211:
			isSelected = ValueConverter2.ToBoolean(value);
			return value;
		default:
			switch (hash)
			{
			case 1173457435:
				isVisible = ValueConverter2.ToBoolean(value);
				return value;
			case 2106494775:
				// A direct unboxing cast: a value that is not a boxed CompareOptions2 throws
				// InvalidCastException. The same applies to mode below.
				alignment = (CompareOptions2)value;
				return value;
			case 505326624:
				isLocked = ValueConverter2.ToBoolean(value);
				return value;
			case 536055448:
				isHidden = ValueConverter2.ToBoolean(value);
				return value;
			case 841155415:
				mode = (CompareOptions2)value;
				return value;
			case 473062369:
				isDirty = ValueConverter2.ToBoolean(value);
				return value;
			case 1249799129:
				isEnabled = ValueConverter2.ToBoolean(value);
				return value;
			case 1519815392:
				isActive = ValueConverter2.ToBoolean(value);
				return value;
			case 570545100:
				isReadOnly = ValueConverter2.ToBoolean(value);
				return value;
			}
			break;
		}
		return base.SetField(name, hash, value, flag);
	}

	public override object GetField(string name, int hash, bool flag1, bool flag2, bool flag3)
	{
		switch (hash)
		{
		case 1519815392:
			return isActive;
		case 2043132842:
			return index;
		case 26879829:
			// This hash returns a new PropertyAccessor bound to this object instead of a field
			// value. The same hash passed to InvokeMethod calls GetContent.
			return new PropertyAccessor(this, StringTable5.Lookup(-843741821), 26879829);
		case 622343089:
			return level;
		case 232905211:
			return isSelected;
		case 1173457435:
			return isVisible;
		case 505326624:
			return isLocked;
		case 2106494775:
			return alignment;
		case 536055448:
			return isHidden;
		case 841155415:
			return mode;
		case 473062369:
			return isDirty;
		case 1249799129:
			return isEnabled;
		case 570545100:
			return isReadOnly;
		}
		return base.GetField(name, hash, flag1, flag2, flag3);
	}

	public override double GetNumberField(string name, int hash, bool flag1, bool flag2)
	{
		// Only level and index are readable as numbers; the boolean and enum fields go to the base
		// class.
		switch (hash)
		{
		case 622343089:
			return level;
		case 2043132842:
			return index;
		default:
			return base.GetNumberField(name, hash, flag1, flag2);
		}
	}

	public override object InvokeMethod(string name, int hash, object[] arguments)
	{
		// The arguments are ignored for this hash.
		if (hash == 26879829)
		{
			return GetContent();
		}
		return base.InvokeMethod(name, hash, arguments);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		ElementList3<string> p_set = names;
		ElementList3<string> p_set2 = p_set;
		// Adds twelve looked-up names, then whatever the base class lists.
		p_set2.Add(StringTable5.Lookup(-843741788));
		p_set2.Add(StringTable5.Lookup(-843741764));
		p_set2.Add(StringTable5.Lookup(-843741615));
		p_set2.Add(StringTable5.Lookup(-843741597));
		p_set2.Add(StringTable5.Lookup(-843741581));
		p_set2.Add(StringTable5.Lookup(-844729575));
		p_set2.Add(StringTable5.Lookup(-844457568));
		p_set2.Add(StringTable5.Lookup(-843741681));
		p_set2.Add(StringTable5.Lookup(-843741664));
		p_set2.Add(StringTable5.Lookup(-843741636));
		p_set2.Add(StringTable5.Lookup(-843741475));
		p_set2.Add(StringTable5.Lookup(-843741447));
		base.ListProperties(p_set2);
	}
}
