/*
 * Reads one inline XBRL references element. Its attributes set the Id and TargetId of an
 * InlineReferences object. Each child in the linkbase namespace that refers to a linkbase or a
 * schema becomes a reference object and is loaded at once. Linkbase references are also recorded
 * in LinkbaseRefs. Hrefs are resolved against the element's base URI, or against the document's
 * base directory when that is empty. Loading follows child order, so each loader sees SchemaRefs
 * as the earlier children left it.
 */
using System;
using System.Xml;

/// <summary><b>internal</b>Reads the linkbase and schema references of an inline xbrl document</summary>
internal sealed class LinkbaseRefReader
{
    /// <summary>
    /// The owner document, which supplies the fallback base directory and is handed to each
    /// SchemaRef.
    /// </summary>
    private Aspose.Finance.Xbrl.Inline.InlineXbrlDocument inlineDocument;

    /// <summary>
    /// The target that receives Id and TargetId, collects the linkbase references, and provides the
    /// schema collection passed to every loader.
    /// </summary>
    private Aspose.Finance.Xbrl.Inline.InlineReferences references;

    /// <summary>
    /// The element whose attributes and children are read. It must be an element, because
    /// XmlNode.Attributes is null for other node types and the attribute loop would then throw.
    /// </summary>
    private XmlNode referencesNode;

    /// <summary><b>internal</b>Creates new instance of this class with given parameters</summary>
    /// <param name="document">instance of <see cref="Aspose.Finance.Xbrl.Inline.InlineXbrlDocument" /></param>
    /// <param name="newReferences">
    /// <see cref="Aspose.Finance.Xbrl.Inline.InlineReferences" />
    /// .
    /// </param>
    /// <param name="refsNode">Instance of <see cref="System.Xml.XmlNode" /></param>
    internal LinkbaseRefReader(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument document, Aspose.Finance.Xbrl.Inline.InlineReferences newReferences, XmlNode refsNode)
    {
        inlineDocument = document;
        references = newReferences;
        referencesNode = refsNode;
    }

