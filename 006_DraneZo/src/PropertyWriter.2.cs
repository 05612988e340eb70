/*
 * Sorts a source's property items into core and custom tables according to their values, then
 * writes both tables into a new XML part that is appended to the same source. Core entries are
 * keyed by local name and custom ones by qualified name, and a repeated key keeps the last value
 * seen.
 */
using System.Collections.Generic;

internal static class PropertyWriter
{
    public static void WriteProperties(PropertySource source, bool indent)
    {
        KeyedTable<string> coreProperties = new KeyedTable<string>();
        KeyedTable<string> customProperties = new KeyedTable<string>();
        foreach (PropertyItem item in source.GetItems())
        {
            string value = item.GetValue();
            // Items whose value equals this one string are left out of both tables.
            if (value == StringTable.GetString(-1036685608))
                continue;

            // An item is core when its value equals one of eight strings. Core items are keyed by
            // local name, and all others are keyed by qualified name.
            bool isCore = value == StringTable.GetString(-1036695875)
                          || value == StringTable.GetString(-1036697250)
                          || value == StringTable.GetString(-1036697266)
                          || value == StringTable.GetString(-1036695891)
                          || value == StringTable.GetString(-1036685379)
                          || value == StringTable.GetString(-1036685407)
                          || value == StringTable.GetString(-1036685425)
                          || value == StringTable.GetString(-1036681347);

            if (isCore)
            {
                // A repeated key overwrites the earlier entry, so the last item with that name
                // wins. Add is reached only for a key not yet present.
                if (coreProperties.ContainsKey(item.GetLocalName()))
                    coreProperties[item.GetLocalName()] = item.GetValue();
                else
                    coreProperties.Add(item.GetLocalName(), item.GetValue());
            }
            else
            {
                if (customProperties.ContainsKey(item.GetQualifiedName()))
                    customProperties[item.GetQualifiedName()] = item.GetValue();
                else
                    customProperties.Add(item.GetQualifiedName(), item.GetValue());
            }
        }

        // The output part has an empty value and joins the same item collection it was built from.
        // The XML is written into its stream.
        PropertyItem part = new PropertyItem(StringTable.GetString(-1036687028), string.Empty);
        source.GetItems().Add(part);
        XmlPartWriter writer = new XmlPartWriter(part.GetStream(), indent);
        writer.WriteStartRoot(StringTable.GetString(-1036687001));
        writer.WriteAttribute(StringTable.GetString(-1036686989), StringTable.GetString(-1036686977));
        // Core entries come first, then two fixed core entries, then the custom ones, each group
        // in its table's enumeration order.
        foreach (KeyValuePair<string, string> property in coreProperties)
            WriteCoreProperty(property.Key, property.Value, writer);
        // The value here is the same string used above to skip items, so this entry appears even
        // though items carrying that value were dropped.
        WriteCoreProperty(StringTable.GetString(-1036686910), StringTable.GetString(-1036685608), writer);
        WriteCoreProperty(StringTable.GetString(-1036686899), StringTable.GetString(-1036686889), writer);
        foreach (KeyValuePair<string, string> property in customProperties)
            WriteCustomProperty(property.Key, property.Value, writer);
        writer.WriteEndRoot();
    }

    /// <summary>
    /// Core and custom entries differ only in their element name and in the attribute that holds
    /// the name. Both put the value under the same attribute.
    /// </summary>
    private static void WriteCoreProperty(string name, string value, XmlPartWriter writer)
    {
        writer.WriteStartElement(StringTable.GetString(-1036686867));
        writer.WriteAttribute(StringTable.GetString(-1036686853), name);
        writer.WriteAttribute(StringTable.GetString(-1036686965), value);
        writer.WriteEndElement();
    }

    private static void WriteCustomProperty(string name, string value, XmlPartWriter writer)
    {
        writer.WriteStartElement(StringTable.GetString(-1036686947));
        writer.WriteAttribute(StringTable.GetString(-1036686932), name);
        writer.WriteAttribute(StringTable.GetString(-1036686965), value);
        writer.WriteEndElement();
    }
}
