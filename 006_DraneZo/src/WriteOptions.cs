/// <summary>
/// Mutable settings whose defaults are visible, not strict, depth zero and threshold 250.
/// </summary>
internal sealed class WriteOptions
{
	public bool IsStrict = false;

	public bool IsLocked;

	public bool IsHidden;

	public int Depth;

	public bool IsVisible = true;

	public int Threshold = 250;
}
