using System;
using System.Xml;
using System.Collections.Generic;
using Aspose.Finance.Ofx.Image;
namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents image Request in the MessageSet Collection.
	/// </summary>
	public class ImageRequestMessageSetV1 : AbstractRequestMessageSet
	{
		/// <summary>
		/// Represents constructor of ImageRequestMessageSetV1 Class.
		/// </summary>
		public ImageRequestMessageSetV1()
		{
		}

		/// <summary>
		/// Represents overloaded constructor of ImageRequestMessageSetV1 Class.
		/// </summary>
		/// <param name="n">Instance of XMLNode</param>
		internal ImageRequestMessageSetV1(XmlNode n)
		{
			// Only image transaction elements are collected, in document order. Every other child
			// is ignored.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901585501)))
					this.ImageTransactionRequests.Add(new ImageTransactionRequest(child));
			}
		}

		/// <summary>
		/// Represents the property to Get or Set the collection of ImageTransactionRequests in the messageset.
		/// </summary>
		/// <value>ImageTransactionRequests</value>
		public List<ImageTransactionRequest> ImageTransactionRequests
		{
			get
			{
				if (this.imageTransactionRequests == null)
					this.imageTransactionRequests = new List<ImageTransactionRequest>();
				return this.imageTransactionRequests;
			}
			set
			{
				this.imageTransactionRequests = value;
			}
		}

		/// <summary>
		/// A null or empty list still writes the enclosing element with no children.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (imageTransactionRequests != null && imageTransactionRequests.Count > 0)
			{
				foreach (ImageTransactionRequest itr in this.imageTransactionRequests)
					itr.WriteElement(xtw, StringTable2.fmp(1901585501));
			}
			xtw.WriteEndElement();
		}
		private List<ImageTransactionRequest> imageTransactionRequests;
	}
}
