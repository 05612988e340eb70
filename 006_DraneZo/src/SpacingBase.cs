/// <summary>
/// Shape3 base that stores horizontal and vertical spacing as floats; with the one-argument
/// constructor horizontal starts at 10 and vertical at 0.
/// </summary>
internal abstract class SpacingBase : Shape3 {
    internal float _vertical;
    internal float _horizontal = 10f;
    public SpacingBase(FillKind2 kind) : base(kind) {
    }
    public SpacingBase(FillKind2 kind, float horizontal, float vertical) : base(kind) {
        _horizontal = horizontal;
        _vertical = vertical;
    }
    /// <summary>
    /// This overload passes FillKind2 3 to the base whatever kind it receives, then sets Thickness
    /// as well.
    /// </summary>
    public SpacingBase(FillKind2 kind, float horizontal, float vertical, float thickness) : base((FillKind2)3) {
        _horizontal = horizontal;
        _vertical = vertical;
        Thickness = thickness;
    }
    public virtual float GetHorizontal() {
        return _horizontal;
    }
    public virtual void SetHorizontal(float value) {
        _horizontal = value;
    }
    public virtual float GetVertical() {
        return _vertical;
    }
    public virtual void SetVertical(float value) {
        _vertical = value;
    }
}
