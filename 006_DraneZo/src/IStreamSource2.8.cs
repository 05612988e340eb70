/// <summary>
/// Hands out a psn stream through a single getter.
/// </summary>
internal interface IStreamSource2
{
	psn GetStream();
}
