/// <summary>
/// Carries no fields or behavior; only an explicit public parameterless constructor is declared.
/// </summary>
internal sealed class EmptyMarker3
{
    public EmptyMarker3()
    {
    }
}
