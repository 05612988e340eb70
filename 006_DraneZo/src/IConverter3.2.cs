/// <summary>
/// One-method contract that converts a gjp source into a gzw result.
/// </summary>
internal interface IConverter3
{
    gzw Convert(gjp source);
}
