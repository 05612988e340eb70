/// <summary>
/// Resolve evaluates the raw string through Formatter under a fixed looked-up name and stores the
/// text, and Apply does nothing.
/// </summary>
internal sealed class IntegerSetting : ResourceBase
{
    public IntegerSetting(string rawValue, ActionBase3 context)
    {
        this.rawValue = rawValue;
        this.context = context;
    }
    
    public override void Resolve()
    {
        var value = Formatter.Evaluate(StringTable5.Lookup(-844677083), rawValue);
        result = value.ToString();
    }
    
    public override void Apply(ActionBase3 action)
    {
    }
}
