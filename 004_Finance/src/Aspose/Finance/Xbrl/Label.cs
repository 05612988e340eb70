using System;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a Resource element of type Label.
	/// </summary>
	public class Label : Resource
	{
		private LabelHolder owner;
		private string text;
		private string labelId;

		internal Label()
		{
		}
		/// <summary>
		/// The label's text is the node's full inner text, including the text of any child markup.
		/// </summary>
		internal Label(XmlNode node):base(node)
		{
			text = node.InnerText;
			foreach (XmlAttribute xmlattribute in node.Attributes)
			{
				if (xmlattribute.LocalName.Equals(StringTable2.fmp(1901502244)))
				{
					labelId = xmlattribute.Value;
				}
			}
		}

		internal LabelHolder GetOwner()
		{
			return owner;
		}

		internal void SetOwner(LabelHolder value)
		{
			this.owner = value;
		}

        /// <summary>
        /// Gets or sets the text of this label.
        /// </summary>
		public string Text
		{
			get 
			{
				return text;
			}
			set 
			{
				text = value;
			}
		}
		internal string GetLabelId()
		{
			return labelId;
		}

		internal void SetLabelId(string value)
		{
			this.labelId = value;
		}

	}
}
