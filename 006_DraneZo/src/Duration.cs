/*
 * Wraps a TimeSpan in its own value type and passes through its component and total getters,
 * arithmetic and comparison operators, so all results come from the wrapped TimeSpan. Equality,
 * ordering and hashing all use that single value and nothing else.
 */
using System;

internal struct Duration : IComparable, IComparable<TimeSpan>, IEquatable<TimeSpan>
{
	/// <summary>
	/// Holds zero ticks, the same value that default(Duration) holds.
	/// </summary>
	public static readonly Duration Zero = new Duration(0L);

	private TimeSpan value;

	/// <summary>
	/// The argument is a count of 100-nanosecond ticks, so 10,000,000 is one second.
	/// </summary>
	public Duration(long val)
	{
		value = new TimeSpan(val);
	}

	public Duration(TimeSpan val)
	{
		value = val;
	}

	internal long GetTicks()
	{
		return value.Ticks;
	}

	internal int GetDays()
	{
		return value.Days;
	}

	/// <summary>
	/// The component getters return parts of the value while the total getters return the whole
	/// value in one unit: 90 minutes gives GetHours 1 and GetMinutes 30, but GetTotalMinutes gives
	/// 90.0.
	/// </summary>
	internal int GetHours()
	{
		return value.Hours;
	}

	internal int GetMilliseconds()
	{
		return value.Milliseconds;
	}

	internal int GetMinutes()
	{
		return value.Minutes;
	}

	internal int GetSeconds()
	{
		return value.Seconds;
	}

	internal double GetTotalDays()
	{
		return value.TotalDays;
	}

	internal double GetTotalHours()
	{
		return value.TotalHours;
	}

	internal double GetTotalMilliseconds()
	{
		return value.TotalMilliseconds;
	}

	internal double GetTotalMinutes()
	{
		return value.TotalMinutes;
	}

	internal double GetTotalSeconds()
	{
		return value.TotalSeconds;
	}

	public static Duration FromSeconds(double val)
	{
		return new Duration(TimeSpan.FromSeconds(val));
	}

	/// <summary>
	/// TimeSpan.Add and Subtract throw OverflowException when the result falls outside the TimeSpan
	/// range, and both operators pass that exception on.
	/// </summary>
	public static Duration operator -(Duration T, Duration U)
	{
		return new Duration(T.value.Subtract(U.value));
	}

	public static Duration operator +(Duration T, Duration U)
	{
		return new Duration(T.value.Add(U.value));
	}

	public static bool operator ==(Duration T, Duration U)
	{
		return T.value == U.value;
	}

	public static bool operator !=(Duration T, Duration U)
	{
		return T.value != U.value;
	}

	public static bool operator <(Duration T, Duration U)
	{
		return T.value < U.value;
	}

	public static bool operator <=(Duration T, Duration U)
	{
		return T.value <= U.value;
	}

	public static bool operator >(Duration T, Duration U)
	{
		return T.value > U.value;
	}

	public static bool operator >=(Duration T, Duration U)
	{
		return T.value >= U.value;
	}

	/// <summary>
	/// A boxed Duration is compared by its value; any other object goes to TimeSpan.CompareTo,
	/// which accepts null or a TimeSpan.
	/// </summary>
	public int CompareTo(object T)
	{
		if (T is Duration)
		{
			return value.CompareTo(((Duration)T).value);
		}
		return value.CompareTo(T);
	}

	public int CompareTo(TimeSpan T)
	{
		return value.CompareTo(T);
	}

	public bool IsEqualTo(Duration that)
	{
		return value.Equals(that.value);
	}

	/// <summary>
	/// Returns true only for a boxed Duration with an equal value; a boxed TimeSpan gives false
	/// here, although Equals(TimeSpan) and CompareTo(object) accept one.
	/// </summary>
	public override bool Equals(object T)
	{
		if (T == null)
		{
			return false;
		}
		if (T is Duration)
		{
			return IsEqualTo((Duration)T);
		}
		return false;
	}

	public bool Equals(TimeSpan T)
	{
		return value.Equals(T);
	}

	/// <summary>
	/// Taken from the TimeSpan, so two Durations that are equal under Equals always share a hash
	/// code.
	/// </summary>
	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
