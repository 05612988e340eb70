/// <summary>
/// Formats dates using a settable time zone and exposes a list of rules.
/// </summary>
internal interface IDateConverter
{
	System.Collections.Generic.IList<IDrawingSurface> GetRules();
	System.TimeZoneInfo GetTimeZone();
	void SetTimeZone(System.TimeZoneInfo timeZone);
	DateResult FormatDate(DateInput input);
}
