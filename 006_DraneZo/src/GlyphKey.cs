/// <summary>
/// Identifies a glyph lookup by seven references read from a ChainedScope and passed through a
/// shared static pool. Equality compares all seven fields, and the hash is cached after it is first
/// computed. It also picks a separator character that a given ConstantTable contains, and gives
/// that character's index.
/// </summary>
internal sealed class GlyphKey
{
	private int hashCode;

	public IGlyphSource2 Primary;

	public IGlyphSource2 Secondary;

	public IGlyphSource2 Tertiary;

	public InternedKey Quaternary;

	public CachedChar Quinary;

	public IOutlineSource Senary;

	public IOutlineSource Septenary;

	private GlyphKey(IGlyphSource2 primary, IGlyphSource2 secondary, IGlyphSource2 tertiary, InternedKey quaternary, CachedChar quinary, IOutlineSource senary, IOutlineSource septenary)
	{
		Primary = primary;
		Secondary = secondary;
		Tertiary = tertiary;
		Quaternary = quaternary;
		Quinary = quinary;
		Senary = senary;
		Septenary = septenary;
	}

	private static ObjectPool Pool = new ObjectPool();

	private static char Hyphen = '-';

	private static char MinusSign = '−';

	/// <summary>
	/// Each slot is read by a fixed number and cast to its field type; a null passes the cast
	/// unchanged, while a value of another type throws InvalidCastException.
	/// </summary>
	public static GlyphKey Create(ChainedScope scope)
	{
		IGlyphSource2 a = (IGlyphSource2)scope.Lookup(134);
		IGlyphSource2 b = (IGlyphSource2)scope.Lookup(81);
		IGlyphSource2 c = (IGlyphSource2)scope.Lookup(218);
		InternedKey d = (InternedKey)scope.Lookup(116);
		CachedChar e = (CachedChar)scope.Lookup(117);
		IOutlineSource f = (IOutlineSource)scope.Lookup(120);
		IOutlineSource g = (IOutlineSource)scope.Lookup(121);
		GlyphKey key = new GlyphKey(a, b, c, d, e, f, g);
		return (GlyphKey)Pool.Intern(key);
	}

	/// <summary>
	/// Tries Quinary's own character, then '-', then '−', and falls back to a space without
	/// checking that the table contains it; Quinary must not be null.
	/// </summary>
	public char ResolveSeparator(ConstantTable table)
	{
		char c1 = Quinary.GetChar();
		if (table.Contains(c1))
		{
			return c1;
		}
		if (table.Contains(Hyphen))
		{
			return Hyphen;
		}
		if (table.Contains(MinusSign))
		{
			return MinusSign;
		}
		return ' ';
	}

	public int ResolveIndex(ConstantTable table)
	{
		char c = ResolveSeparator(table);
		return table.IndexOf(c);
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		GlyphKey other = obj as GlyphKey;
		if (other == null)
		{
			return false;
		}
		return other.Primary == Primary && other.Secondary == Secondary && other.Tertiary == Tertiary && other.Quaternary == Quaternary && other.Quinary == Quinary && other.Senary == Senary && other.Septenary == Septenary;
	}

	/// <summary>
	/// Zero means not yet computed, so a result of 0 is recomputed on each call, and the cache goes
	/// stale if a public field is changed after the first call. Example: with Primary hashing to 5,
	/// the first step gives 37*17+5 = 634.
	/// </summary>
	public override int GetHashCode()
	{
		if (hashCode == 0)
		{
			int num = 17;
			num = 37 * num + ((Primary != null) ? Primary.GetHashCode() : 0);
			num = 37 * num + ((Tertiary != null) ? Tertiary.GetHashCode() : 0);
			num = 37 * num + ((Secondary != null) ? Secondary.GetHashCode() : 0);
			num = 37 * num + ((Quaternary != null) ? Quaternary.GetHashCode() : 0);
			num = 37 * num + ((Quinary != null) ? Quinary.GetHashCode() : 0);
			num = 37 * num + ((Senary != null) ? Senary.GetHashCode() : 0);
			hashCode = 37 * num + ((Septenary != null) ? Septenary.GetHashCode() : 0);
		}
		return hashCode;
	}
}
