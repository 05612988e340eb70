/// <summary>
/// A fixed-kind configuration node. Its single child name is FontMatcher2's family name, its label
/// is a decoded constant, and ParentNode returns a new ModuleDescriptor.
/// </summary>
internal sealed class ModuleDescriptor : FixedKindBase
{
    internal override ConfigNode ParentNode()
    {
        return new ModuleDescriptor();
    }

    internal override string[] GetChildNames()
    {
        return new string[1] { FontMatcher2.GetFamilyName() };
    }

    internal static string GetLabel()
    {
        return StringDecoder2.GetString(1580696019);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetLabel();
    }
}
