using System;

internal struct Triplet : IEquatable<Triplet>, IComparable<Triplet>, IComparable
{
	private int major;
	private int minor;
	private int build;
	/// <summary>
	/// The smallest triplet the constructor accepts: major 0, minor 1, build 1.
	/// </summary>
	public static readonly Triplet Default = new Triplet(0, 1, 1);

	public Triplet(int majorValue, int minorValue, int buildValue)
	{
		// Clears every field before the checks, as a struct constructor requires.
		this = default(Triplet);
		// Major must be at least 0. Minor and build must each be at least 1.
		if (majorValue < 0)
		{
			ArgumentChecks.ThrowArgumentOutOfRange(StringTable5.Lookup(-844751518), StringTable5.Lookup(-843753708));
		}
		if (minorValue < 1)
		{
			ArgumentChecks.ThrowArgumentOutOfRange(StringTable5.Lookup(-844749298), StringTable5.Lookup(-843753535));
		}
		if (buildValue < 1)
		{
			ArgumentChecks.ThrowArgumentOutOfRange(StringTable5.Lookup(-844725359), StringTable5.Lookup(-843753486));
		}
		SetMajor(majorValue);
		SetMinor(minorValue);
		SetBuild(buildValue);
	}

	internal int Major()
	{
		return major;
	}

	private void SetMajor(int value)
	{
		major = value;
	}

	internal int Minor()
	{
		return minor;
	}

	private void SetMinor(int value)
	{
		minor = value;
	}

	internal int Build()
	{
		return build;
	}

	private void SetBuild(int value)
	{
		build = value;
	}

	public override string ToString()
	{
		string text = StringTable5.Lookup(-843753567);
		// Arguments are passed in the order minor, build, major, so the format string must place
		// its indices to match.
		return string.Format(text, Minor(), Build(), Major());
	}

	public override bool Equals(object obj)
	{
		// A null argument is compared as Default. A non-Triplet argument throws
		// InvalidCastException.
		Triplet other = obj != null ? (Triplet)obj : Default;
		return Equals(other);
	}

	public bool Equals(Triplet otherPosition)
	{
		if (Major() != otherPosition.Major())
		{
			return false;
		}
		if (Minor() != otherPosition.Minor())
		{
			return false;
		}
		return Build() == otherPosition.Build();
	}

	public override int GetHashCode()
	{
		int hashCode = Major().GetHashCode();
		int minorHash = Minor().GetHashCode();
		int buildHash = Build().GetHashCode();
		// Mixes all three parts, matching the fields that Equals compares.
		return HashCombiner.dtao(hashCode, HashCombiner.dtao(minorHash, buildHash));
	}

	public int CompareTo(object obj)
	{
		Triplet otherPosition = obj != null ? (Triplet)obj : Default;
		return CompareTo(otherPosition);
	}

	public int CompareTo(Triplet otherPosition)
	{
		// Orders by minor, then by build.
		int num = Minor();
		int num2 = num.CompareTo(otherPosition.Minor());
		if (num2 == 0)
		{
			num = Build();
			num2 = num.CompareTo(otherPosition.Build());
		}
		return num2;
	}
}
