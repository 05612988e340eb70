using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a part of a reference.
	/// </summary>
	public class ReferencePart
	{
		private string name;
		private string val;

		internal ReferencePart()
		{ }

		/// <summary>
		/// The name is the local name with no prefix. The value is the concatenated text of the
		/// node and all its descendants.
		/// </summary>
		internal ReferencePart(XmlNode node)
		{
			this.name = node.LocalName;
			this.val = node.InnerText;
		}

		/// <summary>
		/// Gets or sets the name of the reference part
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Gets or sets the value of reference part.
		/// </summary>
		public string Value
		{
			get { return this.val; }
			set { this.val = value; }
		}
	}
}
