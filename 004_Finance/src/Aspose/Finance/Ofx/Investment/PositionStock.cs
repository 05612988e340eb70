using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;POSSTOCK&gt; element of OFX file.</para>
	/// </summary>
	public class PositionStock : AbstractPositionBase
	{
		private string __UnitsStreet;
		private string __UnitsUser;
		private bool __ReinvestDividend;
		private bool __ReinvestDividend_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public PositionStock() {}


		/// <summary>
		/// This has the same parsing as the mutual fund position but without the capital gain
		/// reinvestment flag.
		/// </summary>
		internal PositionStock(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.UnitsStreet.ToString()))
					__UnitsStreet = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.UnitsUser.ToString()))
					__UnitsUser = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.ReinvestDividend.ToString()))
				{
					__ReinvestDividend = InvariantFormatter.ParseBoolean(oXmlNode.InnerText);
					// This flag lets an explicit N survive a read and write round trip.
					__ReinvestDividend_Specified = true;
				}
		}


		/// <summary>
		/// <para>Optional: Units held in street name.</para>
		/// </summary>
		public string UnitsStreet
		{
			get{ return __UnitsStreet; }
			set{ __UnitsStreet = value; }
		}

		/// <summary>
		/// <para>Optional: Units held by user.</para>
		/// </summary>
		public string UnitsUser
		{
			get{ return __UnitsUser; }
			set{ __UnitsUser = value; }
		}

		/// <summary>
		/// <para>Optional: Y if dividends for this position are being reinvested.</para>
		/// <para>Valid values include:</para>
		/// <para>Y=Yes</para>
		/// <para>N=No</para>
		/// </summary>
		public bool ReinvestDividend
		{
			get{ return __ReinvestDividend; }
			set
			{
				__ReinvestDividend = value;
				__ReinvestDividend_Specified = true;
			}
		}


		internal void WritePositionStock(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WritePosition(pStringBuilder);

			if (__UnitsStreet!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.UnitsStreet.ToString(),__UnitsStreet);

			if (__UnitsUser!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.UnitsUser.ToString(),__UnitsUser);

			// Written only when present in the source or assigned through the setter.
			if (__ReinvestDividend_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.ReinvestDividend.ToString(),InvariantFormatter.ToInvariantString(__ReinvestDividend));


			pStringBuilder.WriteEndElement();
		}
	}
}
