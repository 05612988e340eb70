/// <summary>
/// Caches per-character metrics for one string, font host and tab width, reallocating the array,
/// which drops every entry, only when one of them changes.
/// </summary>
internal sealed class GlyphCache2
{
	public struct CharacterMetrics
	{
		public bool IsValid;

		public double Ascent;

		public double Descent;

		public double Advance;

		public static CharacterMetrics Empty;
	}

	private string text;

	private IFontHost fontHost;

	private float tabWidth;

	private CharacterMetrics[] entries;

	/// <summary>
	/// The string is compared by reference, so an equal but distinct string still reallocates; this
	/// must run before the other members, which read entries.
	/// </summary>
	public void Configure(string s, IFontHost G, float tab)
	{
		if (this.text == null || !ReferenceEquals(this.text, s) || this.fontHost != G || this.tabWidth != tab)
		{
			this.text = s;
			this.fontHost = G;
			this.tabWidth = tab;
			this.entries = new CharacterMetrics[s.Length];
		}
	}

	public CharacterMetrics GetEntry(int index)
	{
		// Indices past the end return CharacterMetrics.Empty, the default value with IsValid
		// false.
		if (index <= this.entries.Length - 1)
		{
			return this.entries[index];
		}
		return CharacterMetrics.Empty;
	}

	internal void SetEntry(int index, CharacterMetrics value)
	{
		if (index <= this.entries.Length - 1)
		{
			this.entries[index] = value;
		}
	}

	/// <summary>
	/// An empty range (iStart above iEnd) returns true.
	/// </summary>
	internal bool HasAllEntries(int iStart, int iEnd)
	{
		for (int i = iStart; i <= iEnd; i++)
		{
			if (i > this.entries.Length - 1)
			{
				return false;
			}
			if (!this.entries[i].IsValid)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Drops all metrics but keeps the text, font host and tab width.
	/// </summary>
	internal void Reset()
	{
		if (this.text != null)
		{
			this.entries = new CharacterMetrics[this.text.Length];
		}
	}
}
