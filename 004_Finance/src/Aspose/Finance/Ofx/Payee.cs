/*
 * Holds a payee's name, three address lines, city, state, postal code, country and phone as plain
 * strings. The strings are filled from an XML node's children or through setters, and written back
 * under an element name the caller chooses. Each field uses the same StringTable2.fmp key for
 * reading and writing, so a value read from one child element goes back out under that same
 * element name. No value is checked or trimmed, so text is stored exactly as read.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	///<summary>
	///<para>The &lt;PAYEE&gt; Aggregate identifies the payee.</para>
	///</summary>
	public class Payee
	{
		/// <summary>
		/// Every field stays null until a matching child is read or its setter runs, and null is
		/// the signal that makes WriteXml leave that element out.
		/// </summary>
		private String name;
		private String address1;
		private String address2;
		private String address3;
		private String city;
		private String state;
		private String postalCode;
		private String country;
		private String phone;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public Payee()
		{
		}

		/// <summary>
		/// Each direct child is matched by LocalName only, so a namespace prefix does not matter.
		/// Children that match no key, including text and whitespace nodes, are skipped. If a key
		/// appears twice, the later child overwrites the earlier value. InnerText flattens any
		/// markup nested inside a child.
		/// </summary>
		internal Payee(XmlNode node)
		{
		    foreach (XmlNode child in node.ChildNodes)
		    {
		        if (child.LocalName.Equals(StringTable2.fmp(1901579458))) {
		            name = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579695))) {
		            address1 = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579611))) {
		            address2 = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579591))) {
		            address3 = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579635))) {
		            city = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579644))) {
		            state = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579624))) {
		            postalCode = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579547))) {
		            country = child.InnerText;
		        } else if (child.LocalName.Equals(StringTable2.fmp(1901579512))) {
		            phone = child.InnerText;
		        }
		    }
		}

		public String Name
		{
			get { return name; }
			set {
				name = value;
			}
		}

		public String Address1
		{
			get { return address1; }
			set {
				address1 = value;
			}
		}

		public String Address2
		{
			get { return address2; }
			set {
				address2 = value;
			}
		}

		public String Address3
		{
			get { return address3; }
			set {
				address3 = value;
			}
		}

		public String City
		{
			get { return city; }
			set {
				city = value;
			}
		}

		public String State
		{
			get { return state; }
			set {
				state = value;
			}
		}

		public String PostalCode
		{
			get { return postalCode; }
			set {
				postalCode = value;
			}
		}

		public String Country
		{
			get { return country; }
			set {
				country = value;
			}
		}

		public String Phone
		{
			get { return phone; }
			set {
				phone = value;
			}
		}

		/// <summary>
		/// Fields are written in a fixed order, not in the order they were read. Only null fields
		/// are left out, so an empty string still produces an element.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, String elementName) {
			writer.WriteStartElement(elementName);
			if (name != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579458), name);
			}
			if (address1 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579695), address1);
			}
			if (address2 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579611), address2);
			}
			if (address3 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579591), address3);
			}
			if (city != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579635), city);
			}
			if (state != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579644), state);
			}
			if (postalCode != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579624), postalCode);
			}
			if (country != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579547), country);
			}
			if (phone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579512), phone);
			}
			writer.WriteEndElement();
		}
		
	}
}
