using DraneZo;
using DraneZo.Operators;

internal class FillOperatorFactory : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        // Compression is only passed to the canvas, and the cache flag only raised, when the draw
        // state asks for it.
        if (renderer.GetDrawState().ewve())
        {
            bool compressed = renderer.IsCompressed();
            renderer.GetCanvas().__nd3a1a7444bc687b95fa91034(compressed);
            renderer.GetResourceCache().gtbi = true;
        }
        // The fill runs on every call.
        renderer.GetCanvas().__nf778f13ce056a9d2cddd6453();
    }

    public override Operator GetOperator(int width)
    {
        return new Fill(width, this);
    }
}
