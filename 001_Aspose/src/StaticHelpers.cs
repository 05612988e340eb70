/// <summary>
/// Sealed class with no members whose private constructor blocks instantiation outside it.
/// </summary>
internal sealed class StaticHelpers
{
    private StaticHelpers()
    {
    }
}
