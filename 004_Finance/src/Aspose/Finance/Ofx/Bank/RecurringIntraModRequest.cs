using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.8</para>
	/// <para>Recurring Intrabank Transfer Modification Request</para>
	/// </summary>
	public class RecurringIntraModRequest : AbstractRecurringIntraRequest
	{
		public RecurringIntraModRequest()
		{ }

		/// <summary>
		/// Reads four children; a missing MODPENDING leaves the flag false, and repeated elements
		/// overwrite.
		/// </summary>
		internal RecurringIntraModRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("RECSRVRTID"))
					this.recurringServerId = child.InnerText;
				else if(child.LocalName.Equals("RECURRINST"))
					this.recurringInstructions = new RecurringInstructions(child);
				else if(child.LocalName.Equals("XFERRQ"))
					this.intraRequest = new IntraRequest(child);
				else if(child.LocalName.Equals("MODPENDING"))
					this.modifyPending = InvariantFormatter.ParseBoolean(child.InnerText);
			}
		}

		private string recurringServerId;
		/// <summary>
		/// <para>Recurring server transaction id</para>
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

		private IntraRequest intraRequest;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.4.7.5</para>
		/// <para>Intrabank Funds Transfer Request</para>
		/// </summary>
		public IntraRequest IntraRequest
		{
			get { return this.intraRequest; }
			set { this.intraRequest = value; }
		}

		/// <summary>
		/// Plain bool, so an absent MODPENDING and an explicit false look the same.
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
		/// Fixed output order: RECSRVRTID, RECURRINST, XFERRQ, then MODPENDING.
		/// </summary>
		internal void WriteRecurringIntraModRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.recurringServerId)
				tw.WriteElementString("RECSRVRTID", this.recurringServerId);

			if(null != this.recurringInstructions)
				this.recurringInstructions.WriteRecurringInstructions(tw, "RECURRINST");

			if(null != this.intraRequest)
				this.intraRequest.WriteIntraRequestXml(tw, "XFERRQ");

			// Always written, because the flag has no unset state.
			tw.WriteElementString("MODPENDING", InvariantFormatter.ToInvariantString(this.modifyPending));

			tw.WriteEndElement(); // "RecurringIntraModRequest"
		}
	}
}
