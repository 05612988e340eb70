/// <summary>
/// Curve action taking six operands relative to the current point. Each operand is offset by that
/// point, and the absolute coordinates go to bjxe on the object from __n35f86d5dd72b665fdfbbca49.
/// Without a current point it reports an error instead; either way it returns true.
/// </summary>
[System.Serializable]
internal sealed class CurveToAction : ActionRegistry { 
    private bool initialized;

    public CurveToAction() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string ActionName() {
        return StringTable5.Lookup(-845022210);
    }

    private void InitializeTypes() {
        coxn = new System.Type[] {
            typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase)
        };
    }

    public override bool Execute(EvalStack stack) {
        float offsetY, offsetX;
        System.Drawing.PointF point;
        float y3, x3, y2, x2, y1, x1;
        System.Nullable<System.Drawing.PointF> current = stack.__n9ceaa4ac80af10b144b7e2f3().__n22d0a57dfc1c81944ef089fd();
        // The current point is checked before any of the six operands is read.
        if (!current.HasValue) {
            DocumentItem.ReportError(stack, new PlaceholderOperator());
        }
        else {
            point = current.Value;
            offsetY = point.Y;
            point = current.Value;
            offsetX = point.X;
            // Operands are read from y3 back to x1, so the value read first is the last y.
            // Example: with current point (10, 20), a first pair of 1 and 2 gives x1 = 11 and y1 =
            // 22.
            y3 = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() + offsetY;
            x3 = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() + offsetX;
            y2 = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() + offsetY;
            x2 = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() + offsetX;
            y1 = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() + offsetY;
            x1 = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af() + offsetX;
            stack.__n9ceaa4ac80af10b144b7e2f3().__n35f86d5dd72b665fdfbbca49().bjxe(x1, y1, x2, y2, x3, y3);
        }
        return true;
    }
}
