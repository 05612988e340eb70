/// <summary>
/// Page and offset pair; the constructor zeroes both fields and does not use its argument.
/// </summary>
internal struct PagePosition
{
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Page;

	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Offset;

	internal PagePosition(int value)
	{
		Page = 0;
		Offset = 0;
	}
}
