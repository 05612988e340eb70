namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;
    using Aspose.Finance.Xbrl.Resources;
    using Aspose.Finance.Xbrl.Validator;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// XBRL instance. Contains context, unit and fact information.
    /// </summary>
    /// <example>
    /// 
    /// Handling all the available instances.
    /// 
    /// <code>
    /// //read a file
    /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
    /// //number of instances
    /// Console.WriteLine("Number of XbrlInstances = " + xbrlDoc.XbrlInstances.Count);
    /// 
    /// //iterate and read
    /// foreach (XbrlInstance inst in xbrlDoc.XbrlInstances)
    /// {
    ///     //number of children
    ///     foreach (Fact fact in inst.Facts)
    ///     {
    ///         Console.WriteLine("Fact Type," + fact.Type);
    ///     }
    /// }
    /// </code>
    /// </example>
    public class XbrlInstance
    {
        private Dictionary<string, string> prefixToNamespaceName;
        private List<Context> contexts;
        private List<Fact> facts;
        private List<Unit> units;
        private List<FootnoteLink> footnoteLinks;
        private List<RoleReference> roleReferences;
        private List<ArcroleReference> arcroleReferences;
        private LinkbaseRefCollection linkbaseRefs;
        private SchemaRefCollection schemaRefs;
        private string schemaLocation;
        private List<ValidationError> validationErrors;
        private XbrlDocument xbrlDocument;

        internal XbrlInstance(XbrlDocument xbrlDocument)
        {
            this.xbrlDocument = xbrlDocument;
            // Starts from the default namespace map from XbrlNames2.
            this.prefixToNamespaceName = XbrlNames2.CreateNamespaceMap();
            this.schemaRefs = new SchemaRefCollection(this);
            this.linkbaseRefs = new LinkbaseRefCollection(this);
        }

        /// <summary>
        /// The flag is unused. This constructor leaves the namespace map null until NamespaceMap()
        /// creates an empty one.
        /// </summary>
        internal XbrlInstance(XbrlDocument xbrlDocument, bool convert)
        {
            this.xbrlDocument = xbrlDocument;
            this.schemaRefs = new SchemaRefCollection(this);
            this.linkbaseRefs = new LinkbaseRefCollection(this);
        }

        /// <summary>
        /// Gets a dictionary of Prefix and Namespace URI.
        /// </summary>
        internal Dictionary<string, string> NamespaceMap()
        {
            // Lazily creates an empty map, so callers never receive null.
            if (this.prefixToNamespaceName == null)
            {
                this.prefixToNamespaceName = new Dictionary<string, string>();
            }

            return this.prefixToNamespaceName;
        }

        internal void SetNamespaceMap(Dictionary<string, string> prefixToNamespaceName)
        {
            this.prefixToNamespaceName = prefixToNamespaceName;
        }

        /// <summary>
        /// Gets a dictionary of Namespace URI and Prefix (Assuming Prefix to be unique).
        /// </summary>
        internal Dictionary<string, string> ReverseNamespaceMap()
        {
            // Builds a new dictionary on every call. When several prefixes share one namespace,
            // the first one enumerated wins.
            var dicNsToPrefix = new Dictionary<string, string>();
            if (this.prefixToNamespaceName != null)
            {
                foreach (var keyValuePair in this.prefixToNamespaceName)
                {
                    if (!dicNsToPrefix.ContainsKey(keyValuePair.Value))
                    {
                        dicNsToPrefix.Add(keyValuePair.Value, keyValuePair.Key);
                    }
                }
            }
            return dicNsToPrefix;
        }

        /// <summary>
        /// Gets a collection of Context instances.
        /// </summary>
        /// <example>Get the start and end dates of a context.<code>
        /// //read a file
        /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// //instance
        /// XbrlInstance inst = xbrlDoc.XbrlInstances[0];
        /// 
        /// //iteratw over context collection
        /// foreach (Context cont in inst.Contexts)
        /// {
        ///     if (cont.StartDate != null)
        ///     {
        ///         //start date
        ///         Console.WriteLine("Start Date," + cont.StartDate.ToShortDateString());
        ///         //end date
        ///         Console.WriteLine("End Date," + cont.EndDate.ToShortDateString());    
        ///     }
        /// }
        /// </code></example>
        public List<Context> Contexts
        {
            get
            {
                if (this.contexts == null)
                {
                    this.contexts = new List<Context>();
                }

                return this.contexts;
            }

            set
            {
                this.contexts = value;
            }
        }

        /// <summary>
        /// Gets a collection of Fact instances.
        /// </summary>
        /// <example>Get the elements in a fact.<code>
        /// //read a file
        /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// //instance
        /// XbrlInstance inst = xbrlDoc.XbrlInstances[0];
        /// 
        /// //iteratw over fact collection
        /// foreach (Item item in inst.Facts)
        /// {
        ///     Console.WriteLine("Element Name," + item.GetElement().Name);
        /// }
        /// </code></example>
        public List<Fact> Facts
        {
            get
            {
                // Lazily created. There is no setter, so callers fill the returned list in place.
                if (this.facts == null)
                {
                    this.facts = new List<Fact>();
                }

                return this.facts;
            }
        }

        /// <summary>
        /// Gets a collection of Item instances.
        /// </summary>
        /// <example>Get the name of an item.<code>
        /// //read a file
        /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// //instance
        /// XbrlInstance inst = xbrlDoc.XbrlInstances[0];
        /// 
        /// //iteratw over Item collection
        /// foreach (Item item in inst.Items)
        /// {
        ///     Console.WriteLine("Element Name," + item.GetElement().Name);
        /// }
        /// </code></example>
        public List<Item> Items
        {
            get
            {
                // Returns a new filtered list on each call, so adding to it does not change Facts.
                // Only top-level Items are included, not those nested in tuples.
                var items = new List<Item>();
                if (this.facts != null)
                {
                    foreach (var f in this.facts)
                    {
                        if (f is Item)
                        {
                            items.Add((Item)f);
                        }
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Gets a collection of Unit instances.
        /// </summary>
        /// <example>
        /// Get unit measures.
        /// <code>
        /// //read a file
        /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// //instance
        /// XbrlInstance inst = xbrlDoc.XbrlInstances[0];
        /// 
        /// //iteratw over unit collection
        /// foreach (Unit unit in inst.Units)
        /// {
        ///     Console.Write(unit.MeasureQualifiedNames[0].Namespace);
        ///     Console.Write(":");
        ///     Console.WriteLine(unit.MeasureQualifiedNames[0].Name);
        /// }
        /// </code></example>
        public List<Unit> Units
        {
            get
            {
                if (this.units == null)
                {
                    this.units = new List<Unit>();
                }

                return this.units;
            }

            set
            {
                this.units = value;
            }
        }

        /// <summary>
        /// Gets a collection of Footnote links.
        /// </summary>
        public List<FootnoteLink> FootnoteLinks
        {
            get
            {
                if (this.footnoteLinks == null)
                {
                    this.footnoteLinks = new List<FootnoteLink>();
                }

                return this.footnoteLinks;
            }

            set
            {
                this.footnoteLinks = value;
            }
        }

        /// <summary>
        /// Gets a collection of RoleReferences
        /// </summary>
        public List<RoleReference> RoleReferences
        {
            get
            {
                if (this.roleReferences == null)
                {
                    this.roleReferences = new List<RoleReference>();
                }

                return this.roleReferences;
            }

            set
            {
                this.roleReferences = value;
            }
        }

        /// <summary>
        /// Gets a collection of ArcroleReferences
        /// </summary>
        public List<ArcroleReference> ArcroleReferences
        {
            get
            {
                if (this.arcroleReferences == null)
                {
                    this.arcroleReferences = new List<ArcroleReference>();
                }

                return this.arcroleReferences;
            }

            set
            {
                this.arcroleReferences = value;
            }
        }

        /// <summary>
        /// Gets the LinkbaseRef collection.
        /// </summary>
        public LinkbaseRefCollection LinkbaseRefCollection
        {
            get
            {
                return this.linkbaseRefs;
            }
        }

        internal void SetLinkbaseRefCollection(LinkbaseRefCollection linkbaseRefs)
        {
            this.linkbaseRefs = linkbaseRefs;
        }

        /// <summary>
        /// Gets a collection of Linkbaseref's
        /// </summary>
        [Obsolete("Use XbrlInstance.LinkbaseRefCollection")]
        public List<LinkbaseRef> LinkbaseRefs
        {
            get
            {
                // Returns the list kept by linkbaseRefs, which must not be null.
                return this.linkbaseRefs.GetLinkbaseRefs();
            }
        }

        internal void SetLinkbaseRefs(List<LinkbaseRef> linkbaseRefs)
        {
            this.linkbaseRefs.SetLinkbaseRefs(linkbaseRefs);
        }

        /// <summary>
        /// Gets a collection of Schemaref's
        /// </summary>
        public SchemaRefCollection SchemaRefs
        {
            get
            {
                return this.schemaRefs;
            }
        }

        internal void SetSchemaRefCollection(SchemaRefCollection schemaRefs)
        {
            this.schemaRefs = schemaRefs;
        }

        /// <summary>
        /// Gets the schema location.
        /// </summary>
        public string SchemaLocation
        {
            get
            {
                return this.schemaLocation;
            }

            set
            {
                this.schemaLocation = value;
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="Aspose.Finance.Xbrl.Validator.ValidationError"/> getting generated while validating the current <see cref="Aspose.Finance.Xbrl.XbrlInstance"/>
        /// </summary>
        public List<Aspose.Finance.Xbrl.Validator.ValidationError> ValidationErrors
        {
            get
            {
                if (this.validationErrors == null)
                {
                    this.validationErrors = new List<Aspose.Finance.Xbrl.Validator.ValidationError>();
                }

                return this.validationErrors;
            }
        }

        /// <summary>
        /// Gets the XBRL document.
        /// </summary>
        public XbrlDocument XbrlDocument
        {
            get
            {
                return this.xbrlDocument;
            }
        }

        /// <summary>
        /// Finds and returns a SchemaRef instance based on URI.
        /// </summary>
        internal SchemaRef FindSchemaRef(string href)
        {
            SchemaRef retSchema = null;
            foreach (var schema in this.SchemaRefs)
            {
                // This is a suffix match, so a relative Href matches an absolute href that ends
                // with it. The first schema that matches wins.
                if (href.EndsWith(schema.Href))
                {
                    retSchema = schema;
                    break;
                }
            }
            return retSchema;
        }

        /// <summary>
        /// Finds the concept by concept Id and href of the schema.
        /// </summary>
        /// <param name="href">The href of the schema.</param>
        /// <param name="conceptId">The concept identifier.</param>
        /// <returns>Found Concept</returns>
        internal Concept FindConcept(string href, string conceptId)
        {
            Concept concept = null;
            var schema = this.FindSchemaRef(href);
            if (schema != null)
            {
                concept = schema.GetConceptById(conceptId);
            }

            return concept;
        }

        /// <summary>
        /// Gets the presentation links.
        /// </summary>
        /// <param name="roleURI">The role URI of the linkrole.</param>
        /// <param name="arcroleURI">The arcrole URI of the arcrole.</param>
        /// <returns>
        /// A List of PresentationLink found for the roleURI and arcroleURI in the XBRL instance.
        /// </returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"D:\XBRL Files\0000804328-02-000062_ex100020809.xml");
        /// var inst = doc.XbrlInstances[0];
        /// //balance sheet
        /// var preLinks = inst.GetPresentationLinks(Constants.StatementOfFinancialPositionClassifiedRoleUri, Constants.ParentChildArcRoleUri);
        /// foreach (var preLink in preLinks)
        /// {
        ///     foreach (var loc in preLink.GetLoc())
        ///     {
        ///         var concept = inst.GetConceptByLoc(loc);
        ///         Console.WriteLine(concept.Name);
        ///     }
        /// }
        /// </code>
        /// </example>
        public List<PresentationLink> GetPresentationLinks(string roleURI, string arcroleURI)
        {
            // Links from the instance's own linkbase refs come first, followed by those from each
            // schema's linkbase refs.
            List<PresentationLink> links = this.LinkbaseRefCollection.GetPresentationLinks(roleURI, arcroleURI);
            List<PresentationLink> schemaLinks;
            foreach (SchemaRef schema in this.SchemaRefs.GetSchemasByHref().Values)
            {
                schemaLinks = schema.LinkbaseRefCollection.GetPresentationLinks(roleURI, arcroleURI);
                if (schemaLinks.Count > 0)
                {
                    links.AddRange(schemaLinks);
                }
            }

            return links;
        }

        /// <summary>
        /// Gets thes the concept by unique identifier.
        /// </summary>
        /// <param name="conceptId">The concept identifier of the concept</param>
        /// <returns>
        /// Concept found by conceptId
        /// </returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"D:\XBRL Files\0004151967-36-000001.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var concept = inst.GetConceptById("_id-8");
        /// Console.WriteLine(concept.Name);
        /// </code>
        /// </example>
        public Concept GetConceptById(string conceptId)
        {
            Concept concept = null;
            // Searches schemas in order and returns the first match, or null if no schema has the
            // id.
            foreach (var schemaRef in this.SchemaRefs)
            {
                concept = schemaRef.GetConceptById(conceptId);
                if (concept != null)
                {
                    break;
                }
            }

            return concept;
        }

        /// <summary>
        /// Gets the concept by name.
        /// </summary>
        /// <param name="conceptName">Name of the concept.</param>
        /// <returns>Concept object that is identified by the conceptName</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"0001193125-06-238150-xbrl.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var concept = inst.GetConceptByName("Location");
        /// Console.WriteLine(concept.Id);
        /// </code>
        /// </example>
        public Concept GetConceptByName(string conceptName)
        {
            Concept concept = null;
            foreach (var schemaRef in this.SchemaRefs)
            {
                concept = schemaRef.GetConceptByName(conceptName);
                if (concept != null)
                {
                    break;
                }
            }

            return concept;
        }

        /// <summary>
        /// Gets the concept by URI and name.
        /// </summary>
        /// <param name="conceptUri">The concept URI.</param>
        /// <param name="conceptName">Name of the concept.</param>
        /// <returns>Concept object that is identified by the conceptUri and conceptName</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"0001193125-06-238150-xbrl.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var concept = inst.GetConceptByUriAndName("http://www.xbrl.org/dei/2005-02-28.xsd", "dei_AmendmentFlag");
        /// Console.WriteLine(concept.Id);
        /// </code>
        /// </example>
        public Concept GetConceptByUriAndName(string conceptUri, string conceptName)
        {
            Concept concept = null;
            // With a URI, only the root of the schema registered for that namespace is searched.
            // With a null or empty URI, every schema is scanned by name.
            if (!System.String.IsNullOrEmpty(conceptUri))
            {
                if (this.SchemaRefs.GetSchemasByNamespace().ContainsKey(conceptUri))
                {
                    // Found in the Xbrl instance
                    var schemaRef = this.SchemaRefs.GetSchemasByNamespace()[conceptUri].GetRootSchemaRef();
                    concept = schemaRef.FindConceptByName(conceptUri, conceptName);
                }
            }
            else
            {
                foreach (var schemaRef in this.SchemaRefs)
                {
                    concept = schemaRef.GetConceptByName(conceptName);
                    if (concept != null)
                    {
                        break;
                    }
                }
            }

            return concept;
        }

        /// <summary>
        /// Gets a concept using a loc.
        /// </summary>
        /// <param name="loc">The loc.</param>
        /// <returns>Concept specified by loc</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"D:\master1_pa06_0912_2008-12_2009-01-26_2009-10_2010-03-31_2010-03-31_3349.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var preLinks = inst.GetPresentationLinks(Constants.StatementOfFinancialPositionClassifiedRoleUri, Constants.ParentChildArcRoleUri);
        /// foreach (var preLink in preLinks)
        /// {
        ///     foreach (var loc in preLink.GetLoc())
        ///     {
        ///         var concept = inst.GetConceptByLoc(loc);
        ///         Console.WriteLine(concept.Name);
        ///     }
        /// }
        /// </code>
        /// </example>
        public Concept GetConceptByLoc(LocatorElement loc)
        {
            return this.SchemaRefs.GetConceptByLoc(loc);
        }

        /// <summary>
        /// Gets the RoleType by specifying a URI.
        /// </summary>
        /// <param name="roleTypeUri">URI of the roleType.</param>
        /// <returns>RoleType found byed on the specified uri</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"C:\XBRL\US\example-09-27-2007.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var role = inst.GetRoleTypeByURI(Constants.IncomeStatementRoleUri);
        /// Console.WriteLine(role.GetUsedOn()[0]);
        /// </code>
        /// </example>
        public RoleType GetRoleTypeByURI(string roleTypeUri)
        {
            return this.SchemaRefs.GetRoleType(roleTypeUri);
        }

        /// <summary>
        /// Gets the arcrole type by specifying URI.
        /// </summary>
        /// <param name="arcroleTypeUri">The arcrole type URI.</param>
        /// <returns>ArcroleType object with specified arcrole URI</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"C:\XBRL\US\example-09-27-2007.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var arcRole = inst.GetArcroleTypeByURI("http://xbrl.org/arcrole/2003/essence-alias");
        /// Console.WriteLine(arcRole.CyclesAllowed);
        /// </code>
        /// </example>
        public ArcroleType GetArcroleTypeByURI(string arcroleTypeUri)
        {
            return this.SchemaRefs.GetArcroleType(arcroleTypeUri);
        }

        /// <summary>
        /// Gets the context instance specified by an Id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The context specified by an id.</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var context = inst.GetContextById("D2009Q3YTD");
        /// Console.WriteLine(context.StartDate.ToShortDateString());
        /// Console.WriteLine(context.EndDate.ToShortDateString());
        /// </code>
        /// </example>
        public Context GetContextById(string id)
        {
            Context context = null;
            foreach (var cont in this.Contexts)
            {
                // Uses cont.Id.Equals, so a context with a null Id throws. Returns null when no id
                // matches.
                if (cont.Id.Equals(id))
                {
                    context = cont;
                    break;
                }
            }

            return context;
        }

        /// <summary>
        /// Gets the unit by specifying an identifier.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Unit specified by an id</returns>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// var inst = doc.XbrlInstances[0];
        /// var unit = inst.GetUnitById("D2009Q3");
        /// Console.WriteLine(unit.MeasureQualifiedNames[0].Name);
        /// </code>
        /// </example>
        public Unit GetUnitById(string id)
        {
            Unit unit = null;
            foreach (var unt in this.Units)
            {
                if (unt.Id.Equals(id))
                {
                    unit = unt;
                    break;
                }
            }

            return unit;
        }

        /// <summary>
        /// Finds a fact specified by Id
        /// </summary>
        /// <param name="factId">The fact id.</param>
        /// <returns>The fact with the given id, or null.</returns>
        internal Fact FindFactById(string factId)
        {
            Fact retFact = null;
            foreach (var fact in this.Facts)
            {
                // Only top-level facts are searched. Facts inside tuples are not found.
                if (fact.Id.Equals(factId))
                {
                    retFact = fact;
                    break;
                }
            }

            return retFact;
        }

        /// <summary>
        /// Adds the validation error to the existing set of validation errors.
        /// </summary>
        /// <param name="validationError">The validation error.</param>
        internal void AddValidationError(ValidationError validationError)
        {
            this.ValidationErrors.Add(validationError);
        }

        /// <summary>
        /// Resolves the namespace URI for the given prefix.
        /// </summary>
        /// <param name="namespacePrefix">The namespace prefix.</param>
        /// <returns>The Namespace</returns>
        internal string ResolvePrefix(string namespacePrefix)
        {
            string namespaceUri = null;
            // A null or empty prefix is mapped to XbrlNames2.NamespacePrefix before lookup.
            // Returns null if the prefix is unknown.
            if (String.IsNullOrEmpty(namespacePrefix))
            {
                namespacePrefix = XbrlNames2.NamespacePrefix;
            }

            if (this.NamespaceMap().ContainsKey(namespacePrefix))
            {
                namespaceUri = this.NamespaceMap()[namespacePrefix];
            }

            return namespaceUri;
        }

        /// <summary>
        /// Finds the prefix of a namespace, registering the new prefix when none is found.
        /// </summary>
        /// <param name="namespaceUri">The namespace.</param>
        /// <param name="newNamespacePrefix">Prefix of the namespace</param>
        /// <returns>The prefix of the namespace.</returns>
        internal string GetOrAddPrefix(string namespaceUri, string newNamespacePrefix)
        {
            string namespacePrefix = null;
            foreach (var prefix in this.NamespaceMap().Keys)
            {
                // Matches when the given URI ends with a mapped namespace. The first prefix in
                // enumeration order wins.
                if (namespaceUri.EndsWith(this.NamespaceMap()[prefix]))
                {
                    namespacePrefix = prefix;
                    break;
                }
            }

            if (namespacePrefix == null)
            {
                // Registers the new prefix, replacing any existing mapping for that prefix.
                this.NamespaceMap()[newNamespacePrefix] = namespaceUri;
                namespacePrefix = newNamespacePrefix;
            }

            return namespacePrefix;
        }

        /// <summary>
        /// Creates an element in this document.
        /// </summary>
        /// <param name="namespaceUri">Namespace for the element.</param>
        /// <param name="name">The name of the element</param>
        /// <param name="prefix">The prefix of namespace to use..</param>
        /// <returns>The new element.</returns>
        public Element CreateElement(string namespaceUri, string name, string prefix=null)
        {
            if (System.String.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException(ExceptionLocalization.GetResourceString("ArgumentNullException"));
            }
            else if (System.String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(ExceptionLocalization.GetResourceString("ExpandedNameNotNullOrEmpty"));
            }
            
            // If no prefix is given, the schema references supply or register one for the
            // namespace.
            if (String.IsNullOrEmpty(prefix))
            {
                prefix = SchemaRefs.GetOrAddNamespacePrefix(namespaceUri);
            }

            // The new element has no parent and is not added to any collection.
            return new Element(null, name, prefix, namespaceUri, Document.ElementType.Normal);
        }

        /// <summary>
        /// Validates the current XBRL instance against the following rule sets:
        /// 1) XBRL 2.1
        /// 2) Dimensions 1.0
        /// </summary>
        /// <example>
        /// <code>
        /// var doc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
        /// var inst = doc.XbrlInstances[0];
        /// inst.Validate();
        /// if (!inst.IsValid())
        /// {
        ///     foreach (ValidationError err in inst.ValidationErrors)
        ///     {
        ///         Console.WriteLine(err.Code + ": " + err.Message);
        ///     }
        /// }
        /// </code>
        /// </example>
        public void Validate()
        {
            // Errors from earlier runs are cleared first, so ValidationErrors reflects only this
            // run.
            this.ClearValidationErrors();
            var engine = new XbrlInstanceValidator(this);
            engine.Validate();
        }

        /// <summary>
        /// Simple method to check whether the XBRL is valid as specified in the validation definitions.
        /// </summary>
        /// <returns>returns true if the XBRL is valid as specified in the validation definitions; otherwise it returns false.</returns>
        public bool IsValid()
        {
            // Runs a full validation on every call, replacing any earlier errors.
            this.Validate();
            bool isValid = false;
            if (this.ValidationErrors.Count == 0)
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Gets all linkbase ref collections within this document
        /// </summary>
        /// <returns>List of all the Linkbase ref collections within this document</returns>
        public List<LinkbaseRefCollection> GetAllLinkbaseRefCollections()
        {
            List<LinkbaseRefCollection> result = new List<LinkbaseRefCollection>();

            // Empty collections are left out, so the result can be empty but is never null.
            if (linkbaseRefs.Count > 0)
            {
                result.Add(linkbaseRefs);
            }

            foreach (var schemaRef in this.SchemaRefs.GetSchemasByHref().Values)
            {
                if (schemaRef.LinkbaseRefCollection.Count > 0)
                {
                    result.Add(schemaRef.LinkbaseRefCollection);
                }
            }

            return result;
        }

        internal void ClearValidationErrors()
        {
            this.ValidationErrors.Clear();
        }

        internal void BuildNamespacePrefixes()
        {
            // dicPrefixNs is the live map, so additions persist. dicNsPrefix is a snapshot, used
            // to avoid mapping the same namespace twice.
            var dicPrefixNs = this.NamespaceMap();
            var dicNsPrefix = this.ReverseNamespaceMap();
            foreach (var schemaRef in this.SchemaRefs)
            {
                // Adds schema prefixes only where the prefix is unused. An existing prefix keeps
                // its namespace.
                if (!System.String.IsNullOrEmpty(schemaRef.NamespacePrefix) && !System.String.IsNullOrEmpty(schemaRef.NamespaceUri))
                {
                    if (!this.NamespaceMap().ContainsKey(schemaRef.NamespacePrefix))
                    {
                        dicPrefixNs.Add(schemaRef.NamespacePrefix, schemaRef.NamespaceUri);
                    }
                }
            }

            foreach (var unit in this.Units)
            {
                // Single units contribute their measures. Divide units contribute both their
                // denominator and numerator measures.
                if (unit.Type == UnitType.Single)
                {
                    foreach (var qn in unit.MeasureQualifiedNames)
                    {
                        if (!System.String.IsNullOrEmpty(qn.Namespace) && !System.String.IsNullOrEmpty(qn.NamespaceUri))
                        {
                            if (!this.NamespaceMap().ContainsKey(qn.Namespace))
                            {
                                dicPrefixNs.Add(qn.Namespace, qn.NamespaceUri);
                            }
                        }
                    }
                }
                else if (unit.Type == UnitType.Divide)
                {
                    foreach (var qn in unit.UnitDenominatorQualifiedNames)
                    {
                        if (!System.String.IsNullOrEmpty(qn.Namespace) && !System.String.IsNullOrEmpty(qn.NamespaceUri))
                        {
                            if (!this.NamespaceMap().ContainsKey(qn.Namespace))
                            {
                                dicPrefixNs.Add(qn.Namespace, qn.NamespaceUri);
                            }
                        }
                    }

                    foreach (var qn in unit.UnitNumeratorQualifiedNames)
                    {
                        if (!System.String.IsNullOrEmpty(qn.Namespace) && !System.String.IsNullOrEmpty(qn.NamespaceUri))
                        {
                            if (!this.NamespaceMap().ContainsKey(qn.Namespace))
                            {
                                dicPrefixNs.Add(qn.Namespace, qn.NamespaceUri);
                            }
                        }
                    }
                }
            }

            if (this.contexts != null)
            {
                bool dimensionPresent = false;
                foreach (var context in this.contexts)
                {
                    if (context.Entity != null && context.Entity.DimensionMemberList.Count > 0)
                    {
                        dimensionPresent = true;

                        foreach (var dimensionMember in context.Entity.DimensionMemberList)
                        {
                            Concept dimensionConcept = dimensionMember.DimensionConcept;
                            Concept memberConcept;

                            if (dimensionConcept != null && !System.String.IsNullOrEmpty(dimensionConcept.NamespaceUri))
                            {
                                // Dimension namespaces are deduplicated by URI, not by prefix. Add
                                // throws if the mapped prefix is already taken by another
                                // namespace.
                                if (!dicNsPrefix.ContainsKey(dimensionConcept.NamespaceUri))
                                {
                                    string dimensionNS = XbrlNames2.GetMappedName(dimensionConcept.NamespaceUri);
                                    dicPrefixNs.Add(dimensionNS, dimensionConcept.NamespaceUri);
                                    dicNsPrefix.Add(dimensionConcept.NamespaceUri, dimensionNS);
                                }
                            }

                            // Explicit member
                            if (dimensionMember.IsExplicit)
                            {
                                // Only explicit members have a member concept whose namespace
                                // needs a prefix.
                                memberConcept = dimensionMember.ExplicitMemberConcept;
                                if (memberConcept != null && !System.String.IsNullOrEmpty(memberConcept.NamespaceUri))
                                {
                                    if (!dicNsPrefix.ContainsKey(memberConcept.NamespaceUri))
                                    {
                                        string dimensionMemberNS = XbrlNames2.GetMappedName(memberConcept.NamespaceUri);
                                        dicPrefixNs.Add(dimensionMemberNS, memberConcept.NamespaceUri);
                                        dicNsPrefix.Add(memberConcept.NamespaceUri, dimensionMemberNS);
                                    }
                                }
                            }
                        }
                    }

                    if (context.Scenario != null && context.Scenario.DimensionMemberList.Count > 0)
                    {
                        dimensionPresent = true;

                        foreach (var dimensionMember in context.Scenario.DimensionMemberList)
                        {
                            Concept dimensionConcept = dimensionMember.DimensionConcept;
                            Concept memberConcept;


                            if (dimensionConcept != null && !System.String.IsNullOrEmpty(dimensionConcept.NamespaceUri))
                            {
                                if (!dicNsPrefix.ContainsKey(dimensionConcept.NamespaceUri))
                                {
                                    string dimensionNS = XbrlNames2.GetMappedName(dimensionConcept.NamespaceUri);
                                    dicPrefixNs.Add(dimensionNS, dimensionConcept.NamespaceUri);
                                    dicNsPrefix.Add(dimensionConcept.NamespaceUri, dimensionNS);
                                }
                            }

                            // Explicit member
                            if (dimensionMember.IsExplicit)
                            {
                                memberConcept = dimensionMember.ExplicitMemberConcept;
                                if (memberConcept != null && !System.String.IsNullOrEmpty(memberConcept.NamespaceUri))
                                {
                                    if (!dicNsPrefix.ContainsKey(memberConcept.NamespaceUri))
                                    {
                                        string dimensionMemberNS = XbrlNames2.GetMappedName(memberConcept.NamespaceUri);
                                        dicPrefixNs.Add(dimensionMemberNS, memberConcept.NamespaceUri);
                                        dicNsPrefix.Add(memberConcept.NamespaceUri, dimensionMemberNS);
                                    }
                                }
                            }
                        }
                    }
                }

                // The dimension namespace is declared only when some context uses dimensions, and
                // only if it is not already mapped.
                if (dimensionPresent == true)
                {
                    // Dimension namespace
                    if (!dicNsPrefix.ContainsKey(XbrlNames2.XbrlToken04))
                    {
                        dicPrefixNs.Add(XbrlNames2.XbrlToken05, XbrlNames2.XbrlToken04);
                    }

                }
            }
        }

        internal void SaveReferencedFiles(string fileName, SaveOptions saveOptions)
        {
            if (saveOptions.SaveSchemasToDesticationFolder)
            {
                foreach (var schemaRef in this.SchemaRefs)
                {
                    // Remote hrefs and empty hrefs are skipped. Only local schema files are saved.
                    if (!System.String.IsNullOrEmpty(schemaRef.Href) && !XbrlNames2.IsRemoteLocation(schemaRef.Href))
                    {
                        schemaRef.Save(fileName, saveOptions);
                    }
                }
            }

            // Linkbases are saved only from the instance's own collection. Each one is written
            // into the destination directory.
            if (saveOptions.SaveLinkbasesToDesticationFolder && linkbaseRefs != null && linkbaseRefs.Count > 0)
            {
                foreach (var ln in linkbaseRefs)
                {
                    ln.SaveToDirectory(fileName);
                }
            }
        }
    }
}
