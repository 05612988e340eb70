/// <summary>
/// Maps a RenderRequest to a qor result.
/// </summary>
internal interface IMapper
{
    qor Map(RenderRequest request);
}
