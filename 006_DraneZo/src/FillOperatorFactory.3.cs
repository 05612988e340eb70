/*
 * Builds Fill operators bound to this factory; its state step passes cqwq to cqvx and sets bdxv
 * only when cqvr().ctsm() holds, then always calls the second cqvx method.
 */
using DraneZo;
using DraneZo.Operators;

internal class FillOperatorFactory : ContentProcessor
{
    protected override void ApplyStrokeState(ContentState a)
    {
        if (a.cqvr().ctsm())
        {
            bool param = a.cqwq();
            a.cqvx().__n19a29e0e84b70126f5816644(param);
            a.cqvs().bdxv = true;
        }

        a.cqvx().__n10d9f064073bf44bc8573749();
    }

    public override Operator CreateOperator(int a)
    {
        return new Fill(a, this);
    }
}
