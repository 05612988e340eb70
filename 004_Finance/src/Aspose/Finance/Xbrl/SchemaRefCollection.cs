/*
 * Keeps the schema references of either an XBRL instance or an inline XBRL document, and resolves
 * concepts, labels, role types and namespace prefixes across them. Which constructor ran sets
 * isInline, and that flag decides which owner new SchemaRef objects get and which namespace map is
 * read. The ordered list backs Count, the indexer and enumeration. The two lazily created
 * dictionaries back the href, namespace, label and role lookups, and nothing in this class adds
 * entries to them.
 */
using Aspose.Finance.Xbrl.Inline;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Finance.Xbrl
{
	/// <summary>Represents a collection of SchemRefs</summary>
	public class SchemaRefCollection : IEnumerable<SchemaRef>
	{
		/// <summary>
		/// Created on first call to GetSchemasByHref. Its values, not its keys, are searched by
		/// href.
		/// </summary>
		private Dictionary<String, SchemaRef> schemasByHref;
		private Dictionary<String, SchemaRef> schemasByNamespace;
		private List<SchemaRef> schemaRefs;

		/// <summary>
		/// Only one of instance and inlineDocument is set, matching isInline; the other stays null.
		/// </summary>
		private XbrlInstance instance;
		internal Boolean isInline;

		private InlineXbrlDocument inlineDocument;

		private String baseUri;

		/// <summary>
		/// The base URI comes from the instance's XbrlDocument, so instance.XbrlDocument must be
		/// non-null here.
		/// </summary>
		internal SchemaRefCollection(XbrlInstance instance)
		{
			schemaRefs = new List<SchemaRef>();
			this.instance = instance;
			isInline = false;
			baseUri = instance.XbrlDocument.mkw();
		}

		internal SchemaRefCollection(InlineXbrlDocument document)
		{
			schemaRefs = new List<SchemaRef>();
			inlineDocument = document;
			isInline = true;
			baseUri = document.GetBaseDirectory();
		}

		/// <summary>
		/// Returns the live dictionary, so entries a caller adds are seen by every later lookup and
		/// are emptied by ClearSchemaRefs.
		/// </summary>
		internal Dictionary<String, SchemaRef> GetSchemasByHref()
		{
			if (schemasByHref == null)
				schemasByHref = new Dictionary<String, SchemaRef>();
			return schemasByHref;
		}

		internal Dictionary<String, SchemaRef> GetSchemasByNamespace()
		{
			if (schemasByNamespace == null)
				schemasByNamespace = new Dictionary<String, SchemaRef>();
			return schemasByNamespace;
		}

		/// <summary>
		/// Returns the backing list itself, so changes a caller makes also change Count, the
		/// indexer and enumeration.
		/// </summary>
		internal List<SchemaRef> GetSchemaRefs()
		{
			return schemaRefs;
		}

		internal XbrlInstance GetInstance()
		{
			return instance;
		}

		internal InlineXbrlDocument GetInlineDocument()
		{
			return inlineDocument;
		}

		/// <summary>Gets count of the schemaRef collection.</summary>
		public int Count
		{
			get
			{
				return schemaRefs.Count;
			}
		}

		internal String GetBaseUri()
		{
			return baseUri;
		}

		/// <summary>Gets schemaRef by index.</summary>
		/// <param name="index"></param>
		/// <returns>SchemaRef under specified index.</returns>
		public SchemaRef this[int index]
		{
			get
			{
				return schemaRefs[index];
			}
			// Replaces the item at this index, so Count does not change on a set.
			internal set
			{
				schemaRefs[index] = value;
			}
		}

		/// <summary>Adds a new SchemaRef to the collection.</summary>
		/// <param name="href"></param>
		/// <param name="namespacePrefix"></param>
		/// <param name="namspaceUri"></param>
		/// <returns>New SchemaRef index</returns>
		public Int32 Add(String href, String namespacePrefix, String namspaceUri)
		{
			if (isInline)
			{
				AddSchemaRef(new SchemaRef(inlineDocument, href, namespacePrefix, namspaceUri));
			}
			else
			{
				AddSchemaRef(new SchemaRef(instance, href, namespacePrefix, namspaceUri));
			}

			// return index of the element
			return schemaRefs.Count - 1;
		}

		/// <summary>Adds a new SchemaRef to the collection.</summary>
		/// <param name="href"></param>
		/// <param name="namespacePrefix"></param>
		/// <returns>New SchemaRef index</returns>
		public Int32 Add(String href, String namespacePrefix)
		{
			if (isInline)
			{
				AddSchemaRef(new SchemaRef(inlineDocument, href, namespacePrefix, null));
			}
			else
			{
				AddSchemaRef(new SchemaRef(instance, href, namespacePrefix, null));
			}

			// return index of the element
			return schemaRefs.Count - 1;
		}

		internal void AddSchemaRef(SchemaRef schemaRef)
		{
			schemaRefs.Add(schemaRef);
		}

		/// <summary>Gets a concept having given name</summary>
		/// <param name="namespaceUri">Concept's namespace.</param>
		/// <param name="name"> Concept name.</param>
		/// <returns> Concept having the given name.</returns>
		internal Concept GetConcept(String namespaceUri, String name)
		{
			// With a namespace, only the SchemaRef registered under that exact URI is searched,
			// through its root. Without one, the list is scanned in order and the first match by
			// name wins.
			Concept concept = null;
			if (!String.IsNullOrEmpty(namespaceUri))
			{
				if (GetSchemasByNamespace().ContainsKey(namespaceUri))
				{
					SchemaRef schemaRef = GetSchemasByNamespace()[namespaceUri].GetRootSchemaRef();
					concept = schemaRef.FindConceptByName(namespaceUri, name);
				}
			}
			else
			{
				foreach (SchemaRef candidate in schemaRefs)
				{
					concept = candidate.GetConceptByName(name);
					if (concept != null)
						break;
				}
			}
			return concept;
		}

		internal Concept GetConceptByLoc(LocatorElement locator)
		{
			Concept concept = null;
			// A matching href sends the search to the root SchemaRef, using the matched
			// SchemaRef's target namespace and the locator's fragment id. Otherwise every
			// SchemaRef is asked in list order.
			SchemaRef schemaRef = GetSchemaRefByHref(locator.GetHrefBase());
			if (schemaRef != null)
			{
				concept = schemaRef.GetRootSchemaRef().FindConcept(schemaRef.TargetNamespace, locator.GetFragmentId());
			}
			else
			{
				foreach (SchemaRef candidate in GetSchemaRefs())
				{
					concept = candidate.GetConceptByLoc(locator);
					if (concept != null)
						break;
				}
			}
			return concept;
		}

		internal SchemaRef GetSchemaRefByHref(String href)
		{
			SchemaRef result = null;
			if (!String.IsNullOrEmpty(href))
			{
				// The loop has no break, so when several values share the href the last one
				// enumerated is returned. A null or empty href returns null.
				foreach (SchemaRef schemaRef in GetSchemasByHref().Values)
				{
					if (schemaRef.Href.Equals(href))
					{
						result = schemaRef;
					}
				}
			}
			return result;
		}

		internal String GetOrAddNamespacePrefix(String namespaceUri)
		{
			String prefix = null;
			// For inline documents no prefix is looked up or created, and null is returned.
			if (!isInline)
			{
				Dictionary<String, String> reverseMap = GetInstance().ReverseNamespaceMap();
				if (reverseMap.ContainsKey(namespaceUri))
				{
					prefix = reverseMap[namespaceUri];
				}
				else
				{
					// The generated prefix goes in with Dictionary.Add, which throws if that
					// prefix is already a key for another URI.
					prefix = XbrlNames2.GetMappedName(namespaceUri);
					GetInstance().NamespaceMap().Add(prefix, namespaceUri);
				}
			}
			return prefix;
		}

		internal String GetNamespaceUri(String prefix)
		{
			// Returns null when the prefix is not declared.
			String namespaceUri = null;
			if (isInline)
			{
				if (inlineDocument.GetNamespaceDeclarations().ContainsKey(prefix))
				{
					namespaceUri = inlineDocument.GetNamespaceDeclarations()[prefix];
				}
			}
			else
			{
				if (instance.NamespaceMap().ContainsKey(prefix))
				{
					namespaceUri = instance.NamespaceMap()[prefix];
				}
			}
			return namespaceUri;
		}

		/// <summary>Gets a concept having given name and namespace prefix.</summary>
		/// <param name="conceptNameWithPrefix"></param>
		/// <returns></returns>
		internal Concept GetConceptByQualifiedName(String conceptNameWithPrefix)
		{
			Concept concept = null;
			// The split is at the first colon: "us-gaap:Assets" gives prefix "us-gaap" and local
			// name "Assets". An undeclared prefix yields a null URI, so GetConcept then scans
			// every SchemaRef by local name only.
			int separatorIndex = conceptNameWithPrefix.IndexOf(':');
			if (separatorIndex != -1)
			{
				String prefix = conceptNameWithPrefix.Substring(0, separatorIndex);
				String localName = conceptNameWithPrefix.Substring(separatorIndex + 1);
				concept = GetConcept(GetNamespaceUri(prefix), localName);
			}
			else
			{
				// A name without a colon is matched whole against each SchemaRef in list order.
				foreach (SchemaRef schemaRef in schemaRefs)
				{
					concept = schemaRef.GetConceptByName(conceptNameWithPrefix);
					if (concept != null)
						break;
				}
			}
			return concept;
		}

		internal List<Label> GetLabels(Concept concept)
		{
			List<Label> labels = new List<Label>();
			// Labels from every SchemaRef are joined. If none match, the result is an empty list
			// rather than null.
			foreach (SchemaRef schemaRef in GetSchemasByHref().Values)
			{
				labels.AddRange(schemaRef.GetLabelsForConcept(concept));
			}
			return labels;
		}

		internal RoleType GetRoleType(String roleUri)
		{
			RoleType roleType = null;
			// The first non-null result in the dictionary's enumeration order is returned, or null
			// if there is none.
			foreach (SchemaRef schemaRef in GetSchemasByHref().Values)
			{
				roleType = schemaRef.GetRoleTypeByURI(roleUri);
				if (roleType != null)
					break;
			}
			return roleType;
		}

		internal ArcroleType GetArcroleType(String arcroleUri)
		{
			ArcroleType arcroleType = null;
			foreach (SchemaRef schemaRef in GetSchemasByHref().Values)
			{
				arcroleType = schemaRef.GetArcroleTypeByURI(arcroleUri);
				if (arcroleType != null)
					break;
			}
			return arcroleType;
		}

		#region IEnumerable<SchemaRef> Members
		/// <summary>Gets a strongly-typed enumerator of the SchemaRef collection.</summary>
		/// <returns>A strongly-typed enumerator of the SchemaRef collection.</returns>
		public IEnumerator<SchemaRef> GetEnumerator()
		{
			return schemaRefs.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members
		/// <summary>
		/// The non-generic enumerator reuses the typed list enumerator.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		internal void ClearSchemaRefs()
		{
			schemaRefs.Clear();
			// A dictionary that was never created stays null. Dictionaries that exist are emptied
			// but stay allocated.
			if (schemasByHref != null)
				schemasByHref.Clear();
			if (schemasByNamespace != null)
				schemasByNamespace.Clear();
		}
	}
}
