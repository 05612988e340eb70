/// <summary>
/// Keeps an Adler-32 running checksum as two sums reduced modulo 65521, starting at 1 and 0, and
/// exposes them to a member-access layer keyed by numeric id. ReadFrom rebuilds a stored checksum
/// from four reader values. Update folds a buffer range into the sums, and IsSameChecksum compares
/// two instances sum by sum. The id switches route 21680 to Sum1 and 21681 to Sum2. GetField hands
/// out PropertyAccessor objects for two method ids, and InvokeMethod dispatches those same ids to
/// IsSameChecksum and Update.
/// </summary>
internal sealed class Adler32Checksum2 : MemberAccessor
{
	public int Sum1;

	public int Sum2;

	public Adler32Checksum2()
	{
		ResetState(this);
	}

	/// <summary>
	/// Static so the constructor can call it. Starting at 1 and 0 means a checksum over no bytes
	/// equals one read back from the values 0, 0, 0, 1.
	/// </summary>
	protected static void ResetState(Adler32Checksum2 checksum)
	{
		checksum.Sum1 = 1;
		checksum.Sum2 = 0;
	}

	/// <summary>
	/// The first two values form Sum2 as high and low halves and the last two form Sum1, so the
	/// values 0x12, 0x34, 0x56, 0x78 give Sum2 0x1234 and Sum1 0x5678.
	/// </summary>
	public static Adler32Checksum2 ReadFrom(ByteStreamReader reader)
	{
		Adler32Checksum2 checksum = new Adler32Checksum2();
		int num = reader.__n39bc8c1261ceff4548e08509();
		int num2 = reader.__n39bc8c1261ceff4548e08509();
		int num3 = reader.__n39bc8c1261ceff4548e08509();
		int num4 = reader.__n39bc8c1261ceff4548e08509();
		checksum.Sum1 = num3 << 8 | num4;
		checksum.Sum2 = num << 8 | num2;
		return checksum;
	}

	/// <summary>
	/// Both sums are reduced after every byte, so they stay below 65521 and never overflow an int.
	/// A zero count leaves them unchanged. From a fresh state, a single byte 97 gives Sum1 98 and
	/// Sum2 98.
	/// </summary>
	public void Update(ByteBuffer5 buffer, int offset, int count)
	{
		int num = Sum1;
		int num2 = Sum2;
		int num3 = offset;
		int num4 = offset + count;
		while (num3 < num4)
		{
			int num5 = num3++;
			int num6 = buffer.data[num5];
			num = (num + num6) % 65521;
			num2 = (num2 + num) % 65521;
		}
		Sum1 = num;
		Sum2 = num2;
	}

	public bool IsSameChecksum(Adler32Checksum2 other)
	{
		if (other.Sum1 != Sum1)
		{
			return false;
		}
		return other.Sum2 == Sum2;
	}

	/// <summary>
	/// The cast to int truncates the double toward zero. Ids other than the two sums fall through
	/// to the base class.
	/// </summary>
	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		int num = id;
		if (num == 21681)
		{
			Sum2 = (int)value;
			return value;
		}
		if (num == 21680)
		{
			Sum1 = (int)value;
			return value;
		}
		return base.SetNumberField(name, id, value, flag);
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
	{
		int num = id;
		if (num == 21681)
		{
			Sum2 = ValueConverter2.cpzl(value);
			return value;
		}
		if (num == 21680)
		{
			Sum1 = ValueConverter2.cpzl(value);
			return value;
		}
		return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
	}

	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		int num = id;
		switch (num)
		{
		case 21681:
			return Sum2;
		case 21680:
			return Sum1;
		default:
			if (num != 117802505)
			{
				if (num == 1072885311)
				{
					return new PropertyAccessor(this, StringTable5.Lookup(-843822934), 1072885311);
				}
			}
			else
			{
				return new PropertyAccessor(this, StringTable5.Lookup(-843599615), 117802505);
			}
			return base.GetField(name, id, flag1, flag2, flag3);
		}
	}

	public override double GetNumberField(string name, int id, bool flag1, bool flag2)
	{
		int num = id;
		if (num == 21681)
		{
			return Sum2;
		}
		if (num == 21680)
		{
			return Sum1;
		}
		return base.GetNumberField(name, id, flag1, flag2);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		int num = id;
		if (num != 117802505)
		{
			if (num == 1072885311)
			{
				return IsSameChecksum((Adler32Checksum2)args[0]);
			}
		}
		else
		{
			Update((ByteBuffer5)args[0], ValueConverter2.cpzl(args[1]), ValueConverter2.cpzl(args[2]));
			return null;
		}
		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844866141));
		names.Add(StringTable5.Lookup(-844866148));
		base.ListProperties(names);
	}
}
