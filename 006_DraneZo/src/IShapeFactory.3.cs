/// <summary>
/// Creates an optional abg shape from an nvy source.
/// </summary>
internal interface IShapeFactory
{
    abg? CreateShape(nvy source);
}
