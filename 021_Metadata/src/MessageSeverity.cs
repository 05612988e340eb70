/// <summary>
/// Severity levels for reported messages: Error is 0 and Warning is 1.
/// </summary>
internal enum MessageSeverity
{
	Error,
	Warning
}
