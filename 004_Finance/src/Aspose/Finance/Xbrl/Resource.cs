using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Base class for all XLink-extended resources (XbrlLabel, Reference).
	/// </summary>
	public abstract class Resource : Xlink
	{
		private string title;
		private string label;
		private string role;
		private string id;

		/// <summary>
		/// Create a new instance of <c>Resource</c> class.
		/// </summary>
		public Resource()
		{
			// Every resource reports the Resource xlink type, whichever constructor is used.
			this.SetType(XlinkType.Resource);
		}

		/// <summary>
		/// Each attribute is copied only when it is non-empty, so a missing or empty attribute
		/// leaves the field null.
		/// </summary>
		internal Resource(XmlNode node)
		{
			this.SetType(XlinkType.Resource);

			string labelAttribute = XbrlNames2.GetAttributeValue(node, XmlConstants.LabelAttr);
			if (!string.IsNullOrEmpty(labelAttribute))
			{
				this.label = labelAttribute;
			}

			string roleAttr = XbrlNames2.GetAttributeValue(node, XmlConstants.RoleAttr);
			if (!string.IsNullOrEmpty(roleAttr))
			{
				this.role = roleAttr;
			}

			// The title is read through its own resource-specific attribute constant, not the
			// plain title one.
			string titleAttribute = XbrlNames2.GetAttributeValue(node, XmlConstants.TitleAttrForResource);
			if (!string.IsNullOrEmpty(titleAttribute))
			{
				this.title = titleAttribute;
			}
			
			string idAttr = XbrlNames2.GetAttributeValue(node, XmlConstants.IdAttr);
			if (!string.IsNullOrEmpty(idAttr))
			{
				this.id = idAttr;
			}
		}

		/// <summary>
		/// Gets or sets the title attribute.
		/// </summary>
		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		/// <summary>
		/// Gets or sets the label attribute.
		/// </summary>
		public string Label
		{
			get { return this.label; }
			set { this.label = value; }
		}

		/// <summary>
		/// Gets or sets the role attribute.
		/// </summary>
		public string Role
		{
			get { return this.role; }
			set { this.role = value; }
		}

		/// <summary>
		/// Gets or sets the id attribute.
		/// </summary>
		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}
	}
}