    /// <summary><b>internal</b>Parses the references and loads the linkbases and schemas they point to</summary>
    internal void LoadLinkbaseRefs()
    {
        String basex;
        String fullx;
        String str;
        // Only two attribute local names are used, one for Id and one for TargetId, and any other
        // attribute is skipped. Comparing LocalName means namespace prefixes do not affect the
        // match.
        foreach (XmlAttribute attribute in referencesNode.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable2.fmp(1901571084)))
            {
                references.Id = attribute.Value;
            }
            else
            {
                if (!attribute.LocalName.Equals(StringTable2.fmp(1901502285)))
                {
                    continue;
                }

                references.TargetId = attribute.Value;
            }
        }

        // A null or empty BaseURI falls back to the document's base directory.
        fullx = referencesNode.BaseURI;
        if (string.IsNullOrEmpty(fullx))
        {
            fullx = inlineDocument.GetBaseDirectory();
        }

        foreach (XmlNode node in referencesNode.ChildNodes)
        {
            // A linkbase reference element is dispatched on one attribute value, matched against
            // five tokens. Each branch records the typed reference, resolves its Href and runs the
            // matching loader against SchemaRefs. A value that matches none of the five skips the
            // node.
            if (node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && node.LocalName.Equals(StringTable2.fmp(1901502197)))
            {
                String str1;
                str1 = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901502095));
                if (str1.Equals(XbrlNames2.XbrlToken61))
                {
                    Aspose.Finance.Xbrl.CalculationLinkbaseRef calculationLinkbaseRef;
                    calculationLinkbaseRef = new Aspose.Finance.Xbrl.CalculationLinkbaseRef(node);
                    references.LinkbaseRefs.Add((Aspose.Finance.Xbrl.LinkbaseRef)calculationLinkbaseRef);
                    basex = XbrlNames2.ResolveUri(fullx, calculationLinkbaseRef.Href, String.Empty);
                    CalculationLinkbaseLoader calculationLoader;
                    calculationLoader = new CalculationLinkbaseLoader(calculationLinkbaseRef, basex);
                    calculationLoader.LoadCalculationLinks(references.SchemaRefs);
                }
                else if (str1.Equals(XbrlNames2.XbrlToken62))
                {
                    Aspose.Finance.Xbrl.DefinitionLinkbaseRef definitionLinkbaseRef;
                    definitionLinkbaseRef = new Aspose.Finance.Xbrl.DefinitionLinkbaseRef(node);
                    references.LinkbaseRefs.Add((Aspose.Finance.Xbrl.LinkbaseRef)definitionLinkbaseRef);
                    basex = XbrlNames2.ResolveUri(fullx, definitionLinkbaseRef.Href, String.Empty);
                    DefinitionLinkWrapper definitionLoader;
                    definitionLoader = new DefinitionLinkWrapper(definitionLinkbaseRef, basex);
                    definitionLoader.LoadDefinitions(references.SchemaRefs);
                }
                else if (str1.Equals(XbrlNames2.XbrlToken63))
                {
                    Aspose.Finance.Xbrl.LabelLinkbaseRef labelLinkbaseRef;
                    labelLinkbaseRef = new Aspose.Finance.Xbrl.LabelLinkbaseRef(node);
                    references.LinkbaseRefs.Add((Aspose.Finance.Xbrl.LinkbaseRef)labelLinkbaseRef);
                    basex = XbrlNames2.ResolveUri(fullx, labelLinkbaseRef.Href, String.Empty);
                    LabelLinkbaseLoader labelLoader;
                    labelLoader = new LabelLinkbaseLoader(labelLinkbaseRef, basex);
                    labelLoader.LoadLabelLinks(references.SchemaRefs);
                }
                else if (str1.Equals(XbrlNames2.XbrlToken64))
                {
                    Aspose.Finance.Xbrl.PresentationLinkbaseRef presentationLinkbaseRef;
                    presentationLinkbaseRef = new Aspose.Finance.Xbrl.PresentationLinkbaseRef(node);
                    references.LinkbaseRefs.Add((Aspose.Finance.Xbrl.LinkbaseRef)presentationLinkbaseRef);
                    basex = XbrlNames2.ResolveUri(fullx, presentationLinkbaseRef.Href, String.Empty);
                    PresentationLinkbaseLoader presentationLoader;
                    presentationLoader = new PresentationLinkbaseLoader(presentationLinkbaseRef, basex);
                    presentationLoader.LoadLinks(references.SchemaRefs);
                }
                else
                {
                    if (!str1.Equals(XbrlNames2.XbrlToken65))
                    {
                        continue;
                    }

                    Aspose.Finance.Xbrl.ReferenceLinkbaseRef referenceLinkbaseRef;
                    referenceLinkbaseRef = new Aspose.Finance.Xbrl.ReferenceLinkbaseRef(node);
                    references.LinkbaseRefs.Add((Aspose.Finance.Xbrl.LinkbaseRef)referenceLinkbaseRef);
                    basex = XbrlNames2.ResolveUri(fullx, referenceLinkbaseRef.Href, String.Empty);
                    ReferenceLinkbaseWriter referenceLoader;
                    referenceLoader = new ReferenceLinkbaseWriter(referenceLinkbaseRef, basex);
                    referenceLoader.AddReferenceLinks(references.SchemaRefs);
                    // The fifth branch continues straight away, whereas the first four fall
                    // through to the schema-reference test below.
                    continue;
                }
            }

            // Only schema-reference elements in the linkbase namespace get past this test.
            if (!node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) || !node.LocalName.Equals(StringTable2.fmp(1901502183)))
            {
                continue;
            }

            Aspose.Finance.Xbrl.SchemaRef schemaRef;
            schemaRef = new Aspose.Finance.Xbrl.SchemaRef(node);
            // The schema reference is tied to the shared collection and the document, and marked
            // inline, before loading.
            schemaRef.SetSchemaRefCollection(references.SchemaRefs);
            schemaRef.SetInlineDocument(inlineDocument);
            schemaRef.isInline = true;
            // Reads a namespaced attribute of the node and passes it to ResolveUri as the third
            // argument, alongside the base and the Href.
            str = XbrlNames2.GetAttributeValueByNs(node, XbrlNames2.XbrlToken18, StringTable2.fmp(1901531330));
            basex = XbrlNames2.ResolveUri(fullx, schemaRef.Href, str);
            SchemaLoader schemaLoader;
            // The loader's first argument is the document base directory, not the element's
            // BaseURI used for the resolved address.
            schemaLoader = new SchemaLoader(inlineDocument.GetBaseDirectory(), schemaRef, basex);
            schemaLoader.Load();
        }
    }
}
