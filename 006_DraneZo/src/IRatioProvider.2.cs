/// <summary>
/// Reads width and height ratios as floats.
/// </summary>
internal interface IRatioProvider
{
    float ReadWidthRatio();
    float ReadHeightRatio();
}
