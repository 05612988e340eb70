/// <summary>
/// Converts a ShadingSource into a Shading in one call.
/// </summary>
internal interface IShadingConverter
{
    Shading Convert(ShadingSource source);
}
