/// <summary>
/// Sealed layout state holding a float position and a list of layout entries.
/// </summary>
internal sealed class LayoutState {
	private float position;
	private System.Collections.Generic.List<LayoutEntry> entries;
}
