/*
 * Wraps one intrabank transfer response and an optional extension. The XML constructor hands the
 * node to the base class, then maps XFERRS, XFERMODRS or XFERCANCRS onto the single Response
 * field. The writer reverses that mapping by testing the runtime type in the same order, after the
 * inherited WriteXml output.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Bank
{
	/// <summary>
	/// <para>OFX Version 1.0 Specification Section 11.4.7.9</para>
	/// <para>Transfer Response Transaction Wrapper</para>
	/// </summary>
	public class IntraTransactionResponse : AbstractTransactionResponse
	{
		public IntraTransactionResponse()
		{ }

		internal IntraTransactionResponse(XmlNode node)
			: base( node )
		{
			foreach(XmlNode child in node.ChildNodes)
			{
				// Later matching children overwrite earlier ones, so only one response survives
				// even if the node holds several.
				if(child.LocalName.Equals("OFXEXTENSION"))
					this.ofxExtension = new OfxExtensionType(child);
				else if(child.LocalName.Equals("XFERRS"))
					this.response = new IntraResponse(child);
				else if(child.LocalName.Equals("XFERMODRS"))
					this.response = new IntraModResponse(child);
				else if(child.LocalName.Equals("XFERCANCRS"))
					this.response = new IntraCancellationResponse(child);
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

		/// <summary>
		/// Holds exactly one of the three response kinds at a time.
		/// </summary>
		private AbstractIntraResponse response;
		/// <summary>
		/// <para>Response</para>
		/// </summary>
		public AbstractIntraResponse Response
		{
			get { return this.response; }
			set { this.response = value; }
		}

		internal void WriteIntraTransactionResponseXml(XmlTextWriter tw, string name)
		{
			tw.WriteStartElement(name);

			WriteXml(tw);

			if(null != this.ofxExtension)
				this.ofxExtension.SerializeExtension(tw, "OFXEXTENSION");

			// A null response, or one of another AbstractIntraResponse subclass, yields no
			// response element, leaving only the base content and extension.
			if(null != this.response)
				if(this.response is IntraResponse)
					(this.response as IntraResponse).WriteIntraResponseXml(tw, "XFERRS");
				else if(this.response is IntraModResponse)
					(this.response as IntraModResponse).WriteIntraModResponseXml(tw, "XFERMODRS");
				else if(this.response is IntraCancellationResponse)
					(this.response as IntraCancellationResponse).WriteIntraCancellationResponseXml(tw, "XFERCANCRS");

			tw.WriteEndElement(); // "IntraTransactionResponse"
		}
	}
}
