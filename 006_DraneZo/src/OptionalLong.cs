/*
 * A long that may be absent. The default struct has no value and a stored 0, which the
 * parameterless GetValueOrDefault returns.
 */
using System;

internal struct OptionalLong
{
	private bool hasValue;
	private long value;

	public OptionalLong(long value)
	{
		this.value = value;
		hasValue = true;
	}

	internal bool HasValue()
	{
		return hasValue;
	}

	internal long GetValue()
	{
		if (!HasValue())
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580256498));
		}
		return value;
	}

	public long GetValueOrDefault()
	{
		return value;
	}

	public long GetValueOrDefault(long fallback)
	{
		if (!HasValue())
		{
			return fallback;
		}
		return value;
	}

	public override bool Equals(object other)
	{
		if (!HasValue())
		{
			return other == null;
		}
		if (other == null)
		{
			return false;
		}
		// long.Equals(object) is true only for a boxed long, so a boxed 5L matches but a boxed int
		// 5 does not.
		return value.Equals(other);
	}

	public override int GetHashCode()
	{
		if (!HasValue())
		{
			return 0;
		}
		return value.GetHashCode();
	}

	public override string ToString()
	{
		if (!HasValue())
		{
			return string.Empty;
		}
		return value.ToString();
	}
}
