/// <summary>
/// Empty class with no fields and no behaviour beyond its public parameterless constructor.
/// </summary>
internal sealed class ReservedPlaceholder
{
    public ReservedPlaceholder()
    {
    }
}
