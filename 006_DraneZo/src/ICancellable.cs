/// <summary>
/// Lets a caller poll whether the ongoing work has been cancelled.
/// </summary>
internal interface ICancellable
{
	bool IsCancelled();
}
