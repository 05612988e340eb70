/// <summary>
/// Single Create method that builds a ker from a vpt spec.
/// </summary>
internal interface IFactory
{
    ker Create(vpt spec);
}
