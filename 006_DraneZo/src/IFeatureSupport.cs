/// <summary>
/// Answers whether the feature at a given integer index is supported.
/// </summary>
internal interface IFeatureSupport
{
    bool IsSupported(int index);
}
