/// <summary>
/// Exposes four string properties of ImageElement3 (Src, Type, Width and Height) as read-write
/// script attributes under a fixed attribute and element name. Each getter wraps the current string
/// with fazb. Each setter unwraps the incoming value with abdk and converts it through
/// Convert.ChangeType to string before assigning, so a non-string input is stored in its text form.
/// </summary>
internal sealed class ImageAttributeMap : BindingBase<ImageElement3> {
    public override string AttributeName {
        get {
            return StringTable.xmn(-74627729);
        }
    }
    public override string ElementName {
        get {
            return StringTable.xmn(-74625644);
        }
    }
    protected override void DefineAttributes(BindingContext<ImageElement3>.PropertyBuilder builder) {
        builder.fazh(StringTable.xmn(-74895094), ValueKind.ReadWrite, new System.Func<ImageElement3, BindingValue>(GetSrc), new System.Action<ImageElement3, BindingValue>(SetSrc));
        builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadWrite, new System.Func<ImageElement3, BindingValue>(GetType), new System.Action<ImageElement3, BindingValue>(SetType));
        builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, new System.Func<ImageElement3, BindingValue>(GetWidth), new System.Action<ImageElement3, BindingValue>(SetWidth));
        builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadWrite, new System.Func<ImageElement3, BindingValue>(GetHeight), new System.Action<ImageElement3, BindingValue>(SetHeight));
    }
    private BindingValue GetSrc(ImageElement3 element) {
        return fazb(element.Src);
    }
    private void SetSrc(ImageElement3 element, BindingValue value) {
        element.Src = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    /// <summary>
    /// This method takes an element parameter, so it overloads object.GetType rather than replacing
    /// it.
    /// </summary>
    private BindingValue GetType(ImageElement3 element) {
        return fazb(element.Type);
    }
    private void SetType(ImageElement3 element, BindingValue value) {
        element.Type = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetWidth(ImageElement3 element) {
        return fazb(element.Width);
    }
    private void SetWidth(ImageElement3 element, BindingValue value) {
        // A numeric input such as 40 becomes "40". Convert.ChangeType formats with the current
        // culture, so 12.5 becomes "12,5" where the comma is the decimal separator. A null from
        // abdk gives a null string instead of throwing.
        element.Width = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetHeight(ImageElement3 element) {
        return fazb(element.Height);
    }
    private void SetHeight(ImageElement3 element, BindingValue value) {
        element.Height = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
}
