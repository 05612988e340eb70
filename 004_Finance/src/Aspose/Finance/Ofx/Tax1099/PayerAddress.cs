/*
 * Holds a 1099 payer's name and postal address as nine raw strings and converts it to and from
 * XML. The node constructor scans the children of an address element and copies the inner text of
 * each recognised one into its field. WritePayerAddress later emits the non-null fields inside a
 * wrapper element named by the caller. The address, city, state, postal code and phone keys are
 * the same ones RecipientAddress uses, so only the two name keys differ between the two classes.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> Standard Address Object for 1099 </summary>
	public class PayerAddress
	{
		/// <summary> Payer Name 1 Required </summary>
		private string _payerName1;

		/// <summary> Payer Name 2 Optional </summary>
		private string _payerName2;

		/// <summary> Address 1 Required </summary>
		private string _address1;

		/// <summary> Address 2 Optional </summary>
		private string _address2;

		/// <summary> Address 3 Optional </summary>
		private string _address3;

		/// <summary> City Required </summary>
		private string _city;

		/// <summary> State Required </summary>
		private string _state;

		/// <summary> Postal code Required </summary>
		private string _postalCode;

		/// <summary> Phone Optional </summary>
		private string _phone;

		/// <summary>Constructor
		/// </summary>
		public PayerAddress()
		{
		}

		internal PayerAddress(XmlNode node)
		{
			// Each child is compared against the keys in turn, stopping at the first match. An
			// element name that matches none is dropped, and a name seen twice keeps only its last
			// text.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574323)))
				{
					_payerName1 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574306)))
				{
					_payerName2 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579695)))
				{
					_address1 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579611)))
				{
					_address2 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579591)))
				{
					_address3 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579635)))
				{
					_city = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579644)))
				{
					_state = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579624)))
				{
					_postalCode = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579512)))
				{
					// Text is stored as is, without trimming or validation. Fields marked Required
					// are not enforced here or in the writer.
					_phone = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer PayerName1 </summary>
		public string PayerName1
		{
			get { return _payerName1; }
			set { _payerName1 = value; }
		}

		/// <summary>Transfer PayerName2 </summary>
		public string PayerName2
		{
			get { return _payerName2; }
			set { _payerName2 = value; }
		}

		/// <summary>Transfer Address1 </summary>
		public string Address1
		{
			get { return _address1; }
			set { _address1 = value; }
		}

		/// <summary>Transfer Address2 </summary>
		public string Address2
		{
			get { return _address2; }
			set { _address2 = value; }
		}

		/// <summary>Transfer Address3 </summary>
		public string Address3
		{
			get { return _address3; }
			set { _address3 = value; }
		}

		/// <summary>Transfer City </summary>
		public string City
		{
			get { return _city; }
			set { _city = value; }
		}

		/// <summary>Transfer State </summary>
		public string State
		{
			get { return _state; }
			set { _state = value; }
		}

		/// <summary>Transfer PostalCode </summary>
		public string PostalCode
		{
			get { return _postalCode; }
			set { _postalCode = value; }
		}

		/// <summary>Transfer Phone </summary>
		public string Phone
		{
			get { return _phone; }
			set { _phone = value; }
		}

		/// <summary>
		/// Writes an address element named by payerAddress. It uses the same key-to-field pairs as
		/// the constructor, so output read back by that constructor restores every non-null field.
		/// </summary>
		internal void WritePayerAddress(XmlTextWriter journalNumber, string payerAddress)
		{
			journalNumber.WriteStartElement(payerAddress);
			// Null fields produce no element. Output order is names, address lines, city, state,
			// postal code, phone, independent of the input order.
			if (_payerName1 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574323), _payerName1);
			}
			if (_payerName2 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574306), _payerName2);
			}
			if (_address1 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579695), _address1);
			}
			if (_address2 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579611), _address2);
			}
			if (_address3 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579591), _address3);
			}
			if (_city != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579635), _city);
			}
			if (_state != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579644), _state);
			}
			if (_postalCode != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579624), _postalCode);
			}
			if (_phone != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901579512), _phone);
			}
			// The wrapper is always closed, so an address with every field null still yields an
			// empty element.
			journalNumber.WriteEndElement();
		}
	}
}
