/// <summary>
/// Carries out a link action passed to Navigate.
/// </summary>
internal interface ILinkTarget
{
	void Navigate(LinkAction action);
}
