/// <summary>
/// Maps a TransformInput to a TransformResult.
/// </summary>
internal interface ITransformSource
{
    TransformResult Transform(TransformInput input);
}
