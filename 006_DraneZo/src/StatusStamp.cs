/*
 * Holds two integer settings, width and precision, that start at 8 and 2. It builds a string that
 * combines the current local time, formatted once and inserted twice, with these settings and
 * DebugFlags.Tag between fixed lookup strings. The remaining overrides expose the two fields and
 * the formatting method to MemberAccessor's id-based dispatch.
 */
using System;

sealed class StatusStamp : MemberAccessor {
	public int precision;
	public int width;
	public StatusStamp()
	{
		ApplyDefaults(this);
	}

	protected static void ApplyDefaults(StatusStamp stamp)
	{
		stamp.width = 8;
		stamp.precision = 2;
	}
	public string FormatTimestamp()
	{
		// DateTime.Now is read and formatted once, so both places in the result show the same
		// instant.
		string text = DateFormatter.Format(new TimeStamp(DateTime.Now), StringTable5.Lookup(-843953323));
		return StringTable5.Lookup(-843953299) + text + StringTable5.Lookup(-843951070) + text + StringTable5.Lookup(-843950899) + ValueConverter2.ToText(precision) + StringTable5.Lookup(-843950737) + ValueConverter2.ToText(width) + StringTable5.Lookup(-843950843) + DebugFlags.Tag + StringTable5.Lookup(-843950795);
	}

	/// <summary>
	/// The cast truncates toward zero, so a value of 7.8 sets width to 7; unknown ids go to the
	/// base class.
	/// </summary>
	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		int num = id;
		switch (num)
		{
		case 996960205:
			width = (int)value;
			return value;
		case 1060178401:
			precision = (int)value;
			return value;
		}
		return base.SetNumberField(name, id, value, flag);
	}

	public override object SetField(string name, int id, object value, bool flag)
	{
		int num = id;
		switch (num)
		{
		case 996960205:
			width = ValueConverter2.ToInt32(value);
			return value;
		case 1060178401:
			precision = ValueConverter2.ToInt32(value);
			return value;
		}
		return base.SetField(name, id, value, flag);
	}

	/// <summary>
	/// Id 589990625 returns an accessor bound to FormatTimestamp, the same id that InvokeMethod
	/// runs; the two field ids return their current values.
	/// </summary>
	public override object GetField(string name, int id, bool option1, bool option2, bool option3)
	{
		int num = id;
		switch (num)
		{
		case 589990625:
			return new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625);
		case 996960205:
			return width;
		case 1060178401:
			return precision;
		}
		return base.GetField(name, id, option1, option2, option3);
	}

	public override double GetNumberField(string name, int id, bool option1, bool option2)
	{
		int num = id;
		switch (num)
		{
		case 996960205:
			return width;
		case 1060178401:
			return precision;
		}
		return base.GetNumberField(name, id, option1, option2);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		int num = id;
		if (num == 589990625)
		{
			return FormatTimestamp();
		}
		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-843734360));
		names.Add(StringTable5.Lookup(-843950616));
		base.ListProperties(names);
	}

}
