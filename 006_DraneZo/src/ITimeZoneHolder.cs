/// <summary>
/// Holds a TimeZoneInfo that can be set, lists ActionDispatcher zones, and returns an IScriptHost
/// for a DataSource.
/// </summary>
internal interface ITimeZoneHolder

{
	System.Collections.Generic.IList<ActionDispatcher> GetZones();

	System.TimeZoneInfo GetTimeZone();

	void SetTimeZone(System.TimeZoneInfo timeZone);

	IScriptHost GetOffset(DataSource source);

}
