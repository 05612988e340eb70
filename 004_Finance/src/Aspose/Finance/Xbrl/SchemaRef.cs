/*
 * Holds one schema reference of an XBRL instance or an inline XBRL document, together with the
 * schema's global types, concepts, role and arcrole types, child schemas and linkbase references.
 * The instance and inline constructors resolve Href against the owning SchemaRefCollection's base
 * URI, run a SchemaLoader, and compile every schema gathered by SchemaCollector into one
 * XmlSchemaSet. The global types and elements of that set then become the type table and the
 * Concept list. The lookup methods scan these lists in order and return the first match or null.
 * Save writes child schema documents, then linkbases if requested, then this schema's own
 * XmlDocument.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using Aspose.Finance.Xbrl.Inline;
using Dom = Aspose.Finance.Xbrl.Dom;
using System.IO;
using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a xlink:type="simple" element which has a value of "http://www.w3.org/1999/xlink/properties/linkbase".
	/// </summary>
	public class SchemaRef : SimpleLink
	{
		private List<SchemaRef> childSchemas;
		/// <summary>
		/// Maps a type's qualified name to its schema type. LoadSchemaObjects fills it, and the
		/// first type stored under a name is kept.
		/// </summary>
		private Dictionary<XmlQualifiedName, XmlSchemaType> typeList = new Dictionary<XmlQualifiedName, XmlSchemaType>();
		/// <summary>
		/// Read and written through IsFlagged and SetFlagged. The copy constructor sets it to true.
		/// </summary>
		private bool dereferenced = false;
		/// <summary>
		/// Maps prefixes to namespace URIs. Only the XbrlInstance constructor creates it, and it
		/// merges the entries into the instance's namespace map after loading.
		/// </summary>
		internal Dictionary<string, string> xmlns;
		private List<Concept> concepts;
		private XmlSchema schema;
		private XmlSchemaSet schemaSet;
		private XmlDocument xmlDocument;
		/// <summary>
		/// SchemaDocument items behind ChildSchemas. Save writes each of them before this schema's
		/// own file.
		/// </summary>
		private List<SchemaDocument> childTuples;
		private LinkbaseRefCollection linkbaseRefs;
		private List<RoleType> roleTypes;
		private List<ArcroleType> arcroleTypes;
		private string targetNamespace;
		private string namespacePrefix;
		private string namespaceUri;
		private XbrlInstance xbrlInstance;
		/// <summary>
		/// True when the object was built from an InlineXbrlDocument, or copied from one that was.
		/// </summary>
		internal bool isInline = false;
		private InlineXbrlDocument inlineXbrlDocument;
		private SchemaRefCollection schemaRefCollection;
		
		internal SchemaRef(XbrlInstance xbrlInstance, string href, string namespacePrefix, string namespaceUri)
		{
			this.xbrlInstance = xbrlInstance;
			this.isInline = false;
			this.Href = href;
			this.namespacePrefix = namespacePrefix;
			this.namespaceUri = namespaceUri;
			// Must be set before ResolveUri below, which reads the collection's base URI.
			this.schemaRefCollection = xbrlInstance.SchemaRefs;
			this.xmlns = new Dictionary<string, string>();
			// Both collections are created before SchemaLoader runs, because the loader is handed
			// this object.
			this.linkbaseRefs = new LinkbaseRefCollection(this);


			// Resolves href against the collection's base URI to get the document base that is
			// passed to the loader.
			string documentBase = XbrlNames2.ResolveUri(schemaRefCollection.GetBaseUri(), href, null);
			SchemaLoader xsdLoader = new SchemaLoader(xbrlInstance.XbrlDocument.GetBaseDirectory(), this, documentBase);
			xsdLoader.Load();			

			List<XmlSchema> schemasList = SchemaCollector.GetSchemas(this);

			XmlSchemaSet schemaSet = new XmlSchemaSet();
			foreach (XmlSchema s in schemasList)
			{
				schemaSet.Add(s);
			}
			// Compile has to run after every schema is added and before LoadSchemaObjects, because
			// XmlSchemaSet fills GlobalTypes and GlobalElements only when it compiles.
			schemaSet.Compile();
			
			this.LoadSchemaObjects(schemaSet, this, xsdLoader);
			this.SetSchemaSet(schemaSet);

			// Merges this schema's prefixes into the instance's map without replacing entries. A
			// prefix the map already holds keeps its URI, and this schema's URI for it is dropped.
			foreach (string prefix in this.xmlns.Keys)
			{
				if (!this.GetInstance().NamespaceMap().ContainsKey(prefix))
				{
					this.GetInstance().NamespaceMap().Add(prefix, this.xmlns[prefix]);
				}
			}
		}

		/// <summary>
		/// Follows the same load-and-compile path as the instance constructor, but uses the inline
		/// document's base directory. It creates no xmlns map and merges no namespaces.
		/// </summary>
		internal SchemaRef(InlineXbrlDocument inlineXbrlInstance,  string href, string namespacePrefix, string namespaceUri)
		{
			this.inlineXbrlDocument = inlineXbrlInstance;
			this.isInline = true;
			this.Href = href;
			this.namespacePrefix = namespacePrefix;
			this.namespaceUri = namespaceUri;

			this.schemaRefCollection = inlineXbrlInstance.References.SchemaRefs;
			this.linkbaseRefs = new LinkbaseRefCollection(this);

			string documentBaseUri = XbrlNames2.ResolveUri(schemaRefCollection.GetBaseUri(), href, null);
			SchemaLoader documentSchema = new SchemaLoader(inlineXbrlInstance.GetBaseDirectory(), this, documentBaseUri);
			documentSchema.Load();			

			List<XmlSchema> schemaLists = SchemaCollector.GetSchemas(this);
			
			XmlSchemaSet schemaSet = new XmlSchemaSet();
			foreach (XmlSchema schema in schemaLists)
			{
				schemaSet.Add(schema);
			}

			schemaSet.Compile();
			this.LoadSchemaObjects(schemaSet, this, documentSchema);
			this.SetSchemaSet(schemaSet);
		}
		

		/// <summary>
		/// Builds the object from a parsed node and only creates the empty linkbase collection. No
		/// schema is loaded.
		/// </summary>
		internal SchemaRef(XmlNode node)
			: base(node)
		{
			this.linkbaseRefs = new LinkbaseRefCollection(this);
		}

		internal SchemaRef(Element node)
			: base(node)
		{
			this.linkbaseRefs = new LinkbaseRefCollection(this);
		}

		/// <summary>
		/// Copies the owner links and the inline flag, marks the copy as flagged, and gives it a
		/// new empty linkbase collection. Href, concepts and schema data are not copied.
		/// </summary>
		internal SchemaRef(SchemaRef schemaRef)
		{
			this.inlineXbrlDocument = schemaRef.GetInlineDocument();
			this.xbrlInstance = schemaRef.GetInstance();			
			this.isInline = schemaRef.isInline;
			this.schemaRefCollection = schemaRef.GetSchemaRefCollection();
			this.SetFlagged(true);
			this.linkbaseRefs = new LinkbaseRefCollection(this);
		}
		
		internal List<SchemaRef> GetChildSchemaRefs()
		{
			if (this.childSchemas == null)
			{
				this.childSchemas = new List<SchemaRef>();
			}
			
			return this.childSchemas;
		}

		internal bool HasChildSchemas()
		{
			bool hasChildren = false;
			if (this.childSchemas != null && this.childSchemas.Count > 0)
			{
				hasChildren = true;
			}
			
			return hasChildren;
		}

		/// <summary>
		/// Follows the first child repeatedly until it reaches a SchemaRef with no children. For A
		/// with child B and B with child C, the result is C. A SchemaRef with no children returns
		/// itself.
		/// </summary>
		internal Aspose.Finance.Xbrl.SchemaRef GetRootSchemaRef()
		{
			SchemaRef schemaRef = this;
			while (schemaRef.HasChildSchemas())
			{
				schemaRef = schemaRef.GetChildSchemaRefs()[0];
			}
			
			return schemaRef;
		}

		internal bool IsFlagged()
		{
			return dereferenced;
		}

		internal void SetFlagged(bool value)
		{
			this.dereferenced = value;
		}
		
		internal Dictionary<XmlQualifiedName, XmlSchemaType> GetSchemaTypes()
		{
			return this.typeList;
		}

		/// <summary>
		/// Gets the list of Concept objects.
		/// </summary>
		public List<Concept> Concepts
		{
			get
			{
				if (this.concepts == null)
				{
					this.concepts = new List<Concept>();
				}

				return this.concepts;
			}
		}
		
		internal XmlSchema GetSchema()
		{
			return this.schema;
		}

		internal void SetSchema(XmlSchema schema)
		{
			this.schema = schema;
		}

		/// <summary>
		/// Returns the prefix of the first namespace declaration in the schema whose URI equals
		/// namespaceUri, or null if none does. A schema must have been set with SetSchema before
		/// this is called.
		/// </summary>
		internal string FindPrefixForNamespace(string namespaceUri)
		{
			string ns = null;

			foreach (XmlQualifiedName qname in this.schema.Namespaces.ToArray())
			{
				if (qname.Namespace.Equals(namespaceUri))
				{
					ns = qname.Name;
					break;
				}
			}
			return ns;
		}

		internal XmlSchemaSet GetSchemaSet()
		{
			return this.schemaSet;
		}

		internal void SetSchemaSet(XmlSchemaSet schemaSet)
		{
			this.schemaSet = schemaSet;
		}

		internal XmlDocument GetDocument()
		{
			return this.xmlDocument;
		}

		internal void SetDocument(XmlDocument value)
		{
			this.xmlDocument = value;
		}

		internal List<SchemaDocument> GetChildSchemaItems()
		{
			if (this.childTuples == null)
			{
				this.childTuples = new List<SchemaDocument>();
			}

			return this.childTuples;
		}

		/// <summary>
		/// Gets the list of child schemas.
		/// </summary>
		public List<SchemaRef> ChildSchemas
		{
			get
			{
				// A new list is built on every read, so adding to it or removing from it does not
				// change this object.
				List<SchemaRef> childs = new List<SchemaRef>();
				
				if (this.childTuples != null)
				{
					foreach (SchemaDocument child in this.childTuples)
					{
						childs.Add(child.SchemaReference());
					}
				}
				
				return childs;
			}
		}
		
		/// <summary>
		/// Gets the collection of child LinkbaseRefs objects.
		/// </summary>
		public LinkbaseRefCollection LinkbaseRefCollection
		{
			get
			{
				return this.linkbaseRefs;
			}
		}

		/// <summary>
		/// Represents an xlink:type="simple" element which has a value of "http://www.w3.org/1999/xlink/properties/linkbase".
		/// </summary>
		[Obsolete("Use SchemaRef.LinkbaseRefCollection")]
		public List<LinkbaseRef> LinkbaseRefs
		{
			get
			{
				// This obsolete property only passes reads and writes through to the linkbase
				// collection.
				return linkbaseRefs.GetLinkbaseRefs();
			}
			set
			{
				linkbaseRefs.SetLinkbaseRefs(value);
			}
		}

		/// <summary>
		/// Gets the RoleTypes declared in the schemaRef.
		/// </summary>
		public List<RoleType> RoleTypes
		{
			get 
			{
				if (this.roleTypes == null) 
				{
					this.roleTypes = new List<RoleType>();
				}
				return this.roleTypes;
			}
			set { this.roleTypes = value; }
		}

		/// <summary>
		/// Gets the ArcroleTypes declared in the schemaRef.
		/// </summary>
		public List<ArcroleType> ArcroleTypes
		{
			get 
			{
				if (this.arcroleTypes == null) 
				{
					this.arcroleTypes = new List<ArcroleType>();
				}
				return this.arcroleTypes;
			}
			set { this.arcroleTypes = value; }
		}

		/// <summary>
		/// Gets the targetNamespace associated with the schmeRef.
		/// </summary>
		public string TargetNamespace
		{
			get { return this.targetNamespace; }
			set { this.targetNamespace = value; }
		}

		/// <summary>
		/// Gets the namespace prefix associated with the URI.
		/// </summary>
		public string NamespacePrefix
		{
			get { return this.namespacePrefix; }
			set { this.namespacePrefix = value; }
		}

		/// <summary>
		/// Gets the namespace URI associated with the namespace prefix.
		/// </summary>
		public string NamespaceUri
		{
			get { return this.namespaceUri; }
			set { this.namespaceUri = value; }
		}

		internal XbrlInstance GetInstance()
		{
			return this.xbrlInstance;
		}

		internal void SetInstance(XbrlInstance value)
		{
			this.xbrlInstance = value;
		}

		internal InlineXbrlDocument GetInlineDocument()
		{
			return this.inlineXbrlDocument;
		}

		internal void SetInlineDocument(InlineXbrlDocument value)
		{
			this.inlineXbrlDocument = value;
		}

		internal SchemaRefCollection GetSchemaRefCollection()
		{
			return this.schemaRefCollection;
		}

		internal void SetSchemaRefCollection(SchemaRefCollection value)
		{
			this.schemaRefCollection = value;
		}

		/// <summary>
		/// Collects the labels for a concept from this schema's label linkbases only. Each arc's
		/// from-locators are resolved through the owning collection's GetConceptByLoc and compared
		/// with the concept.
		/// </summary>
		internal List<Label> GetLabelsForConcept(Concept concept)
		{
			List<Label> labels = new List<Label>();	
			
			foreach (LinkbaseRef linkbaseRef in this.linkbaseRefs)
			{
				LabelLinkbaseRef labelRef = linkbaseRef as LabelLinkbaseRef;
				if (labelRef != null)
				{
					foreach (LabelLink labelLink in labelRef.Links)
					{
						foreach (LabelArc labelArc in labelLink.LabelArcs)
						{
							List<LocatorElement> locators = labelArc.GetFromLocs();
							if (locators != null)
							{
								foreach (LocatorElement loc in locators)
								{
									Concept concpt = GetSchemaRefCollection().GetConceptByLoc(loc);
									// At the first matching locator, the arc's target labels are
									// added and the loop breaks. An arc whose several locators
									// match the concept therefore adds its labels only once.
									if (concpt == concept)
									{
										List<Label> rArc = labelArc.GetToLabels();
										if (rArc == null)
										{
											break;
										}
										else
										{
											labels.AddRange(labelArc.GetToLabels());
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Matches both the namespace URI and the id with StringUtil.EqualsCurrent, and returns the
		/// first concept that matches or null.
		/// </summary>
		internal Concept FindConcept(string namespaceUri, string conceptId)
		{
			Concept concept = null;
			foreach (Concept value in Concepts)
			{
				if (StringUtil.EqualsCurrent(value.NamespaceUri, namespaceUri) && StringUtil.EqualsCurrent(value.Id, conceptId))
				{
					concept = value;
					break;
				}
			}

			return concept;
		}

		/// <summary>
		/// Works like FindConcept but compares the concept name instead of the id.
		/// </summary>
		internal Concept FindConceptByName(string namespaceUri, string conceptName)
		{
			Concept concept = null;
			foreach (Concept value in Concepts)
			{
				if (StringUtil.EqualsCurrent(value.NamespaceUri, namespaceUri) && StringUtil.EqualsCurrent(value.Name, conceptName))
				{
					concept = value;
					break;
				}
			}
			return concept;
		}
		
		/// <summary>
		/// Find the first concept with matching name.
		/// </summary>
		/// <param name="conceptName"> name of the concept</param>
		/// <returns>Concept</returns>
		public Concept GetConceptByName(string conceptName)
		{
			Concept concept = null;
			foreach (Concept value in Concepts)
			{
				// Concepts with a null or empty Name are skipped, so searching for an empty name
				// returns null.
				if (!string.IsNullOrEmpty(value.Name) && value.Name.Equals(conceptName))
				{
					concept = value;
					break;
				}
			}
			return concept;
		}
		
		/// <summary>
		/// Find the first concept with matching id.
		/// </summary>
		/// <param name="conceptId"> id of the concept</param>
		/// <returns>Concept</returns>
		public Concept GetConceptById(string conceptId)
		{
			Concept concept = null;
			foreach (Concept value in Concepts)
			{
				// Concepts with a null or empty Id are skipped, and the comparison is exact string
				// equality.
				if (!string.IsNullOrEmpty(value.Id) && value.Id.Equals(conceptId))
				{
					concept = value;
					break;
				}
			}

			return concept;
		}
        
		/// <summary>
		/// Find the first concept with matching id.
		/// </summary>
		/// <param name="loc"> locator instance</param>
		/// <returns>Concept</returns>
		public Concept GetConceptByLoc(LocatorElement loc)
		{
			// Uses the locator's fragment id as the concept id, so only the concepts of this
			// SchemaRef are searched.
			return GetConceptById(loc.GetFragmentId());
		}

        /// <summary>
        /// Returns the RoleType declared in the SchemaRef with specified uri.
        /// </summary>
		/// <param name="roleTypeUri">URI of the RoleType.</param>
		/// <returns>RoleType with specified URI.</returns>
		public RoleType GetRoleTypeByURI(string roleTypeUri)
		{
			RoleType value = null;
			foreach (RoleType refType in RoleTypes)
			{
				// Role types without a RoleUri are skipped. The URI is matched on its original
				// text, so two spellings of the same address do not match.
				if (refType.RoleUri != null && refType.RoleUri.OriginalString.Equals(roleTypeUri))
				{
					value = refType;
					break;
				}
			}
			return value;
		}

		/// <summary>
		/// Returns the ArcroleType declared in the SchemaRef with specified uri.
		/// </summary>
		/// <param name="arcroleTypeUri">URI of the ArcroleType.</param>
		/// <returns>ArcroleType with specificed URI.</returns>
		public ArcroleType GetArcroleTypeByURI(string arcroleTypeUri) 
		{
			ArcroleType value = null;
			foreach (ArcroleType arcType in ArcroleTypes) 
			{
				// Compares the arcrole URI's original text exactly and returns the first match.
				if (arcType.ArcroleUri.OriginalString.Equals(arcroleTypeUri)) 
				{
					value = arcType;
					break;
				}
			}
			return value;
		}

		internal XmlSchemaType GetSchemaType(XmlQualifiedName typeName)
		{
			XmlSchemaType sType = null;
			// Returns null for a name that was not loaded, instead of throwing as the dictionary
			// indexer would.
			if (typeList.ContainsKey(typeName)) 
			{
				sType = typeList[typeName];
			}
			return sType;
		}

		/// <summary>
		/// Both constructors call this with parSchemaRef set to this object. A global type is
		/// stored only when its name is new. A Concept is appended for every global element with no
		/// check for duplicates, so calling this twice would double the list.
		/// </summary>
		private void LoadSchemaObjects(XmlSchemaSet schemaSet, SchemaRef parSchemaRef, SchemaLoader docType) 
		{
			foreach (XmlSchemaObject gSType in schemaSet.GlobalTypes.Values)
			{
				XmlSchemaType schemaType = gSType as XmlSchemaType;

				if (!parSchemaRef.GetSchemaTypes().ContainsKey(schemaType.QualifiedName))
				{
					parSchemaRef.GetSchemaTypes()[schemaType.QualifiedName] = schemaType;
				}
			}

			foreach (XmlSchemaObject obj in schemaSet.GlobalElements.Values)
			{
				XmlSchemaElement elem = obj as XmlSchemaElement;
				parSchemaRef.Concepts.Add(new Concept(parSchemaRef, elem));
			}
		}
		
		internal void Save(string directory, SaveOptions saveOptions)
		{
			// Nothing is written when Href is a remote location or when no XmlDocument has been
			// loaded.
			if (!XbrlNames2.IsRemoteLocation(this.Href) && this.xmlDocument != null)
			{
				if (this.childTuples != null && this.childTuples.Count > 0)
				{
					foreach (SchemaDocument child in this.GetChildSchemaItems())
					{
						child.Save(directory);
					}
				}

				// Linkbases are written only when SaveLinkbasesToDesticationFolder is set. Child
				// schemas are always written.
				if (saveOptions.SaveLinkbasesToDesticationFolder)
				{
					foreach (LinkbaseRef linkbase in this.linkbaseRefs)
					{
						linkbase.SaveToDirectory(directory);
					}
				}

				string filename = Path.GetFileName(this.Href);
				// The directory and file name are joined by plain concatenation, so the directory
				// needs a trailing separator. For example, "out/" + "a.xsd" gives "out/a.xsd",
				// while "out" would give "outa.xsd".
				string path = directory + filename;

				// The label becomes the bare file name before the file is written.
				SetLabel(filename);
			
				// FileMode.Create overwrites any existing file at that path.
				using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
					writer.Formatting = Formatting.Indented;
					this.xmlDocument.WriteTo(writer);
					// Flushing pushes the writer's buffered output into the stream before the
					// using block closes it.
					writer.Flush();
				}
			}
		}
	}
}
