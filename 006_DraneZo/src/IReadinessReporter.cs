/// <summary>
/// Style sheet node that takes string reports and has a settable IsReady flag.
/// </summary>
internal interface IReadinessReporter : ICssStyleSheet, IStyleSheetNode
{
	void Report(string message);

	bool IsReady { get; set; }
}
