/*
 * Serializes the item as one XML element whose single attribute holds its description, and clones
 * it as a new item with the same description.
 */
using System.Xml;

internal sealed partial class XmlElementItem : CloneResult, ConfigItemBase, IDescribable
{
    internal override XmlNode ToXmlNode(XmlDocument dom)
    {
        XmlElement elem = dom.CreateElement(StringTable5.Lookup(-844209616), StringTable5.Lookup(-845076254));
        elem.SetAttribute(StringTable5.Lookup(-844749392), GetDescription());
        return elem;
    }

    internal override CloneResult __nacba94ad74e147fdddc62b38()
    {
        return new XmlElementItem(GetDescription());
    }
}
