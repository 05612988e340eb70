/// <summary>
/// Five stages, Zero to Four, each valued as its name.
/// </summary>
internal enum Stage
{
Zero = 0,
One = 1,
Two = 2,
Three = 3,
Four = 4,
}
