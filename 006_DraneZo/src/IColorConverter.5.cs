/// <summary>
/// Both lookups take a ColorSpaceInput, return a success flag and may replace the caller's variable
/// through their ref argument.
/// </summary>
internal interface IColorConverter
{
    bool TryGetHandler(ColorSpaceInput input, ref IHandlerHolder2 holder);

    bool TryGetTransform(ColorSpaceInput input, ref ColorTransformRef transform);
}
