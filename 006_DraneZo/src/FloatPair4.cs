/// <summary>
/// Holds a mutable horizontal and vertical float pair. The constructor stores both values through
/// the setters, and the getters return them unchanged.
/// </summary>
internal sealed class FloatPair4 {
    private float horizontal;
    private float vertical;
    public FloatPair4(float horizontal, float vertical) {
        SetHorizontal(horizontal);
        SetVertical(vertical);
    }
    internal float GetHorizontal() {
        return horizontal;
    }
    internal void SetHorizontal(float value) {
        horizontal = value;
    }
    internal float GetVertical() {
        return vertical;
    }
    internal void SetVertical(float value) {
        vertical = value;
    }
}
