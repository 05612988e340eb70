/// <summary>
/// Config node named by the static GetTitle, with one child name from BoolFlagOption.BuildName.
/// ParentNode returns a fresh instance on each call.
/// </summary>
internal sealed class DefaultDescriptor4 : ContainerNode2
{
    internal override ConfigNode ParentNode() { return new DefaultDescriptor4(); }

    internal static string GetTitle() { return StringDecoder2.GetString(1580922643); }
    internal override string GetName() { return DefaultDescriptor4.GetTitle(); }
    internal override string[] GetChildNames() { return new string[] { BoolFlagOption.BuildName() }; }
}
