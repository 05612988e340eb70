/// <summary>
/// Carries no state; its only member is an empty parameterless constructor.
/// </summary>
internal sealed class EmptyContext2
{
    public EmptyContext2()
    {
    }
}
