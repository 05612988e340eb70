/// <summary>
/// Empty sealed class that has only a parameterless constructor and no state.
/// </summary>
internal sealed class EmptyRecord2
{
    public EmptyRecord2()
    {
    }
}
