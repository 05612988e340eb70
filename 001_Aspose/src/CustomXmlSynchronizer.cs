using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Markup;
using Aspose.Cells.Properties;

///<summary>
/// Manages the custom XML parts in an Xlsx.
/// </summary>
sealed class CustomXmlSynchronizer
{
    /// <summary>
    /// The workbook associated to this object
    /// </summary>
    [FieldFlag]
    private Workbook workbook;

    /// <summary>
    /// The custom data id related their Value properties
    /// </summary>
    private Hashtable propertiesById = new Hashtable();

    /// <summary>
    /// creates a new instance of the synchronizer
    /// </summary>
    /// <param name="workbook">The workbook associated to this object</param>
    internal CustomXmlSynchronizer(Workbook workbook)
    {
        this.workbook = workbook;
    }

    /// <summary>
    /// Moves the custom XML parts stored in the given settings into the workbook
    /// and removes them from the settings afterwards.
    /// </summary>
    /// <param name="mapCustomPartData">The settings holding the stored custom XML parts.</param>
    internal void ImportCustomXmlParts(EncryptionContext mapCustomPartData)
    {
        // Parts live under this key only until imported; the key is removed afterwards, so a
        // second call does nothing.
        string key = "ContentTypeProps";
        if (mapCustomPartData != null && mapCustomPartData.udu().ContainsKey(key))
        {
            foreach (object obj in ((CompoundStorage)mapCustomPartData.udu()[key]).Values)
            {
                CompoundStorage svc = obj as CompoundStorage;

                if (svc != null)
                {
                    CustomXmlPart cdp = new CustomXmlPart();

                    // Both the data and Uri entries are optional; a missing one leaves that field
                    // of the part unset.
                    MemoryStream ms = (MemoryStream)svc["data"];
                    if (ms != null)
                    {
                        cdp.cfwq = ms.ToArray();
                    }

                    ms = (MemoryStream)svc["Uri"];
                    if (ms != null)
                    {
                        cdp.cfwr = ms.ToArray();
                    }

                    //Add to the custom XML part collection
                    workbook.cisi.cfwx(cdp);
                }
            }
            mapCustomPartData.udu().Remove(key);
        }
    }

    /// <summary>
    /// Reads the content type properties from the custom XML parts and removes those parts.
    /// </summary>
    internal void ExtractCustomProperties()
    {
        CustomXmlPartCollection cdpc = workbook.cisi;
        if (cdpc == null || cdpc.Count == 0)
        {
            return;
        }
        int i;
        XmlTokenReader propertiesDoc = null;
        XmlTokenReader contentTypesDoc = null;
        string rootName;
        // Marks the parts to drop, but they are only removed if a properties part was found.
        bool[] handled = new bool[cdpc.Count];
        //Start from the end
        for (i = cdpc.Count - 1; i >= 0; i--)
        {
            //Load the custom data part as Xml Document
            XmlTokenReader xmldoc = new XmlTokenReader(new MemoryStream(cdpc[i].Data));

            //We need to access the properites
            xmldoc.SetEscapeDecoding(true);
            MoveToRoot(xmldoc);
            rootName = xmldoc.GetQualifiedName();

            if (rootName == StringTable.xjd(-301151860))
            {
                propertiesDoc = xmldoc;
            }
            else if (rootName != StringTable.xjd(-301135254) && rootName == StringTable.xjd(-301425600))
            {
                contentTypesDoc = xmldoc;
            }
            else if (rootName != StringTable.xjd(-301135254))
            {
                continue;
            }
            handled[i] = true;
        }

        if (propertiesDoc != null)
        {
            // Removal also runs from the end so the remaining indices stay valid.
            for (i = cdpc.Count - 1; i >= 0; i--)
            {
                if (handled[i])
                {
                    cdpc.RemoveAt(i);
                }
            }
            WriteContentTypes(propertiesDoc);
            // With no content-types part, values are taken from the custom document properties
            // instead.
            if (contentTypesDoc == null)
            {
                SyncDocumentProperties(workbook.CustomDocumentProperties);
            }
            else
            {
                ReadContentTypes(contentTypesDoc);
            }
        }

        //Check the count to decide whether the custom XML parts need be preserved in xlsx
        if (cdpc.Count == 0)
        {
            workbook.cisi = null;
        }
    }

