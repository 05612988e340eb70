/// <summary>
/// spf subclass holding an owner zlq and unsigned Left and Top values.
/// </summary>
internal sealed class LayoutBox : spf
{
	internal zlq Owner;

	internal uint Left;

	internal uint Top;
}
