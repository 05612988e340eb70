/// <summary>
/// Node named by a fixed string that both GetName16 and the overridden name method return.
/// ParentNode yields a fresh instance, and the single child name comes from CharacterTable.byvy.
/// </summary>
internal sealed class OperatorNameSource : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new OperatorNameSource();
    }

    internal static string GetName16()
    {
        return "Aspose.Security.PdfPermissionsSecurityHandler";
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetName16();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { CharacterTable.byvy() };
    }
}
