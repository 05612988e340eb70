/// <summary>
/// Sink for informational and error message strings.
/// </summary>
internal interface IStringSink {
	void Info(string message);
	void Error(string message);
}
