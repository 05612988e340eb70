/// <summary>
/// Settings node whose GetChildNames lists only CharacterTable's type name; two getters read named
/// items and cast their values to ClipArea, and ParentNode returns a fresh instance.
/// </summary>
internal sealed class ImageElementSettings : ContainerNode2 {
    /// <summary>
    /// The cast throws if the named item's value is not a ClipArea.
    /// </summary>
    public EnumNameParser.ClipArea GetAlignment() {
        EnumNameParser.ClipArea a = (EnumNameParser.ClipArea)FindItem(StringDecoder2.GetString(1580919758)).GetValue();
        return a;
    }

    public EnumNameParser.ClipArea GetOrientation() {
        EnumNameParser.ClipArea a = (EnumNameParser.ClipArea)FindItem(StringDecoder2.GetString(1580664529)).GetValue();
        return a;
    }

    internal override ConfigNode ParentNode() {
        return new ImageElementSettings();
    }

    internal static string DefaultTypeName() {
        return StringDecoder2.GetString(1580919762);
    }

    internal override string GetName() {
        return DefaultTypeName();
    }

    internal override string[] GetChildNames() {
        return new string[]{CharacterTable.GetTypeName()};
    }
}
