/*
 * Fills an XbrlInstance from the root XML node of an instance document by walking the root's
 * attributes and child nodes in several passes, one per kind of item. LoadAll fixes the order of
 * these passes. Namespace declarations are read first, because LoadSchemaRefs later uses
 * prefixesByNamespace to give each schema ref its prefix. Contexts and units are in the instance
 * before Fact.Create runs for each child. Linkbase and schema references are resolved against the
 * root's base URI, or against the document's base directory when that URI is empty. Only the
 * namespace map is cleared beforehand; the other passes append.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using Aspose.Finance.Xbrl;

internal sealed class InstanceLoader {
    /// <summary>
    /// Reverse map from namespace URI to the first prefix declared for it. LoadNamespaces fills it,
    /// and it is read when schema refs get their NamespacePrefix.
    /// </summary>
    private Dictionary<string, string> prefixesByNamespace;
    private XmlNode rootNode;
    private XbrlInstance instance;
    private XbrlDocument document;
    internal InstanceLoader(XbrlDocument doc, XmlNode node, XbrlInstance target) {
        document = doc;
        rootNode = node;
        instance = target;
        prefixesByNamespace = new Dictionary<string, string>();
    }
    internal void LoadAll() {
        LoadNamespaces();
        LoadSchemaLocation();
        // The linkbase loaders receive instance.SchemaRefs as it stands at this point, before
        // LoadSchemaRefs below adds schema refs to it.
        LoadLinkbaseRefs();
        LoadSchemaRefs();
        LoadRoleReferences();
        LoadArcroleReferences();
        LoadContexts();
        LoadUnits();
        LoadFacts();
        LoadFootnoteLinks();
    }
    private void LoadNamespaces() {
        // The map is cleared first, so a repeated load starts from an empty map.
        instance.NamespaceMap().Clear();
        foreach (XmlAttribute attribute in rootNode.Attributes) {
            // An attribute whose whole name is this token is stored under
            // XbrlNames2.NamespacePrefix. An attribute whose prefix is this token is stored under
            // its local name.
            if (attribute.Name.Equals(StringTable2.fmp(1901549226))) {
                instance.NamespaceMap().Add(XbrlNames2.NamespacePrefix, attribute.Value);
            } else if (attribute.Prefix.Equals(StringTable2.fmp(1901549226))) {
                // For duplicates the first declaration wins in both maps: a repeated prefix keeps
                // its first URI, and a URI declared under two prefixes keeps the first prefix.
                if (!instance.NamespaceMap().ContainsKey(attribute.LocalName)) {
                    instance.NamespaceMap().Add(attribute.LocalName, attribute.Value);
                }
                if (!prefixesByNamespace.ContainsKey(attribute.Value)) {
                    prefixesByNamespace.Add(attribute.Value, attribute.LocalName);
                }
            }
        }
    }
    private void LoadSchemaLocation() {
        string location;
        foreach (XmlAttribute attribute in rootNode.Attributes) {
            // Every matching attribute is checked, so if several match, the last non-empty trimmed
            // value wins; a blank value leaves SchemaLocation unchanged.
            if (attribute.NamespaceURI.Equals(XbrlNames2.XbrlToken19) && attribute.LocalName.Equals(StringTable2.fmp(1901535143))) {
                location = attribute.Value.Trim();
                if (!string.IsNullOrEmpty(location)) {
                    instance.SchemaLocation = location;
                }
            }
        }
    }
    private void LoadLinkbaseRefs() {
        // A node loaded from a string or stream can have an empty BaseURI, so the document's base
        // directory is used to resolve relative hrefs.
        string baseUri = rootNode.BaseURI;
        if (string.IsNullOrEmpty(baseUri)) {
            baseUri = document.BaseDirectory();
        }
        string resolvedPath, role;
        CalculationLinkbaseRef calculationRef;
        CalculationLinkbaseLoader calculationLoader;
        DefinitionLinkbaseRef definitionRef;
        DefinitionLinkWrapper definitionLoader;
        LabelLinkbaseRef labelRef;
        LabelLinkbaseLoader labelLoader;
        PresentationLinkbaseRef presentationRef;
        PresentationLinkbaseLoader presentationLoader;
        ReferenceLinkbaseRef referenceRef;
        ReferenceLinkbaseWriter referenceLoader;
        foreach (XmlNode node in rootNode.ChildNodes) {
            if (node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && node.LocalName.Equals(StringTable2.fmp(1901502197))) {
                // The role attribute picks one of five linkbase kinds; a reference with any other
                // role is skipped and is not added to LinkbaseRefCollection.
                role = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901502095));
                if (role.Equals(XbrlNames2.XbrlToken61)) {
                    // Each branch takes the same steps: wrap the node, record it in
                    // LinkbaseRefCollection, resolve its Href against baseUri, then load the
                    // linked file against the schema refs.
                    calculationRef = new CalculationLinkbaseRef(node);
                    instance.LinkbaseRefCollection.mgi(calculationRef);
                    resolvedPath = XbrlNames2.ResolveUri(baseUri, calculationRef.Href, string.Empty);
                    calculationLoader = new CalculationLinkbaseLoader(calculationRef, resolvedPath);
                    calculationLoader.LoadCalculationLinks(instance.SchemaRefs);
                } else if (role.Equals(XbrlNames2.XbrlToken62)) {
                    definitionRef = new DefinitionLinkbaseRef(node);
                    instance.LinkbaseRefCollection.mgi(definitionRef);
                    resolvedPath = XbrlNames2.ResolveUri(baseUri, definitionRef.Href, string.Empty);
                    definitionLoader = new DefinitionLinkWrapper(definitionRef, resolvedPath);
                    definitionLoader.LoadDefinitions(instance.SchemaRefs);
                } else if (role.Equals(XbrlNames2.XbrlToken63)) {
                    labelRef = new LabelLinkbaseRef(node);
                    instance.LinkbaseRefCollection.mgi(labelRef);
                    resolvedPath = XbrlNames2.ResolveUri(baseUri, labelRef.Href, string.Empty);
                    labelLoader = new LabelLinkbaseLoader(labelRef, resolvedPath);
                    labelLoader.LoadLabelLinks(instance.SchemaRefs);
                } else if (role.Equals(XbrlNames2.XbrlToken64)) {
                    presentationRef = new PresentationLinkbaseRef(node);
                    instance.LinkbaseRefCollection.mgi(presentationRef);
                    resolvedPath = XbrlNames2.ResolveUri(baseUri, presentationRef.Href, string.Empty);
                    presentationLoader = new PresentationLinkbaseLoader(presentationRef, resolvedPath);
                    presentationLoader.LoadLinks(instance.SchemaRefs);
                } else if (role.Equals(XbrlNames2.XbrlToken65)) {
                    referenceRef = new ReferenceLinkbaseRef(node);
                    instance.LinkbaseRefCollection.mgi(referenceRef);
                    resolvedPath = XbrlNames2.ResolveUri(baseUri, referenceRef.Href, string.Empty);
                    referenceLoader = new ReferenceLinkbaseWriter(referenceRef, resolvedPath);
                    referenceLoader.AddReferenceLinks(instance.SchemaRefs);
                }
            }
        }
    }
    private void LoadSchemaRefs() {
        SchemaRef schemaRef;
        XmlSchemaSet schemaSet;
        string baseUri = rootNode.BaseURI;
        if (string.IsNullOrEmpty(baseUri)) {
            baseUri = document.BaseDirectory();
        }
        string location;
        foreach (XmlNode node in rootNode.ChildNodes) {
            if (node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && node.LocalName.Equals(StringTable2.fmp(1901502183))) {
                schemaRef = null;
                // The location is resolved from baseUri, the node's attribute value and a base
                // path read from a namespaced attribute. The resolved string is the key used to
                // find schema refs that are already loaded.
                string basePath = XbrlNames2.GetAttributeValueByNs(node, XbrlNames2.XbrlToken18, StringTable2.fmp(1901531330));
                location = XbrlNames2.ResolveUri(baseUri, XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901502082)), basePath);
                SchemaLoader loader;
                // A location already in the collection's dictionary is skipped, so each schema
                // file is loaded and compiled once, however many schemaRef elements point to it.
                if (instance.SchemaRefs.mjm().ContainsKey(location)) {
                    schemaRef = instance.SchemaRefs.mjm()[location];
                    continue;
                } else {
                    schemaRef = new SchemaRef(node);
                    schemaRef.SetSchemaRefCollection(instance.SchemaRefs);
                    schemaRef.SetInstance(instance);
                    loader = new SchemaLoader(document.BaseDirectory(), schemaRef, location);
                    loader.Load();
                }
                // The schema set is built and compiled only for a newly loaded ref; a reused
                // location skips this step.
                List<XmlSchema> schemas = SchemaCollector.GetSchemas(schemaRef);
                // All schemas gathered from the ref go into one set and are compiled together, so
                // references between them resolve before the global tables are read.
                schemaSet = new XmlSchemaSet();
                foreach (XmlSchema schema in schemas) {
                    schemaSet.Add(schema);
                }
                schemaSet.Compile();
                RegisterSchemaObjects(schemaSet, schemaRef);
                schemaRef.SetSchemaSet(schemaSet);
                // Registration with mjm comes after Compile, so a schema set that fails to compile
                // is not registered here.
                instance.SchemaRefs.mjm(schemaRef);
            }
        }
        // Runs over every schema ref, including any that were present before this call. Each ref
        // whose namespace was declared on the root gets the prefix recorded by LoadNamespaces.
        foreach (SchemaRef item in instance.SchemaRefs) {
            if (!string.IsNullOrEmpty(item.NamespaceUri) && prefixesByNamespace.ContainsKey(item.NamespaceUri)) {
                item.NamespacePrefix = prefixesByNamespace[item.NamespaceUri];
            }
        }
    }
    private void RegisterSchemaObjects(XmlSchemaSet schemaSet, SchemaRef schemaRef) {
        XmlSchemaType schemaType;
        // Types are keyed by qualified name and the first one stored wins, so a type already on
        // the ref is not replaced.
        foreach (XmlSchemaObject typeObject in schemaSet.GlobalTypes.Values) {
            schemaType = typeObject as XmlSchemaType;
            if (!schemaRef.GetSchemaTypes().ContainsKey(schemaType.QualifiedName)) {
                schemaRef.GetSchemaTypes()[schemaType.QualifiedName] = schemaType;
            }
        }
        // Every global element becomes a Concept, with no duplicate check.
        foreach (XmlSchemaObject elementObject in schemaSet.GlobalElements.Values) {
            XmlSchemaElement element = elementObject as XmlSchemaElement;
            schemaRef.Concepts.Add(new Concept(schemaRef, element));
        }
    }
    private void LoadRoleReferences() {
        foreach (XmlNode node in rootNode.ChildNodes) {
            if (node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && node.LocalName.Equals(StringTable2.fmp(1901501945))) {
                instance.RoleReferences.Add(new RoleReference(node, instance.SchemaRefs));
            }
        }
    }
    private void LoadArcroleReferences() {
        foreach (XmlNode node in rootNode.ChildNodes) {
            if (node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && node.LocalName.Equals(StringTable2.fmp(1901501927))) {
                instance.ArcroleReferences.Add(new ArcroleReference(node, instance.SchemaRefs));
            }
        }
    }
    private void LoadContexts() {
        foreach (XmlNode node in rootNode.ChildNodes) {
            // Contexts and units are matched by local name alone, in any namespace, unlike the
            // link-namespace checks above.
            if (node.LocalName.Equals(StringTable2.fmp(1901502120))) {
                instance.Contexts.Add(new Context(instance.SchemaRefs, node));
            }
        }
    }
    private void LoadFacts() {
        Fact fact;
        foreach (XmlNode node in rootNode.ChildNodes) {
            // Every child node is offered to Fact.Create, and a null result is skipped.
            fact = Fact.Create(instance, node);
            if (fact != null) {
                instance.Facts.Add(fact);
            }
        }
    }
    private void LoadUnits() {
        foreach (XmlNode node in rootNode.ChildNodes) {
            if (node.LocalName.Equals(StringTable2.fmp(1901502038))) {
                instance.Units.Add(new Unit(node, instance));
            }
        }
    }
    private void LoadFootnoteLinks() {
        foreach (XmlNode node in rootNode.ChildNodes) {
            if (node.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && node.LocalName.Equals(StringTable2.fmp(1901462555))) {
                instance.FootnoteLinks.Add(new FootnoteLink(node));
            }
        }
    }
}
