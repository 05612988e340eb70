/*
 * Represents a payment cancel response that adds no fields of its own. Parsing is left entirely to
 * the base constructor.
 */
namespace Aspose.Finance.Ofx.BillPay {
using System.Xml;

	/// <summary>
	/// Represents PaymentCancel response.
	/// </summary>
	public class PaymentCancelResponse : AbstractPaymentResponse
	{
  
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentCancelResponse()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PaymentCancelResponse (XmlNode node) : base (node)
		{
		}




		internal void WritePaymentCancelResponse (XmlTextWriter writer, string rootTag)
		{
			writer.WriteStartElement (rootTag);


			// The server identifier written by the base class is the only content of this element.
			this.WriteServerId (writer);





			writer.WriteEndElement ();

		}

	}
}
