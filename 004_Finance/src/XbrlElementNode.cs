/*
 * A DOM node for a named element that also stores a prefix, a namespace URI and a reference
 * string. Its NodeName is the element name given at construction, which this class offers no way
 * to change.
 */
using Aspose.Finance.Xbrl.Dom;


	internal sealed class XbrlElementNode : Node
	{
		private string elementName;
		private string prefix;
		private string namespaceUri;
		private string reference;

		internal XbrlElementNode(Document doc, string elName) : base(doc, 10, 0)
		{
			elementName = elName;
			// Prefix and namespace start empty, while reference stays null until it is set.
			prefix = string.Empty;
			namespaceUri = string.Empty;
		}

		public string GetPrefix()
		{
			return prefix;
		}

		public void SetPrefix(string value)
		{
			prefix = value;
		}

		public string GetNamespaceUri()
		{
			return namespaceUri;
		}

		public void SetNamespaceUri(string value)
		{
			namespaceUri = value;
		}

		public string GetReference()
		{
			return reference;
		}

		public void SetReference(string value)
		{
			reference = value;
		}

		public override string NodeName
		{
			get
			{
				return elementName;
			}
		}

		public string GetElementName()
		{
			return elementName;
		}

		internal override Node CloneNode(bool deep)
		{
			XbrlElementNode cloneNode;
			// The clone belongs to the same owner document and gets all four fields before
			// CopyPropertiesTo is called with the deep flag.
			XbrlElementNode clone = new XbrlElementNode(OwnerDocument, this.GetElementName());
			clone.SetPrefix(GetPrefix());
			clone.SetNamespaceUri(GetNamespaceUri());
			clone.SetReference(GetReference());
			cloneNode = clone;
			CopyPropertiesTo(cloneNode, deep);

			return cloneNode;
		}
	}
