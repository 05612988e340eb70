/// <summary>
/// CSS value kind for colors, marked constant, whose default value is the shared current-color
/// value.
/// </summary>
internal sealed class ColorValueKind : ColorValueBase {
    public override string GetName() {
        return StringTable5.Lookup(-844952300);
    }
    public override ValueKind3 GetKindCode() {
        return ValueKind3.ColorValue;
    }
    public override bool IsConstant() {
        return true;
    }
    public override CssValue GetDefaultValue() {
        return Registry6.Defaults.CurrentColor;
    }
}
