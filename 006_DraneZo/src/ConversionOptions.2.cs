/*
 * Holds mutable conversion settings with defaults: warnings off, cache on, intent
 * NodeBuilder.Instance, precision kur.RemoveAllObjects, and a 10-second timeout. Equality and
 * hashing cover all five fields, so two instances with the same settings compare equal.
 */
using System;

internal sealed class ConversionOptions : IEquatable<ConversionOptions>
{
	internal bool showWarnings;

	internal bool useCache = true;

	internal NodeBuilder intent = NodeBuilder.Instance;

	internal kur precision = kur.RemoveAllObjects;

	internal TimeSpan timeout = TimeSpan.FromSeconds(10.0);

	internal bool GetShowWarnings()
	{
		return showWarnings;
	}

	internal void SetShowWarnings(bool value)
	{
		showWarnings = value;
	}

	internal bool GetUseCache()
	{
		return useCache;
	}

	internal void SetUseCache(bool value)
	{
		useCache = value;
	}

	internal NodeBuilder GetIntent()
	{
		return intent;
	}

	internal kur GetPrecision()
	{
		return precision;
	}

	internal void SetPrecision(kur value)
	{
		precision = value;
	}

	internal TimeSpan GetTimeout()
	{
		return timeout;
	}

	internal void SetTimeout(TimeSpan value)
	{
		timeout = value;
	}

	/// <summary>
	/// Each call returns a new instance holding the field defaults.
	/// </summary>
	public static ConversionOptions Default()
	{
		return new ConversionOptions();
	}

	public bool Equals(ConversionOptions other)
	{
		if (other == null)
		{
			return false;
		}
		// No == operator is defined here, so this is a reference check that short-circuits
		// comparing an instance with itself.
		if (this == other)
		{
			return true;
		}
		if (showWarnings == other.showWarnings && useCache == other.useCache && object.Equals(intent, other.intent) && precision == other.precision)
		{
			return timeout.Equals(other.timeout);
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (this == obj)
		{
			return true;
		}
		if (obj.GetType() != GetType())
		{
			return false;
		}
		return Equals((ConversionOptions)obj);
	}

	/// <summary>
	/// Each field is folded in with multiply-by-397 and XOR. Every field is mutable and feeds the
	/// hash, so an instance used as a dictionary key must not be changed while stored.
	/// </summary>
	public override int GetHashCode()
	{
		return (((((showWarnings.GetHashCode() * 397 ^ useCache.GetHashCode()) * 397) ^ ((intent != null) ? intent.GetHashCode() : 0)) * 397 ^ (int)precision) * 397) ^ timeout.GetHashCode();
	}
}
