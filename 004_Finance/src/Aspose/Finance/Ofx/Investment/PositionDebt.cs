using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;POSDEBT&gt; element of OFX file.</para>
	/// </summary>
	public class PositionDebt : AbstractPositionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PositionDebt() {}


		internal PositionDebt(XmlNode pNode):base(pNode)
		{
		}
		

		/// <summary>
		/// POSDEBT adds nothing beyond the base position fields, so the element holds only what
		/// WritePosition emits.
		/// </summary>
		internal void WritePositionDebt(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WritePosition(pStringBuilder);


			pStringBuilder.WriteEndElement();
		}
	}
}
