/// <summary>
/// Dimension validator subclass that holds a single private integer value.
/// </summary>
internal sealed class ExportState : DimensionValidatorBase
{
    private int value;
}
