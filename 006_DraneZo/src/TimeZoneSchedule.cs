/// <summary>
/// Holds a time zone and a list of ADrawingSurface items. The list is created empty in the
/// constructor, and GetRules returns that same list, so callers add to it directly. The time zone
/// stays null until SetTimeZone is called.
/// </summary>
internal sealed class TimeZoneSchedule : BuilderBase, ITimeZoneProvider {
    private System.TimeZoneInfo timeZone;
    private System.Collections.Generic.IList<ADrawingSurface> rules;
    public TimeZoneSchedule() { this.rules = new System.Collections.Generic.List<ADrawingSurface>(); }
    [System.Runtime.CompilerServices.SpecialName] public System.Collections.Generic.IList<ADrawingSurface> GetRules() {
        return this.rules;
    }
    [System.Runtime.CompilerServices.SpecialName] public System.TimeZoneInfo GetTimeZone() {
        return this.timeZone;
    }
    [System.Runtime.CompilerServices.SpecialName] public void SetTimeZone(System.TimeZoneInfo value) { this.timeZone = value; }
}
