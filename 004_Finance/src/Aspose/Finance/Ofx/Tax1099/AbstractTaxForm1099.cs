using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> Abstract TaxForm (1099). Common for all types of Form </summary>
	public abstract class AbstractTaxForm1099
	{
		/// <summary> Index of this form on the statement Required </summary>
		private string _serverId;

		/// <summary> Tax year for information on form Required </summary>
		private string _taxYear;

		/// <summary> Void flag Required </summary>
		private bool _void;

		/// <summary>
		/// Records whether Void was ever read or assigned, because false alone cannot tell "not
		/// given" from "explicitly false".
		/// </summary>
		private bool _voidSet;

		/// <summary> Correct flag Required </summary>
		private bool _corrected;

		private bool _correctedSet;

		/// <summary>Constructor
		/// </summary>
		internal AbstractTaxForm1099()
		{
		}

		/// <summary>
		/// Children are matched by local name, so a namespace prefix does not matter; unknown
		/// children are skipped, and a repeated element overwrites the earlier value.
		/// </summary>
		internal AbstractTaxForm1099(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901578589)))
				{
					_serverId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901572658)))
				{
					_taxYear = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901572640)))
				{
					// A value that ParseBoolean cannot read throws here and aborts the whole form.
					_void = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_voidSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901572653)))
				{
					_corrected = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_correctedSet = true;
				}
			}
		}

		/// <summary>Transfer ServerId </summary>
		public string ServerId
		{
			get { return _serverId; }
			set { _serverId = value; }
		}

		/// <summary>Transfer TaxYear </summary>
		public string TaxYear
		{
			get { return _taxYear; }
			set { _taxYear = value; }
		}

		/// <summary>Transfer Void </summary>
		public bool Void
		{
			get { return _void; }
			// Assigning any value, including false, marks the flag as given so that it is written
			// out.
			set
			{
				_void = value;
				_voidSet = true;
			}
		}

		/// <summary>Transfer Corrected </summary>
		public bool Corrected
		{
			get { return _corrected; }
			set
			{
				_corrected = value;
				_correctedSet = true;
			}
		}

		/// <summary>
		/// Writes only the child elements; the caller opens and closes the enclosing form element.
		/// Null strings and never-set flags are left out.
		/// </summary>
		internal void WriteCommonElements(XmlTextWriter journalNumber)
		{
			if (_serverId != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901578589), _serverId);
			}
			if (_taxYear != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901572658), _taxYear);
			}
			// An unset Void is omitted, while an explicit false is still written.
			if (_voidSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901572640), InvariantFormatter.ToInvariantString(_void));
			}
			if (_correctedSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901572653), InvariantFormatter.ToInvariantString(_corrected));
			}
		}
	}
}
