/// <summary>
/// Exposes the float X and Y of PositionElement as two read-write script attributes under a fixed
/// attribute and element name. Getters box the float and wrap it with fazb. Setters convert the
/// unwrapped value to float with Convert.ChangeType.
/// </summary>
internal sealed class PositionAttributeMap : BindingBase<PositionElement> {
    public override string AttributeName {
        get {
            return StringTable.xmn(-74640903);
        }
    }
    public override string ElementName {
        get {
            return StringTable.xmn(-74637474);
        }
    }
    protected override void DefineAttributes(BindingContext<PositionElement>.PropertyBuilder builder) {
        builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, new System.Func<PositionElement, BindingValue>(GetX), new System.Action<PositionElement, BindingValue>(SetX));
        builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, new System.Func<PositionElement, BindingValue>(GetY), new System.Action<PositionElement, BindingValue>(SetY));
    }
    private BindingValue GetX(PositionElement element) {
        return fazb((object)element.X);
    }
    private void SetX(PositionElement element, BindingValue value) {
        // Any IConvertible input is accepted: the double 2.5 and the string "2.5" both give 2.5f,
        // though strings are parsed with the current culture. A null from abdk throws, because
        // float cannot hold null.
        element.X = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
    }
    private BindingValue GetY(PositionElement element) {
        return fazb((object)element.Y);
    }
    private void SetY(PositionElement element, BindingValue value) {
        element.Y = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
    }
}
