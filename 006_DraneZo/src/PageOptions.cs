/// <summary>
/// Holds an enabled flag and a retry count read from an XML node's attributes, matched by local
/// name case-insensitively. A value that bool.TryParse or int.TryParse rejects is skipped, so the
/// field keeps its current value, false or 0 unless set earlier; if an attribute repeats, the last
/// parsable value wins. For example, a retry-count value of "3" sets 3, while "three" leaves 0.
/// </summary>
internal sealed class PageOptions
{
    private bool enabled;
    private int retryCount;
    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal int GetRetryCount()
    {
        return retryCount;
    }

    internal void SetRetryCount(int value)
    {
        retryCount = value;
    }

    internal static PageOptions FromXml(System.Xml.XmlNode node)
    {
        PageOptions result = new PageOptions();
        ApplyAttributes(node, result);
        return result;
    }

    private static void ApplyAttributes(System.Xml.XmlNode node, PageOptions options)
    {
        foreach (System.Xml.XmlAttribute xmlAttribute in node.Attributes)
        {
            if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580952726), System.StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(xmlAttribute.Value, out bool result))
                {
                    options.SetEnabled(result);
                }
                continue;
            }
            if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580952742), System.StringComparison.OrdinalIgnoreCase)
                && int.TryParse(xmlAttribute.Value, out int result2))
            {
                options.SetRetryCount(result2);
            }
        }
    }
}
