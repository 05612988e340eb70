/// <summary>
/// An IScaler that returns every value unchanged, for places where no scaling applies.
/// </summary>
internal sealed class NoOpScaler : IScaler
{
    public double Scale(double value)
    {
        return value;
    }
}
