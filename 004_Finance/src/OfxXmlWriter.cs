/*
 * Writes a color-settings XML fragment. It builds a fixed template from string-table entries,
 * parses it into the document field, rewrites one nested element with the session's color options
 * and writes the document's inner XML raw. The attribute and element helpers rely on the document
 * field, so they work only after WriteTo has parsed the template. The first four color options are
 * written in swapped pairs and the rest in order.
 */
using System.Text;
using System.Xml;

internal sealed class OfxXmlWriter
{
    private ManifestBuilder builder;
    private DocumentSession session;
    private XmlDocument document;
    private string namespaceUri = StringTable2.fmp(1901527505);

    internal OfxXmlWriter(ManifestBuilder builder)
    {
        this.builder = builder;
        session = builder.model;
    }

    internal void WriteTo(XmlTextWriter writer)
    {
        string xml = BuildXml();
        // This assignment is what SetAttribute and AppendElement use to create nodes.
        document = XmlHelper.ParseXml(xml);
        UpdateColors();
        // WriteRaw emits the markup as-is without re-escaping; Flush pushes it out immediately.
        writer.WriteRaw(XmlHelper.GetInnerXml(document));
        writer.Flush();
    }

    private string BuildXml()
    {
        // An initial capacity of 8000 characters limits regrowth while the template is appended.
        StringBuilder text = new StringBuilder(8000);
        string first = StringTable2.fmp(1901527533);
        string second = StringTable2.fmp(1901527426);
        string third = StringTable2.fmp(1901527477);
        string fourth = StringTable2.fmp(1901527486);
        text.Append(StringTable2.fmp(1901527471));
        text.Append(StringTable2.fmp(1901527404));
        text.Append(StringTable2.fmp(1901527280));
        // The same four values are spliced into the template here and again below.
        text.Append(string.Concat(StringTable2.fmp(1901531003), first, StringTable2.fmp(1901530880), second, StringTable2.fmp(1901530922), third, StringTable2.fmp(1901530868), fourth, StringTable2.fmp(1901530782)));
        text.Append(StringTable2.fmp(1901530760));
        text.Append(StringTable2.fmp(1901530691));
        text.Append(StringTable2.fmp(1901530260));
        text.Append(string.Concat(StringTable2.fmp(1901531003), first, StringTable2.fmp(1901530880), second, StringTable2.fmp(1901530922), third, StringTable2.fmp(1901530868), fourth, StringTable2.fmp(1901530782)));
        text.Append(StringTable2.fmp(1901530053));
        text.Append(StringTable2.fmp(1901529804));
        text.Append(StringTable2.fmp(1901529280));
        text.Append(StringTable2.fmp(1901541241));
        text.Append(StringTable2.fmp(1901540776));
        text.Append(StringTable2.fmp(1901540409));
        text.Append(StringTable2.fmp(1901540130));
        return text.ToString();
    }

    private void UpdateColors()
    {
        // If the outer section is absent, the template is written unchanged.
        XmlElement section = NumberFormatter.eex(document.DocumentElement, StringTable2.fmp(1901540053));
        if (section != null)
        {
            // The inner element is assumed present once the section exists; RemoveAll clears both
            // its attributes and its children before the rewrite.
            XmlElement target = NumberFormatter.eex(section, StringTable2.fmp(1901540041));
            target.RemoveAll();
            WriteColors(target);
        }
    }

    private void WriteColors(XmlElement parent)
    {
        SetAttribute(parent, StringTable2.fmp(1901547051), session.preferences.dum);
        ColorOption[] options = session.preferences.dun;
        // The order is 1, 0, 3, 2, then 4 onward, so six options write as 1, 0, 3, 2, 4, 5. Fewer
        // than four options throws IndexOutOfRangeException.
        WriteColor(parent, options[1]);
        WriteColor(parent, options[0]);
        WriteColor(parent, options[3]);
        WriteColor(parent, options[2]);
        for (int count = options.Length, i = 4; i < count; i++)
        {
            WriteColor(parent, options[i]);
        }
    }

    private void WriteColor(XmlElement parent, ColorOption option)
    {
        XmlElement element = AppendElement(parent, StringTable2.fmp(1901540089), option.caption, namespaceUri);
        // An automatic option with a tooltip gets a child carrying both tooltip and color and then
        // returns. Non-automatic options, and automatic ones without a tooltip, get a different
        // child with the color only.
        if (option.IsAuto() && option.tooltip != null)
        {
            XmlElement autoElement = AppendElement(element, StringTable2.fmp(1901540089), StringTable2.fmp(1901540065), namespaceUri);
            SetAttribute(autoElement, StringTable2.fmp(1901528481), option.tooltip);
            SetAttribute(autoElement, StringTable2.fmp(1901540076), NumberFormatter.eex(option.Color()));
            return;
        }
        XmlElement colorElement = AppendElement(element, StringTable2.fmp(1901540089), StringTable2.fmp(1901539994), namespaceUri);
        SetAttribute(colorElement, StringTable2.fmp(1901528481), NumberFormatter.eex(option.Color()));
    }

    private void SetAttribute(XmlElement element, string name, string value)
    {
        // The attribute has no namespace and is created by the parsed document, so it can be
        // appended to that document's elements.
        XmlAttribute attribute = document.CreateAttribute(name);
        attribute.Value = value;
        element.Attributes.Append(attribute);
    }

    private XmlElement AppendElement(XmlElement parent, string prefix, string localName, string namespaceURI)
    {
        XmlElement element = document.CreateElement(prefix, localName, namespaceURI);
        parent.AppendChild(element);
        return element;
    }
}
