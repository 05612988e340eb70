using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;POSMF&gt; element of OFX file.</para>
	/// </summary>
	public class PositionMutualFund : AbstractPositionBase
	{
		private string __UnitsStreet;
		private string __UnitsUser;
		private bool __ReinvestDividend;
		private bool __ReinvestDividend_Specified;
		private bool __ReinvestCapitalGain;
		private bool __ReinvestCapitalGain_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public PositionMutualFund() {}


		/// <summary>
		/// The _Specified flags record whether an element was present, so a false value that was
		/// read can be told apart from one that was never given.
		/// </summary>
		internal PositionMutualFund(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.UnitsStreet.ToString()))
					__UnitsStreet = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.UnitsUser.ToString()))
					__UnitsUser = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.ReinvestDividend.ToString()))
				{
					__ReinvestDividend = InvariantFormatter.ParseBoolean(oXmlNode.InnerText);
					// Set even when the parsed value is false, so a source containing N is written
					// back as N rather than dropped.
					__ReinvestDividend_Specified = true;
				}
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.ReinvestCapitalGain.ToString()))
				{
					__ReinvestCapitalGain = InvariantFormatter.ParseBoolean(oXmlNode.InnerText);
					__ReinvestCapitalGain_Specified = true;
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
				// Assigning through the setter marks the field as present, and it stays present;
				// nothing clears the flag.
				__ReinvestDividend = value;
				__ReinvestDividend_Specified = true;
			}
		}

		/// <summary>
		/// <para>Optional: Y if capital gains for this position are being reinvested.</para>
		/// <para>Valid values include:</para>
		/// <para>Y=Yes</para>
		/// <para>N=No</para>
		/// </summary>
		public bool ReinvestCapitalGain
		{
			get{ return __ReinvestCapitalGain; }
			set
			{
				__ReinvestCapitalGain = value;
				__ReinvestCapitalGain_Specified = true;
			}
		}


		internal void WritePositionMutualFund(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WritePosition(pStringBuilder);

			// The units are opaque strings copied as is; no numeric parsing happens here.
			if (__UnitsStreet!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.UnitsStreet.ToString(),__UnitsStreet);

			if (__UnitsUser!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.UnitsUser.ToString(),__UnitsUser);

			// Without the flag, a default false would be written for every fund position,
			// including ones that never stated it.
			if (__ReinvestDividend_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.ReinvestDividend.ToString(),InvariantFormatter.ToInvariantString(__ReinvestDividend));

			if (__ReinvestCapitalGain_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.ReinvestCapitalGain.ToString(),InvariantFormatter.ToInvariantString(__ReinvestCapitalGain));


			pStringBuilder.WriteEndElement();
		}
	}
}
