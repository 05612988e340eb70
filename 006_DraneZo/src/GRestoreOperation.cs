/*
 * Handles a restore operator by disabling the rendering options when they exist and then restoring
 * the canvas. GetOperator wraps the handler with its position.
 */
using DraneZo;
using DraneZo.Forms;
using DraneZo.Annotations;
using Operators = DraneZo.Operators;
internal class GRestoreOperation : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 state)
    {
        if (state.GetRenderingOptions() != null)
        {
            state.GetRenderingOptions().SetEnabled(false);
        }

        state.GetCanvas().Restore();
    }

    public override DraneZo.Operator GetOperator(int pos)
    {
        return new Operators.GRestore(pos, this);
    }
}
