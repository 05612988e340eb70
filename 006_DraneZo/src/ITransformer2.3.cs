/// <summary>
/// Maps one wkl value to another wkl value.
/// </summary>
internal interface ITransformer2
{
    wkl Apply(wkl input);
}
