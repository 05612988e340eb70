/// <summary>
/// A single query that reports whether the implementer is enabled.
/// </summary>
internal interface IEnablable
{
	bool IsEnabled();
}
