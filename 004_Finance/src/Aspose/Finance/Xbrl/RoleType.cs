using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents xsd:element which is child of <code>“roleType”</code>.
	/// </summary>
	public class RoleType
	{
		private SchemaRef schemaRef;
		private Uri roleUri;
		private string id;
		private string definition;
		private List<string> usedOns;
		
		internal RoleType()
		{ }

		/// <summary>
		/// Only the roleURI and id attributes are read. An empty roleURI leaves RoleUri null.
		/// </summary>
		internal RoleType(XmlNode node, SchemaRef schemaRef)
		{
			
			this.schemaRef = schemaRef;
			foreach(XmlAttribute attr in node.Attributes)
			{
				if (attr.LocalName.Equals(XmlConstants.RoleUriAttr)) 
				{
					string v = (string)attr.Value;
					if (!string.IsNullOrEmpty(v)) 
					{
						this.roleUri = new System.Uri(v);
					}
				}
				else if (attr.LocalName.Equals(XmlConstants.IdAttr)) 
				{
					this.id = (string)attr.Value;
				}

			}

			foreach(XmlNode n in node.ChildNodes) 
			{
				if (n.LocalName.Equals(XmlConstants.DefinitionElement)) 
				{
					this.definition = (string)n.InnerText;
				}
				else if (n.LocalName.Equals(XmlConstants.UseElement))
				{
					// Each usedOn child adds one entry, so duplicates are kept.
					this.UsedOns.Add((string)n.InnerText);
				}
			}
		}

		internal SchemaRef GetSchemaRef()
		{
			return this.schemaRef;
		}

		/// <summary>
		/// Gets/Sets the roleUri of the roleType
		/// </summary>
		public Uri RoleUri
		{
			get { return this.roleUri; }
			set { this.roleUri = value; }
		}

		/// <summary>
		/// Gets or sets the id of the roleType.
		/// </summary>
		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		/// <summary>
		/// Gets or sets the definition of the roleType.
		/// </summary>
		public string Definition
		{
			get { return this.definition; }
			set { this.definition = value; }
		}

		/// <summary>
		/// Gets or sets the elements the roleType is used on.
		/// </summary>
		public List<string> UsedOns
		{
			get 
			{
				if (this.usedOns == null) 
				{
					this.usedOns = new List<string>();
				}
				return this.usedOns;
			}
			
			set { this.usedOns = value; }
		}

		/// <summary>
		/// Gives "href#id", for example "a.xsd" with "R1" gives "a.xsd#R1". It returns null when
		/// either part is empty, and throws when schemaRef is null.
		/// </summary>
		internal string BuildHref()
		{
			string uri = null;

			if (!string.IsNullOrEmpty(schemaRef.Href) && !string.IsNullOrEmpty(id))
			{
				uri = schemaRef.Href + "#" + id;
			}

			return uri;
		}
	}
}
