using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Wrapper for reference in reference link.
	/// </summary>
	public class Reference : Resource
	{
		private ReferenceRole referenceRole;
		private List<ReferencePart> referenceParts;

		internal Reference() : base()
		{ }

		/// <summary>
		/// Every child node becomes a part, including text, whitespace and comment nodes if the
		/// reader kept them.
		/// </summary>
		internal Reference(XmlNode node) : base(node)
		{
			// Parse all reference parts from the reference element
			foreach (XmlNode n in node.ChildNodes)
			{
				// Goes through the lazy getter so the list exists before the first Add.
				this.ReferenceParts.Add(new ReferencePart(n));
			}
		}

		internal ReferenceRole GetRole()
		{
			return referenceRole;
		}

		internal void SetRole(ReferenceRole value)
		{
			referenceRole = value;
		}

		/// <summary>
		/// A list of reference parts for the reference.
		/// </summary>
		public List<ReferencePart> ReferenceParts
		{
			get
			{
				if (this.referenceParts == null)
				{
					this.referenceParts = new List<ReferencePart>();
				}

				return this.referenceParts;
			}
		}
	}
}
