/// <summary>
/// Passes the context primitive's label, and whether its display mode is Alternate, to the state's
/// Apply.
/// </summary>
internal sealed class ResizeApplier : GuardedOperation
{
    /// <inheritdoc />
    protected override void Execute()
    {
        LabeledPrimitive primitive = this.GetContext() as LabeledPrimitive;
        this.GetState().Apply(primitive.GetLabel(), primitive.GetMode() == Primitive.DisplayMode.Alternate);
    }
}
