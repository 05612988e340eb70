/// <summary>
/// Holds a group of layout and drawing settings behind plain get and set methods, some of them
/// virtual. Copies are made through Clone, which defers to CloneCore, so a subclass that overrides
/// CloneCore also changes what Clone returns. Scale starts at 1 and visibility at true, and every
/// other field starts at its type default.
/// </summary>
internal class FormatSettings2 : SettingsBase {
    private float marginLeft;
    private float marginTop;
    private byte[] payload;
    private BrushInfo brush;
    private LineStyle lineStyle;
    private int index;
    private ParentLayout parent;
    private ColorSpec colorSpec;
    private int level;
    private float scale = 1f;
    private bool visible = true;
    public FormatSettings2() {
    }
    public virtual float Scale() {
        return scale;
    }
    public virtual void SetScale(float value) {
        scale = value;
    }
    public virtual float MarginLeft() {
        return marginLeft;
    }
    public virtual void SetMarginLeft(float value) {
        marginLeft = value;
    }
    public virtual float MarginTop() {
        return marginTop;
    }
    public virtual void SetMarginTop(float value) {
        marginTop = value;
    }
    public virtual byte[] Payload() {
        return payload;
    }
    public virtual void SetPayload(byte[] value) {
        payload = value;
    }
    public virtual BrushInfo Brush() {
        return brush;
    }
    public virtual void SetBrush(BrushInfo value) {
        brush = value;
    }
    public virtual bool IsVisible() {
        return visible;
    }
    public virtual void SetVisible(bool value) {
        visible = value;
    }
    public virtual LineStyle LineStyle() {
        return lineStyle;
    }
    public virtual void SetLineStyle(LineStyle value) {
        lineStyle = value;
    }
    public int GetIndex() {
        return index;
    }
    public void SetIndex(int value) {
        index = value;
    }
    public ParentLayout GetParent() {
        return parent;
    }
    public void SetParent(ParentLayout value) {
        parent = value;
    }
    public ColorSpec GetColorSpec() {
        return colorSpec;
    }
    public void SetColorSpec(ColorSpec value) {
        colorSpec = value;
    }
    public int GetLevel() {
        return level;
    }
    public void SetLevel(int value) {
        level = value;
    }
    public override object Clone() {
        return CloneCore();
    }
    public override object CloneCore() {
        FormatSettings2 copy = new FormatSettings2();
        // The new copy is handed to a base method before this class assigns its own fields.
        base.__n192234485eb23c42988f554b(copy);
        copy.scale = scale;
        copy.marginLeft = marginLeft;
        copy.marginTop = marginTop;
        // The payload is copied into a new array, so changing bytes in the copy leaves the
        // original untouched. A null payload stays null in the copy.
        if (payload != null) {
            copy.payload = new byte[payload.Length];
            System.Array.Copy(payload, copy.payload, payload.Length);
        }
        if (brush != null) {
            // The brush reference is shared rather than duplicated, so both objects see changes
            // made through it.
            copy.brush = brush;
        }
        copy.visible = visible;
        copy.lineStyle = lineStyle;
        copy.index = index;
        if (parent != null) {
            // The parent is cloned through its own method and cast back to ParentLayout, while
            // lineStyle and colorSpec are assigned directly.
            copy.parent = (ParentLayout)parent.__n001c53663032c88e4ac617cc();
        }
        copy.colorSpec = colorSpec;
        copy.level = level;
        return copy;
    }
}
