/// <summary>
/// Empty sealed class whose only member is a parameterless constructor.
/// </summary>
sealed class Marker2
{
    public Marker2()
    {
    }
}
