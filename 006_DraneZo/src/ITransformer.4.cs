/// <summary>
/// Transforms an ntd value using an int and two further arguments.
/// </summary>
internal interface ITransformer
{
    ntd Transform(int p0, ntd p1, zfw p2, lib p3);
}
