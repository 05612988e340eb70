/// <summary>
/// Reset, readiness and completion checks, and CreateState, which returns a tei.
/// </summary>
internal interface IRunner
{
	void Reset();

	bool IsReady();

	bool IsComplete();

	tei CreateState();
}
