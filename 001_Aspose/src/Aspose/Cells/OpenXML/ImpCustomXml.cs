/*
 * Turns the custom XML parts of a workbook into content type properties. ImpCustomXmlItem first
 * collects the raw parts, either from an "MsoDataStore" storage in a compound file or from parts
 * already on the workbook. Read then finds the content type schema part and the properties part by
 * their root element. ImpCustomXmlContentType parses the schema into the workbook's
 * ContentTypePropertyCollection, and the property values are then read from the properties part or
 * from the custom document properties. Both classes fill the same collection. The schema has to be
 * read before values are matched to properties by name.
 */
using Aspose.Cells.Markup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells.Properties;
using Aspose.Cells.Xml;
using Aspose.Cells.Internal.Porting;
using Aspose.Ss;

namespace Aspose.Cells.OpenXML
{
    internal class ImpCustomXmlContentType
    {
        /// <summary>
        /// Collection being filled. The constructor sets it and Read writes to it.
        /// </summary>
        ContentTypePropertyCollection _ctps = null;
        /// <summary>
        /// Highest "index" attribute seen on any schema element. Read copies it to the collection's
        /// MaxIndex when it finishes.
        /// </summary>
        int maxIndex = 0;

        internal ImpCustomXmlContentType(ContentTypePropertyCollection _ctps)
        {
            this._ctps = _ctps;
        }

