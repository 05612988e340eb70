/// <summary>
/// Reads a content-type property schema from XML into a ContentTypePropertyCollection.
/// ReadContentTypes walks the top-level children. A child whose target attribute equals one table
/// string lists namespaces, and children whose target is in that list become property groups.
/// Children matching another table string have their XML appended to RawSchemas. Each group child
/// becomes a property whose attributes, value type, choices and complex-type XML are read by the
/// nested methods, and the largest index seen is stored on the collection once reading ends.
/// </summary>
internal sealed class ContentTypeReader
{
    private Aspose.Cells.Properties.ContentTypePropertyCollection properties;
    /// <summary>
    /// Largest Index read by ReadPropertyAttributes. It starts at 0, so negative indexes never
    /// lower it, and it is copied to the collection only after the whole walk.
    /// </summary>
    private int maxIndex;
    internal ContentTypeReader(Aspose.Cells.Properties.ContentTypePropertyCollection collection)
    {
        properties = collection;
    }
    internal void ReadContentTypes(XmlTokenReader reader)
    {
        // Stays null until the namespace list is read, so a group that appears before that list is
        // not recognised and is skipped.
        System.Collections.Hashtable namespaces = null;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301152146))
            {
                string target = reader.GetAttributeValue(StringTable.GetString(-301135420), null);
                if (target == StringTable.GetString(-301124192))
                {
                    // ReadNamespaces reads the list's children itself, so the loop continues
                    // without calling SkipElementContent.
                    namespaces = ReadNamespaces(reader);
                    continue;
                }
                if (namespaces != null && namespaces[target] != null)
                {
                    ReadPropertyGroup(reader, target);
                    continue;
                }
                if (target == StringTable.GetString(-301135131))
                {
                    if (properties.RawSchemas == null)
                    {
                        properties.RawSchemas = new System.Collections.Generic.List<string>();
                    }
                    // The element's full XML is appended, and then the element is skipped like any
                    // other.
                    properties.RawSchemas.Add(reader.ToXmlString());
                }
            }
            reader.SkipElementContent();
        }
        properties.MaxIndex = maxIndex;
    }
    private System.Collections.Hashtable ReadNamespaces(XmlTokenReader reader)
    {
        System.Collections.Hashtable namespaces = new System.Collections.Hashtable();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301152167))
            {
                string namespaceName = reader.GetAttributeValue(StringTable.GetString(-301134160), null);
                // The name serves as both key and value; a missing attribute gives a null key,
                // which Hashtable rejects with ArgumentNullException.
                namespaces[namespaceName] = namespaceName;
                // Overwritten for each entry, so the collection keeps the last namespace listed.
                properties.Namespace = namespaceName;
            }
            reader.SkipElementContent();
        }
        return namespaces;
    }
    internal void ReadPropertyValue(XmlTokenReader reader, Aspose.Cells.Properties.ContentTypeProperty property)
    {
        // An empty element has no children, so it is skipped without entering the loop.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301152172))
            {
                // ReadPropertyItems consumes this child's content, so no skip follows in this
                // branch.
                property.ValueType = reader.GetAttributeValue(StringTable.GetString(-301133938), null);
                ReadPropertyItems(reader, property);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
    internal void ReadPropertyItems(XmlTokenReader reader, Aspose.Cells.Properties.ContentTypeProperty property)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301151814))
            {
                string item = reader.GetAttributeValue(StringTable.GetString(-301358120), null);
                // Choices are added in document order.
                property.Choices.Add(item);
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
    internal void ReadPropertyAttributes(XmlTokenReader reader, Aspose.Cells.Properties.ContentTypeProperty property)
    {
        // Known attribute names fill named properties, and the loop moves the reader across every
        // attribute of the element.
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attributeName = reader.GetQualifiedName();
                if (attributeName == StringTable.GetString(-301357850))
                {
                    property.Name = reader.ReadValueString();
                }
                else if (attributeName == StringTable.GetString(-301273720))
                {
                    // Each index read also raises maxIndex when it is the largest so far.
                    property.Index = reader.ReadValueInt(1);
                    if (property.Index > maxIndex)
                    {
                        maxIndex = property.Index;
                    }
                }
                else if (attributeName == StringTable.GetString(-301154591))
                {
                    property.DisplayName = reader.ReadValueString();
                }
                else if (attributeName == StringTable.GetString(-301151832))
                {
                    property.InternalName = reader.ReadValueString();
                }
                else if (attributeName == StringTable.GetString(-301424820))
                {
                    property.TypeName = reader.ReadValueString();
                }
                else if (attributeName == StringTable.GetString(-301237466))
                {
                    property.Group = reader.ReadValueString();
                }
                else if (attributeName == StringTable.GetString(-301134272))
                {
                    property.IsNillable = reader.ReadValueBool(false);
                }
                else
                {
                    // Unrecognized attributes are stored under their qualified name, so they keep
                    // their value.
                    property.GetExtraAttributes().Add(attributeName, reader.ReadValueString());
                }
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // A value child is read by ReadPropertyValue, and the other recognised child has its
            // inner XML kept whole in ComplexTypeXml; all other children are skipped.
            if (reader.GetQualifiedName() == StringTable.GetString(-301151843))
            {
                ReadPropertyValue(reader, property);
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301281795))
            {
                property.ComplexTypeXml = reader.ReadInnerXml();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
    internal void ReadPropertyGroup(XmlTokenReader reader, string schemaName)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301282235))
            {
                // The same name attribute is read again by ReadPropertyAttributes, which stores it
                // in Name.
                string propertyName = reader.GetAttributeValue(StringTable.GetString(-301357850), null);
                // Add returns the slot index. A null entry there means no property to fill, so the
                // element is skipped.
                int index = properties.Add(propertyName, null);
                Aspose.Cells.Properties.ContentTypeProperty property = properties[index];
                if (property != null)
                {
                    // SchemaName is the group's target, which matched a listed namespace.
                    property.SchemaName = schemaName;
                    ReadPropertyAttributes(reader, property);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }
}
