/// <summary>
/// Pairs a one-byte tag with a text value; it has fields only.
/// </summary>
internal sealed class ValueTag
{
	internal byte Tag;

	internal string Text;
}
