/// <summary>
/// Single Apply method that takes an hnx storage argument.
/// </summary>
internal interface IVisitable2
{
    void Apply(hnx storage);
}
