using System;
using System.Text;

namespace Aspose.Finance.Xbrl.Dom
{
	/// <summary>
	/// The Document interface represents the entire XML document. Conceptually, it is the root of the document tree, and 
	/// provides the primary access to the document's data.
	/// </summary>
	public class Document : Node
	{
		private string m_characterSet;
		private string m_contentType;
		private readonly TextNode m_location;

		/// <summary>
		/// Initializes a new instance of the Document class.
		/// </summary>
		public Document() : base(null, 9, 0)
		{
			// The location starts empty until DocumentURI is set.
			this.m_location = new TextNode(string.Empty);
		}

		/// <summary>
		/// Gets the name of the node represented by the current instance. Read Only.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		public override string NodeName
		{
			get { return StringTable2.GetString(1901464315); }
		}

		internal void Reset()
		{
			// Passing null clears every child without adding a replacement.
			this.ReplaceAllChildren(null);
		}
		
		/// <summary>
		/// Gets the character set encoding of the Document.
		/// </summary>
		public string CharacterSet
		{
			get { return this.m_characterSet; }
		}

		internal TextNode GetUriStore()
		{
			return this.m_location;
		}

		internal string GetUriString()
		{
			return this.m_location.GetAuthorityString();
		}

		/// <summary>
		/// Gets or sets the URI location of the document.
		/// </summary>
		public string DocumentURI
		{
			get { return this.m_location.GetNormalizedString(); }
			protected set { this.m_location.ReparseAgainst(value); }
		}

		internal UriReference GetUriSource()
		{
			return this.m_location;
		}

		/// <summary>
		/// Gets or sets the content type describing the document contents.
		/// </summary>
		public string ContentType
		{
			get { return this.m_contentType; }
			protected set { this.m_contentType = value; }
		}

		/// <summary>
		/// Gets an list representing the child elements of the current instance.
		/// </summary>
		public ElementList ChildElements
		{
			get
			{
				// Builds a fresh list on each call, so later changes to the children are not
				// reflected in a list already returned.
				ElementList result = new ElementList();
				foreach(Node child in this.ChildNodes)
				{
					if(child is Element)
					{
						result.Add(child as Element);
					}
				}
				return result;
			}
		}

		internal override Node CloneNode(bool deep)
		{
			Document node = new Document();
			this.CopyInto(node, deep);
			return node;
		}

		/// <summary>
		/// Child and common properties are copied first, then the document-only fields.
		/// </summary>
		internal void CopyInto(Document clone, bool deep)
		{
			this.CopyPropertiesTo(clone, deep);

			clone.m_characterSet = this.m_characterSet;
			// The clone reparses the normalized string into its own location node and never shares
			// this instance's node.
			clone.m_location.ReparseAgainst(this.m_location.GetNormalizedString());
			clone.m_contentType = this.m_contentType;
		}
		
	}
}
