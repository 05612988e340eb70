/*
 * Keeps one moment as both a local and a UTC DateTime, deriving the second from the first when
 * constructed. Numeric member ids read or write either field through the dynamic member overrides,
 * and such a write does not refresh the other field. SetHandler adds two decoded member names and
 * then calls the base.
 */
using System;

internal sealed class DualTimeValue : DynamicMemberBase {
	public static readonly long UnixEpochTicks = new DateTime(1970, 1, 1).Ticks;
	public DateTime LocalTime, UniversalTime;

	public DualTimeValue(DateTime value) {
		Initialize(this, value);
	}

	public DualTimeValue(int year, int month, int day, int hour, int minute, int second) {
		Initialize(this, year, month, day, hour, minute, second);
	}

	protected static void Initialize(DualTimeValue target, DateTime value) {
		// Only the Utc kind is taken as UTC; Local and Unspecified values are treated as local
		// time.
		if (value.Kind == DateTimeKind.Utc) {
			target.UniversalTime = value;
			target.LocalTime = target.UniversalTime.ToLocalTime();
		} else {
			target.LocalTime = value;
			target.UniversalTime = target.LocalTime.ToUniversalTime();
		}
	}

	protected static void Initialize(DualTimeValue target, int year, int month, int day, int hour, int minute, int second) {
		// Day and year below 1 become 1, and month is zero-based: month 0 gives January through
		// month + 1.
		if (day <= 0) {
			day = 1;
		}

		if (year <= 0) {
			year = 1;
		}

		target.LocalTime = new DateTime(year, month + 1, day, hour, minute, second, DateTimeKind.Local);
		target.UniversalTime = target.LocalTime.ToUniversalTime();
	}

	public override object SetMemberValue(string name, int id, object value, bool strict) {
		switch (id) {
		case 343868310:
			UniversalTime = (DateTime) value;
			return value;
		case 1113806382:
			LocalTime = (DateTime) value;
			return value;
		default:
			return base.SetMemberValue(name, id, value, strict);
		}
	}

	public override object GetFlags(string name, int id, bool first, bool second, bool third) {
		if (id == 343868310) {
			return UniversalTime;
		}

		if (id == 1113806382) {
			return LocalTime;
		}

		return base.GetFlags(name, id, first, second, third);
	}

	public override void SetHandler(DynamicArray<string> names) {
		names.Add(StringDecoder2.GetString(1579370372));
		names.Add(StringDecoder2.GetString(1580670740));
		base.SetHandler(names);
	}
}
