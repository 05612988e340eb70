/// <summary>
/// Carries a name with optional uint and float arrays; every constructor copies the name into both
/// Value and Source.
/// </summary>
internal struct RuleTokens
{
    public string Value;

    public string Source;

    public uint[] UintValues;

    public float[] FloatValues;

    /// <summary>
    /// Name-only form: both arrays stay null, so readers must check before indexing.
    /// </summary>
    public RuleTokens(string simpleName)
    {
        this.Value = simpleName;
        this.UintValues = null;
        this.Source = simpleName;
        this.FloatValues = null;
    }

    public RuleTokens(string name, uint[] map)
    {
        this.Value = name;
        this.UintValues = map;
        this.Source = name;
        this.FloatValues = null;
    }

    public RuleTokens(string name, uint[] map, float[] deps)
    {
        this.Value = name;
        this.UintValues = map;
        this.Source = name;
        this.FloatValues = deps;
    }
}
