/// <summary>
/// Holds label text, prefix and suffix, all empty by default, plus margins that default to -1.
/// </summary>
internal sealed class LabelStyle
{
	internal string Text = string.Empty;

	internal float LeftMargin = -1f;

	internal float TopMargin = -1f;

	internal string Prefix = string.Empty;

	internal string Suffix = string.Empty;
}
