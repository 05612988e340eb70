using System;

using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary> <p>Class for GetMimeTransactionRequest complex type.
	/// <p/>
	/// <p>The following schema fragment specifies the expected content
	/// contained within this class.
	/// <p/>
	/// <pre>
	/// &lt;complexType name="GetMimeTransactionRequest"> &lt;complexContent> &lt;extension
	/// base="{http://ofx.net/types/2003/04}AbstractTransactionRequest"> &lt;sequence> &lt;element name="OfxExtension"
	/// type="{http://ofx.net/types/2003/04}OfxExtensionType" minOccurs="0"/> &lt;element name="GetMimeRequest" type="{http://ofx.net/types/2003/04}GetMimeRequest"/>
	/// &lt;/sequence> &lt;/extension> &lt;/complexContent> &lt;/complexType>
	/// </pre>
	/// </summary>
	
	
	public class GetMimeTransactionRequest : AbstractTransactionRequest
	{
		private OfxExtensionType mOfxExtension;
		
		private GetMimeRequest mGetMimeRequest;
		
		public GetMimeTransactionRequest()
		{
		}
		
		/// <summary> Gets or sets the value of the ofxExtension property.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get
			{
				return this.mOfxExtension;
			}
			set
			{
				
				this.mOfxExtension = value;
			}
		}
		
		/// <summary> Gets or sets the value of the getMimeRequest property.
		/// </summary>
		public GetMimeRequest GetMimeRequest
		{
			get
			{
				return this.mGetMimeRequest;
			}
			set
			{
				
				this.mGetMimeRequest = value;
			}
		}
		/// <summary>
		/// The base constructor reads the shared transaction fields, then this picks out the
		/// extension and the request by local name. The last occurrence of each wins.
		/// </summary>
		internal GetMimeTransactionRequest(XmlNode rootNode):base(rootNode)
	{
		foreach (XmlNode childNode in rootNode.ChildNodes)
		{
			if (childNode.LocalName.Equals("OfxExtension"))
			{
				mOfxExtension = new OfxExtensionType(childNode);
			}
			else if (childNode.LocalName.Equals("GetMimeRequest"))
			{
				mGetMimeRequest = new GetMimeRequest(childNode);
			}
		}
	}

		/// <summary>
		/// Base fields, then the optional extension, then the request, following the schema's
		/// extension sequence. A null request is left out.
		/// </summary>
		internal void WriteMimeTransactionXml(XmlTextWriter xmlWriter, string tagName)
		{
			xmlWriter.WriteStartElement(tagName);
			WriteXml(xmlWriter);
			
			//save mOfxExtension
			if (mOfxExtension != null)
			{
				mOfxExtension.SerializeExtension(xmlWriter, "OfxExtension");
			}
			
			//save mGetMimeRequest
			if (mGetMimeRequest != null)
			{
				mGetMimeRequest.WriteMimeRequestXml(xmlWriter, "GetMimeRequest");
			}
			
			xmlWriter.WriteEndElement();
		}
	}
}
