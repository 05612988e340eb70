using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Provides mechanism to qualify names, e.g. element and attribute names, attribute values, and character entity references from specific namespaces for XML documents.
	/// </summary>
	public class QualifiedName
	{
		private string localName;
		private string @namespace;
		private string namespaceUri;

		/// <summary>
		/// Initializes a new instance of the <see cref="QualifiedName"/> class.
		/// </summary>
		/// <param name="localName">
		/// The string that represents the local name of the <see cref="QualifiedName"/>.
		/// </param>
		/// <param name="ns">
		/// The string that represents the <see cref="QualifiedName"/> of the namespace.
		/// </param>
		/// <param name="namespaceUri">
		/// The string that representes the namespace URI of the <see cref="QualifiedName"/>.
		/// </param>
		public QualifiedName(string localName, string ns, string namespaceUri)
		{
			this.localName = localName;
			this.@namespace = ns;
			this.namespaceUri = namespaceUri;
		}

		/// <summary>
		/// Splits qname at ':'; with no colon the namespace stays null and no URI lookup is made.
		/// For "a:b:c" only "a" and "b" are kept, and "c" is dropped.
		/// </summary>
		internal QualifiedName(Dom.Element element, string qname, Dictionary<string, string> namespacesTable)
		{
			// determine local name and namespace
			string[] names = qname.Split(new char[] { ':' });
			if (names.Length == 1)
			{
				this.@namespace = null;
				this.localName = names[0];
				return;
			}
			else
			{
				this.@namespace = names[0];
				this.localName = names[1];
			}

			// determine namespace uri
			if (this.@namespace.Length > 0)
			{
				// Walks from this element up to the root and stops at the first ancestor that
				// gives a non-empty URI, so the nearest declaration wins.
				Dom.Element elem = element;
				string attrName = "xmlns:" + this.Namespace;

				while (elem != null && (string.IsNullOrEmpty(this.namespaceUri)))
				{
					foreach (Dom.Attr attr in elem.Attributes)
					{
						// Within one element the loop does not break, so if two attributes match,
						// the last one is kept.
						if (attr.LocalName.Equals(attrName))
						{
							this.namespaceUri = attr.Value;
						}
					}
					elem = elem.ParentNode as Dom.Element;
				}

				// The table is used only when no ancestor declares the prefix. A null table is
				// allowed.
				if (string.IsNullOrEmpty(this.namespaceUri) && namespacesTable != null)
				{
					if (namespacesTable.ContainsKey(this.@namespace))
					{
						this.namespaceUri = namespacesTable[this.@namespace];
					}
				}
			}
		}

		/// <summary>
		/// Same rules as the Dom overload, except that each ancestor is read through one attribute
		/// lookup rather than a scan of its attributes.
		/// </summary>
		internal QualifiedName(XmlNode node, string qname, Dictionary<string, string> namespacesTable)
		{
			// determine local name and namespace
			string[] names = qname.Split(new char[] { ':' });
			if (names.Length == 1)
			{
				this.@namespace = null;
				this.localName = names[0];
				return;
			}
			else
			{
				this.@namespace = names[0];
				this.localName = names[1];
			}

			// determine namespace uri
			if (this.@namespace.Length > 0)
			{
				XmlNode elem = node;
				string attrName = "xmlns:" + this.Namespace;

				while (elem != null && (string.IsNullOrEmpty(this.namespaceUri)))
				{
					this.namespaceUri = XbrlNames2.GetAttributeValue(elem, attrName);
					elem = elem.ParentNode;
				}

				if (string.IsNullOrEmpty(this.namespaceUri) && namespacesTable != null)
				{
					if (namespacesTable.ContainsKey(this.@namespace))
					{
						this.namespaceUri = namespacesTable[this.@namespace];
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the local name of the name.
		/// </summary>
		public string LocalName
		{
			get { return this.localName; }
			set { this.localName = value; }
		}

		/// <summary>
		/// Get or set the namespace of the name.
		/// </summary>
		public string Namespace
		{
			get { return this.@namespace; }
			set { this.@namespace = value; }
		}

		/// <summary>
		/// Gets or sets the namespace URI of the name.
		/// </summary>
		public string NamespaceUri
		{
			get { return this.namespaceUri; }
			set { this.namespaceUri = value; }
		}

		/// <summary>
		/// Returns the string representaion of qualified name.
		/// </summary>
		/// <returns>Returns the string representaion of qualified name.</returns>
		public override string ToString()
		{
			// With an empty local name this returns an empty string, even when a prefix is set.
			// For example, "us" with "Assets" gives "us:Assets".
			string qnameString = string.Empty;

			if (!string.IsNullOrEmpty(this.localName))
			{
				if (string.IsNullOrEmpty(this.@namespace))
				{
					qnameString = this.localName;
				}
				else
				{
					qnameString = this.@namespace + ":" + this.localName;
				}
			}

			return qnameString;
		}

		/// <summary>
		/// Compares the local name and the namespace URI only. The prefix is ignored, so "a:x" and
		/// "b:x" match when both map to the same URI.
		/// </summary>
		internal bool MatchesName(QualifiedName n)
		{
			if (!StringUtil.EqualsCurrent(this.localName, n.localName))
			{
				return false;
			}

			if (!StringUtil.EqualsCurrent(this.namespaceUri, n.namespaceUri))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Compares the local names and namespace URIs of two instances.
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		/// <returns>Returns 'True' if two instances are equal.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}

			return MatchesName((QualifiedName)obj);
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>The hash code of the local name and namespace URI.</returns>
		public override int GetHashCode()
		{
			// Built from the same two fields that Equals compares, so equal names hash alike. Null
			// and empty both add nothing, so they hash the same.
			StringBuilder sb = new StringBuilder();

			if (!string.IsNullOrEmpty(this.localName))
			{
				sb.Append(this.localName);
			}

			if (!string.IsNullOrEmpty(this.namespaceUri))
			{
				sb.Append(this.namespaceUri);
			}

			return sb.ToString().GetHashCode();
		}
	}
}
