/*
 * Holds one string value that is set directly or, through the internal XmlNode constructor, taken
 * from a node's inner text.
 */
using System.Xml;

namespace Aspose.Finance.Ofx
{
	public abstract class AbstractStringType
	{
		#region Private Fields

		private string valueField;

		#endregion

		#region Constructor

		internal AbstractStringType()
		{
		}

		#endregion

		#region Internal Constructor

		/// <summary>
		/// InnerText joins all descendant text, so any child elements are flattened into the value.
		/// </summary>
		internal AbstractStringType(XmlNode node)
		{
			valueField = node.InnerText;
		}

		#endregion

		#region Public Properties

		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}

		#endregion
	}
}
