/// <summary>
/// Subclasses CssProperty with three resolved names, and every instance starts with an empty value.
/// Each shared field holds a name-only instance. Each Create method builds a new instance under the
/// same name as its matching field, applies SetValue with the given integer and casts the result
/// back.
/// </summary>
internal sealed class KeywordValue2 : CssProperty
{
    private KeywordValue2(string name)
        : base(name, string.Empty)
    {
    }
    public static readonly KeywordValue2 Primary = new KeywordValue2(StringResolver.bsm(-1069100874));
    public static readonly KeywordValue2 Secondary = new KeywordValue2(StringResolver.bsm(-1069100973));
    public static readonly KeywordValue2 Tertiary = new KeywordValue2(StringResolver.bsm(-1069100955));
    internal static KeywordValue2 CreatePrimary(int value)
    {
        return new KeywordValue2(StringResolver.bsm(-1069100874)).SetValue(value) as KeywordValue2;
    }
    internal static KeywordValue2 CreateSecondary(int value)
    {
        return new KeywordValue2(StringResolver.bsm(-1069100973)).SetValue(value) as KeywordValue2;
    }
    internal static KeywordValue2 CreateTertiary(int value)
    {
        return new KeywordValue2(StringResolver.bsm(-1069100955)).SetValue(value) as KeywordValue2;
    }
}
