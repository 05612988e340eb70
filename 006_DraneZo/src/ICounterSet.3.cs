/// <summary>
/// Exposes three integer indices through first, second and third accessors.
/// </summary>
internal interface ICounterSet
{
    int GetFirstIndex();

    int GetSecondIndex();

    int GetThirdIndex();
}
