using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.10</para>
	/// <para>Recurring Intrabank Transfer Cancellation Request</para>
	/// </summary>
	public class RecurringIntraCancellationRequest : AbstractRecurringIntraRequest
	{
		public RecurringIntraCancellationRequest()
		{ }

		/// <summary>
		/// CANPENDING goes through the invariant parser; without that child the flag stays false.
		/// </summary>
		internal RecurringIntraCancellationRequest(XmlNode node)
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child.LocalName.Equals("RECSRVRTID"))
					this.recurringServerId = child.InnerText;
				else if(child.LocalName.Equals("CANPENDING"))
					this.cancelPending = InvariantFormatter.ParseBoolean(child.InnerText);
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

		/// <summary>
		/// Non-nullable, so "absent" and "false" cannot be told apart once read.
		/// </summary>
		private bool cancelPending;
		/// <summary>
		/// <para>Cancel pending most recent modification to this recurring instruction flag</para>
		/// </summary>
		public bool CancelPending
		{
			get { return this.cancelPending; }
			set { this.cancelPending = value; }
		}

		/// <summary>
		/// CANPENDING is always written, even when the input lacked it, while RECSRVRTID is written
		/// only when non-null.
		/// </summary>
		internal void WriteRecurringIntraCancellationRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.recurringServerId)
				tw.WriteElementString("RECSRVRTID", this.recurringServerId);

			tw.WriteElementString("CANPENDING", InvariantFormatter.ToInvariantString(this.cancelPending));

			tw.WriteEndElement(); // "RecurringIntraCancellationRequest"
		}
	}
}
