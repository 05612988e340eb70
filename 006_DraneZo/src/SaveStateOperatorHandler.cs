/// <summary>
/// When executed, saves the renderer's canvas state; GetOperator yields a GSave operator bound to
/// this handler for the given index.
/// </summary>
internal class SaveStateOperatorHandler : OperatorBase {
    protected override void ExecuteCore(PageRenderer2 renderer) {
        renderer.GetCanvas().Save();
    }
    public override DraneZo.Operator GetOperator(int index) {
        return new DraneZo.Operators.GSave(index, (IContentWriter2)this);
    }
}
