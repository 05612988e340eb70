using System;
using System.Xml;
using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents an xlink:type="simple" element which is a child of <code>“roleRef”</code> element.
	/// </summary>
	public class RoleReference : SimpleLink
	{
		private Uri roleUri;
		private RoleType roleType;

		/// <summary>
		/// Init a new instance of <c>RoleReference</c> class.
		/// </summary>
		/// <param name="roleType">Roletype.</param>
		public RoleReference(RoleType roleType)
		{
			// The href is built from the role type's schema ref and id. roleType must not be null,
			// and BuildHref may return null.
			this.roleType = roleType;
			this.Href = roleType.BuildHref();
			this.roleUri = roleType.RoleUri;
		}

		internal RoleReference(XmlNode node, SchemaRefCollection tracker)
			: base(node)
		{
			string v = XbrlNames2.GetAttributeValue(node, XmlConstants.RoleUriAttr);
			if (!XbrlNames2.IsEmpty(v))
			{
				// System.Uri throws on a non-empty value that is not a valid absolute URI.
				this.roleUri = new System.Uri(v);
				if (tracker != null)
				{
					// The role type is looked up by the raw attribute string. It stays null when
					// no tracker is given.
					this.roleType = tracker.GetRoleType(v);
				}
			}
		}

		internal RoleReference(Element node, SchemaRefCollection tracker)
			: base(node)
		{
			foreach (Attr attr in node.Attributes)
			{
				if (attr.LocalName.Equals(XmlConstants.RoleUriAttr))
				{
					string v = (string)attr.Value;
					if (!string.IsNullOrEmpty(v))
					{
						this.roleUri = new System.Uri(v);
						if (tracker != null)
						{
							this.roleType = tracker.GetRoleType(v);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the uri of the role.
		/// </summary>
		public Uri RoleUri
		{
			get { return this.roleUri; }
		}

		/// <summary>
		/// Gets or sets the roletype.
		/// </summary>
		public RoleType RoleType
		{
			get { return this.roleType; }
			// Setting the role type also resets Href and RoleUri from it. Assigning null throws.
			set 
			{
				this.roleType = value;
				this.Href = roleType.BuildHref();
				this.roleUri = roleType.RoleUri;
			}
		}
	}
}
