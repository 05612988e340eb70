/// <summary>
/// Matches text that begins with a fixed prefix, honouring the case mode. When the prefix test
/// fails, it falls back to comparing the whole string through the globalization settings. The
/// Matches overloads return true or false. IndexOfName and CountMatches return 0 on a prefix hit
/// and otherwise the ordering of prefix against text. Where and Filter derive new matchers with the
/// same options.
/// </summary>
internal sealed class StartsWithMatcher : IQueryBuilder, IComparableName
{
	private readonly string prefix;
	private readonly bool caseSensitive;
	private readonly Aspose.Cells.GlobalizationSettings settings;
	private System.IComparable collationKey;
	public StartsWithMatcher(string c, bool e, Aspose.Cells.GlobalizationSettings g)
	{
		this.prefix = c;
		this.caseSensitive = e;
		this.settings = g;
	}
	public IQueryBuilder Where(string c)
	{
		return new StartsWithMatcher(c, this.caseSensitive, this.settings);
	}
	public IQueryBuilder Filter(StringValue2 c)
	{
		return new StartsWithMatcher(c.bzic(), this.caseSensitive, this.settings);
	}
	public bool Matches(string c)
	{
		if (this.caseSensitive)
		{
			if (c.StartsWith(this.prefix))
			{
				return true;
			}
		}
		else if (StringHelper.bfhc(c, this.prefix))
		{
			return true;
		}
		// Without settings, a failed prefix test is final. With settings, the prefix must equal
		// the whole text under their rules.
		return this.settings != null && this.settings.Compare(this.prefix, c, !this.caseSensitive) == 0;
	}
	public bool IsActive()
	{
		return true;
	}
	public string Label()
	{
		return this.prefix;
	}
	public bool Matches(StringValue2 c)
	{
		if (this.caseSensitive)
		{
			if (c.bzic().StartsWith(this.prefix))
			{
				return true;
			}
		}
		else if (StringHelper.bfhc(c.bzic(), this.prefix))
		{
			return true;
		}
		if (this.settings == null)
		{
			return false;
		}
		if (c.bzid() != null)
		{
			// The collation key is built on first need and reused. Prefix and case mode never
			// change, so the cached key stays valid.
			if (this.collationKey == null)
			{
				this.collationKey = this.settings.GetCollationKey(this.prefix, !this.caseSensitive);
			}
			return this.collationKey.CompareTo(c.bzid()) == 0;
		}
		return this.settings.Compare(this.prefix, c.bzic(), !this.caseSensitive) == 0;
	}
	public int IndexOfName(string c)
	{
		if (this.caseSensitive)
		{
			if (c.StartsWith(this.prefix))
			{
				return 0;
			}
		}
		else if (StringHelper.bfhc(c, this.prefix))
		{
			return 0;
		}
		if (this.settings == null)
		{
			// Returns the sign of prefix versus text; for example, prefix "b" against "apple"
			// gives a positive value.
			return string.Compare(this.prefix, c, !this.caseSensitive);
		}
		return this.settings.Compare(this.prefix, c, !this.caseSensitive);
	}
	public int CountMatches(StringValue2 c)
	{
		if (this.caseSensitive)
		{
			if (c.bzic().StartsWith(this.prefix))
			{
				return 0;
			}
		}
		else if (StringHelper.bfhc(c.bzic(), this.prefix))
		{
			return 0;
		}
		if (this.settings == null)
		{
			return string.Compare(this.prefix, c.bzic(), !this.caseSensitive);
		}
		if (c.bzid() != null)
		{
			if (this.collationKey == null)
			{
				this.collationKey = this.settings.GetCollationKey(this.prefix, !this.caseSensitive);
			}
			return this.collationKey.CompareTo(c.bzid());
		}
		return this.settings.Compare(this.prefix, c.bzic(), !this.caseSensitive);
	}
}
