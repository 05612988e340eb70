/// <summary>
/// Element with no attributes whose tag name is a fixed looked-up string. Clone returns a fresh
/// empty instance.
/// </summary>
internal sealed class EmptyStyleElement : BaseElement2 {
    internal static string GetDefaultName() {
        return StringTable5.Lookup(-844423190);
    }

    internal override ConfigNode2 Clone() {
        return new EmptyStyleElement();
    }

    internal override string GetTagName() {
        return GetDefaultName();
    }

    internal override string[] Attributes() {
        return new string[0];
    }
}
