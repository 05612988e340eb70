/// <summary>
/// Value key holding a position and a list of extra objects, compared by content. Equals accepts
/// only another CompositeKey2 and compares Position, then Extras, through
/// ReflectionHelper2.IsEqualValue. GetHashCode and Describe pass the same two values, in that
/// order, to BaseConverter helpers, and Describe adds the label that __n47adfeac4d6adc477d076756
/// also returns.
/// </summary>
internal sealed class CompositeKey2 : ConditionFactory {
    public readonly int Position;
    public readonly ElementList3<object> Extras;
    public CompositeKey2(int position, ElementList3<object> extras) : base(2) {
        Position = position;
        Extras = extras;
    }
    public override ElementList3<object> __n5c0a8096efc4b7ac23ffea8b() {
        return new ElementList3<object>(new object[] { Position, Extras });
    }
    public override string __n47adfeac4d6adc477d076756() {
        return StringTable5.Lookup(-843910916);
    }
    public override int GetHashCode() {
        return BaseConverter.aghh(2, new object[] { Position, Extras });
    }
    public override bool Equals(object obj) {
        if (object.ReferenceEquals(this, obj)) {
            return true;
        }
        CompositeKey2 other = obj as CompositeKey2;
        if (other == null) {
            return false;
        }
        if (!ReflectionHelper2.IsEqualValue<object>(Position, other.Position)) {
            return false;
        }
        if (!ReflectionHelper2.IsEqualValue<object>(Extras, other.Extras)) {
            return false;
        }
        return true;
    }
    public override string Describe() {
        return BaseConverter.aghg(StringTable5.Lookup(-843910916), new object[] { Position, Extras });
    }
}
