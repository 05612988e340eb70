/// <summary>
/// Provides methods for working with the BT operator.
/// </summary>
internal sealed class BeginTextCommand : OperatorBase {
    /// <inheritdoc />
    protected override void ExecuteCore(PageRenderer2 fontHelper) {
        // Text-object state begins on the canvas of the renderer.
        fontHelper.GetCanvas().BeginText();
    }

    /// <inheritdoc />
    public override DraneZo.Operator GetOperator(int index) {
        return new DraneZo.Operators.BT(index, this);
    }
}
