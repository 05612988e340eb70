using Aspose.Cells;

/// <summary>
/// Rich text run.
/// </summary>
internal sealed class FontEntry
{
	/// <summary>
	/// Pairs a Label with the Font used to draw it.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal string Label;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal Font TextFont;

    /// <summary>
    /// ctr.
    /// </summary>
    public FontEntry()
	{
	}
}
