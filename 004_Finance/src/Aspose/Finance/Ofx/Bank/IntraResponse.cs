using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.6</para>
	/// <para>Intrabank Funds Transfer Response</para>
	/// </summary>
	public class IntraResponse : AbstractIntraResponse
	{
		public IntraResponse()
		{ }

		internal IntraResponse(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				// Enum.Parse is case-sensitive and throws for text that matches no CurrencyEnum
				// name, so an unknown currency code makes the whole response fail to load.
				if(child.LocalName.Equals("CURRENCY"))
					this.currency = (CurrencyEnum) System.Enum.Parse(typeof(CurrencyEnum), child.InnerText);
				else if(child.LocalName.Equals("SRVRTID"))
					this.serverId = child.InnerText;
				else if(child.LocalName.Equals("XFERINFO"))
					this.transferInfo = new TransferInfo(child);
				else if(child.LocalName.Equals("DTTRANPROC"))
					this.transferProjectDate = child.InnerText;
				else if(child.LocalName.Equals("DTPOSTED"))
					this.postedDate = child.InnerText;
				else if(child.LocalName.Equals("RECSRVRTID"))
					this.referenceServerId = child.InnerText;
				else if(child.LocalName.Equals("XFERPRCSTS"))
					this.transferProcessingStatus = new TransferProcessingStatus(child);
			}
		}

		/// <summary>
		/// Defaults to USD when no CURRENCY child is present, so reading and writing back adds a
		/// CURRENCY element that was not in the input.
		/// </summary>
		private CurrencyEnum currency = CurrencyEnum.USD;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.3</para>
		/// <para>Currency</para>
		/// <para>Specifies the currency that transfer amount is in.</para>
		/// </summary>
		public CurrencyEnum Currency
		{
			get { return this.currency; }
			set { this.currency = value; }
		}

		private string serverId;
		/// <summary>
		/// <para>Server Id</para>
		/// <para>Server transaction identifier.</para>
		/// </summary>
		public string ServerId
		{
			get { return this.serverId; }
			set { this.serverId = value; }
		}

		private TransferInfo transferInfo;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.2</para>
		/// <para>Transfer Request Transaction Detail</para>
		/// </summary>
		public TransferInfo TransferInfo
		{
			get { return this.transferInfo; }
			set { this.transferInfo = value; }
		}

		private string transferProjectDate;
		/// <summary>
		/// <para>Transfer Projected date</para>
		/// <para>Specifies in what day transfer is expected to be processed and reflected in the 
		/// statement</para>
		/// </summary>
		public string TransferProjectDate
		{
			get { return this.transferProjectDate; }
			set { this.transferProjectDate = value; }
		}

		private string postedDate;
		/// <summary>
		/// <para>Posted date</para>
		/// <para>Posted date (date that the transfer was posted to the account)</para>	
		/// </summary>
		public string PostedDate
		{
			get { return this.postedDate; }
			set { this.postedDate = value; }
		}

		private string referenceServerId;
		/// <summary>
		/// <para>Reference server transación identifier</para>
		/// <para>If the transfer for which a response is returned was generated as a result of a  
		/// previous intrabank transfer operation (for example, a recurring transfer), then the response 
		/// messages will also contain this optional aggregate, establishing a link to the id of the 
		/// generating transfer request.</para>
		/// </summary>
		public string ReferenceServerId
		{
			get { return this.referenceServerId; }
			set { this.referenceServerId = value; }
		}

		private TransferProcessingStatus transferProcessingStatus;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.7</para>
		/// <para>Transfer Processing Status</para>
		/// </summary>
		public TransferProcessingStatus TransferProcessingStatus
		{
			get { return this.transferProcessingStatus; }
			set { this.transferProcessingStatus = value; }
		}

		internal void WriteIntraResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			// Always written, unlike the other fields, because the enum field has no null state.
			tw.WriteElementString("CURRENCY", System.Enum.GetName(typeof(CurrencyEnum), this.currency));

			if(null != this.serverId)
				tw.WriteElementString("SRVRTID", this.serverId);

			if(null != this.transferInfo)
				this.transferInfo.WriteTransferXml(tw, "XFERINFO");

			if(null != this.transferProjectDate)
				tw.WriteElementString("DTTRANPROC", this.transferProjectDate);

			if(null != this.postedDate)
				tw.WriteElementString("DTPOSTED", this.postedDate);

			if(null != this.referenceServerId)
				tw.WriteElementString("RECSRVRTID", this.referenceServerId);

			if(null != this.transferProcessingStatus)
				this.transferProcessingStatus.WriteProcessingStatusXml(tw, "XFERPRCSTS");

			tw.WriteEndElement(); // "IntraResponse"
		}
	}
}
