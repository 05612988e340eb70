/// <summary>
/// Reads an XML node's children through an XmlChildMatcher built from four names supplied by other
/// types, then lets the base class handle the same node. ParentNode yields a new XmlNodeSerializer,
/// the element name is a fixed decoded string, and GetChildNames gives one name from
/// CharacterTable.
/// </summary>
internal sealed class XmlNodeSerializer : ContainerNode2
{
    internal override void __n4deed728285d7e8fddd012cd( XmlContext docTemplate, System.Xml.XmlNode xmlItem )
    {
        XmlChildMatcher section = new XmlChildMatcher( new string[] { KeyedCloneable.KeyText(), CatalogEntry.GetStaticTypeName(), SecondaryDescriptor.DefaultName(), Descriptor2.DefaultName() }, this );
        section.ReadChildren( docTemplate, xmlItem, this );
        base.__n4deed728285d7e8fddd012cd( docTemplate, xmlItem );
    }

    internal override ConfigNode ParentNode()
    {
        return ( new XmlNodeSerializer() );
    }

    internal static string GetElementName()
    {
        return StringDecoder2.GetString(1580435941);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetElementName();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { CharacterTable.byvy() };
    }

}
