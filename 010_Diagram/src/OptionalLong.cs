/*
 * Optional long. A default instance is unset, and only the one-argument constructor marks a value
 * as set. Equals and GetHashCode treat an unset instance like null, and ToString gives an empty
 * string for it.
 */
using System;
using System.Diagnostics;

internal struct OptionalLong
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool hasValue;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal long storedValue;

	public OptionalLong(long e)
	{
		this.storedValue = e;
		this.hasValue = true;
	}

	public bool IsSet()
	{
		return this.hasValue;
	}

	public long GetValueOrThrow()
	{
		if (!this.IsSet())
		{
			throw new InvalidOperationException(StringTable.GetString2(-231308306));
		}
		return this.storedValue;
	}

	/// <summary>
	/// Returns the stored value without any check, so an unset instance gives 0.
	/// </summary>
	public long GetStoredValue()
	{
		return this.storedValue;
	}

	public long GetValueOr(long e)
	{
		if (!this.IsSet())
		{
			return e;
		}
		return this.storedValue;
	}

	public override bool Equals(object e)
	{
		if (!this.IsSet())
		{
			return e == null;
		}
		if (e == null)
		{
			return false;
		}
		// Uses long.Equals(object), so only a boxed long with the same value matches. Another
		// OptionalLong or a boxed int never matches.
		return this.storedValue.Equals(e);
	}

	public override int GetHashCode()
	{
		if (!this.IsSet())
		{
			return 0;
		}
		return this.storedValue.GetHashCode();
	}

	public override string ToString()
	{
		if (!this.IsSet())
		{
			return string.Empty;
		}
		return this.storedValue.ToString();
	}
}
