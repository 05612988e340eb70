/// <summary>
/// Transform turns a TransformInput into a TransformResult in one call.
/// </summary>
internal interface ITransform
{
    TransformResult Transform(TransformInput p0);
}
