/// <summary>
/// Single-method contract that resolves a hik source into a jwe.
/// </summary>
internal interface IConverter
{
    jwe Resolve(hik source);
}
