/// <summary>
/// Produces a double measurement from an IDoubleParser argument.
/// </summary>
internal interface IMeasurer
{
    double Measure(IDoubleParser parser);
}
