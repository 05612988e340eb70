using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.9</para>
	/// <para>Recurring Intrabank Transfer Modification Response</para>
	/// </summary>
	public class RecurringIntraModResponse : AbstractRecurringIntraResponse
	{
		public RecurringIntraModResponse()
		{ }

		/// <summary>
		/// Reads four children; without MODPENDING the flag stays false, and the last repeat of any
		/// tag wins.
		/// </summary>
		internal RecurringIntraModResponse(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("RECSRVRTID"))
					this.recurringServerId = child.InnerText;
				else if(child.LocalName.Equals("RECURRINST"))
					this.recurringInstructions = new RecurringInstructions(child);
				else if(child.LocalName.Equals("XFERRS"))
					this.intraResponse = new IntraResponse(child);
				else if(child.LocalName.Equals("MODPENDING"))
					this.modifyPending = InvariantFormatter.ParseBoolean(child.InnerText);
			}
		}

		private string recurringServerId;
		/// <summary>
		/// <para>Server Recurring Id</para>
		/// <para>Recurring server transaction identifier.</para>
		/// </summary>
		public string RecurringServerId
		{
			get { return this.recurringServerId; }
			set { this.recurringServerId = value; }
		}

		private RecurringInstructions recurringInstructions;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.3.12</para>
		/// <para>Recurring Instructions</para>
		/// </summary>
		public RecurringInstructions RecurringInstructions
		{
			get { return this.recurringInstructions; }
			set { this.recurringInstructions = value; }
		}

		private IntraResponse intraResponse;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.6</para>
		/// <para>Intrabank Funds Transfer Response</para>
		/// </summary>
		public IntraResponse IntraResponse
		{
			get { return this.intraResponse; }
			set { this.intraResponse = value; }
		}

		/// <summary>
		/// A bool, so presence of MODPENDING in the input is not preserved.
		/// </summary>
		private bool modifyPending;
		/// <summary>
		/// <para>Modify pending most recent modification to this recurring instruction flag</para>
		/// </summary>
		public bool ModifyPending
		{
			get { return this.modifyPending; }
			set { this.modifyPending = value; }
		}

		/// <summary>
		/// Writes RECSRVRTID, RECURRINST, XFERRS and MODPENDING in that order, the last one
		/// unconditionally.
		/// </summary>
		internal void WriteRecurringIntraModResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.recurringServerId)
				tw.WriteElementString("RECSRVRTID", this.recurringServerId);

			if(null != this.recurringInstructions)
				this.recurringInstructions.WriteRecurringInstructions(tw, "RECURRINST");

			if(null != this.intraResponse)
				this.intraResponse.WriteIntraResponseXml(tw, "XFERRS");

			tw.WriteElementString("MODPENDING", InvariantFormatter.ToInvariantString(this.modifyPending));

			tw.WriteEndElement(); // "RecurringIntraModResponse"
		}
	}
}
