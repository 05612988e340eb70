/*
 * Pairs a presentment account with a service status enum and an optional reason text. They are
 * read from child nodes and written back, with the status always present.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx {
	///<summary>
	///<para>The &lt;PRESACCTINFO&gt; Aggregate contains information about a Bill Presentment Delivery account.</para>
	///</summary>
	public class PresentmentAccountInfo : AbstractAccountInfo
	{
		private PresentmentAccount presentmentAccountFrom;
		private ServiceStatus2Enum serviceStatus;
		private String reason;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public PresentmentAccountInfo()
		{
		}

		internal PresentmentAccountInfo(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes) {
				if (child.LocalName.Equals(StringTable2.fmp(1901592248))) {
					presentmentAccountFrom = new PresentmentAccount(child);
				} else if (child.LocalName.Equals(StringTable2.fmp(1901589797))) {
					// Throws ArgumentException for empty or unrecognised status text, so one bad
					// status value stops the whole object from being built. Matching is
					// case-sensitive.
					serviceStatus = (ServiceStatus2Enum)Enum.Parse(typeof(ServiceStatus2Enum), child.InnerText);
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561386))) {
					reason = child.InnerText;
				}
			}
		}

		public PresentmentAccount PresentmentAccountFrom
		{
			get { return presentmentAccountFrom; }
			set {
				presentmentAccountFrom = value;
			}
		}

		public ServiceStatus2Enum ServiceStatus
		{
			get { return serviceStatus; }
			set {
				serviceStatus = value;
			}
		}

		public String Reason
		{
			get { return reason; }
			set {
				reason = value;
			}
		}

		internal void WriteXml(XmlTextWriter writer, String elementName)
		{
			writer.WriteStartElement(elementName);
			if (presentmentAccountFrom != null)
			{
				presentmentAccountFrom.WriteXml(writer, StringTable2.fmp(1901592248));
			}
			// Unlike the account and the reason, the status has no null state and is always
			// written between them. If it was never set or read, its zero value is written.
			writer.WriteElementString(StringTable2.fmp(1901589797), Enum.GetName(typeof(ServiceStatus2Enum), serviceStatus));
			if (reason != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901561386), reason);
			}
			writer.WriteEndElement();
		}
		
	}
}
