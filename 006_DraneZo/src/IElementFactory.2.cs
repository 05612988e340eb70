/// <summary>
/// Builds a clo from a qfs argument through a single Create method.
/// </summary>
internal interface IElementFactory
{
    clo Create(qfs p0);
}
