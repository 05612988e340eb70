/*
 * Operator carrying a horizontal and a vertical offset. SetOperators reads them from exactly two
 * operands, and WriteOperands writes them back in that same order. ExecuteCore translates the
 * canvas by the offsets, and GetOperator wraps this instance in a MoveTextPosition.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed partial class TextOffsetOperation : OperatorBase {
    private Double horizontalOffset;
    private Double verticalOffset;

    public TextOffsetOperation(Double d, Double u) : this() {
        this.SetHorizontalOffset(d);
        this.SetVerticalOffset(u);
    }

    public Double GetHorizontalOffset() {
        return horizontalOffset;
    }

    void SetHorizontalOffset(Double d) {
        horizontalOffset = d;
    }

    public Double GetVerticalOffset() {
        return verticalOffset;
    }

    void SetVerticalOffset(Double d) {
        verticalOffset = d;
    }

    public override void SetOperators(IList<PdfValue> p) {
        PdfValue k = default;
        if (p.Count == 2) {
            var v = p[0];
            k = v;
            var o = k.GetDouble();
            horizontalOffset = o;
            var i = p[1];
            k = i;
            this.SetVerticalOffset(k.GetDouble());
            return;
        }

        // Any operand count other than two leaves the offsets unchanged and clears enabled.
        enabled = false;
    }

    protected override void WriteOperands(IByteWriter n) {
        this.WriteReal(n, GetHorizontalOffset());
        this.WriteReal(n, GetVerticalOffset());
    }

    protected override void ExecuteCore(PageRenderer2 q) {
        // The offsets are narrowed from double to Single for the canvas, so precision beyond float
        // is lost.
        q.GetCanvas().Translate((Single)GetHorizontalOffset(), (Single)GetVerticalOffset());
    }

    public override Operator GetOperator(Int32 o) {
        var order = o;
        return new MoveTextPosition(order, this);
    }
}
