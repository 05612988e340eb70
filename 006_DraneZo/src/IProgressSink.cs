/// <summary>
/// Event sink for a start notice and for step updates given as current and total, each passed with
/// a location.
/// </summary>
internal interface IProgressSink : IEventSink
{
	void OnStart(object sender, ILocationInfo location);
	void OnStep(object sender, int current, int total, ILocationInfo location);
}