    /// <summary>
    /// Reads the content type properties from the given element.
    /// </summary>
    /// <param name="contentElem">The content type element</param>
    internal void WriteContentTypes(XmlTokenReader contentElem)
    {
        ContentTypeReader reader = new ContentTypeReader(workbook.cish);
        reader.ReadContentTypes(contentElem);
    }

    /// <summary>
    /// Copies values of custom document properties to the matching content type properties
    /// and removes those document properties.
    /// </summary>
    /// <param name="properties">The custom document properties of the workbook</param>
    private void SyncDocumentProperties(CustomDocumentPropertyCollection properties)
    {
        // Only properties that have a matching content type property are touched; others stay as
        // they are.
        foreach (ContentTypeProperty ct in workbook.cish)
        {
            DocumentProperty property = properties[ct.Name];
            if (property != null)
            {
                if (ct.cgts != null && ct.cgub == null)
                {
                    string text = property.ToString();
                    if (!string.IsNullOrEmpty(text))
                    {
                        ct.Value = text;
                    }
                }
                // The document property is removed unless the content type's attribute table has
                // the marked value.
                if (ct.cgua == null || (string)ct.cgua[StringTable.xjd(-301151756)] != StringTable.xjd(-301353507))
                {
                    properties.Remove(property.Name);
                }
            }
        }
    }

    /// <summary>
    /// Reads the content type entries of the given element.
    /// </summary>
    /// <param name="contentElem">The content type Element info</param>
    internal void ReadContentTypes(XmlTokenReader contentElem)
    {
        //Check whether there are some child items present
        if (contentElem.IsEmptyElement())
        {
            contentElem.SkipElementContent();
            return;
        }

        //Move to the first child element
        contentElem.Read();

        while (DocumentHelpers.AdvanceToStart(contentElem))
        {
            if (contentElem.GetQualifiedName() == StringTable.xjd(-301124123))
            {
                ReadContentTypeEntries(contentElem, workbook.cish);
            }
            else
            {
                contentElem.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Sets the references and values of the content type properties
    /// </summary>
    /// <param name="contentTypeElem">The element holding the properties</param>
    /// <param name="ctpro_coll">The collection of content type properties</param>
    internal void ReadContentTypeEntries(XmlTokenReader contentTypeElem, ContentTypePropertyCollection ctpro_coll)
    {
        if (contentTypeElem.IsEmptyElement())
        {
            contentTypeElem.SkipElementContent();
            return;
        }
        contentTypeElem.Read();
        while (DocumentHelpers.AdvanceToStart(contentTypeElem))
        {
            // Assumes the collection indexer gives an entry for every child name; the code does
            // not check for null.
            ContentTypeProperty emp = ctpro_coll[contentTypeElem.GetQualifiedName()];

            emp.cgtr = contentTypeElem.GetAttributeValue(StringTable.xjd(-301380479), null);

            if (!string.IsNullOrEmpty(emp.cgtr))
            {
                // Entries with an id are indexed by it so later lookups by id find the same
                // object.
                propertiesById[emp.cgtr] = emp;
                ctpro_coll.cgue = emp.cgtr;// used instead of Add method
            }

            emp.Name = contentTypeElem.GetQualifiedName();

            if (!contentTypeElem.IsEmptyElement())
            {
                emp.Value = contentTypeElem.ReadInnerXml();
            }
            else
            {
                //read the non value and move to it's tag
                contentTypeElem.SkipElementContent();
            }
        }
    }

    private bool MoveToRoot(XmlTokenReader xmldoc)
    {
        //Get to the root
        xmldoc.MoveToContent();

        return true;
    }
}
