/// <summary>
/// Single parameterless method that yields an aaap result.
/// </summary>
internal interface IExtractor
{
    aaap Extract();
}
