/// <summary>
/// Mutable scan state: Text starts null, both indices -1, Depth 0 and IsMarked false.
/// </summary>
internal sealed class ScanState
{
	internal string Text;
	internal int StartIndex;
	internal int EndIndex;
	internal int Depth;
	internal bool IsMarked;

	internal ScanState()
	{
		Text = null;
		StartIndex = -1;
		EndIndex = -1;
	}
}
