/// <summary>
/// Computes a value and, when allowed, passes it through Accessor before returning it. Evaluate
/// uses Accessor.Get and EvaluateAlternate uses Accessor.GetAlternate. Both go through
/// ApplyIfAllowed, which returns ComputeValue's raw result when the transform is not allowed.
/// </summary>
internal sealed class DeferredEvaluator : ObjectBase<object> {
    public object Evaluate() {
        return ApplyIfAllowed(new DeferredEvaluator.ValueTransform(GetThroughAccessor));
    }

    private object ApplyIfAllowed(DeferredEvaluator.ValueTransform a) {
        if (!IsTransformAllowed()) {
            return ComputeValue();
        }

        return a.Invoke(ComputeValue());
    }

    private bool IsTransformAllowed() {
        int a = GetRequiredLevel();
        // True when IsForced is set, or when the required level is exactly 1 and Level is at least
        // 1. A required level of 2 (or 0) fails here unless the evaluator is forced.
        return IsForced || Level >= a && a == 1;
    }

    public override object EvaluateAlternate() {
        return ApplyIfAllowed(new DeferredEvaluator.ValueTransform(InvokeAlternate));
    }

    private object GetAlternateThroughAccessor(object a) {
        IObjectAccessor d = Accessor;
        return d.GetAlternate(a);
    }

    private object GetThroughAccessor(object a) {
        IObjectAccessor d = Accessor;
        return d.Get(a);
    }

    private object InvokeAlternate(object a) {
        return GetAlternateThroughAccessor(a);
    }

    private delegate object ValueTransform(object p0);
}
