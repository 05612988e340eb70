/// <summary>
/// Holds a TimeZoneInfo and a list of EventBinder rules. The zone is null until SetZone is called.
/// GetRules returns the live list, so callers add rules to it directly.
/// </summary>
internal sealed class TimeZoneProfile : FactoryBase, ITimeZoneProvider
{
    private System.TimeZoneInfo zone;

    private System.Collections.Generic.IList<EventBinder> rules = new System.Collections.Generic.List<EventBinder>();

    public TimeZoneProfile()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.IList<EventBinder> GetRules()
    {
        return rules;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.TimeZoneInfo GetZone()
    {
        return zone;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetZone(System.TimeZoneInfo value)
    {
        zone = value;
    }
}
