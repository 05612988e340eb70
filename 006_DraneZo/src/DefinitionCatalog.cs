/*
 * Loads two embedded XML resources once, into static fields, when the single Instance is created.
 * One becomes a lowercase-keyed table of descriptions and the other a tree of NamedItemGroup,
 * NamedItemList and NamedItemSet objects. Each set receives three arrays of ProviderBase3 entries,
 * one per container element kind, each entry resolved by name against that set. Lookup and
 * GetDefinitions only read the loaded data, so both rely on the constructor having run both
 * loaders.
 */
using System.Collections.Generic;

internal sealed class DefinitionCatalog
{
    private static NamedItemGroup[] groups;
    private static System.Collections.Generic.Dictionary<string, string> descriptions;

    private DefinitionCatalog()
    {
        LoadDescriptions();
        LoadGroups();
    }

    /// <summary>
    /// Initialised with the class, so both resources are parsed before Instance is first used, and
    /// a parse error surfaces as a type initialisation failure.
    /// </summary>
    public static readonly DefinitionCatalog Instance = new DefinitionCatalog();
    
    private void LoadDescriptions()
    {
        descriptions = new System.Collections.Generic.Dictionary<string, string>();

        var resDoc = ResourceReader.ReadSecondResource();
        
        // With XmlResolver set to null, external resources referenced by the document are not
        // fetched while loading.
        var doc = new System.Xml.XmlDocument { XmlResolver = null };
        doc.LoadXml(resDoc);
        
        foreach (System.Xml.XmlElement node in doc.DocumentElement.GetElementsByTagName(StringDecoder2.GetString(1580488331)))
        {
            // Keys are lowercased, and Dictionary.Add throws if two elements carry names that
            // match after lowercasing.
            descriptions.Add(node.GetAttribute(StringDecoder2.GetString(1580671431)).ToLower(), node.GetAttribute(StringDecoder2.GetString(1580488351)));
        }
    }

    /// <summary>
    /// Matches case-insensitively by lowercasing the field, returns an empty string for an unknown
    /// field and throws on a null one.
    /// </summary>
    public string Lookup(string field)
    {
        if (!descriptions.ContainsKey(field.ToLower()))
            return string.Empty;

        return descriptions[field.ToLower()];
    }

    private void LoadGroups()
    {
        var schemaList = new List<NamedItemGroup>();
        var resDoc = ResourceReader.ReadFirstResource();
        
        var doc = new System.Xml.XmlDocument { XmlResolver = null };
        doc.LoadXml(resDoc);
        
        // GetElementsByTagName matches descendants at any depth, not only direct children, and
        // this holds at every level of this walk.
        foreach (System.Xml.XmlElement node in doc.DocumentElement.GetElementsByTagName(StringDecoder2.GetString(1580488365)))
        {
            var prefixList = new List<NamedItemList>();

            foreach (System.Xml.XmlElement listNode in node.GetElementsByTagName(StringDecoder2.GetString(1580488381)))
            {
                var setList = new List<NamedItemSet>();

                foreach (System.Xml.XmlElement prefixNode in listNode.GetElementsByTagName(StringDecoder2.GetString(1580486989)))
                {
                    var sch = new NamedItemSet(prefixNode.GetAttribute(StringDecoder2.GetString(1580487005)), prefixNode.GetAttribute(StringDecoder2.GetString(1580486998)));
                    
                    sch.SetTitle(prefixNode.GetAttribute(StringDecoder2.GetString(1580487018)));

                    var schemaProps = new List<ProviderBase3>();

                    foreach (System.Xml.XmlElement property in prefixNode.GetElementsByTagName(StringDecoder2.GetString(1580487028)))
                    {
                        foreach (System.Xml.XmlElement proper in property.GetElementsByTagName(StringDecoder2.GetString(1580486918)))
                        {
                            // The third argument is true for this container kind and the last one
                            // below, and false for the middle one; each lookup is passed the set
                            // being built.
                            schemaProps.Add(ProviderBase3.FindByNameWithContext(proper.GetAttribute(StringDecoder2.GetString(1580487005)), sch, true));
                        }
                    }

                    sch.SetEntries(schemaProps.ToArray());

                    var seqProps = new List<ProviderBase3>();

                    foreach (System.Xml.XmlElement prop in prefixNode.GetElementsByTagName(StringDecoder2.GetString(1580486934)))
                    {
                        foreach (System.Xml.XmlElement proper in prop.GetElementsByTagName(StringDecoder2.GetString(1580486918)))
                        {
                            seqProps.Add(ProviderBase3.FindByNameWithContext(proper.GetAttribute(StringDecoder2.GetString(1580487005)), sch, false));
                        }
                    }
                    
                    sch.SetAliases(seqProps.ToArray());

                    var bagProps = new List<ProviderBase3>();

                    foreach (System.Xml.XmlElement bagNode in prefixNode.GetElementsByTagName(StringDecoder2.GetString(1580486951)))
                    {
                        foreach (System.Xml.XmlElement bagDef in bagNode.GetElementsByTagName(StringDecoder2.GetString(1580486918)))
                        {
                            bagProps.Add(ProviderBase3.FindByNameWithContext(bagDef.GetAttribute(StringDecoder2.GetString(1580487005)), sch, true));
                        }
                    }
                    
                    sch.SetExtras(bagProps.ToArray());

                    setList.Add(sch);
                }

                // Each list is built from the sets collected under it, and each group from its
                // lists, using the same name and title attributes.
                var list = new NamedItemList(listNode.GetAttribute(StringDecoder2.GetString(1580487005)), setList.ToArray());
                list.SetTitle(listNode.GetAttribute(StringDecoder2.GetString(1580487018)));

                prefixList.Add(list);
            }
            
            var schema = new NamedItemGroup(node.GetAttribute(StringDecoder2.GetString(1580487005)), prefixList.ToArray());
            schema.SetTitle(node.GetAttribute(StringDecoder2.GetString(1580487018)));

            schemaList.Add(schema);
        }

        groups = schemaList.ToArray();
    }

    /// <summary>
    /// Returns the shared array itself rather than a copy.
    /// </summary>
    internal System.Collections.Generic.IList<NamedItemGroup> GetDefinitions()
    {
        return groups;
    }
}
