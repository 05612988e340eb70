/// <summary>
/// Base for drawable shapes holding a parent, position, radius, style, line thickness and four
/// state flags. The constructor sets the position to the origin before storing the parent, and the
/// flags start false. Every accessor is virtual, so subclasses can add checks or side effects, but
/// the fields are internal and code in the same assembly can write them directly, skipping those
/// overrides. Subclasses must supply CreateStyle; the base never calls it or stores its result in
/// Style.
/// </summary>
internal abstract class Shape3 {
    internal FillKind2 Parent;

    internal System.Drawing.PointF Position;

    internal float Radius;

    internal ColorValue8 Style;

    /// <summary>
    /// A new shape has thickness 0.1 until SetThickness is called, while radius starts at 0.
    /// </summary>
    internal float Thickness = 0.1f;

    internal bool IsVisible;

    internal bool IsEnabled;

    internal bool IsSelected;

    internal bool IsLocked;

    public Shape3(FillKind2 parent) {
        Initialize();
        Parent = parent;
    }

    private void Initialize() {
        Position = new System.Drawing.PointF(0f, 0f);
    }

    public virtual FillKind2 GetParent() {
        var self = this;
        FillKind2 result = self.Parent;
        return result;
    }

    public virtual void SetParent(FillKind2 value) {
        Parent = value;
    }

    public virtual System.Drawing.PointF GetPosition() {
        var self = this;
        System.Drawing.PointF result = self.Position;
        return result;
    }

    /// <summary>
    /// PointF is a struct, so the value is copied in; later changes to the caller's variable do not
    /// move the shape.
    /// </summary>
    public virtual void SetPosition(System.Drawing.PointF value) {
        Position = value;
    }

    public virtual float GetThickness() {
        var self = this;
        float result = self.Thickness;
        return result;
    }

    public virtual void SetThickness(float value) {
        Thickness = value;
    }

    public virtual ColorValue8 GetStyle() {
        var self = this;
        ColorValue8 result = self.Style;
        return result;
    }

    public virtual void SetStyle(ColorValue8 value) {
        Style = value;
    }

    public virtual bool GetIsVisible() {
        var self = this;
        bool result = self.IsVisible;
        return result;
    }

    public virtual void SetIsVisible(bool value) {
        IsVisible = value;
    }

    public virtual bool GetIsEnabled() {
        var self = this;
        bool result = self.IsEnabled;
        return result;
    }

    public virtual void SetIsEnabled(bool value) {
        IsEnabled = value;
    }

    public virtual bool GetIsSelected() {
        var self = this;
        bool result = self.IsSelected;
        return result;
    }

    public virtual void SetIsSelected(bool value) {
        IsSelected = value;
    }

    public virtual bool GetIsLocked() {
        var self = this;
        bool result = self.IsLocked;
        return result;
    }

    public virtual void SetIsLocked(bool value) {
        IsLocked = value;
    }

    public abstract ColorValue8 CreateStyle();

    public virtual float GetRadius() {
        var self = this;
        float result = self.Radius;
        return result;
    }

    public virtual void SetRadius(float value) {
        Radius = value;
    }
}
