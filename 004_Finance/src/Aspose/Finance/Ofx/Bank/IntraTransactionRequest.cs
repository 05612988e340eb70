/*
 * Wraps a single intrabank transfer request together with an optional extension. On read,
 * whichever of XFERRQ, XFERMODRQ or XFERCANCRQ appears becomes the one Request. On write, the
 * runtime type of Request picks the matching element name and writer, after the inherited WriteXml
 * output.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.8</para>
	/// <para>Transfer Request Transaction Wrapper</para>
	/// </summary>
	public class IntraTransactionRequest : AbstractTransactionRequest
	{
		public IntraTransactionRequest()
		{ }

		internal IntraTransactionRequest(XmlNode node)
			: base( node )
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				// All three request kinds share one field, so if several appear only the last is
				// kept.
				if(child.LocalName.Equals("OFXEXTENSION"))
					this.ofxExtension = new OfxExtensionType(child);
				else if(child.LocalName.Equals("XFERRQ"))
					this.request = new IntraRequest(child);
				else if(child.LocalName.Equals("XFERMODRQ"))
					this.request = new IntraModRequest(child);
				else if(child.LocalName.Equals("XFERCANCRQ"))
					this.request = new IntraCancellationRequest(child);
			}
		}

		private OfxExtensionType ofxExtension;
		/// <summary>
		/// <para>OFX Version 1.0 Specification Section 11.99</para>
		/// <para>OFX Extension</para>
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get { return this.ofxExtension; }
			set { this.ofxExtension = value; }
		}

		private AbstractIntraRequest request;
		/// <summary>
		/// <para>Request</para>
		/// </summary>
		public AbstractIntraRequest Request
		{
			get { return this.request; }
			set { this.request = value; }
		}

		internal void WriteIntraTransactionRequestXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			// Base content is written first, ahead of the extension and the request.
			WriteXml(tw);

			if(null != this.ofxExtension)
				this.ofxExtension.SerializeExtension(tw, "OFXEXTENSION");

			// Request is typed as AbstractIntraRequest. A subclass outside these three is not
			// written, and the else-if chain belongs to the inner type checks.
			if(null != this.request)
				if(this.request is IntraRequest)
					(this.request as IntraRequest).WriteIntraRequestXml(tw, "XFERRQ");
				else if(this.request is IntraModRequest)
					(this.request as IntraModRequest).WriteIntraModRequestXml(tw, "XFERMODRQ");
				else if(this.request is IntraCancellationRequest)
					(this.request as IntraCancellationRequest).WriteIntraCancellationRequestXml(tw, "XFERCANCRQ");

			tw.WriteEndElement(); // "IntraTransactionRequest"
		}
	}
}
