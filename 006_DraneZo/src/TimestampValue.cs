using System;

/// <summary>
/// Holds one moment as both local and UTC time; each SetTime overload fills both.
/// </summary>
internal sealed class TimestampValue : FileHelperBase
{
	public System.DateTime LocalTime;
	public System.DateTime UtcTime;
	
	public TimestampValue(System.DateTime dateTimeLocal)
	{
		SetTime(this, dateTimeLocal);
	}
	
	public TimestampValue(int year, int month, int day, int hour, int minute, int second)
	{
		SetTime(this, year, month, day, hour, minute, second);
	}
	
	public static readonly long EpochTicks = new DateTime(1970, 1, 1).Ticks;
	protected static void SetTime(TimestampValue target, System.DateTime dateTime)
	{
		// Unspecified kind is treated as local.
		if (dateTime.Kind == DateTimeKind.Utc)
		{
			target.UtcTime = dateTime;
			target.LocalTime = target.UtcTime.ToLocalTime();
		}
		else
		{
			target.LocalTime = dateTime;
			target.UtcTime = target.LocalTime.ToUniversalTime();
		}
	}
	
	protected static void SetTime(TimestampValue target, int year, int month, int day, int hour, int minute, int second)
	{
		// A zero or negative day or year is raised to 1; the month is not clamped.
		if (day <= 0)
		{
			day = 1;
		}
		
		if (year <= 0)
		{
			year = 1;
		}
		
		// The month is zero-based: 0 gives January and 11 gives December, while 12 throws.
		target.LocalTime = new DateTime(year, month+1, day, hour, minute, second, DateTimeKind.Local);
		target.UtcTime = target.LocalTime.ToUniversalTime();
	}

	public override object SetMember(string isFrom, int nAttr, object value, bool search)
	{
		switch (nAttr)
		{
		case 343868310:
			// Setting one field leaves the other unchanged.
			this.UtcTime = (System.DateTime)value;
			return value;
		case 1113806382:
			this.LocalTime = (System.DateTime)value;
			return value;
		}
		return base.SetMember(isFrom, nAttr, value, search);
	}

	public override object GetMember(string isFrom, int nAttr, bool bd, bool bv, bool errOut)
	{
		switch (nAttr)
		{
		case 343868310:
			return this.UtcTime;
		case 1113806382:
			return this.LocalTime;
		}
		return base.GetMember(isFrom, nAttr, bd, bv, errOut);
	}

	public override void CollectPropertyNames(ArgumentList<string> psl)
	{
		psl.Add(StringTable2.GetString2(2120965185));
		psl.Add(StringTable2.GetString2(2122277684));
		base.CollectPropertyNames(psl);
	}
}
