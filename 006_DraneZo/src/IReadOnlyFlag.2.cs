/// <summary>
/// Contract with one method that reports a read-only flag.
/// </summary>
internal interface IReadOnlyFlag
{
	bool IsReadOnly();
}
