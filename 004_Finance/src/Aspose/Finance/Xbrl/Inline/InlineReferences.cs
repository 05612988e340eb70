/*
 * Gathers the references block of an inline document: an id, a target id, schema references and
 * linkbase references, all tied to one owning InlineXbrlDocument. Reset clears both ids and
 * empties the two reference collections, so the same object can be reused.
 */
namespace Aspose.Finance.Xbrl.Inline
{
	using System.Collections.Generic;
	
	public class InlineReferences
	{
		private string id;

		private string targetId;

		private LinkbaseRefCollection linkbaseRefCollection;

		private List<LinkbaseRef> linkbaseRefs;

		private SchemaRefCollection schemaRefs;

		private InlineXbrlDocument ownerDocument;

		internal InlineReferences(InlineXbrlDocument document)
		{
			this.ownerDocument = document;
			// The schema collection receives the document, while the linkbase collection receives
			// this object, from which GetOwnerDocument returns the document.
			this.schemaRefs = new SchemaRefCollection(document);
			this.linkbaseRefCollection = new LinkbaseRefCollection(this);
		}

		public string Id
		{
			get
			{
				return this.id;
			}

			set
			{
				this.id = value;
			}
		}

		public string TargetId
		{
			get
			{
				return this.targetId;
			}

			set
			{
				this.targetId = value;
			}
		}

		public LinkbaseRefCollection LinkbaseRefCollection
		{
			get
			{
				return this.linkbaseRefCollection;
			}
		}

		/// <summary>
		/// A plain list created empty on first read, held apart from LinkbaseRefCollection.
		/// </summary>
		public List<LinkbaseRef> LinkbaseRefs
		{
			get
			{
				if (this.linkbaseRefs == null)
				{
					this.linkbaseRefs = new List<LinkbaseRef>();
				}

				return this.linkbaseRefs;
			}
		}

		public SchemaRefCollection SchemaRefs
		{
			get
			{
				return this.schemaRefs;
			}

			set
			{
				this.schemaRefs = value;
			}
		}

		internal InlineXbrlDocument GetOwnerDocument()
		{
			return this.ownerDocument;
		}

		/// <summary>
		/// Clears through the collections' own clear methods, so the collection objects handed out
		/// earlier stay the same instances.
		/// </summary>
		internal void Reset()
		{
			this.id = null;
			this.targetId = null;
			this.linkbaseRefCollection.ClearLinkbaseRefs();
			this.schemaRefs.ClearSchemaRefs();
		}
	}
}
