using System;

using System.Xml;

namespace Aspose.Finance.Ofx.Email
{
	/// <summary>
	/// <p>Class for GetMimeResponse complex type.
	/// 
	/// <p>The following schema fragment specifies the expected content contained within this class.
	/// 
	/// <pre>
	/// &lt;complexType name="GetMimeResponse">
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
	
	
	public class GetMimeResponse
	{
		private string mUrl;
		
		public GetMimeResponse()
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
		internal GetMimeResponse(XmlNode rootNode)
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
		/// A null Url produces a wrapper element with no Url child.
		/// </summary>
		internal void WriteMimeResponseXml(XmlTextWriter xmlWriter, string tagName)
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
