/// <summary>
/// Maps a pop element to an sia result through Resolve.
/// </summary>
internal interface IStyleResolver
{
	sia Resolve(pop element);
}
