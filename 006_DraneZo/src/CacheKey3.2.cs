using System;

internal sealed class CacheKey3
{
    internal interface IKeyMatcher
    {
        bool Matches(CacheKey3 o);
    }

	private string primaryName;

	private string secondaryName;

	private int major;

	private int minor;

	private int revision;

	/// <summary>
	/// Only the constructors assign the fields that feed the format, so the cached string and hash
	/// cannot go stale.
	/// </summary>
	private string cachedKey = null;

	private bool hashComputed;

	private int hashCode;

	public CacheKey3(string name)
	{
		primaryName = name;
	}

	public CacheKey3(string name, string station, int unit, int code, int site)
		: this(name)
	{
		secondaryName = station;
		major = unit;
		minor = code;
		revision = site;
	}

	public string GetPrimaryName()
	{
		return primaryName;
	}

	public string GetSecondaryName()
	{
		return secondaryName;
	}

	public int GetMajor()
	{
		return major;
	}

	public int GetRevision()
	{
		return revision;
	}

	public int GetMinor()
	{
		return minor;
	}

	private string BuildKey()
	{
		if (cachedKey == null)
		{
			cachedKey = string.Format(StringTable5.Lookup(-845075710), GetPrimaryName(), GetSecondaryName(), GetMajor(), GetMinor());
		}
		return cachedKey;
	}

	public int CompareKeys(CacheKey3 other)
	{
		// Sorts by the built strings using string.CompareTo; other must not be null.
		return BuildKey().CompareTo(other.BuildKey());
	}

	public override int GetHashCode()
	{
		if (!hashComputed)
		{
			hashCode = BuildKey().GetHashCode();
			hashComputed = true;
		}
		return hashCode;
	}

	public override bool Equals(object obj)
	{
		CacheKey3 other = obj as CacheKey3;
		if (object.ReferenceEquals(null, other))
		{
			return false;
		}
		if (object.ReferenceEquals(this, other))
		{
			return true;
		}
		// The cached hash acts as a quick reject, and the ordinal string comparison then decides
		// equality.
		return GetHashCode() == other.GetHashCode() && string.Equals(BuildKey(), other.BuildKey(), StringComparison.Ordinal);
	}

	public override string ToString()
	{
		return BuildKey();
	}
}
