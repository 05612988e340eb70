/// <summary>
/// Carries two object operands and an int result as public, freely writable fields.
/// </summary>
internal sealed class ComparisonContext
{
    public object First;
    public object Second;
    public int Value;
}
