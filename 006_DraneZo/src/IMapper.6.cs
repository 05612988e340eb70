/// <summary>
/// Maps a source object to a single color.
/// </summary>
internal interface IMapper
{
    IColor Map(IMapSource source);
}
