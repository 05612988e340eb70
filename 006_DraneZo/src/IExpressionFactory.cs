/// <summary>
/// Builds a FontFile2 from an IPathSegmentSource through a single Create method.
/// </summary>
internal interface IExpressionFactory
{
    FontFile2 Create(IPathSegmentSource source);
}
