/// <summary>
/// A config node whose readers look up items by keys from StringTable5 and cast each item's fpeg
/// value to a corner style or a float. CloneTyped returns a new empty instance, and two other
/// providers' names are declared as its dependencies.
/// </summary>
internal sealed class ValueProvider2 : BaseElement2 {
    public ValueParser.BoxCornerStyle ReadHandle() {
        ValueParser.BoxCornerStyle result = (ValueParser.BoxCornerStyle) FindItem(StringTable5.Lookup(-844424952)).fpeg();
        return result;
    }

    public float ReadScale() {
        float result = (float) FindItem(StringTable5.Lookup(-844991379)).fpeg();
        return result;
    }

    internal override ConfigNode2 CloneTyped() {
        return new ValueProvider2();
    }

    internal static string GetKeyName() {
        return StringTable5.Lookup(-844424915);
    }

    internal override string __n16eab3381e3b27ffdec9deab() {
        return GetKeyName();
    }

    internal override string[] GetDependencies() {
        return new string[] {NameProvider6.gbfd(), KeyProvider2.goky()};
    }
}
