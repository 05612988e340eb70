/// <summary>
/// Style sheet with a settable readiness flag that is initialized from text.
/// </summary>
internal interface IInitializable2 : ICssStyleSheet, aaqj
{
	bool IsReady { get; set; }

	void Initialize(string text);
}
