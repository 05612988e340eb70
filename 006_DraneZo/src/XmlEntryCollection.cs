/// <summary>
/// Builds an XML fragment by string concatenation. Titles, labels and descriptions are XML-escaped
/// before they are written.
/// </summary>
internal sealed class XmlEntryCollection : System.Collections.ObjectModel.Collection<RecordInfo2>
{
    /// <summary>
    /// Builds the output from decoded fragments: an opening pair, then one block per item in
    /// collection order, then a closing fragment. An empty collection still yields the opening pair
    /// and the closing fragment.
    /// </summary>
    public string ToXml()
    {
        System.Text.StringBuilder resourcesDefaultResource = new System.Text.StringBuilder(StringDecoder2.GetString(1580589271));

        resourcesDefaultResource.Append(StringDecoder2.GetString(1580589194));

        foreach (var item in this)
        {
            // Fields appear in a fixed order: title, active flag, label, end ticks, amount, start
            // ticks, description.
            resourcesDefaultResource.Append(StringDecoder2.GetString(1580589831));
            // Title, label and description are written only when not null, so a null field leaves
            // no trace in that item's block.
            if (item.GetTitle() is not null)
            {
                resourcesDefaultResource.Append(StringDecoder2.GetString(1580589870) + System.Security.SecurityElement.Escape(item.GetTitle()) + StringDecoder2.GetString(1580589872));
            }

            // The flag, tick and amount values are always written. They pass through
            // XmlConvert.ToString, which formats them independently of culture, for example true
            // as "true".
            resourcesDefaultResource.Append(StringDecoder2.GetString(1580590037) + System.Xml.XmlConvert.ToString(item.GetIsActive()) + StringDecoder2.GetString(1580590075));
            if (item.GetLabel() is not null)
            {
                resourcesDefaultResource.Append(StringDecoder2.GetString(1580589976) + System.Security.SecurityElement.Escape(item.GetLabel()) + StringDecoder2.GetString(1580589999));
            }

            resourcesDefaultResource.Append(StringDecoder2.GetString(1580590013) + System.Xml.XmlConvert.ToString(item.GetEndTicks()) + StringDecoder2.GetString(1580589643));
            resourcesDefaultResource.Append(StringDecoder2.GetString(1580589648) + System.Xml.XmlConvert.ToString(item.GetAmount()) + StringDecoder2.GetString(1580589667));
            resourcesDefaultResource.Append(StringDecoder2.GetString(1580589581) + System.Xml.XmlConvert.ToString(item.GetStartTicks()) + StringDecoder2.GetString(1580589594));
            if (item.GetDescription() is not null)
            {
                resourcesDefaultResource.Append(StringDecoder2.GetString(1580589602) + System.Security.SecurityElement.Escape(item.GetDescription()) + StringDecoder2.GetString(1580589773));
            }

            // Two fragments close each item's block.
            resourcesDefaultResource.Append(StringDecoder2.GetString(1580589791));
            resourcesDefaultResource.Append(StringDecoder2.GetString(1580589798));
        }

        resourcesDefaultResource.Append(StringDecoder2.GetString(1580589704));

        return resourcesDefaultResource.ToString();
    }
}
