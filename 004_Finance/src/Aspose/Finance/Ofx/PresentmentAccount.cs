/*
 * Describes a bill presentment account. It holds biller and publisher identifiers, account and
 * user IDs, a service provider, payee IDs and an optional nested name-and-address aggregate; all
 * but the aggregate are raw strings. The XML constructor maps each child by its StringTable2.fmp
 * key into one field. WriteXml writes the fields that are set back in a fixed order, under the
 * wrapper name the caller passes. Neither method reads or writes members of AbstractAccount.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	///<summary>
	///<para>The &lt;PRESACCT&gt; Aggregate contains Bill Presentment Delivery accounts.</para>
	///</summary>
	public class PresentmentAccount : AbstractAccount
	{
		private String billPublisher;
		private String billerId;
		private String billerName;
		private String accountId;
		/// <summary>
		/// This is the only nested object here. It is built from its own child node and written by
		/// its WriteAddress method, while every other field is plain text.
		/// </summary>
		private PresentmentNameAddress presentmentNameAddress;
		private String userId;
		private String serviceProviderName;
		private String payeeId;
		private String payeeListId;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public PresentmentAccount()
		{
		}

		/// <summary>
		/// Children are matched by LocalName. When a key repeats, the later child wins; a later
		/// name-and-address child likewise replaces the earlier object. Unmatched children are
		/// ignored.
		/// </summary>
		internal PresentmentAccount(XmlNode node)
		{
		    foreach (XmlNode child in node.ChildNodes)
		    {
		        if (child.LocalName.Equals(StringTable2.fmp(1901589462))) {
		            billPublisher = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901591761))) {
		            billerId = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901561366))) {
		            billerName = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901590008))) {
		            accountId = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901561353))) {
		            presentmentNameAddress = new PresentmentNameAddress(child);
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901591908))) {
		            userId = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901561407))) {
		            serviceProviderName = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901589491))) {
		            payeeId = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901589543))) {
		            payeeListId = child.InnerText;
		        }
		    }
		}

		public String BillPublisher
		{
			get { return billPublisher; }
			set {
				billPublisher = value;
			}
		}

		public String BillerId
		{
			get { return billerId; }
			set {
				billerId = value;
			}
		}

		public String BillerName
		{
			get { return billerName; }
			set {
				billerName = value;
			}
		}

		public String AccountId
		{
			get { return accountId; }
			set {
				accountId = value;
			}
		}

		public PresentmentNameAddress PresentmentNameAddress
		{
			get { return presentmentNameAddress; }
			set {
				presentmentNameAddress = value;
			}
		}

		public String UserId
		{
			get { return userId; }
			set {
				userId = value;
			}
		}

		public String ServiceProviderName
		{
			get { return serviceProviderName; }
			set {
				serviceProviderName = value;
			}
		}

		public String PayeeId
		{
			get { return payeeId; }
			set {
				payeeId = value;
			}
		}

		public String PayeeListId
		{
			get { return payeeListId; }
			set {
				payeeListId = value;
			}
		}

		/// <summary>
		/// Each string is written only when it is not null, so a field set to an empty string still
		/// yields an empty element. The wrapper element is always written, even when every field is
		/// null.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, String elementName)
		{
			writer.WriteStartElement(elementName);
			if (billPublisher != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901589462), billPublisher);
			}
			if (billerId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901591761), billerId);
			}
			if (billerName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901561366), billerName);
			}
			if (accountId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901590008), accountId);
			}
			if (presentmentNameAddress != null)
			{
                presentmentNameAddress.WriteAddress(writer, StringTable2.fmp(1901561353));
			}
			if (userId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901591908), userId);
			}
			if (serviceProviderName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901561407), serviceProviderName);
			}
			if (payeeId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901589491), payeeId);
			}
			if (payeeListId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901589543), payeeListId);
			}
			writer.WriteEndElement();
		}
		
	}
}
