/// <summary>
/// Mutable holder of Current and Previous objects and an int Depth, which are null and zero by
/// default.
/// </summary>
internal sealed class ScanState
{
	public object Current;

	public object Previous;

	public int Depth;
}
