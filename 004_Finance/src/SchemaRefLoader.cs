/*
 * Loads the references of an inline XBRL document from one element. It copies two attributes into
 * the InlineReferences, then walks the element's children in the linkbase namespace. A linkbase
 * reference is recorded and handed, by its role, to a matching loader. A schema reference is
 * loaded, compiled into an XmlSchemaSet and added along with its types and concepts. Every loader
 * works on references.SchemaRefs, so children are handled in document order against the schema
 * references added so far.
 */
using Aspose.Finance.Xbrl.Dom;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
internal sealed class SchemaRefLoader
{
    private InlineXbrlDocument document;
    private InlineReferences references;
    private Element element;

    internal SchemaRefLoader(InlineXbrlDocument document,InlineReferences references,Element element)
    {
        this.document = document;
        this.references = references;
        this.element = element;
    }

    internal void LoadLinkbases()
    {
        // Attributes other than the two matched names are ignored, and a repeated local name keeps
        // the last value.
        foreach (Attr attribute in this.element.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable2.fmp(1901571084)))
            {
                this.references.Id = attribute.Value;
            }
            else if (attribute.LocalName.Equals(StringTable2.fmp(1901502285)))
            {
                this.references.TargetId = attribute.Value;
            }
        }
        string baseUri = this.element.BaseURI;
        // The element's own base URI is used only when it is non-empty and IsRemoteLocation
        // accepts it; otherwise links resolve against the document's base directory.
        if (string.IsNullOrEmpty(baseUri) || !XbrlNames2.IsRemoteLocation(baseUri))
        {
            baseUri = this.document.GetBaseDirectory();
        }
        string location;
        foreach (Element child in this.element.ChildElements)
        {
            if (child.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && child.LocalName.Equals(StringTable2.fmp(1901502197)))
            {
                // Roles that match none of the five tokens are skipped without being recorded.
                string role = XbrlNames2.GetAttributeValue(child, StringTable2.fmp(1901502095));
                if (role.Equals(XbrlNames2.XbrlToken61))
                {
                    CalculationLinkbaseRef calculationRef = new CalculationLinkbaseRef(child);
                    this.references.LinkbaseRefs.Add(calculationRef);
                    // Each href is resolved against the chosen base with an empty third argument;
                    // schema references pass an attribute read in XbrlToken18's namespace instead.
                    location = XbrlNames2.ResolveUri(baseUri,calculationRef.Href,string.Empty);
                    CalculationLinkbaseLoader loader = new CalculationLinkbaseLoader(calculationRef,location);
                    loader.LoadCalculationLinks(this.references.SchemaRefs);
                }
                else if (role.Equals(XbrlNames2.XbrlToken62))
                {
                    DefinitionLinkbaseRef definitionRef = new DefinitionLinkbaseRef(child);
                    this.references.LinkbaseRefs.Add(definitionRef);
                    location = XbrlNames2.ResolveUri(baseUri,definitionRef.Href,string.Empty);
                    DefinitionLinkWrapper loader = new DefinitionLinkWrapper(definitionRef,location);
                    loader.LoadDefinitions(this.references.SchemaRefs);
                }
                else if (role.Equals(XbrlNames2.XbrlToken63))
                {
                    LabelLinkbaseRef labelRef = new LabelLinkbaseRef(child);
                    this.references.LinkbaseRefs.Add(labelRef);
                    location = XbrlNames2.ResolveUri(baseUri,labelRef.Href,string.Empty);
                    LabelLinkbaseLoader loader = new LabelLinkbaseLoader(labelRef,location);
                    loader.LoadLabelLinks(this.references.SchemaRefs);
                }
                else if (role.Equals(XbrlNames2.XbrlToken64))
                {
                    PresentationLinkbaseRef presentationRef = new PresentationLinkbaseRef(child);
                    this.references.LinkbaseRefs.Add(presentationRef);
                    location = XbrlNames2.ResolveUri(baseUri,presentationRef.Href,string.Empty);
                    PresentationLinkbaseLoader loader = new PresentationLinkbaseLoader(presentationRef,location);
                    loader.LoadLinks(this.references.SchemaRefs);
                }
                else if (role.Equals(XbrlNames2.XbrlToken65))
                {
                    ReferenceLinkbaseRef referenceRef = new ReferenceLinkbaseRef(child);
                    this.references.LinkbaseRefs.Add(referenceRef);
                    location = XbrlNames2.ResolveUri(baseUri,referenceRef.Href,string.Empty);
                    ReferenceLinkbaseWriter loader = new ReferenceLinkbaseWriter(referenceRef,location);
                    loader.AddReferenceLinks(this.references.SchemaRefs);
                }
            }
            else if (child.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && child.LocalName.Equals(StringTable2.fmp(1901502183)))
            {
                SchemaRef schemaRef = new SchemaRef(child);
                schemaRef.SetSchemaRefCollection(this.references.SchemaRefs);
                schemaRef.SetInlineDocument(this.document);
                // The reference is tied to its collection and document, and marked inline, before
                // SchemaLoader runs.
                schemaRef.isInline = true;
                string baseAttribute = XbrlNames2.GetAttributeValueByNs(child,XbrlNames2.XbrlToken18, StringTable2.fmp(1901531330));
                location = XbrlNames2.ResolveUri(baseUri,schemaRef.Href,baseAttribute);
                // SchemaLoader receives the document's base directory even when links were
                // resolved against a remote base URI.
                SchemaLoader schemaLoader = new SchemaLoader(this.document.GetBaseDirectory(),schemaRef,location);
                schemaLoader.Load();
                List<XmlSchema> schemas = SchemaCollector.GetSchemas(schemaRef);
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                foreach(XmlSchema schema in schemas)
                {
                    schemaSet.Add(schema);
                }
                // Compile must run before GlobalTypes and GlobalElements are filled, and it throws
                // if the collected schemas are inconsistent.
                schemaSet.Compile();
                // Contents are copied and the set is attached before the reference joins
                // SchemaRefs through mjm.
                this.AddSchemaContents(schemaSet,schemaRef,schemaLoader);
                schemaRef.SetSchemaSet(schemaSet);
                this.references.SchemaRefs.mjm(schemaRef);
            }
        }
    }

    private void AddSchemaContents(XmlSchemaSet schemaSet,SchemaRef schemaRef,SchemaLoader schemaLoader)
    {
        // A type is stored only if its qualified name is not already present, so an earlier entry
        // wins.
        foreach (XmlSchemaObject schemaObject in schemaSet.GlobalTypes.Values)
        {
            XmlSchemaType schemaType = schemaObject as XmlSchemaType;
            if (!schemaRef.GetSchemaTypes().ContainsKey(schemaType.QualifiedName))
            {
                schemaRef.GetSchemaTypes()[schemaType.QualifiedName] = schemaType;
            }
        }
        // Elements are always added, one Concept per global element, with no check for a concept
        // that is already present.
        foreach (XmlSchemaObject elementObject in schemaSet.GlobalElements.Values)
        {
            XmlSchemaElement schemaElement = elementObject as XmlSchemaElement;
            schemaRef.Concepts.Add(new Concept(schemaRef,schemaElement));
        }
    }
}