        /// <summary>
        /// Walks the top-level schema elements in document order. The metadata-properties schema
        /// supplies the imported namespaces, and a later schema is parsed as custom properties only
        /// if its targetNamespace is one of them. A custom schema that appears before the metadata
        /// schema is skipped, because the map is still null at that point.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            System.Collections.Hashtable nameSpaceMaps = null;

            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "schema")
                {
                    string ns = rdr.GetAttribute("targetNamespace", null);
                    if (ns == "http://schemas.microsoft.com/office/2006/metadata/properties")
                    {
                        // The read helpers consume the whole element, so "continue" bypasses the
                        // Skip below. Calling Skip again would jump past the next sibling.
                        nameSpaceMaps = ReadMetadata(rdr);
                        continue;
                    }
                    else if (nameSpaceMaps != null && nameSpaceMaps[ns] != null)
                    {
                        ReadCustomSchema(rdr, ns);
                        continue;
                    }
                    else if (ns == "http://schemas.microsoft.com/office/infopath/2007/PartnerControls")
                    {
                        if (_ctps._kept == null)
                        {
                            _ctps._kept = new System.Collections.Generic.List<string>();
                        }
                        // The PartnerControls schema is not parsed. Its full outer XML is kept in
                        // _kept, with one string per schema element.
                        _ctps._kept.Add(rdr.ReadOuterXml());
                        continue;
                    }
                }
                rdr.Skip();
            }
            _ctps.MaxIndex = maxIndex;
        }

        /// <summary>
        /// Returns a map whose keys and values are both the import namespaces. Every import
        /// overwrites DefaultNameSpace, so the last import wins.
        /// </summary>
        private System.Collections.Hashtable ReadMetadata(XmlTextReader rdr)
        {
            System.Collections.Hashtable maps = new System.Collections.Hashtable();
            rdr.Read();
            while (rdr.MoveToNextElement())
            {
                if (rdr.LocalName == "import")
                {
                    string ns = rdr.GetAttribute("namespace", null);
                    maps[ns] = ns;
                    this._ctps.DefaultNameSpace = ns;
                }
                rdr.Skip();
            }
            return maps;
        }
        /// <summary>
        /// Reads a simpleType element. The restriction's "base" attribute is stored, and then its
        /// enumeration children are read.
        /// </summary>
        internal void ReadSimpleType(XmlTextReader rdr, ContentTypeProperty property)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "restriction")
                    {
                        property.m_base = rdr.GetAttribute("base", null);
                        ReadEnum(rdr, property);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Appends each enumeration "value" to m_enumlist in document order. Duplicates are kept.
        /// </summary>
        internal void ReadEnum(XmlTextReader rdr, ContentTypeProperty property)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "enumeration")
                    {
                        string val = rdr.GetAttribute("value", null);
                        property.m_enumlist.Add(val);
                        rdr.Skip();
                    }
                    else
                    {
                        rdr.Skip();
                    }

                }
            }
        }
        /// <summary>
        /// Fills a property from the attributes of a schema element, then from its children.
        /// Unrecognised attributes go into OtherProperties under their qualified name. For example,
        /// "ma:readOnly" is later checked by ReadProperties.
        /// </summary>
        internal void ReadElement(XmlTextReader rdr, ContentTypeProperty property)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            property.Name = rdr.GetStringValue();
                            break;
                        case "index":
                            property.Index = rdr.GetIntValue(1);
                            // Keeps the running maximum. For indexes 3, 7 and 5, maxIndex ends as
                            // 7.
                            if (property.Index > maxIndex)
                            {
                                maxIndex = property.Index;
                            }
                            break;
                        case "displayName":
                            property.DisplayName = rdr.GetStringValue();
                            break;
                        case "internalName":
                            property.internalName = rdr.GetStringValue();
                            break;
                        case "format":
                            property.m_format = rdr.GetStringValue();
                            break;
                        case "default":
                            property.DefaultValue = rdr.GetStringValue();
                            break;
                        case "nillable":
                            property.m_isNillable = rdr.GetBooleanValue(false);
                            break;
                        default:
                            property.OtherProperties.Add(rdr.Name, rdr.GetStringValue());
                            break;
                    }
                }
                // Moves the reader from the last attribute back to the element. Without this,
                // IsEmptyElement and Read below would act on the attribute.
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "simpleType")
                    {
                        ReadSimpleType(rdr, property);
                    }
                    else if (rdr.LocalName == "complexType")
                    {
                        // A complexType is not parsed. Its inner XML is kept as it is in m_keep.
                        property.m_keep = rdr.ReadInnerXml();
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }
        /// <summary>
        /// Adds one property for each "element" child, using its "name" attribute. The properties
        /// are tagged with the schema's target namespace. If the indexer returns null for the index
        /// that Add gives back, the element is skipped.
        /// </summary>
        internal void ReadCustomSchema(XmlTextReader rdr, string targetNameSpace)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "element")
                    {
                        string name = rdr.GetAttribute("name", null);
                        int index = _ctps.Add(name, null);
                        ContentTypeProperty property = _ctps[index];
                        if (property != null)
                        {
                            property.m_ns = targetNameSpace;
                            this.ReadElement(rdr, property);
                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }
    }

    internal class ImpCustomXmlItem
    {
        [CXXRawPointerMember]
        private Workbook workbook = null;
        /// <summary>
        /// Maps the namespace found on each documentManagement child to its property.
        /// </summary>
        private Hashtable nameSpaceMaps = new Hashtable();
        internal ImpCustomXmlItem(Workbook workbook)
        {
            this.workbook = workbook;
        }
        /// <summary>
        /// Each sub-storage of "MsoDataStore" becomes one CustomXmlPart. Its "item" stream gives
        /// the data and its "Properties" stream gives the schema data. Either one stays unset if
        /// its stream is absent. The storage is removed from the root after it has been copied.
        /// </summary>
        internal void ReadCustomXml(FileSystem fs)
        {
            string strName = "MsoDataStore";
            if (fs != null && fs.Root.ContainsKey(strName))
            {
                MemoryStorage dir = (MemoryStorage)fs.Root[strName];
                foreach (var obj in dir.Values)
                {
                    MemoryStorage msdirectory = obj as MemoryStorage;
                    if (msdirectory == null)
                        continue;
                    CustomXmlPart part = new CustomXmlPart();

                    System.IO.MemoryStream msstm = (System.IO.MemoryStream)msdirectory["item"];

                    if (msstm != null)
                    {
                        part.m_Data = msstm.ToArray();
                    }
                    msstm = (System.IO.MemoryStream)msdirectory["Properties"];
                    if (msstm != null)
                    {
                        part.m_SchemaData = msstm.ToArray();
                    }
                    workbook.m_CustomXmlParts.Add(part);
                }
                fs.Root.Remove(strName);
            }

        }
        /// <summary>
        /// Looks at the root element of every part. The schema and the properties are read only if
        /// a contentTypeSchema part exists.
        /// </summary>
        internal void Read()
        {
            CustomXmlPartCollection parts = workbook.m_CustomXmlParts;
            if (parts == null || parts.Count == 0)
            {
                return;
            }
            XmlTextReader rdrSchema = null;
            XmlTextReader rdrProps = null;
            // flags[i] marks part i as content-type related, so it can be removed once a schema is
            // found.
            bool[] flags = new bool[parts.Count];

            // find content type schema
            for (int i = parts.Count - 1; i >= 0; i--)
            {
                XmlTextReader rdr = new XmlTextReader(new System.IO.MemoryStream(parts[i].Data));
                rdr.IsDecodedMSChar = true;
                this.DoPrepare(rdr);
                switch (rdr.LocalName)
                {
                    case "contentTypeSchema":
                        rdrSchema = rdr;
                        break;
                    case "FormTemplates":
                        break;
                    case "properties":
                        rdrProps = rdr;
                        break;
                    default:
                        // Any other root leaves the part unflagged, so it stays in the collection.
                        continue;
                }
                flags[i] = true;
            }
            if (rdrSchema != null)
            {
                // Parts are removed from the end first, so the indexes of the parts still to be
                // checked do not change.
                for (int i = parts.Count - 1; i >= 0; i--)
                {
                    if (flags[i])
                    {
                        parts.RemoveAt(i);
                    }
                }

                ReadContentTypeSchema(rdrSchema);

                if (rdrProps == null)
                {
                    // Without a properties part, values come from matching custom document
                    // properties instead.
                    ReadProperties(workbook.CustomDocumentProperties);
                }
                else
                {
                    ReadProperties(rdrProps);
                }
            }


            // An emptied collection is replaced by null.
            if (parts.Count == 0)
            {
                workbook.m_CustomXmlParts = null;
            }
        }

        internal void ReadContentTypeSchema(XmlTextReader rdr)
        {
            ImpCustomXmlContentType impProperty = new ImpCustomXmlContentType(workbook.m_ContentTypeProperties);
            impProperty.Read(rdr);
        }

        /// <summary>
        /// Matches each content type property to a custom document property with the same name. A
        /// value is copied in only when the property has a restriction base, has no value yet, and
        /// the text is not empty. The matched document property is then removed unless the
        /// property's OtherProperties has "ma:readOnly" set to "true". In that case it stays in
        /// both places.
        /// </summary>
        private void ReadProperties(CustomDocumentPropertyCollection properties)
        {
            foreach (ContentTypeProperty cp in workbook.m_ContentTypeProperties)
            {
                DocumentProperty prop = properties[cp.Name];
                if (prop != null)
                {
                    if (cp.m_base != null)
                    {
                        if (cp.m_value == null)
                        {
                            string val = prop.ToString();
                            if (!string.IsNullOrEmpty(val))
                            {
                                cp.Value = val;
                            }
                        }
                    }

                    if (cp.m_OtherProperties == null || (string)cp.m_OtherProperties["ma:readOnly"] != "true")
                    {
                        properties.Remove(prop.Name);
                    }
                }
            }
        }
        /// <summary>
        /// Only "documentManagement" children of the root are read, and all other children are
        /// skipped.
        /// </summary>
        internal void ReadProperties(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    switch (rdr.LocalName)
                    {
                        case "documentManagement":
                            ReadDocumentManagement(rdr, workbook.m_ContentTypeProperties);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Each child element's local name selects an existing property in the collection. Its
        /// "xmlns" attribute becomes the property's namespace. A non-empty namespace is recorded
        /// and also becomes the collection's default namespace, with the last one winning. The
        /// value is the element's raw inner XML, so nested markup is kept as text.
        /// </summary>
        internal void ReadDocumentManagement(XmlTextReader rdr, ContentTypePropertyCollection _ctps)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    ContentTypeProperty property = _ctps[rdr.LocalName];
                    property.m_ns = rdr.GetAttribute("xmlns", null);
                    if (!string.IsNullOrEmpty(property.m_ns))
                    {
                        nameSpaceMaps[property.m_ns] = property;
                        _ctps.DefaultNameSpace = property.m_ns;
                    }
                    property.Name = rdr.LocalName;
                    if (!rdr.IsEmptyElement)
                    {
                        property.Value = rdr.ReadInnerXml();
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Moves the reader onto the root element, so that LocalName in Read gives the root's name.
        /// It always returns true.
        /// </summary>
        private bool DoPrepare(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            return true;
        }
    }
}
