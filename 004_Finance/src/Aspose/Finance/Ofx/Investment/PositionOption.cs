/*
 * Represents an option position that reuses the base class's shared position reading and writing
 * and adds an optional covered or naked flag.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;POSOPT&gt; element of OFX file.</para>
	/// </summary>
	public class PositionOption : AbstractPositionBase
	{
		private SecuredEnum __Secured;
		/// <summary>
		/// Set when Secured is parsed or assigned, and never cleared. It alone decides whether
		/// Secured is written, because the enum's zero member cannot otherwise be told apart from
		/// an absent value.
		/// </summary>
		private bool __Secured_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public PositionOption() {}


		internal PositionOption(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.Secured.ToString()))
				{
					__Secured = (SecuredEnum)Enum.Parse(typeof(SecuredEnum),oXmlNode.InnerText);
					__Secured_Specified = true;
				}
		}


		/// <summary>
		/// <para>Optional: NAKED or COVERED.</para>
		/// </summary>
		public SecuredEnum Secured
		{
			get{ return __Secured; }
			set
			{
				__Secured = value;
				__Secured_Specified = true;
			}
		}


		internal void WritePositionOption(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WritePosition(pStringBuilder);

			if (__Secured_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.Secured.ToString(),Enum.GetName(typeof(SecuredEnum),__Secured));


			pStringBuilder.WriteEndElement();
		}
	}
}
