/// <summary>
/// Location info extended with a first and a last integer bound.
/// </summary>
internal interface IBoundedRange : ILocationInfo
{
    int GetFirst();
    int GetLast();
}
