using System;

using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// <p>Class for GetMimeRequest complex type.
	/// 
	/// <p>The following schema fragment specifies the expected content contained within this class.
	/// 
	/// <pre>
	/// &lt;complexType name="GetMimeRequest">
	///   &lt;complexContent>
	///     &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType">
	///       &lt;sequence>
	///         &lt;element name="Url" type="{http://ofx.net/types/2003/04}String1024"/>
	///       &lt;/sequence>
	///     &lt;/restriction>
	///   &lt;/complexContent>
	/// &lt;/complexType>
	/// </pre>
	/// </summary>
	
	
	public class GetMimeRequest
	{
		private string mUrl;
		
		public GetMimeRequest()
		{
		}
		
		/// <summary>Gets or sets the value of the url property.
		/// </summary>
		public string Url
		{
			get
			{
				return this.mUrl;
			}
			set
			{
				
				this.mUrl = value;
			}
		}

		/// <summary>
		/// Only Url is read, and any other child is ignored.
		/// </summary>
		internal GetMimeRequest(XmlNode rootNode)
		{
			foreach (XmlNode childNode in rootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals("Url"))
				{
					mUrl = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// A null Url leaves out the element the schema requires and writes an empty wrapper
		/// element.
		/// </summary>
		internal void WriteMimeRequestXml(XmlTextWriter xmlWriter, string tagName)
		{
			xmlWriter.WriteStartElement(tagName);
			if (mUrl != null)
			{
				xmlWriter.WriteElementString("Url", mUrl);
			}
			
			xmlWriter.WriteEndElement();
		}
	}
}
