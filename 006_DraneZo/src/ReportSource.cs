/// <summary>
/// Source has a getter and a setter, while Sink is a read-only ixv.
/// </summary>
internal interface ReportSource
{
	void SetSource(lqd p0);

	lqd Source();

	ixv Sink();
}
