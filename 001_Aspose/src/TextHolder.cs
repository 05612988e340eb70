/// <summary>
/// Mutable holder for one string field that starts empty rather than null.
/// </summary>
internal sealed class TextHolder
{
	internal string Text = "";
}
