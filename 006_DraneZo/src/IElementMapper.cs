/// <summary>
/// Maps one sxp element to an ihb result.
/// </summary>
internal interface IElementMapper
{
    ihb Map(sxp element);
}
