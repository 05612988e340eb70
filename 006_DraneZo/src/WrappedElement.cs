/// <summary>
/// Derives from och and holds a second och in Inner, which stays null until assigned.
/// </summary>
internal sealed class WrappedElement : och
{
	internal och Inner;
}
