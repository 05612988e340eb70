/*
 * Holds a recurring intrabank cancellation response: the recurring server ID and a cancel-pending
 * flag, parsed from XML children and written back under the same element names.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.11</para>
	/// <para>Recurring Intrabank Transfer Cancellation Response</para>
	/// </summary>
	public class RecurringIntraCancellationResponse : AbstractRecurringIntraResponse
	{
		public RecurringIntraCancellationResponse()
		{ }

		internal RecurringIntraCancellationResponse(XmlNode node)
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
		/// <para>Server Recurring Id</para>
		/// <para>Recurring server transaction identifier.</para>
		/// </summary>
		public string RecurringServerId
		{
			get { return this.recurringServerId; }
			set { this.recurringServerId = value; }
		}

		/// <summary>
		/// A plain bool, so input without CANPENDING reads as false and cannot be told apart from
		/// an explicit false.
		/// </summary>
		private bool cancelPending;
		/// <summary>
		/// <para>Cancel Pending</para>
		/// </summary>
		public bool CancelPending
		{
			get { return this.cancelPending; }
			set { this.cancelPending = value; }
		}

		internal void WriteRecurringIntraCancellationResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			if(null != this.recurringServerId)
				tw.WriteElementString("RECSRVRTID", this.recurringServerId);

			// Written unconditionally, unlike the ID, so the output always carries CANPENDING even
			// when the input had none. Its text form comes from InvariantFormatter.
			tw.WriteElementString("CANPENDING", InvariantFormatter.ToInvariantString(this.cancelPending));

			tw.WriteEndElement(); // "RecurringIntraCancellationResponse"
		}
	}
}
