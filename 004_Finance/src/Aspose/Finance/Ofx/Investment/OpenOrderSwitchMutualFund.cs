using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents an open order to switch mutual funds.</para>
	/// </summary>
	public class OpenOrderSwitchMutualFund : AbstractOpenOrder
	{
		private SecurityId __SecurityId;
		private UnitTypeEnum __UnitType;
		private bool __SwitchAll;


		/// <summary>
		/// Constructor
		/// </summary>
		public OpenOrderSwitchMutualFund() {}


		/// <summary>
		/// A repeated child element overwrites the earlier value, so the last one wins. An
		/// unparsable UNITTYPE makes Enum.Parse throw.
		/// </summary>
		internal OpenOrderSwitchMutualFund(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SecurityId.ToString()))
					__SecurityId = new SecurityId(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.UnitType.ToString()))
					__UnitType = (UnitTypeEnum)Enum.Parse(typeof(UnitTypeEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SwitchAll.ToString()))
					__SwitchAll = InvariantFormatter.ParseBoolean(oXmlNode.InnerText);
		}


		/// <summary>
		/// <para>Required: Mutual fund identifier.</para>
		/// </summary>
		public SecurityId SecurityId
		{
			get{ return __SecurityId; }
			set{ __SecurityId = value; }
		}

		/// <summary>
		/// <para>Optional: Unit type.</para>
		/// </summary>
		public UnitTypeEnum UnitType
		{
			get{ return __UnitType; }
			set{ __UnitType = value; }
		}

		/// <summary>
		/// <para>Required: Switch all assets.</para>
		/// <para>Valid values include:</para>
		/// <para>Y=Yes. All assets in this account are to be switched.</para>
		/// </summary>
		public bool SwitchAll
		{
			get{ return __SwitchAll; }
			set{ __SwitchAll = value; }
		}


		internal void WriteSwitchMutualFundOrder(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteOpenOrder(pStringBuilder);

			// The security identifier is skipped when null, so an order built with the default
			// constructor is written without it.
			if (__SecurityId!=null)
				__SecurityId.WriteSecurityId(pStringBuilder,XmlNodesEnum.SecurityId.ToString());

			// UnitType has no specified flag, unlike the optional fields of other classes, so its
			// default enum value is always emitted even when it is optional.
			pStringBuilder.WriteElementString(XmlNodesEnum.UnitType.ToString(),Enum.GetName(typeof(UnitTypeEnum),__UnitType));
			// SwitchAll is always written, and a false value appears as an explicit no.
			pStringBuilder.WriteElementString(XmlNodesEnum.SwitchAll.ToString(),InvariantFormatter.ToInvariantString(__SwitchAll));


			pStringBuilder.WriteEndElement();
		}
	}
}
