/// <summary>
/// Represents a CSS rect value with four primitive sides, and passes 26 to the base constructor.
/// The sides are assigned once in the constructor through private setters, so the value is fixed
/// after construction. CSSText joins the four sides' texts between fixed strings from
/// StringDecoder2, and assigning CSSText throws through ThrowHelper. GetRectValue wraps the same
/// sides in a Rect2, and equality checks the value type and then every side.
/// </summary>
internal sealed class RectValue : NotSupportedWriter {
    private CssPrimitiveValue top;
    private CssPrimitiveValue right;
    private CssPrimitiveValue bottom;
    private CssPrimitiveValue left;
    /// <summary>
    /// The arguments are stored as given, without null checks.
    /// </summary>
    internal RectValue(CssPrimitiveValue top, CssPrimitiveValue right, CssPrimitiveValue bottom, CssPrimitiveValue left) : base(26) {
        SetTop(top);
        SetRight(right);
        SetBottom(bottom);
        SetLeft(left);
    }
    internal CssPrimitiveValue GetTop() {
        return top;
    }
    private void SetTop(CssPrimitiveValue value) {
        top = value;
    }
    internal CssPrimitiveValue GetRight() {
        return right;
    }
    private void SetRight(CssPrimitiveValue value) {
        right = value;
    }
    internal CssPrimitiveValue GetBottom() {
        return bottom;
    }
    private void SetBottom(CssPrimitiveValue value) {
        bottom = value;
    }
    internal CssPrimitiveValue GetLeft() {
        return left;
    }
    private void SetLeft(CssPrimitiveValue value) {
        left = value;
    }
    public override string CSSText {
        get {
            // Nine parts: an opening string, then the sides in the order top, right, bottom, left
            // with the same separator between each pair, then a closing string.
            string[] parts = new string[9];
            parts[0] = StringDecoder2.GetString(1580381861);
            // A null side throws NullReferenceException here, because its CSSText is read
            // directly.
            parts[1] = GetTop().CSSText;
            parts[2] = StringDecoder2.GetString(1580704150);
            parts[3] = GetRight().CSSText;
            parts[4] = StringDecoder2.GetString(1580704150);
            parts[5] = GetBottom().CSSText;
            parts[6] = StringDecoder2.GetString(1580704150);
            parts[7] = GetLeft().CSSText;
            parts[8] = StringDecoder2.GetString(1580704161);
            return string.Concat(parts);
        }
        set {
            ThrowHelper.ThrowError15();
        }
    }
    public override Rect2 GetRectValue() {
        return new Rect2(GetTop(), GetRight(), GetBottom(), GetLeft());
    }
    /// <summary>
    /// Returns false for null or a non-rect, true for the same object, and otherwise requires
    /// matching CSSValueType and Equals on every side. Sides are compared top, left, right, bottom,
    /// stopping at the first mismatch.
    /// </summary>
    protected override bool IsEqualTo(CssValue3 other) {
        RectValue rect = other as RectValue;
        if ((object)rect == null) {
            return false;
        }
        if ((object)this == (object)rect) {
            return true;
        }
        if (CSSValueType.Equals(rect.CSSValueType)) {
            if (GetTop().Equals((object)rect.GetTop()) && GetLeft().Equals((object)rect.GetLeft()) && GetRight().Equals((object)rect.GetRight())) {
                return GetBottom().Equals((object)rect.GetBottom());
            }
        }
        return false;
    }
}
