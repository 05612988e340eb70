/// <summary>
/// Provides a TransformData region and its urm bounds.
/// </summary>
interface IRegionSource
{
    TransformData GetRegion();

    urm GetRegionBounds();
}
