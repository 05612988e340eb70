/// <summary>
/// Transforms a value into another value of the same type.
/// </summary>
internal interface ITransformer
{
    aaps Transform(aaps value);
}
