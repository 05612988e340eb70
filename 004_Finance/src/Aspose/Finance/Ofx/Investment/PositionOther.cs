using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;POSOTHER&gt; element of OFX file.</para>
	/// </summary>
	public class PositionOther : AbstractPositionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PositionOther() {}


		internal PositionOther(XmlNode pNode):base(pNode)
		{
		}
		

		/// <summary>
		/// POSOTHER carries only the base position fields.
		/// </summary>
		internal void WritePositionOther(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WritePosition(pStringBuilder);


			pStringBuilder.WriteEndElement();
		}
	}
}
