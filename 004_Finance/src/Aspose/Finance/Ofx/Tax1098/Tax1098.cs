/*
 * Maps a tree of record classes to and from XML. Reading goes top-down: each internal constructor
 * walks the direct children of one XmlNode, copies matching element text into fields, and hands
 * nested elements to the constructor of the matching class. The message set builds transaction
 * requests, a transaction response builds a Tax1098Response, that builds one record object per
 * recognised child, and the records build their address objects. Writing mirrors the same path:
 * every WriteXml opens an element under a name its caller passes in, writes its own children, then
 * closes it. Element names come from StringTable2 lookups. A null string, an unset boolean or an
 * empty list produces no element.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1098
{
	/// <summary>
	/// Flat set of optional string parts read from the children of one element and written back as
	/// child elements of an element named by the caller. Every field stays null until a matching
	/// child is seen or a setter runs.
	/// </summary>
	public class FilerAddress
	{
		private string FilerNameField;

		private string Address1Field;

		private string Address2Field;

		private string Address3Field;

		private string CityField;

		private string StateField;

		private string PostalCodeField;

		private string PhoneField;

		private string CountryStringField;

		public string FilerName
		{
			get
			{
				return FilerNameField;
			}
			set
			{
				FilerNameField = value;
			}
		}

		public string Address1
		{
			get
			{
				return Address1Field;
			}
			set
			{
				Address1Field = value;
			}
		}

		public string Address2
		{
			get
			{
				return Address2Field;
			}
			set
			{
				Address2Field = value;
			}
		}

		public string Address3
		{
			get
			{
				return Address3Field;
			}
			set
			{
				Address3Field = value;
			}
		}

		public string City
		{
			get
			{
				return CityField;
			}
			set
			{
				CityField = value;
			}
		}

		public string State
		{
			get
			{
				return StateField;
			}
			set
			{
				StateField = value;
			}
		}

		public string PostalCode
		{
			get
			{
				return PostalCodeField;
			}
			set
			{
				PostalCodeField = value;
			}
		}

		public string Phone
		{
			get
			{
				return PhoneField;
			}
			set
			{
				PhoneField = value;
			}
		}

		public string CountryString
		{
			get
			{
				return CountryStringField;
			}
			set
			{
				CountryStringField = value;
			}
		}

		public FilerAddress()
		{
		}

		/// <summary>
		/// Walks only the direct children and matches each by LocalName, so any namespace prefix is
		/// ignored, and string.Equals makes the match case-sensitive. Children with other names are
		/// skipped. If a name repeats, the last one wins because each match overwrites the field.
		/// </summary>
		internal FilerAddress(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901575343)))
				{
					// InnerText joins all descendant text, so a child holding nested markup
					// collapses into one string. An empty child yields an empty string rather than
					// null, which WriteXml will then write back as an empty element.
					FilerNameField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579695)))
				{
					Address1Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579611)))
				{
					Address2Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579591)))
				{
					Address3Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579635)))
				{
					CityField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579644)))
				{
					StateField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579624)))
				{
					PostalCodeField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579512)))
				{
					PhoneField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572119)))
				{
					CountryStringField = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Opens an element with the caller's name, writes one child per non-null field in the
		/// fixed order below, then closes it. The order of these checks, not the order the fields
		/// were read in, decides the output order. Only a null test decides inclusion, so an empty
		/// string still yields an empty element.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (FilerNameField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575262), FilerNameField);
			}
			if (Address1Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579695), Address1Field);
			}
			if (Address2Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579611), Address2Field);
			}
			if (Address3Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579591), Address3Field);
			}
			if (CityField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579635), CityField);
			}
			if (StateField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579644), StateField);
			}
			if (PostalCodeField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579624), PostalCodeField);
			}
			if (PhoneField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579512), PhoneField);
			}
			if (CountryStringField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572119), CountryStringField);
			}
			// Each branch above writes a complete element, so the nesting stays balanced. When
			// every field is null the result is an empty element with just the caller's name.
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Same read and write pattern as FilerAddress, with seven string parts and no phone or country
	/// field.
	/// </summary>
	public class LenderAddress
	{
		private string LenderNameField;

		private string Address1Field;

		private string Address2Field;

		private string Address3Field;

		private string CityField;

		private string StateField;

		private string PostalCodeField;

		public string LenderName
		{
			get
			{
				return LenderNameField;
			}
			set
			{
				LenderNameField = value;
			}
		}

		public string Address1
		{
			get
			{
				return Address1Field;
			}
			set
			{
				Address1Field = value;
			}
		}

		public string Address2
		{
			get
			{
				return Address2Field;
			}
			set
			{
				Address2Field = value;
			}
		}

		public string Address3
		{
			get
			{
				return Address3Field;
			}
			set
			{
				Address3Field = value;
			}
		}

		public string City
		{
			get
			{
				return CityField;
			}
			set
			{
				CityField = value;
			}
		}

		public string State
		{
			get
			{
				return StateField;
			}
			set
			{
				StateField = value;
			}
		}

		public string PostalCode
		{
			get
			{
				return PostalCodeField;
			}
			set
			{
				PostalCodeField = value;
			}
		}

		public LenderAddress()
		{
		}

		/// <summary>
		/// Direct children only. Unknown names are ignored and a repeated name overwrites the
		/// earlier value, the same as in the other address readers.
		/// </summary>
		internal LenderAddress(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901575343)))
				{
					LenderNameField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579695)))
				{
					Address1Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579611)))
				{
					Address2Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579591)))
				{
					Address3Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579635)))
				{
					CityField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579644)))
				{
					StateField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579624)))
				{
					PostalCodeField = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Emits the seven parts in declaration order, skipping each null one. Empty strings are
		/// still written.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (LenderNameField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575343), LenderNameField);
			}
			if (Address1Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579695), Address1Field);
			}
			if (Address2Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579611), Address2Field);
			}
			if (Address3Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579591), Address3Field);
			}
			if (CityField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579635), CityField);
			}
			if (StateField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579644), StateField);
			}
			if (PostalCodeField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579624), PostalCodeField);
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Same pattern as the other address classes: eight optional string parts, with its own name
	/// key for the first part.
	/// </summary>
	public class StudentAddress
	{
		private string StudentNameField;

		private string Address1Field;

		private string Address2Field;

		private string Address3Field;

		private string CityField;

		private string StateField;

		private string PostalCodeField;

		private string CountryStringField;

		public string StudentName
		{
			get
			{
				return StudentNameField;
			}
			set
			{
				StudentNameField = value;
			}
		}

		public string Address1
		{
			get
			{
				return Address1Field;
			}
			set
			{
				Address1Field = value;
			}
		}

		public string Address2
		{
			get
			{
				return Address2Field;
			}
			set
			{
				Address2Field = value;
			}
		}

		public string Address3
		{
			get
			{
				return Address3Field;
			}
			set
			{
				Address3Field = value;
			}
		}

		public string City
		{
			get
			{
				return CityField;
			}
			set
			{
				CityField = value;
			}
		}

		public string State
		{
			get
			{
				return StateField;
			}
			set
			{
				StateField = value;
			}
		}

		public string PostalCode
		{
			get
			{
				return PostalCodeField;
			}
			set
			{
				PostalCodeField = value;
			}
		}

		public string CountryString
		{
			get
			{
				return CountryStringField;
			}
			set
			{
				CountryStringField = value;
			}
		}

		public StudentAddress()
		{
		}

		/// <summary>
		/// Fills fields from matching direct children. A part that is absent stays null and is
		/// therefore left out again when written.
		/// </summary>
		internal StudentAddress(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901575246)))
				{
					StudentNameField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579695)))
				{
					Address1Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579611)))
				{
					Address2Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579591)))
				{
					Address3Field = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579635)))
				{
					CityField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579644)))
				{
					StateField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901579624)))
				{
					PostalCodeField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572119)))
				{
					CountryStringField = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Writes the eight parts inside an element named by the caller, in declaration order,
		/// skipping only null values.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (StudentNameField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575246), StudentNameField);
			}
			if (Address1Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579695), Address1Field);
			}
			if (Address2Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579611), Address2Field);
			}
			if (Address3Field != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579591), Address3Field);
			}
			if (CityField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579635), CityField);
			}
			if (StateField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579644), StateField);
			}
			if (PostalCodeField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901579624), PostalCodeField);
			}
			if (CountryStringField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572119), CountryStringField);
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Record holding scalar strings, two nested address objects and one optional boolean. Amounts
	/// such as StudentLoanInterest are kept as raw text: nothing is parsed or checked, so whatever
	/// the element held is written back unchanged.
	/// </summary>
	public class Tax1098E_V100 : AbstractTax1098
	{
		private string ServerIdField;

		private string TaxYearField;

		private LenderAddress LenderAddressField;

		private string LenderIdField;

		private string BorrowerIdField;

		private BorrowerAddress BorrowerAddressField;

		private string StudentLoanInterestField;

		private bool LoanPriorSeptember2004AndNoLOFField;

		/// <summary>
		/// Companion flag telling WriteXml whether the boolean was ever set. Without it, a default
		/// false could not be told apart from an element that was never present.
		/// </summary>
		private bool LoanPriorSeptember2004AndNoLOFFieldSpecified;

		private string AccountNumberField;

		public string ServerId
		{
			get
			{
				return ServerIdField;
			}
			set
			{
				ServerIdField = value;
			}
		}

		public string TaxYear
		{
			get
			{
				return TaxYearField;
			}
			set
			{
				TaxYearField = value;
			}
		}

		public LenderAddress LenderAddress
		{
			get
			{
				return LenderAddressField;
			}
			set
			{
				LenderAddressField = value;
			}
		}

		public string LenderId
		{
			get
			{
				return LenderIdField;
			}
			set
			{
				LenderIdField = value;
			}
		}

		public BorrowerAddress BorrowerAddress
		{
			get
			{
				return BorrowerAddressField;
			}
			set
			{
				BorrowerAddressField = value;
			}
		}

		public string BorrowerId
		{
			get
			{
				return BorrowerIdField;
			}
			set
			{
				BorrowerIdField = value;
			}
		}

		public string StudentLoanInterest
		{
			get
			{
				return StudentLoanInterestField;
			}
			set
			{
				StudentLoanInterestField = value;
			}
		}

		/// <summary>
		/// Assigning any value, false included, raises the flag, so false is written from then on.
		/// Nothing in this class lowers the flag again.
		/// </summary>
		public bool LoanPriorSeptember2004AndNoLOF
		{
			get
			{
				return LoanPriorSeptember2004AndNoLOFField;
			}
			set
			{
				LoanPriorSeptember2004AndNoLOFField = value;
				LoanPriorSeptember2004AndNoLOFFieldSpecified = true;
			}
		}

		public string AccountNumber
		{
			get
			{
				return AccountNumberField;
			}
			set
			{
				AccountNumberField = value;
			}
		}

		public Tax1098E_V100()
		{
		}

		/// <summary>
		/// Scalar children are copied as text. The two address children are passed whole to the
		/// LenderAddress and BorrowerAddress constructors, which read their own children. A
		/// repeated address element replaces the earlier object rather than merging with it.
		/// </summary>
		internal Tax1098E_V100(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901578589)))
				{
					ServerIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572658)))
				{
					TaxYearField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575264)))
				{
					LenderAddressField = new LenderAddress(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575187)))
				{
					LenderIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575168)))
				{
					BorrowerAddressField = new BorrowerAddress(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575221)))
				{
					BorrowerIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575204)))
				{
					StudentLoanInterestField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575134)))
				{
					// The text is turned into a value by InvariantFormatter.ParseBoolean. The flag
					// is raised here as well, so a parsed false is written out again.
					LoanPriorSeptember2004AndNoLOFField = InvariantFormatter.ParseBoolean(childNode.InnerText);
					LoanPriorSeptember2004AndNoLOFFieldSpecified = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575167)))
				{
					AccountNumberField = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Writes BorrowerId before BorrowerAddress, the reverse of the property order. Readers of
		/// this output see that sequence, while the constructor above accepts either order.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (ServerIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901578589), ServerIdField);
			}
			if (TaxYearField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572658), TaxYearField);
			}
			if (LenderAddressField != null)
			{
				// The nested object writes its own element under the name passed here, which is
				// the same key the constructor matches, so written output reads back into the same
				// field.
				LenderAddressField.WriteXml(writer, StringTable2.GetString(1901575264));
			}
			if (LenderIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575187), LenderIdField);
			}
			if (BorrowerIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575221), BorrowerIdField);
			}
			if (BorrowerAddressField != null)
			{
				BorrowerAddressField.WriteXml(writer, StringTable2.GetString(1901575168));
			}
			if (StudentLoanInterestField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575204), StudentLoanInterestField);
			}
			// Gated on the flag rather than the value, so an untouched record omits the element
			// even though the field holds false.
			if (LoanPriorSeptember2004AndNoLOFFieldSpecified)
			{
				writer.WriteElementString(StringTable2.GetString(1901575134), InvariantFormatter.ToInvariantString(LoanPriorSeptember2004AndNoLOFField));
			}
			if (AccountNumberField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575167), AccountNumberField);
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Query payload with two optional strings and a repeating year list. Each matching year child
	/// appends one entry, so the list keeps document order and keeps duplicates.
	/// </summary>
	public class Tax1098Request
	{
		private string AccountNumberField;

		private string SSNField;

		/// <summary>
		/// Stays null until TaxYears is read or assigned. WriteXml treats null and empty the same
		/// way.
		/// </summary>
		private List<string> TaxYearsField;

		public string AccountNumber
		{
			get
			{
				return AccountNumberField;
			}
			set
			{
				AccountNumberField = value;
			}
		}

		public string SSN
		{
			get
			{
				return SSNField;
			}
			set
			{
				SSNField = value;
			}
		}

		/// <summary>
		/// Creates the list on first read, so callers and the constructor can Add without a null
		/// check. Assigning null is allowed, and the next get makes a fresh empty list.
		/// </summary>
		public List<string> TaxYears
		{
			get
			{
				if (TaxYearsField == null)
				{
					TaxYearsField = new List<string>();
				}
				return TaxYearsField;
			}
			set
			{
				TaxYearsField = value;
			}
		}

		public Tax1098Request()
		{
		}

		internal Tax1098Request(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901575059)))
				{
					AccountNumberField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572356)))
				{
					SSNField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572658)))
				{
					// Adds through the property rather than the field, so the list is created on
					// the first year. With no year children the field stays null.
					TaxYears.Add(childNode.InnerText);
				}
			}
		}

		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (AccountNumberField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575059), AccountNumberField);
			}
			if (SSNField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572356), SSNField);
			}
			// Reads the field directly, so writing never allocates the list. Each entry becomes
			// its own sibling element with the same name: two entries give two elements, in list
			// order.
			if (TaxYearsField != null && TaxYearsField.Count > 0)
			{
				foreach (string item in TaxYearsField)
				{
					writer.WriteElementString(StringTable2.GetString(1901572658), item);
				}
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Holds a mixed list of record objects. When reading, the element name of each child decides
	/// which concrete class parses it. When writing, the runtime type of each item picks the name
	/// again.
	/// </summary>
	public class Tax1098Response
	{
		private string AccountNumberField;

		private string SSNField;

		/// <summary>
		/// Element type is the shared base class, so one list holds records of all three handled
		/// kinds side by side.
		/// </summary>
		private List<AbstractTax1098> TAX1098sField;

		public string AccountNumber
		{
			get
			{
				return AccountNumberField;
			}
			set
			{
				AccountNumberField = value;
			}
		}

		public string SSN
		{
			get
			{
				return SSNField;
			}
			set
			{
				SSNField = value;
			}
		}

		/// <summary>
		/// Lazily created like TaxYears. The constructor relies on this when it appends the first
		/// record.
		/// </summary>
		public List<AbstractTax1098> TAX1098s
		{
			get
			{
				if (TAX1098sField == null)
				{
					TAX1098sField = new List<AbstractTax1098>();
				}
				return TAX1098sField;
			}
			set
			{
				TAX1098sField = value;
			}
		}

		public Tax1098Response()
		{
		}

		internal Tax1098Response(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901575059)))
				{
					AccountNumberField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572356)))
				{
					SSNField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575041)))
				{
					// Records are appended in document order whatever their kind. For example, a
					// response with one child of each kind yields a three-item list in the order
					// they appeared.
					TAX1098s.Add(new Tax1098_V100(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575090)))
				{
					TAX1098s.Add(new Tax1098T_V100(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575078)))
				{
					TAX1098s.Add(new Tax1098E_V100(childNode));
				}
			}
		}

		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (AccountNumberField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575059), AccountNumberField);
			}
			if (SSNField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572356), SSNField);
			}
			// Checks the field rather than the property, so writing does not create the list. Null
			// and empty both produce no record elements.
			if (TAX1098sField != null && TAX1098sField.Count > 0)
			{
				foreach (AbstractTax1098 item in TAX1098sField)
				{
					// Dispatch uses is-tests, and the as-cast after each test cannot give null. An
					// item whose runtime type is none of the three handled classes matches no
					// branch and writes nothing.
					if (item is Tax1098_V100)
					{
						(item as Tax1098_V100).WriteXml(writer, StringTable2.GetString(1901575041));
					}
					else if (item is Tax1098T_V100)
					{
						(item as Tax1098T_V100).WriteXml(writer, StringTable2.GetString(1901575090));
					}
					else if (item is Tax1098E_V100)
					{
						(item as Tax1098E_V100).WriteXml(writer, StringTable2.GetString(1901575078));
					}
				}
			}
			// Closes the response element after all records. Records are nested inside it and are
			// not siblings of it.
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Largest record: scalar strings, filer and student address objects, and four optional
	/// booleans each paired with its own Specified flag. Monetary values stay as unparsed strings.
	/// </summary>
	public class Tax1098T_V100 : AbstractTax1098
	{
		private string ServerIdField;

		private string TaxYearField;

		private string FilerIdField;

		private string StudentSocialSecurityNumberField;

		private string AccountNumberField;

		private FilerAddress FilerAddressField;

		private StudentAddress StudentAddressField;

		private string QualifiedTuitionField;

		private string BilledExpenseField;

		private bool ChangeMethodField;

		/// <summary>
		/// Raised by the ChangeMethod setter or by the constructor when the element is read.
		/// WriteXml writes the boolean only when this is true.
		/// </summary>
		private bool ChangeMethodFieldSpecified;

		private string AdjustmentPriorYearField;

		private string ScholarshipsField;

		private string AdjustmentsScholarshipField;

		private bool IncludeJanuaryMarchField;

		private bool IncludeJanuaryMarchFieldSpecified;

		private bool HalfTimeField;

		private bool HalfTimeFieldSpecified;

		private bool GraduateField;

		private bool GraduateFieldSpecified;

		private string InsuranceReimbursementField;

		public string ServerId
		{
			get
			{
				return ServerIdField;
			}
			set
			{
				ServerIdField = value;
			}
		}

		public string TaxYear
		{
			get
			{
				return TaxYearField;
			}
			set
			{
				TaxYearField = value;
			}
		}

		public string FilerId
		{
			get
			{
				return FilerIdField;
			}
			set
			{
				FilerIdField = value;
			}
		}

		public string StudentSocialSecurityNumber
		{
			get
			{
				return StudentSocialSecurityNumberField;
			}
			set
			{
				StudentSocialSecurityNumberField = value;
			}
		}

		public string AccountNumber
		{
			get
			{
				return AccountNumberField;
			}
			set
			{
				AccountNumberField = value;
			}
		}

		public FilerAddress FilerAddress
		{
			get
			{
				return FilerAddressField;
			}
			set
			{
				FilerAddressField = value;
			}
		}

		public StudentAddress StudentAddress
		{
			get
			{
				return StudentAddressField;
			}
			set
			{
				StudentAddressField = value;
			}
		}

		public string QualifiedTuition
		{
			get
			{
				return QualifiedTuitionField;
			}
			set
			{
				QualifiedTuitionField = value;
			}
		}

		public string BilledExpense
		{
			get
			{
				return BilledExpenseField;
			}
			set
			{
				BilledExpenseField = value;
			}
		}

		/// <summary>
		/// Any assignment raises the flag, so explicitly setting false makes the element appear in
		/// output with the false value.
		/// </summary>
		public bool ChangeMethod
		{
			get
			{
				return ChangeMethodField;
			}
			set
			{
				ChangeMethodField = value;
				ChangeMethodFieldSpecified = true;
			}
		}

		public string AdjustmentPriorYear
		{
			get
			{
				return AdjustmentPriorYearField;
			}
			set
			{
				AdjustmentPriorYearField = value;
			}
		}

		public string Scholarships
		{
			get
			{
				return ScholarshipsField;
			}
			set
			{
				ScholarshipsField = value;
			}
		}

		public string AdjustmentsScholarship
		{
			get
			{
				return AdjustmentsScholarshipField;
			}
			set
			{
				AdjustmentsScholarshipField = value;
			}
		}

		/// <summary>
		/// Same pattern as ChangeMethod: the value and its flag are set together, and the flag
		/// never goes back to false.
		/// </summary>
		public bool IncludeJanuaryMarch
		{
			get
			{
				return IncludeJanuaryMarchField;
			}
			set
			{
				IncludeJanuaryMarchField = value;
				IncludeJanuaryMarchFieldSpecified = true;
			}
		}

		/// <summary>
		/// Setting HalfTime raises HalfTimeFieldSpecified, which is the only thing that makes
		/// WriteXml emit it.
		/// </summary>
		public bool HalfTime
		{
			get
			{
				return HalfTimeField;
			}
			set
			{
				HalfTimeField = value;
				HalfTimeFieldSpecified = true;
			}
		}

		/// <summary>
		/// Same value-plus-flag pattern. Reading the property before any set returns false, which
		/// is indistinguishable from an explicit false unless the flag is consulted.
		/// </summary>
		public bool Graduate
		{
			get
			{
				return GraduateField;
			}
			set
			{
				GraduateField = value;
				GraduateFieldSpecified = true;
			}
		}

		public string InsuranceReimbursement
		{
			get
			{
				return InsuranceReimbursementField;
			}
			set
			{
				InsuranceReimbursementField = value;
			}
		}

		public Tax1098T_V100()
		{
		}

		/// <summary>
		/// Each branch either copies text, parses a boolean and raises its flag, or builds a nested
		/// address. Unmatched children are skipped, and later duplicates overwrite earlier ones.
		/// </summary>
		internal Tax1098T_V100(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901578589)))
				{
					ServerIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572658)))
				{
					TaxYearField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575002)))
				{
					FilerIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574984)))
				{
					StudentSocialSecurityNumberField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575167)))
				{
					AccountNumberField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575038)))
				{
					// The whole child element goes to FilerAddress, which reads its own children.
					// Only direct children of that element are considered there.
					FilerAddressField = new FilerAddress(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575022)))
				{
					StudentAddressField = new StudentAddress(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574912)))
				{
					QualifiedTuitionField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574969)))
				{
					BilledExpenseField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574957)))
				{
					// ParseBoolean turns the element text into the value. Setting the flag right
					// after means a document that carried the element writes it back.
					ChangeMethodField = InvariantFormatter.ParseBoolean(childNode.InnerText);
					ChangeMethodFieldSpecified = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574878)))
				{
					AdjustmentPriorYearField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574899)))
				{
					ScholarshipsField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574884)))
				{
					AdjustmentsScholarshipField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574811)))
				{
					IncludeJanuaryMarchField = InvariantFormatter.ParseBoolean(childNode.InnerText);
					IncludeJanuaryMarchFieldSpecified = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574833)))
				{
					HalfTimeField = InvariantFormatter.ParseBoolean(childNode.InnerText);
					HalfTimeFieldSpecified = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574846)))
				{
					GraduateField = InvariantFormatter.ParseBoolean(childNode.InnerText);
					GraduateFieldSpecified = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574831)))
				{
					InsuranceReimbursementField = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Emits fields in a fixed order: identifiers, then the two addresses, then amounts and
		/// flags interleaved as below. Nulls and unset booleans are omitted, and the same keys as
		/// the constructor keep the output re-readable.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (ServerIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901578589), ServerIdField);
			}
			if (TaxYearField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572658), TaxYearField);
			}
			if (FilerIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575002), FilerIdField);
			}
			if (StudentSocialSecurityNumberField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574984), StudentSocialSecurityNumberField);
			}
			if (AccountNumberField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575167), AccountNumberField);
			}
			if (FilerAddressField != null)
			{
				FilerAddressField.WriteXml(writer, StringTable2.GetString(1901575038));
			}
			if (StudentAddressField != null)
			{
				StudentAddressField.WriteXml(writer, StringTable2.GetString(1901575022));
			}
			if (QualifiedTuitionField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574912), QualifiedTuitionField);
			}
			if (BilledExpenseField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574969), BilledExpenseField);
			}
			// The four flag-gated blocks below work alike: the flag, not the bool's value, decides
			// whether the element appears.
			if (ChangeMethodFieldSpecified)
			{
				writer.WriteElementString(StringTable2.GetString(1901574957), InvariantFormatter.ToInvariantString(ChangeMethodField));
			}
			if (AdjustmentPriorYearField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574878), AdjustmentPriorYearField);
			}
			if (ScholarshipsField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574899), ScholarshipsField);
			}
			if (AdjustmentsScholarshipField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574884), AdjustmentsScholarshipField);
			}
			if (IncludeJanuaryMarchFieldSpecified)
			{
				writer.WriteElementString(StringTable2.GetString(1901574811), InvariantFormatter.ToInvariantString(IncludeJanuaryMarchField));
			}
			if (HalfTimeFieldSpecified)
			{
				writer.WriteElementString(StringTable2.GetString(1901574833), InvariantFormatter.ToInvariantString(HalfTimeField));
			}
			if (GraduateFieldSpecified)
			{
				writer.WriteElementString(StringTable2.GetString(1901574846), InvariantFormatter.ToInvariantString(GraduateField));
			}
			if (InsuranceReimbursementField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574831), InsuranceReimbursementField);
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Wraps one Tax1098Request inside the transaction structure provided by
	/// AbstractTransactionRequest.
	/// </summary>
	public class Tax1098TransactionRequest : AbstractTransactionRequest
	{
		private Tax1098Request Tax1098RequestField;

		public Tax1098Request Tax1098Request
		{
			get
			{
				return Tax1098RequestField;
			}
			set
			{
				Tax1098RequestField = value;
			}
		}

		public Tax1098TransactionRequest()
		{
		}

		/// <summary>
		/// base(node) runs first with the same node, then this loop looks for the request child. If
		/// several children match, the last one replaces the earlier ones.
		/// </summary>
		internal Tax1098TransactionRequest(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901574750)))
				{
					Tax1098RequestField = new Tax1098Request(childNode);
				}
			}
		}

		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// This class does not declare the one-argument WriteXml, so this call reaches an
			// overload it inherits or otherwise sees. Placing it after the start tag and before
			// the payload puts that content first inside the element, with the request child last.
			WriteXml(writer);
			// A null request gives a transaction element without a payload child.
			if (Tax1098RequestField != null)
			{
				Tax1098RequestField.WriteXml(writer, StringTable2.GetString(1901574750));
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Response counterpart of Tax1098TransactionRequest: the base class reads the node first, and
	/// this class adds one Tax1098Response child.
	/// </summary>
	public class Tax1098TransactionResponse : AbstractTransactionResponse
	{
		private Tax1098Response Tax1098ResponseField;

		public Tax1098Response Tax1098Response
		{
			get
			{
				return Tax1098ResponseField;
			}
			set
			{
				Tax1098ResponseField = value;
			}
		}

		public Tax1098TransactionResponse()
		{
		}

		/// <summary>
		/// Same two-stage read as the request wrapper: base first, then the single payload child,
		/// with the last match winning.
		/// </summary>
		internal Tax1098TransactionResponse(XmlNode node)
			: base(node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901574734)))
				{
					Tax1098ResponseField = new Tax1098Response(childNode);
				}
			}
		}

		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// As in the request wrapper, the one-argument WriteXml writes its content inside the
			// element before the Tax1098Response child.
			WriteXml(writer);
			if (Tax1098ResponseField != null)
			{
				Tax1098ResponseField.WriteXml(writer, StringTable2.GetString(1901574734));
			}
			writer.WriteEndElement();
		}
	}
	/// <summary>
	/// Record with thirteen optional parts, eleven strings and two address objects, and no boolean
	/// flags. Amounts such as MortgageInterest and Points are stored and written as raw text.
	/// </summary>
	public class Tax1098_V100 : AbstractTax1098
	{
		private string ServerIdField;

		private string TaxYearField;

		private string MortgageInterestField;

		private string PointsField;

		private string OverpaidRefundField;

		private string MortgageInsurancePremiumField;

		private string PropertyTaxField;

		private string OtherLoanInfoField;

		private LenderAddress LenderAddressField;

		private string LenderIdField;

		private BorrowerAddress BorrowerAddressField;

		private string BorrowerIdField;

		private string AccountNumberField;

		public string ServerId
		{
			get
			{
				return ServerIdField;
			}
			set
			{
				ServerIdField = value;
			}
		}

		public string TaxYear
		{
			get
			{
				return TaxYearField;
			}
			set
			{
				TaxYearField = value;
			}
		}

		public string MortgageInterest
		{
			get
			{
				return MortgageInterestField;
			}
			set
			{
				MortgageInterestField = value;
			}
		}

		public string Points
		{
			get
			{
				return PointsField;
			}
			set
			{
				PointsField = value;
			}
		}

		public string OverpaidRefund
		{
			get
			{
				return OverpaidRefundField;
			}
			set
			{
				OverpaidRefundField = value;
			}
		}

		public string MortgageInsurancePremium
		{
			get
			{
				return MortgageInsurancePremiumField;
			}
			set
			{
				MortgageInsurancePremiumField = value;
			}
		}

		public string PropertyTax
		{
			get
			{
				return PropertyTaxField;
			}
			set
			{
				PropertyTaxField = value;
			}
		}

		public string OtherLoanInfo
		{
			get
			{
				return OtherLoanInfoField;
			}
			set
			{
				OtherLoanInfoField = value;
			}
		}

		public LenderAddress LenderAddress
		{
			get
			{
				return LenderAddressField;
			}
			set
			{
				LenderAddressField = value;
			}
		}

		public string LenderId
		{
			get
			{
				return LenderIdField;
			}
			set
			{
				LenderIdField = value;
			}
		}

		public BorrowerAddress BorrowerAddress
		{
			get
			{
				return BorrowerAddressField;
			}
			set
			{
				BorrowerAddressField = value;
			}
		}

		public string BorrowerId
		{
			get
			{
				return BorrowerIdField;
			}
			set
			{
				BorrowerIdField = value;
			}
		}

		public string AccountNumber
		{
			get
			{
				return AccountNumberField;
			}
			set
			{
				AccountNumberField = value;
			}
		}

		public Tax1098_V100()
		{
		}

		/// <summary>
		/// Matches children by LocalName against the same key set WriteXml uses. Address children
		/// are delegated to their own classes. A missing child leaves its field null.
		/// </summary>
		internal Tax1098_V100(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901578589)))
				{
					ServerIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901572658)))
				{
					TaxYearField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574782)))
				{
					MortgageInterestField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574679)))
				{
					PointsField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574658)))
				{
					OverpaidRefundField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574713)))
				{
					MortgageInsurancePremiumField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574703)))
				{
					PropertyTaxField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901574593)))
				{
					OtherLoanInfoField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575264)))
				{
					LenderAddressField = new LenderAddress(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575187)))
				{
					LenderIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575168)))
				{
					BorrowerAddressField = new BorrowerAddress(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575221)))
				{
					BorrowerIdField = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.GetString(1901575167)))
				{
					AccountNumberField = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Unlike Tax1098E_V100, this writer puts BorrowerAddress before BorrowerId. Each element
		/// is written only when its field is non-null.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if (ServerIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901578589), ServerIdField);
			}
			if (TaxYearField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901572658), TaxYearField);
			}
			if (MortgageInterestField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574782), MortgageInterestField);
			}
			if (PointsField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574679), PointsField);
			}
			if (OverpaidRefundField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574658), OverpaidRefundField);
			}
			if (MortgageInsurancePremiumField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574713), MortgageInsurancePremiumField);
			}
			if (PropertyTaxField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574703), PropertyTaxField);
			}
			if (OtherLoanInfoField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901574593), OtherLoanInfoField);
			}
			if (LenderAddressField != null)
			{
				// The nested address writes its own start and end tags under this name, so the
				// element stays balanced inside the record.
				LenderAddressField.WriteXml(writer, StringTable2.GetString(1901575264));
			}
			if (LenderIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575187), LenderIdField);
			}
			if (BorrowerAddressField != null)
			{
				BorrowerAddressField.WriteXml(writer, StringTable2.GetString(1901575168));
			}
			if (BorrowerIdField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575221), BorrowerIdField);
			}
			if (AccountNumberField != null)
			{
				writer.WriteElementString(StringTable2.GetString(1901575167), AccountNumberField);
			}
			writer.WriteEndElement();
		}
	}
}
namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Top-level container for any number of transaction requests. Each matching child becomes one
	/// Tax1098TransactionRequest in document order, and writing emits them back as same-named
	/// siblings.
	/// </summary>
	public class Tax1098RequestMessageSetV1 : AbstractRequestMessageSet
	{
		private List<Tax1098.Tax1098TransactionRequest> Tax1098TransactionRequestsField;

		/// <summary>
		/// Lazily created on first get so the constructor can Add directly. An assigned null is
		/// replaced by a new empty list on the next get.
		/// </summary>
		public List<Tax1098.Tax1098TransactionRequest> Tax1098TransactionRequests
		{
			get
			{
				if (Tax1098TransactionRequestsField == null)
				{
					Tax1098TransactionRequestsField = new List<Tax1098.Tax1098TransactionRequest>();
				}
				return Tax1098TransactionRequestsField;
			}
			set
			{
				Tax1098TransactionRequestsField = value;
			}
		}

		public Tax1098RequestMessageSetV1()
		{
		}

		/// <summary>
		/// The node is not passed to the base class, so only the transaction children are read from
		/// it. Other children are ignored.
		/// </summary>
		internal Tax1098RequestMessageSetV1(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.GetString(1901574645)))
				{
					Tax1098TransactionRequests.Add(new Tax1098.Tax1098TransactionRequest(childNode));
				}
			}
		}

		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// Uses the field, so an untouched container writes just its own empty element without
			// allocating a list.
			if (Tax1098TransactionRequestsField != null && Tax1098TransactionRequestsField.Count > 0)
			{
				foreach (Tax1098.Tax1098TransactionRequest item in Tax1098TransactionRequestsField)
				{
					// Each transaction is written under the same key the constructor matches, so
					// output from here reads back into the same list.
					item.WriteXml(writer, StringTable2.GetString(1901574645));
				}
			}
			writer.WriteEndElement();
		}
	}
}
