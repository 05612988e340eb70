/// <summary>
/// Template node whose name is a fixed decoded string and which has no child names; ParentNode
/// returns a new DefaultTemplate.
/// </summary>
internal sealed class DefaultTemplate : ContainerNode2
{
    internal static string GetDefaultText()
    {
        return StringDecoder2.GetString(1580918425);
    }

    internal override ConfigNode ParentNode()
    {
        return new DefaultTemplate();
    }

    internal override string GetTemplateName()
    {
        return GetDefaultText();
    }

    internal override string[] GetChildNames()
    {
        return new string[] {};
    }
}
