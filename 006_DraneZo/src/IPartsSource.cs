/// <summary>
/// Returns an array of IResult parts.
/// </summary>
internal interface IPartsSource
{
    IResult[] GetParts();
}
