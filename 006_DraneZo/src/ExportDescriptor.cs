/// <summary>
/// A fixed-kind config node. ParentNode returns a new ExportDescriptor, the child names come from
/// two default-name providers, and the class name is the decoded display name.
/// </summary>
internal sealed class ExportDescriptor : FixedKindBase
{
    sealed internal override ConfigNode ParentNode()
    {
        return new ExportDescriptor();
    }

    sealed internal override string[] GetChildNames()
    {
        return new string[] { ResourceNameProvider.GetDefaultName(), TemplateSource.GetDefaultName() };
    }

    internal static string GetDisplayName()
    {
        return StringDecoder2.GetString(1580658821);
    }

    sealed internal override string GetClassName()
    {
        return GetDisplayName();
    }
}
