/*
 * Loads an Inline XBRL document from a file or stream by parsing it into an HTML tree on this
 * document and then running an InlineXbrlProcessor over it, which fills the lists of contexts,
 * units, facts, footnotes, continuations, relationships and references held here. Lookups by Id,
 * by schema reference and by continuation chain serve validation and conversion. ExportToXbrl
 * builds a new XbrlDocument with one instance: it hands over the context, unit and reference
 * lists, rebuilds top-level items and tuples from the inline facts, and turns relationships into
 * footnote links. Save either writes the markup itself or exports first and writes the format
 * chosen in SaveOptions. RefreshInlineXbrlObjects empties the derived lists and reprocesses the
 * current tree.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Aspose.Finance.Xbrl.Dom.Html;
using Aspose.Finance.Xbrl.Dom.Inline;
using Aspose.Finance.Xbrl.Dom.XbrlInstance;
using Aspose.Finance.Xbrl.Dom.XbrlLinkbase;
using Aspose.Finance.Xbrl.Validator;

using Concept = Aspose.Finance.Xbrl.Dom.Concept;
using Item = Aspose.Finance.Xbrl.Item;
using Document = Aspose.Finance.Xbrl.Dom.Document;
using Node = Aspose.Finance.Xbrl.Dom.Node;
using XbrlDocument = Aspose.Finance.Xbrl.XbrlDocument;

namespace Aspose.Finance.Xbrl.Inline
{
    /// <summary>
    /// Represents an Inline XBRL document.
    /// </summary>
    public class InlineXbrlDocument : Document
    {
        #region Private and Internal members

        /// <summary>
        /// Bytes per usage unit. Each load reports its stream length rounded up to whole blocks of
        /// 20971520 bytes (20 MiB) through ceiling division (length + size - 1) / size. A
        /// 30,000,000-byte input gives 50,971,519 / 20,971,520 = 2 units. An empty stream gives
        /// 20,971,519 / 20,971,520 = 0 units.
        /// </summary>
        private const long UsageBlockSize = 20971520L;

        /// <summary>
        /// Maps a continuation Id to its continuation. RebuildContinuationIndex refills it from
        /// Continuations whenever a chain is requested, so it always matches the list at call time.
        /// Continuations with an empty Id are left out, and when two share an Id the later one in
        /// the list replaces the earlier.
        /// </summary>
        Dictionary<string, InlineContinuation> continuationIndex = new Dictionary<string, InlineContinuation>();

        /// <summary>
        /// The namespaces that will be used during validation of an XBRL document.
        /// </summary>
        private Dictionary<string, string> namespaceDeclarations;
        /// <summary>
        /// Creates an empty map on first read when the field is null, so callers always get a
        /// usable dictionary. The public constructors leave the field null, and only the
        /// parameterless constructor seeds it.
        /// </summary>
        internal Dictionary<string, string> GetNamespaceDeclarations()
        {
            if (namespaceDeclarations == null)
            {
                namespaceDeclarations = new Dictionary<string, string>();
            }
            return namespaceDeclarations;
        }
        /// <summary>
        /// Replaces the map reference as given. If null is stored, the next
        /// GetNamespaceDeclarations call creates a fresh empty map.
        /// </summary>
        internal void SetNamespaceDeclarations(Dictionary<string, string> value)
        {
            namespaceDeclarations = value;
        }

        /// <summary>
        /// Represents XBRL references.
        /// </summary>
        private InlineReferences inlineReferences;
        /// <summary>
        /// Gets references.
        /// </summary>
        public InlineReferences References
        {
            get
            {
                return inlineReferences;
            }
        }

        /// <summary>
        /// Replaces the references object. ClearInlineXbrlObjects calls Reset on this field without
        /// a null check, so a null stored here would make a later refresh throw.
        /// </summary>
        internal void SetInlineReferences(InlineReferences value)
        {
            inlineReferences = value;
        }


        /// <summary>
        /// This list and the ones below are created on first read of their property, so readers
        /// never see null. The private fields stay null until then. ClearInlineXbrlObjects, the
        /// Get…ById helpers and BuildFacts test the fields directly, so they do not allocate lists
        /// that were never used.
        /// </summary>
        private List<InlineRelationship> relationships;
        /// <summary>
        /// Gets all the relationships.
        /// </summary>
        public List<InlineRelationship> Relationships
        {
            get
            {
                if (relationships == null)
                {
                    relationships = new List<InlineRelationship>();
                }
                return relationships;
            }
        }

        private List<RoleReference> roleReferences;
        /// <summary>
        /// Gets all the role references.
        /// </summary>
        public List<RoleReference> RoleReferences
        {
            get
            {
                if (roleReferences == null)
                {
                    roleReferences = new List<RoleReference>();
                }
                return roleReferences;
            }
        }

        private List<ArcroleReference> arcroleReferences;
        /// <summary>
        /// Gets all the arcrole references.
        /// </summary>
        public List<ArcroleReference> ArcroleReferences
        {
            get
            {
                if (arcroleReferences == null)
                {
                    arcroleReferences = new List<ArcroleReference>();
                }
                return arcroleReferences;
            }
        }

        /// <summary>
        /// ExportToXbrl assigns this same list object to the exported instance's Contexts. Units,
        /// RoleReferences and ArcroleReferences are handed over the same way.
        /// </summary>
        private List<Context> contexts;
        /// <summary>
        /// Gets all the contexts.
        /// </summary>
        public List<Context> Contexts
        {
            get
            {
                if (contexts == null)
                {
                    contexts = new List<Context>();
                }
                return contexts;
            }
        }

        private List<Unit> units;
        /// <summary>
        /// Gets all the units.
        /// </summary>
        public List<Unit> Units
        {
            get
            {
                if (units == null)
                {
                    units = new List<Unit>();
                }
                return units;
            }
        }

        private List<InlineFact> inlineFacts;
        /// <summary>
        /// Gets all the facts.
        /// </summary>
        public List<InlineFact> Facts
        {
            get
            {
                if (inlineFacts == null)
                {
                    inlineFacts = new List<InlineFact>();
                }
                return inlineFacts;
            }
        }

        private List<InlineFootnote> inlineFootnotes;
        /// <summary>
        /// Gets all the footnotes.
        /// </summary>
        public List<InlineFootnote> Footnotes
        {
            get
            {
                if (inlineFootnotes == null)
                {
                    inlineFootnotes = new List<InlineFootnote>();
                }
                return inlineFootnotes;
            }
        }

        private List<InlineContinuation> continuations;
        /// <summary>
        /// Gets all the continuations.
        /// </summary>
        public List<InlineContinuation> Continuations
        {
            get
            {
                if (continuations == null)
                {
                    continuations = new List<InlineContinuation>();
                }
                return continuations;
            }
        }

        /// <summary>
        /// Set together with baseDirectory and DocumentURI by InitializeFileLocation. Both fields
        /// stay null when the document is loaded from a stream.
        /// </summary>
        private string documentFileName;
        internal string GetFileName()
        {
            return documentFileName;
        }
        internal void SetFileName(string value)
        {
            documentFileName = value;
        }
        /// <summary>
        /// Directory part of the loaded file name with a trailing separator, or an empty string
        /// when the name has no directory part.
        /// </summary>
        private string baseDirectory;
        internal string GetBaseDirectory()
        {
            return baseDirectory;
        }
        internal void SetBaseDirectory(string value)
        {
            baseDirectory = value;
        }

        /// <summary>
        /// The setter may store null. The getter then starts a new empty list on the next read, so
        /// Count and Clear are always safe through the property.
        /// </summary>
        private List<ValidationError> validationErrors;
        /// <summary>
        /// Gets the submission validation result of the XBRL document.
        /// </summary>
        public List<ValidationError> ValidationErrors
        {
            get
            {
                if (validationErrors == null)
                {
                    validationErrors = new List<ValidationError>();
                }
                return validationErrors;
            }
            set
            {
                validationErrors = value;
            }
        }

        internal CacheEntry validationState;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineXbrlDocument" /> class.
        /// </summary>
        internal InlineXbrlDocument()
        {
            // Only this constructor seeds the namespace map from XbrlNames2.CreateRoleMap. It
            // neither parses nor processes anything, and CloneNode uses it to get an empty
            // document to copy into.
            namespaceDeclarations = XbrlNames2.CreateRoleMap();
            ContentType = XbrlNames2.XbrlToken38;

            htmlElementFactory = new HtmlElementFactory();
            inlineXbrlElementFactory = new InlineXbrlElementFactory();
            xbrlInstanceElementFactory = new XbrlElementFactory();
            xbrlLinkbaseElementFactory = new LinkbaseElementFactory();

            // The references object receives this document. It is created here in every
            // constructor, so References is non-null for the rest of the object's life unless
            // SetInlineReferences replaces it.
            inlineReferences = new InlineReferences(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineXbrlDocument" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public InlineXbrlDocument(string fileName)
        {
            // DocumentSetup.nxm runs before the file location, factories or parsing are set up.
            DocumentSetup.nxm();

            // File name, base directory and DocumentURI are assigned before LoadFromStream, so
            // they are already in place while the tree is parsed and processed.
            InitializeFileLocation(fileName);
            ContentType = XbrlNames2.XbrlToken38;

            htmlElementFactory = new HtmlElementFactory();
            inlineXbrlElementFactory = new InlineXbrlElementFactory();
            xbrlInstanceElementFactory = new XbrlElementFactory();
            xbrlLinkbaseElementFactory = new LinkbaseElementFactory();

            inlineReferences = new InlineReferences(this);

            // The file is opened read-only, and the using block closes it after both loading and
            // the usage tally. This keeps Length readable when the tally is computed.
            using (FileStream dataFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                LoadFromStream(dataFileStream);
                // Reports the file size in whole 20 MiB blocks, rounded up. A 1-byte file counts
                // as 1 and a 20,971,521-byte file counts as 2.
                UsageTracker.Instance().AddLongTotal((dataFileStream.Length + UsageBlockSize - 1) / UsageBlockSize);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineXbrlDocument" /> class.
        /// </summary>
        /// <param name="stream">Inline XBRL stream to load.</param>
        public InlineXbrlDocument(Stream stream)
        {
            DocumentSetup.nxm();
            ContentType = XbrlNames2.XbrlToken38;

            htmlElementFactory = new HtmlElementFactory();
            inlineXbrlElementFactory = new InlineXbrlElementFactory();
            xbrlInstanceElementFactory = new XbrlElementFactory();
            xbrlLinkbaseElementFactory = new LinkbaseElementFactory();

            inlineReferences = new InlineReferences(this);

            // The caller's stream is read but not closed here, so the caller keeps ownership of
            // it.
            LoadFromStream(stream);
            // Stream.Length must be supported, so a non-seekable stream throws
            // NotSupportedException here after loading has finished.
            UsageTracker.Instance().AddLongTotal((stream.Length + UsageBlockSize - 1) / UsageBlockSize);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineXbrlDocument" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="options">Options for loading.</param>
        public InlineXbrlDocument(string fileName, LoadOptions options)
        {
            // DocumentSetup.gxp receives this document and the load options before the file
            // location or factories are set.
            DocumentSetup.gxp(this, options);

            InitializeFileLocation(fileName);
            ContentType = XbrlNames2.XbrlToken38;

            htmlElementFactory = new HtmlElementFactory();
            inlineXbrlElementFactory = new InlineXbrlElementFactory();
            xbrlInstanceElementFactory = new XbrlElementFactory();
            xbrlLinkbaseElementFactory = new LinkbaseElementFactory();

            inlineReferences = new InlineReferences(this);

            using (FileStream dataFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                LoadFromStream(dataFileStream);
                UsageTracker.Instance().AddLongTotal((dataFileStream.Length + UsageBlockSize - 1) / UsageBlockSize);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InlineXbrlDocument" /> class.
        /// </summary>
        /// <param name="stream">Inline XBRL stream to load.</param>
        /// <param name="options">Options for loading.</param>
        public InlineXbrlDocument(Stream stream, LoadOptions options)
        {
            // Same order as the file overload, but with no file name or base directory. The stream
            // is left open for the caller.
            DocumentSetup.gxp(this, options);
            ContentType = XbrlNames2.XbrlToken38;

            htmlElementFactory = new HtmlElementFactory();
            inlineXbrlElementFactory = new InlineXbrlElementFactory();
            xbrlInstanceElementFactory = new XbrlElementFactory();
            xbrlLinkbaseElementFactory = new LinkbaseElementFactory();

            inlineReferences = new InlineReferences(this);

            LoadFromStream(stream);
            UsageTracker.Instance().AddLongTotal((stream.Length + UsageBlockSize - 1) / UsageBlockSize);
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Loads the document from the specified stream.
        /// </summary>
        private void LoadFromStream(Stream stream)
        {
            // The option flags go to the tree builder's Parse call. The HTML tree has to be
            // complete before ProcessInlineXbrl runs, because the processor works on this
            // document.
            FlagSet options = new FlagSet();
            options.Option5(true);
            HtmlTreeBuilder parser = new HtmlTreeBuilder(this, new ContextInfo(stream, null));
            parser.Parse(options);
            ProcessInlineXbrl();
        }

        /// <summary>
        /// Empties every derived collection but keeps the objects themselves. Lists that were never
        /// created stay null, and namespaceDeclarations is cleared rather than set to null.
        /// Validation errors are cleared as well, so nothing from the earlier state remains before
        /// reprocessing.
        /// </summary>
        private void ClearInlineXbrlObjects()
        {
            if (namespaceDeclarations != null)
            {
                namespaceDeclarations.Clear();
            }

            // Each constructor assigns inlineReferences, so this call needs no null check.
            inlineReferences.Reset();

            if (relationships != null)
            {
                relationships.Clear();
            }

            if (roleReferences != null)
            {
                roleReferences.Clear();
            }

            if (arcroleReferences != null)
            {
                arcroleReferences.Clear();
            }

            if (contexts != null)
            {
                contexts.Clear();
            }

            if (units != null)
            {
                units.Clear();
            }

            if (inlineFacts != null)
            {
                inlineFacts.Clear();
            }

            if (inlineFootnotes != null)
            {
                inlineFootnotes.Clear();
            }

            if (continuations != null)
            {
                continuations.Clear();
            }
            ClearValidationErrors();
        }

        private void ProcessInlineXbrl()
        {
            // A new processor is built on every call and fills this document's collections from
            // its current tree.
            InlineXbrlProcessor xbrlParser = new InlineXbrlProcessor(this);
            xbrlParser.ProcessDocument();
        }

        /// <summary>
        /// Clears first so the processor starts from empty collections, then rebuilds them from the
        /// tree as it stands now.
        /// </summary>
        public void RefreshInlineXbrlObjects()
        {
            ClearInlineXbrlObjects();
            ProcessInlineXbrl();
        }

        /// <summary>
        /// Example: "data/report.htm" gives baseDirectory "data" plus the platform separator.
        /// "report.htm" has no directory part, so GetDirectoryName returns an empty string and no
        /// separator is appended. A root path such as "/" makes GetDirectoryName return null, and
        /// the null is kept.
        /// </summary>
        private void InitializeFileLocation(string fileName)
        {
            documentFileName = fileName;
            // Path.GetDirectoryName throws on an invalid path, which aborts the constructor before
            // the file is opened.
            baseDirectory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(baseDirectory))
            {
                baseDirectory += Path.DirectorySeparatorChar;
            }
            DocumentURI = fileName;
        }

        internal void AddValidationError(ValidationError item)
        {
            ValidationErrors.Add(item);
        }

        /// <summary>
        /// Matches by suffix. A path of "tax/abc.xsd" matches a schema reference whose Href is
        /// "abc.xsd". The first match in SchemaRefs order wins, and null is returned when none
        /// matches. A reference with an empty Href ends-matches any path.
        /// </summary>
        internal SchemaRef FindSchemaRefByHref(string path)
        {
            SchemaRef result = null;

            if (this.References != null)
            {
                foreach (SchemaRef schemaRef in this.References.SchemaRefs)
                {
                    if (path.EndsWith(schemaRef.Href))
                    {
                        result = schemaRef;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the concept by its name.
        /// </summary>
        /// <param name="conceptName">Name of the concept.</param>
        /// <returns>An instance of concept if found; Otherwise null is returned.</returns>
        public Concept GetConceptByName(string conceptName)
        {
            // Asks each schema reference in order and stops at the first non-null concept. Null is
            // returned when References is null or no schema reference knows the name.
            Concept concept = null;
            if (this.References != null)
            {
                foreach (SchemaRef schemaRef in this.References.SchemaRefs)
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
        /// Gets the concept by ID.
        /// </summary>
        /// <param name="conceptId">The concept id.</param>
        /// <returns>An instance of concept if found; Otherwise null is returned.</returns>
        public Concept GetConceptById(string conceptId)
        {
            // Same first-match search as GetConceptByName, keyed by concept Id instead of name.
            Concept concept = null;
            if (this.References != null)
            {
                foreach (SchemaRef schemaRef in this.References.SchemaRefs)
                {
                    concept = schemaRef.GetConceptById(conceptId);
                    if (concept != null)
                    {
                        break;
                    }
                }
            }
            return concept;
        }

        /// <summary>
        /// Gets the concept by Locator.
        /// </summary>
        /// <param name="loc">The locator.</param>
        /// <returns>An instance of concept if found; Otherwise null is returned.</returns>
        public Concept GetConceptByLoc(LocatorElement loc)
        {
            // Same first-match search over SchemaRefs, asking each schema reference to resolve the
            // locator.
            Concept concept = null;
            foreach (SchemaRef schemaRef in this.References.SchemaRefs)
            {
                concept = schemaRef.GetConceptByLoc(loc);
                if (concept != null)
                {
                    break;
                }
            }
            return concept;
        }

        /// <summary>
        ///	Gets Role Type By URI.
        /// </summary>
        /// <param name="roleTypeUri">The role type URI.</param>
        /// <returns>An instance of Role Type if found; Otherwise null is returned.</returns>
        public RoleType GetRoleTypeByURI(string roleTypeUri)
        {
            // First schema reference in order that resolves the URI supplies the role type. Null
            // is returned when none does.
            RoleType roleType = null;
            if (this.References != null)
            {
                foreach (SchemaRef schemaRef in this.References.SchemaRefs)
                {
                    roleType = schemaRef.GetRoleTypeByURI(roleTypeUri);
                    if (roleType != null)
                    {
                        break;
                    }
                }
            }
            return roleType;
        }

        /// <summary>
        ///	Gets Arcrole Type By URI.
        /// </summary>
        /// <param name="arcroleTypeUri">The Arcrole type URI.</param>
        /// <returns>An instance of Arcrole Type if found; Otherwise null is returned.</returns>
        public ArcroleType GetArcroleTypeByURI(string arcroleTypeUri)
        {
            // First schema reference in order that resolves the URI supplies the arcrole type.
            // Null is returned when none does.
            ArcroleType arcroleType = null;
            if (this.References != null)
            {
                foreach (SchemaRef schemaRef in this.References.SchemaRefs)
                {
                    arcroleType = schemaRef.GetArcroleTypeByURI(arcroleTypeUri);
                    if (arcroleType != null)
                    {
                        break;
                    }
                }
            }
            return arcroleType;
        }

        /// <summary>
        /// Two steps: find the schema reference by Href suffix, then look up the Id only inside
        /// that one. It returns null if either step finds nothing, and it does not try other schema
        /// references.
        /// </summary>
        internal Concept GetConceptByHrefAndId(string href, string id)
        {
            Concept result = null;
            SchemaRef schemaRef = FindSchemaRefByHref(href);
            if (schemaRef != null)
            {
                result = schemaRef.GetConceptById(id);
            }
            return result;
        }

        /// <summary>
        /// Returns the value stored under the given key in the namespace map, or null when the key
        /// is absent. A null or empty argument is replaced by the XbrlNames2.NamespacePrefix key
        /// before the lookup.
        /// </summary>
        internal string GetNamespaceUri(string uri)
        {
            string prefix = null;

            if (string.IsNullOrEmpty(uri))
            {
                uri = XbrlNames2.NamespacePrefix;
            }

            if (this.GetNamespaceDeclarations().ContainsKey(uri))
            {
                prefix = this.GetNamespaceDeclarations()[uri];
            }

            return prefix;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            // Errors are cleared first, so after this call ValidationErrors holds only what this
            // run of the validator produced.
            ClearValidationErrors();
            InlineXbrlValidator validator = new InlineXbrlValidator(this);
            validator.RunAllChecks();
        }


        /// <summary>
        /// Determines whether this instance is valid according to the current filing system.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
        public bool IsValid()
        {
            // Reruns the full validation on every call. It returns true only when that run left
            // ValidationErrors empty.
            Validate();
            bool result = false;
            if (this.ValidationErrors.Count == 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Goes through the property, so the list is created if it does not exist yet.
        /// </summary>
        internal void ClearValidationErrors()
        {
            ValidationErrors.Clear();
        }

        /// <summary>
        /// Gets context by its Id.
        /// </summary>
        /// <param name="id">Context Id.</param>
        /// <returns>Context.</returns>
        public Context GetContextById(string id)
        {
            // Linear search in list order. Ids are compared with string.Equals (ordinal,
            // case-sensitive), the first match wins, and null is returned when nothing matches.
            Context context = null;

            foreach (Context item in Contexts)
            {
                if (item.Id.Equals(id))
                {
                    context = item;
                    break;
                }
            }

            return context;
        }

        /// <summary>
        /// Gets unit by its Id.
        /// </summary>
        /// <param name="id">Unit Id.</param>
        /// <returns>Unit.</returns>
        public Unit GetUnitById(string id)
        {
            // Linear search in list order with an ordinal Id comparison. The first matching unit
            // is returned, or null.
            Unit unit = null;
            foreach (Unit item in Units)
            {
                if (item.Id.Equals(id))
                {
                    unit = item;
                    break;
                }
            }

            return unit;
        }

        /// <summary>
        /// Collects every tuple, nonfraction, fraction or nonnumeric fact whose TupleRefId equals
        /// the argument. Facts with an empty TupleRefId, and facts of any other type, never match.
        /// The result is a new list and is empty rather than null when nothing matches.
        /// </summary>
        internal List<InlineFact> GetFactsByTupleRefId(string continuationOfId)
        {
            List<InlineFact> result = new List<InlineFact>();

            if (inlineFacts != null && inlineFacts.Count > 0)
            {
                foreach (InlineFact fact in inlineFacts)
                {
                    if (fact is InlineTuple)
                    {
                        InlineTuple tuple = fact as InlineTuple;
                        if (!string.IsNullOrEmpty(tuple.TupleRefId))
                        {
                            if (tuple.TupleRefId.Equals(continuationOfId))
                            {
                                result.Add(fact);
                            }
                        }
                    }
                    else if (fact is InlineNonfraction)
                    {
                        InlineNonfraction inlineNonfraction = fact as InlineNonfraction;
                        if (!string.IsNullOrEmpty(inlineNonfraction.TupleRefId))
                        {
                            if (inlineNonfraction.TupleRefId.Equals(continuationOfId))
                            {
                                result.Add(fact);
                            }
                        }
                    }
                    else if (fact is InlineFraction)
                    {
                        InlineFraction inlineFraction = fact as InlineFraction;
                        if (!string.IsNullOrEmpty(inlineFraction.TupleRefId))
                        {
                            if (inlineFraction.TupleRefId.Equals(continuationOfId))
                            {
                                result.Add(fact);
                            }
                        }
                    }
                    else if (fact is InlineNonnumeric)
                    {
                        InlineNonnumeric inlineNonnumeric = fact as InlineNonnumeric;
                        if (!string.IsNullOrEmpty(inlineNonnumeric.TupleRefId))
                        {
                            if (inlineNonnumeric.TupleRefId.Equals(continuationOfId))
                            {
                                result.Add(fact);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every footnote with that Id, which can be more than one. Footnotes with an empty
        /// Id are skipped, so an empty argument matches nothing.
        /// </summary>
        internal List<InlineFootnote> GetFootnotesById(string id)
        {
            List<InlineFootnote> result = new List<InlineFootnote>();

            if (inlineFootnotes != null && inlineFootnotes.Count > 0)
            {
                foreach (InlineFootnote footnote in inlineFootnotes)
                {
                    if (!string.IsNullOrEmpty(footnote.Id))
                    {
                        if (footnote.Id.Equals(id))
                        {
                            result.Add(footnote);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns all facts with exactly that Id, in list order. Facts with an empty Id are
        /// skipped, so an empty or space-split blank token matches nothing.
        /// </summary>
        internal List<InlineFact> GetFactsById(string id)
        {
            List<InlineFact> result = new List<InlineFact>();

            if (inlineFacts != null && inlineFacts.Count > 0)
            {
                foreach (InlineFact fact in inlineFacts)
                {
                    if (!string.IsNullOrEmpty(fact.Id))
                    {
                        if (fact.Id.Equals(id))
                        {
                            result.Add(fact);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds from the Continuations property, which creates the list if needed. Later
        /// entries overwrite earlier ones that have the same Id.
        /// </summary>
        internal void RebuildContinuationIndex()
        {
            continuationIndex.Clear();
            foreach (InlineContinuation continuation in this.Continuations)
            {
                if (!string.IsNullOrEmpty(continuation.Id))
                {
                    continuationIndex[continuation.Id] = continuation;
                }
            }
        }

        /// <summary>
        /// Follows ContinuedAt links starting at the given Id. For example, c1 → c2 → (empty)
        /// yields [c1, c2]. The walk stops at an empty reference, at an Id that is not indexed, or
        /// at an Id already visited, so a loop c1 → c2 → c1 yields [c1, c2]. The index is rebuilt
        /// on every call.
        /// </summary>
        public List<InlineContinuation> GetContinuationChainByContinuationReference(string continuationReference)
        {
            RebuildContinuationIndex();
            List<InlineContinuation> continuationChain = new List<InlineContinuation>();
            Dictionary<string, bool> visitedReferences = new Dictionary<string, bool>();
            while (!string.IsNullOrEmpty(continuationReference) && continuationIndex.ContainsKey(continuationReference))
            {
                if (visitedReferences.ContainsKey(continuationReference))
                {
                    break;
                }
                visitedReferences[continuationReference] = true;
                continuationChain.Add(continuationIndex[continuationReference]);
                continuationReference = continuationIndex[continuationReference].ContinuedAt;
            }
            return continuationChain;
        }

        /// <summary>
        /// Exports this iXBRL document to XBRL document. Attaches only first instance of iXBRL report.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void ExportToXbrl(string fileName)
        {
            // Builds a fresh export and writes it to the named file through XbrlDocument.Save.
            XbrlDocument xbrlDocument = ExportToXbrl();
            xbrlDocument.Save(fileName);
        }

        /// <summary>
        /// Exports this iXBRL document to XBRL document. Attaches only first instance of iXBRL report.
        /// </summary>
        /// <param name="stream">Stream to be used to save XBRL document.</param>
        public void ExportToXbrl(Stream stream)
        {
            // Builds a fresh export and writes it to the caller's stream with WriteXbrl.
            XbrlDocument xbrlDocument = ExportToXbrl();
            xbrlDocument.WriteXbrl(stream);
        }

        /// <summary>
        /// Produces a new XbrlDocument with exactly one instance. Every call builds a new one, with
        /// Item, Tuple and FootnoteLink objects created from the current inline facts and
        /// relationships.
        /// </summary>
        public XbrlDocument ExportToXbrl()
        {
            XbrlDocument result = new XbrlDocument();
            // Add returns the index of the newly added instance, and that index is used to fetch
            // it.
            XbrlInstance instance = result.XbrlInstances[result.XbrlInstances.Add()];

            if (this.References != null)
            {
                // Schema and linkbase reference collections are set only when References exists.
                // Otherwise the instance keeps whatever it started with.
                instance.SetSchemaRefCollection(this.References.SchemaRefs);
				instance.SetLinkbaseRefCollection(this.References.LinkbaseRefCollection);
            }
            instance.Contexts = this.Contexts;
            instance.Units = this.Units;
            instance.RoleReferences = this.RoleReferences;
            instance.ArcroleReferences = this.ArcroleReferences;

            // Namespaces are copied first, then top-level facts and tuples go into Facts, and then
            // relationships become footnote links.
            CopyNamespaceDeclarations(instance.NamespaceMap());
            BuildFacts(instance.Facts);
            BuildFacts(instance.FootnoteLinks);

            return result;
        }

        /// <summary>
        /// Adds each declaration whose value is not one of XbrlNames2.PrimaryRoles and whose key is
        /// not already in the target. Entries already present in namespaceMap are never
        /// overwritten.
        /// </summary>
        internal void CopyNamespaceDeclarations(Dictionary<string, string> namespaceMap)
        {
            if (namespaceDeclarations != null && namespaceDeclarations.Count > 0)
            {
                foreach (string key in namespaceDeclarations.Keys)
                {
                    if (!XbrlNames2.PrimaryRoles.Contains(namespaceDeclarations[key]) && !namespaceMap.ContainsKey(key))
                    {
                        namespaceMap[key] = namespaceDeclarations[key];
                    }
                }
            }
        }

        /// <summary>
        /// Handles only relationships whose Arcrole is empty or equal to XbrlNames2.XbrlToken10 and
        /// whose from and to Id lists are both non-empty. Each such relationship becomes at most
        /// one footnote link.
        /// </summary>
        internal void BuildFacts(List<FootnoteLink> footnoteLinks)
        {
            if (relationships != null && relationships.Count > 0)
            {
                foreach (InlineRelationship relationship in relationships)
                {
                    if (string.IsNullOrEmpty(relationship.Arcrole) || relationship.Arcrole.Equals(XbrlNames2.XbrlToken10))
                    {
                        if (!string.IsNullOrEmpty(relationship.FromRefsId) && !string.IsNullOrEmpty(relationship.ToRefsId))
                        {
                            // Id lists are split on single spaces. Empty tokens from repeated
                            // spaces match nothing, because the Id lookups skip items with empty
                            // Ids.
                            string[] fromRefsArray = relationship.FromRefsId.Split(' ');
                            string[] toRefsArray = relationship.ToRefsId.Split(' ');

                            List<InlineFact> foundFacts = new List<InlineFact>();
                            List<InlineFootnote> foundFootnotes = new List<InlineFootnote>();

                            foreach (string fromRef in fromRefsArray)
                            {
                                List<InlineFact> anyRefFacts = GetFactsById(fromRef);
                                if (anyRefFacts != null && anyRefFacts.Count > 0)
                                {
                                    foundFacts.AddRange(anyRefFacts);
                                }
                            }

                            foreach (string toFact in toRefsArray)
                            {
                                List<InlineFootnote> anyFootnote = GetFootnotesById(toFact);
                                if (anyFootnote != null && anyFootnote.Count > 0)
                                {
                                    foundFootnotes.AddRange(anyFootnote);
                                }
                            }

                            // A link is created only when at least one fact and one footnote were
                            // found. All locators share one label and all footnotes share another,
                            // so the single arc added below connects every found fact to every
                            // found footnote. Two facts and one footnote give two locators, one
                            // footnote and one arc.
                            if (foundFacts.Count > 0 && foundFootnotes.Count > 0)
                            {
                                FootnoteLink footnoteLink = new FootnoteLink();
                                string arcLocatorLabel = XbrlNames2.NewLocId();
                                string footnoteLabel = XbrlNames2.NewUniqueId();

                                foreach (InlineFact foundFact in foundFacts)
                                {
                                    // The locator href is a fixed prefix from StringTable2
                                    // followed by the fact Id. The label is the shared arc locator
                                    // label.
                                    footnoteLink.Locators.Add(new LocatorElement(StringTable2.fmp(1901582761) + foundFact.Id, arcLocatorLabel));
                                }

                                foreach (InlineFootnote footnote in foundFootnotes)
                                {
                                    List<InlineContinuation> continuationChain = null;
                                    // Only a footnote with a ContinuedAt value gets a chain.
                                    // Otherwise the Footnote constructor receives null.
                                    if (!string.IsNullOrEmpty(footnote.ContinuedAt))
                                    {
                                        continuationChain = this.GetContinuationChainByContinuationReference(footnote.ContinuedAt);
                                    }

                                    Footnote footnoteNode = new Footnote(footnote, continuationChain);
                                    footnoteNode.Label = footnoteLabel;
                                    footnoteLink.Footnotes.Add(footnoteNode);
                                }

                                footnoteLink.FootnoteArcs.Add(new FootnoteArc(arcLocatorLabel, footnoteLabel));
                                footnoteLinks.Add(footnoteLink);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds only top-level facts, meaning those with an empty TupleRefId. Facts that name a
        /// tuple through TupleRefId are skipped here and are reached through their tuple instead. A
        /// tuple's children come from its own Facts when its TupleId is empty, and otherwise from
        /// every fact whose TupleRefId equals that TupleId.
        /// </summary>
        internal void BuildFacts(List<Fact> facts)
        {
            if (inlineFacts != null && inlineFacts.Count > 0)
            {
                foreach (InlineFact fact in inlineFacts)
                {
                    if (fact is InlineTuple)
                    {
                        InlineTuple tuple = fact as InlineTuple;
                        if (string.IsNullOrEmpty(tuple.TupleRefId))
                        {
                            Tuple xbrlTuple = new Tuple(tuple);
                            facts.Add(xbrlTuple);
                            List<InlineFact> nestedFacts = null;
                            if (string.IsNullOrEmpty(tuple.TupleId))
                            {
                                // The children are copied into a new list, so the in-place sort in
                                // BuildTupleFacts reorders this copy and not the list returned by
                                // tuple.Facts.
                                nestedFacts = new List<InlineFact>();
                                nestedFacts.AddRange(tuple.Facts);
                            }
                            else
                            {
                                // GetFactsByTupleRefId already returns a new list, so sorting it
                                // changes nothing held by the document.
                                nestedFacts = GetFactsByTupleRefId(tuple.TupleId);
                            }

                            BuildTupleFacts(xbrlTuple.Facts, nestedFacts);
                        }
                    }
                    else if (fact is InlineNonfraction)
                    {
                        InlineNonfraction inlineNonfraction = fact as InlineNonfraction;
                        if (string.IsNullOrEmpty(inlineNonfraction.TupleRefId))
                        {
                            facts.Add(new Item(inlineNonfraction));
                        }
                    }
                    else if (fact is InlineFraction)
                    {
                        InlineFraction inlineFraction = fact as InlineFraction;
                        if (string.IsNullOrEmpty(inlineFraction.TupleRefId))
                        {
                            facts.Add(new Item(inlineFraction));
                        }
                    }
                    else if (fact is InlineNonnumeric)
                    {
                        InlineNonnumeric inlineNonnumeric = fact as InlineNonnumeric;
                        if (string.IsNullOrEmpty(inlineNonnumeric.TupleRefId))
                        {
                            // The chain stays null when ContinuedAt is empty. When present, it
                            // lists the continuations in link order starting from ContinuedAt.
                            List<InlineContinuation> continuationChain = null;
                            if (!string.IsNullOrEmpty(inlineNonnumeric.ContinuedAt))
                            {
                                continuationChain = this.GetContinuationChainByContinuationReference(inlineNonnumeric.ContinuedAt);
                            }
                            facts.Add(new Item(inlineNonnumeric, continuationChain));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the children by GetOrder ascending, in place, and then converts them. Unlike
        /// BuildFacts, TupleRefId is not checked here, because every fact in this list already
        /// belongs to the parent tuple. List.Sort is not stable, so children with equal order
        /// values may swap places.
        /// </summary>
        internal void BuildTupleFacts(List<Fact> facts, List<InlineFact> nestedFacts)
        {
            if (nestedFacts != null && nestedFacts.Count > 0)
            {
                nestedFacts.Sort(new Comparison<InlineFact>(CompareByOrder));
                foreach (InlineFact fact in nestedFacts)
                {
                    if (fact is InlineTuple)
                    {
                        InlineTuple tuple = fact as InlineTuple;
                        // Nested tuples are handled like top-level ones: their children come from
                        // Facts or from TupleRefId matches, and the method recurses on them.
                        Tuple xbrlTuple = new Tuple(tuple);
                        facts.Add(xbrlTuple);
                        List<InlineFact> nestedFactsOfTuple = null;
                        if (string.IsNullOrEmpty(tuple.TupleId))
                        {
                            nestedFactsOfTuple = new List<InlineFact>();
                            nestedFactsOfTuple.AddRange(tuple.Facts);
                        }
                        else
                        {
                            nestedFactsOfTuple = GetFactsByTupleRefId(tuple.TupleId);
                        }

                        BuildTupleFacts(xbrlTuple.Facts, nestedFactsOfTuple);
                    }
                    else if (fact is InlineNonfraction)
                    {
                        InlineNonfraction inlineNonfraction = fact as InlineNonfraction;
                        facts.Add(new Item(inlineNonfraction));
                    }
                    else if (fact is InlineFraction)
                    {
                        InlineFraction inlineFraction = fact as InlineFraction;
                        facts.Add(new Item(inlineFraction));
                    }
                    else if (fact is InlineNonnumeric)
                    {
                        InlineNonnumeric inlineNonnumeric = fact as InlineNonnumeric;

                        // Same continuation handling as for top-level nonnumeric facts.
                        List<InlineContinuation> continuationChain = null;
                        if (!string.IsNullOrEmpty(inlineNonnumeric.ContinuedAt))
                        {
                            continuationChain = this.GetContinuationChainByContinuationReference(inlineNonnumeric.ContinuedAt);
                        }
                        facts.Add(new Item(inlineNonnumeric, continuationChain));
                    }
                }
            }
        }

        /// <summary>
        /// Saves this iXBRL document to the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Save(string fileName)
        {
            // File.Create creates the file or truncates an existing one. The finally block closes
            // it whether or not writing succeeded.
            FileStream fileStream = File.Create(fileName);
            try
            {
                Save(fileStream);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Saves this iXBRL document to the specified stream.
        /// </summary>
        /// <param name="stream">The output stream.</param>
        public void Save(Stream stream)
        {
            // Writes the document markup through a StreamWriter (UTF-8 by default) and flushes it.
            // The writer is not disposed, so the caller's stream stays open.
            DocumentSetup.gxq();
            StreamWriter sw = new StreamWriter(stream);
            WriteTo(sw);
            sw.Flush();
        }

        /// <summary>
        /// Saves this iXBRL document to the specified file with the specified options.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="saveOptions">Options for saving iXbrl and Xbrl files.</param>
        public void Save(string fileName, SaveOptions saveOptions)
        {
            // DocumentSetup.gxq runs with the options before the file is created.
            DocumentSetup.gxq(this, saveOptions);
            FileStream fileStream = File.Create(fileName);
            try
            {
                SaveWithOptions(fileStream, saveOptions);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Same as the file overload but writes to the caller's stream, which stays open.
        /// </summary>
        public void Save(Stream stream, SaveOptions saveOptions)
        {
            DocumentSetup.gxq(this, saveOptions);
            SaveWithOptions(stream, saveOptions);
        }

        /// <summary>
        /// XBRL, XLSX, SEC_XLSX_REPORT and SEC_HTML_REPORT all export to a new XbrlDocument first
        /// and let SaveByFormat write it. IXBRL writes this document's markup directly. Any other
        /// SaveFormat value writes nothing.
        /// </summary>
        internal void SaveWithOptions(Stream stream, SaveOptions saveOptions)
        {
            if (saveOptions.SaveFormat == SaveFormat.XBRL)
            {
                XbrlDocument xbrlDocument = this.ExportToXbrl();
                xbrlDocument.SaveByFormat(stream, saveOptions);
            }
            else if (saveOptions.SaveFormat == SaveFormat.IXBRL)
            {
                StreamWriter sw = new StreamWriter(stream);
                WriteTo(sw);
                sw.Flush();
            }
            else if (saveOptions.SaveFormat == SaveFormat.XLSX)
            {
                XbrlDocument xbrlDocument = this.ExportToXbrl();
                xbrlDocument.SaveByFormat(stream, saveOptions);
            }
            else if (saveOptions.SaveFormat == SaveFormat.SEC_XLSX_REPORT)
            {
                var xbrlDocument = this.ExportToXbrl();
                xbrlDocument.SaveByFormat(stream, saveOptions);
            }
            else if (saveOptions.SaveFormat == SaveFormat.SEC_HTML_REPORT)
            {
                var xbrlDocument = this.ExportToXbrl();
                xbrlDocument.SaveByFormat(stream, saveOptions);
            }
        }

        #region Element factory methods

        /// <summary>
        /// Each factory method passes this document to its factory along with the element name and
        /// optional prefix.
        /// </summary>
        public HTMLElement CreateHtmlElement(string name, string prefix = null)
        {
            return htmlElementFactory.CreateElement(this, name, prefix);
        }

        public InlineXbrlElement CreateInlineXbrlElement(string name, string prefix = null)
        {
            return inlineXbrlElementFactory.Create(this, name, prefix);
        }

        public XbrlInstanceElement CreateXbrlInstanceElement(string name, string prefix = null)
        {
            return xbrlInstanceElementFactory.CreateElement(this, name, prefix);
        }

        public XbrlLinkbaseElement CreateXbrlLinkbaseElement(string name, string prefix = null)
        {
            return xbrlLinkbaseElementFactory.CreateElement(this, name, prefix);
        }

        /// <summary>
        /// Starts from the internal constructor, which has a seeded namespace map and new
        /// factories. CopyInto then copies content from this document, either shallowly or deeply
        /// as requested.
        /// </summary>
        internal override Node CloneNode(bool deep)
        {
            InlineXbrlDocument ixbrlDocument = new InlineXbrlDocument();

            CopyInto(ixbrlDocument, deep);

            return ixbrlDocument;
        }
        #endregion

        #endregion

        #region Element factories
        /// <summary>
        /// Assigned in every constructor. The Create…Element methods use them without null checks.
        /// </summary>
        private HtmlElementFactory htmlElementFactory;
        private InlineXbrlElementFactory inlineXbrlElementFactory;
        private XbrlElementFactory xbrlInstanceElementFactory;
        private LinkbaseElementFactory xbrlLinkbaseElementFactory;

        /// <summary>
        /// Orders facts ascending by GetOrder, for the sort in BuildTupleFacts.
        /// </summary>
        private static int CompareByOrder(InlineFact x, InlineFact y)
        {
            return x.GetOrder().CompareTo(y.GetOrder());
        }

        #endregion
    }
}
