using System;
using System.Xml;
namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// InterRequest Class
	/// </summary>
	public class InterRequest : AbstractInterRequest
	{
		/// <summary>
		/// Constructor of InterRequest Class
		/// </summary>
		public InterRequest()
		{
		}
		/// <summary>
		/// Constructor of InterRequest Class
		/// </summary>
		/// <param name="n">XMLNode n</param>
		internal InterRequest(XmlNode n)
		{
			// Only the transfer details child is read. Other children are ignored.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901578571)))
					this.transferInfo = new TransferInfo(child);
			}
		}

		/// <summary>
		/// Gets or Sets the value of transferInfo field
		/// </summary>
		/// <value>TransferInfo.</value>
		public TransferInfo TransferInfo
		{
			get
			{
				return transferInfo;
			}
			set
			{
				transferInfo = value;
			}
		}

		/// <summary>
		/// Without transfer details this writes an empty element of the given name.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.transferInfo != null)
				this.transferInfo.WriteTransferXml(xtw, StringTable2.fmp(1901578571));
			xtw.WriteEndElement();
		}
		private TransferInfo transferInfo;
	}
}
