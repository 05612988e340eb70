/*
 * Holds a 1099 recipient's name and address as ten raw strings and converts it to and from XML. It
 * mirrors PayerAddress: the address lines, city, state, postal code and phone use the same element
 * keys. The two recipient name keys differ, and a country field is added. The node constructor
 * copies recognised child text into the fields, and WriteRecipientAddress writes back the non-null
 * ones inside a wrapper named by the caller. Nothing is validated, so fields marked Required may
 * stay null.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> Standard Address Object for 1099 </summary>
	public class RecipientAddress
	{
		/// <summary> RecipientName 1 Required </summary>
		private string _recipientName1;

		/// <summary> RecipientName 2 Optional </summary>
		private string _recipientName2;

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

		/// <summary> Country Required </summary>
		private string _countryString;

		/// <summary> PHONE Optional </summary>
		private string _phone;

		/// <summary>Constructor
		/// </summary>
		public RecipientAddress()
		{
		}

		internal RecipientAddress(XmlNode node)
		{
			// Matching is case-sensitive on LocalName and takes the first key that fits. Unmatched
			// children are skipped, and a repeated element overwrites the value read before it.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901569764)))
				{
					_recipientName1 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569685)))
				{
					_recipientName2 = childNode.InnerText;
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
					_phone = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901572119)))
				{
					// Country is stored in _countryString as plain text; no lookup or code
					// conversion happens.
					_countryString = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer RecipientName1 </summary>
		public string RecipientName1
		{
			get { return _recipientName1; }
			set { _recipientName1 = value; }
		}

		/// <summary>Transfer RecipientName2 </summary>
		public string RecipientName2
		{
			get { return _recipientName2; }
			set { _recipientName2 = value; }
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

		/// <summary>Transfer PHONE </summary>
		public string PHONE
		{
			// The property is named PHONE but reads and writes the same _phone field that the
			// constructor fills from the phone key.
			get { return _phone; }
			set { _phone = value; }
		}

		/// <summary>Transfer CountryString </summary>
		public string CountryString
		{
			get { return _countryString; }
			set { _countryString = value; }
		}

		/// <summary>
		/// recipientAddress is the wrapper element name. The writer uses the same keys as the
		/// constructor, so a written address read back restores each non-null field.
		/// </summary>
		internal void WriteRecipientAddress(XmlTextWriter journalNumber, string recipientAddress)
		{
			journalNumber.WriteStartElement(recipientAddress);
			// Fields that are null are left out; an empty string still writes an empty element.
			if (_recipientName1 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569764), _recipientName1);
			}
			if (_recipientName2 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569685), _recipientName2);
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
			// Country is written last, after phone, matching the order the constructor checks
			// them; the XML input order does not affect output order.
			if (_countryString != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901572119), _countryString);
			}
			// The wrapper is closed even when every field is null, producing an empty element.
			journalNumber.WriteEndElement();
		}
	}
}
