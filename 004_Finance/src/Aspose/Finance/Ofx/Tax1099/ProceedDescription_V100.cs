using System;
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> ProceedDescription_V100 </summary>
	public class ProceedDescription_V100
	{
		/// <summary> The Form 8949 coding for the transaction. Optional </summary>
		private string _form8949Code;

		/// <summary> Date acquired (or ACQD if acquired from a decedent one year or less </summary>
		private string _acquiredDate;

		/// <summary> True if acquisition date is semiannual or less often Optional </summary>
		private bool _variousDate;

		/// <summary>
		/// Each bool or enum field has a companion Set flag, because the default value (false or
		/// the first enum member) cannot show whether the element was present.
		/// </summary>
		private bool _variousDateSet;

		/// <summary> Date sold Optional </summary>
		private string _saleDate;

		/// <summary> Stock or security name or asset description Optional </summary>
		private string _securityName;

		/// <summary> Description of sale Optional </summary>
		private string _saleDescription;

		/// <summary> Number of shares Optional </summary>
		private string _numberShares;

		/// <summary> Stock or asset cost basis Optional </summary>
		private string _costBasis;

		/// <summary> Stock or asset actual sales price, net of commissions and transfer fees Optional </summary>
		private string _salesPrice;

		/// <summary> Term of security: long or short Optional </summary>
		private LongShortEnum _longShort;

		private bool _longShortSet;

		/// <summary> True if the Security is sold subject to a substantial diminution of the taxpayer’s risk of loss Optional </summary>
		private bool _washSale;

		private bool _washSaleSet;

		/// <summary> Federal income tax withheld Optional </summary>
		private string _federalTaxWithheld;

		/// <summary> Amount of loss from wash sale Optional </summary>
		private string _washSaleLossDisallowed;

		/// <summary> True if the stock’s basis is not reported to the IRS Optional </summary>
		private bool _noncoveredSecurity;

		private bool _noncoveredSecuritySet;

		/// <summary> True if the stock issuer has declared under Internal Revenue Code section 305 or section 305(c) that Optional </summary>
		private bool _lossNotAllowed;

		private bool _lossNotAllowedSet;

		/// <summary> True if Form 1099-B box 1e is checked and no basis amount is in box 1e Optional </summary>
		private bool _basisNotShown;

		private bool _basisNotShownSet;

		/// <summary> True if box 12 of Form 1099-B is true Optional </summary>
		private bool _form1099BNotReceived;

		private bool _form1099BNotReceivedSet;

		/// <summary> State Code. Optional </summary>
		private string _stateCode;

		/// <summary> State ID Number. Optional </summary>
		private string _stateIdNumber;

		/// <summary> State tax withheld. Optional </summary>
		private string _stateTaxWithheld;

		/// <summary> State Code 2. Optional </summary>
		private string _stateCode2;

		/// <summary> State ID Number 2 Optional </summary>
		private string _stateIdNumber2;

		/// <summary> State tax withheld Optional </summary>
		private string _stateTaxWithheld2;

		/// <summary>Constructor
		/// </summary>
		public ProceedDescription_V100()
		{
		}

		/// <summary>
		/// Matching is by local name only; unknown elements are ignored, and a repeated element
		/// overwrites the earlier one. A bad boolean or enum text throws and aborts the whole
		/// record.
		/// </summary>
		internal ProceedDescription_V100(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574229)))
				{
					_form8949Code = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574214)))
				{
					_acquiredDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574258)))
				{
					_variousDate = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_variousDateSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574270)))
				{
					_saleDate = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901561951)))
				{
					_securityName = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574253)))
				{
					_saleDescription = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574147)))
				{
					_numberShares = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574193)))
				{
					_costBasis = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574177)))
				{
					_salesPrice = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574191)))
				{
					// Enum.Parse is case-sensitive here and also accepts numeric text, so "1" maps
					// to whichever member has that value even if it is not a named member.
					_longShort = (LongShortEnum) Enum.Parse(typeof(LongShortEnum), childNode.InnerText);
					_longShortSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901570015)))
				{
					_washSale = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_washSaleSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569996)))
				{
					_federalTaxWithheld = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901570045)))
				{
					_washSaleLossDisallowed = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569944)))
				{
					_noncoveredSecurity = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_noncoveredSecuritySet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569971)))
				{
					_lossNotAllowed = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_lossNotAllowedSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569958)))
				{
					_basisNotShown = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_basisNotShownSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569882)))
				{
					_form1099BNotReceived = InvariantFormatter.ParseBoolean(childNode.InnerText);
					_form1099BNotReceivedSet = true;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574489)))
				{
					// These three tags are the same as those in AddlStateTaxWheldAggregate, so the
					// first state block uses the same element names there.
					_stateCode = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574473)))
				{
					_stateIdNumber = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574520)))
				{
					_stateTaxWithheld = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569911)))
				{
					_stateCode2 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569894)))
				{
					_stateIdNumber2 = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569816)))
				{
					_stateTaxWithheld2 = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer Form8949Code </summary>
		public string Form8949Code
		{
			get { return _form8949Code; }
			set { _form8949Code = value; }
		}

		/// <summary>Transfer AcquiredDate </summary>
		public string AcquiredDate
		{
			get { return _acquiredDate; }
			set { _acquiredDate = value; }
		}

		/// <summary>Transfer VariousDate </summary>
		public bool VariousDate
		{
			get { return _variousDate; }
			set
			{
				_variousDate = value;
				_variousDateSet = true;
			}
		}

		/// <summary>Transfer SaleDate </summary>
		public string SaleDate
		{
			get { return _saleDate; }
			set { _saleDate = value; }
		}

		/// <summary>Transfer SecurityName </summary>
		public string SecurityName
		{
			get { return _securityName; }
			set { _securityName = value; }
		}

		/// <summary>Transfer SaleDescription </summary>
		public string SaleDescription
		{
			get { return _saleDescription; }
			set { _saleDescription = value; }
		}

		/// <summary>Transfer NumberShares </summary>
		public string NumberShares
		{
			get { return _numberShares; }
			set { _numberShares = value; }
		}

		/// <summary>Transfer CostBasis </summary>
		public string CostBasis
		{
			get { return _costBasis; }
			set { _costBasis = value; }
		}

		/// <summary>Transfer SalesPrice </summary>
		public string SalesPrice
		{
			get { return _salesPrice; }
			set { _salesPrice = value; }
		}

		/// <summary>Transfer LongShort </summary>
		public LongShortEnum LongShort
		{
			get { return _longShort; }
			// Assigning any value, including the default member, marks the term as given so that
			// it is written.
			set
			{
				_longShort = value;
				_longShortSet = true;
			}
		}

		/// <summary>Transfer WashSale </summary>
		public bool WashSale
		{
			get { return _washSale; }
			set
			{
				_washSale = value;
				_washSaleSet = true;
			}
		}

		/// <summary>Transfer FederalTaxWithheld </summary>
		public string FederalTaxWithheld
		{
			get { return _federalTaxWithheld; }
			set { _federalTaxWithheld = value; }
		}

		/// <summary>Transfer WashSaleLossDisallowed </summary>
		public string WashSaleLossDisallowed
		{
			get { return _washSaleLossDisallowed; }
			set { _washSaleLossDisallowed = value; }
		}

		/// <summary>Transfer NoncoveredSecurity </summary>
		public bool NoncoveredSecurity
		{
			get { return _noncoveredSecurity; }
			set
			{
				_noncoveredSecurity = value;
				_noncoveredSecuritySet = true;
			}
		}

		/// <summary>Transfer LossNotAllowed </summary>
		public bool LossNotAllowed
		{
			get { return _lossNotAllowed; }
			set
			{
				_lossNotAllowed = value;
				_lossNotAllowedSet = true;
			}
		}

		/// <summary>Transfer BasisNotShown </summary>
		public bool BasisNotShown
		{
			get { return _basisNotShown; }
			set
			{
				_basisNotShown = value;
				_basisNotShownSet = true;
			}
		}

		/// <summary>Transfer Form1099BNotReceived </summary>
		public bool Form1099BNotReceived
		{
			get { return _form1099BNotReceived; }
			set
			{
				_form1099BNotReceived = value;
				_form1099BNotReceivedSet = true;
			}
		}

		/// <summary>Transfer StateCode </summary>
		public string StateCode
		{
			get { return _stateCode; }
			set { _stateCode = value; }
		}

		/// <summary>Transfer StateIdNumber </summary>
		public string StateIdNumber
		{
			get { return _stateIdNumber; }
			set { _stateIdNumber = value; }
		}

		/// <summary>Transfer StateTaxWithheld </summary>
		public string StateTaxWithheld
		{
			get { return _stateTaxWithheld; }
			set { _stateTaxWithheld = value; }
		}

		/// <summary>Transfer StateCode2 </summary>
		public string StateCode2
		{
			get { return _stateCode2; }
			set { _stateCode2 = value; }
		}

		/// <summary>Transfer StateIdNumber2 </summary>
		public string StateIdNumber2
		{
			get { return _stateIdNumber2; }
			set { _stateIdNumber2 = value; }
		}

		/// <summary>Transfer StateTaxWithheld2 </summary>
		public string StateTaxWithheld2
		{
			get { return _stateTaxWithheld2; }
			set { _stateTaxWithheld2 = value; }
		}

		/// <summary>
		/// The caller supplies the wrapper name. Strings are written when non-null, and flags or
		/// the enum only when set, in the same order as the reader's branches.
		/// </summary>
		internal void WriteProceedDescription(XmlTextWriter journalNumber, string proceedDescriptionV100)
		{
			journalNumber.WriteStartElement(proceedDescriptionV100);
			if (_form8949Code != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574229), _form8949Code);
			}
			if (_acquiredDate != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574214), _acquiredDate);
			}
			// An explicit false is still written, while a flag that was never set is left out
			// entirely.
			if (_variousDateSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574258), InvariantFormatter.ToInvariantString(_variousDate));
			}
			if (_saleDate != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574270), _saleDate);
			}
			if (_securityName != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901561951), _securityName);
			}
			if (_saleDescription != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574253), _saleDescription);
			}
			if (_numberShares != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574147), _numberShares);
			}
			if (_costBasis != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574193), _costBasis);
			}
			if (_salesPrice != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574177), _salesPrice);
			}
			// GetName returns null for a value that is not a defined member; the element is then
			// written with no text.
			if (_longShortSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574191), Enum.GetName(typeof(LongShortEnum), _longShort));
			}
			if (_washSaleSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901570015), InvariantFormatter.ToInvariantString(_washSale));
			}
			if (_federalTaxWithheld != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569996), _federalTaxWithheld);
			}
			if (_washSaleLossDisallowed != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901570045), _washSaleLossDisallowed);
			}
			if (_noncoveredSecuritySet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569944), InvariantFormatter.ToInvariantString(_noncoveredSecurity));
			}
			if (_lossNotAllowedSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569971), InvariantFormatter.ToInvariantString(_lossNotAllowed));
			}
			if (_basisNotShownSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569958), InvariantFormatter.ToInvariantString(_basisNotShown));
			}
			if (_form1099BNotReceivedSet)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569882), InvariantFormatter.ToInvariantString(_form1099BNotReceived));
			}
			if (_stateCode != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574489), _stateCode);
			}
			if (_stateIdNumber != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574473), _stateIdNumber);
			}
			if (_stateTaxWithheld != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574520), _stateTaxWithheld);
			}
			if (_stateCode2 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569911), _stateCode2);
			}
			if (_stateIdNumber2 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569894), _stateIdNumber2);
			}
			if (_stateTaxWithheld2 != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569816), _stateTaxWithheld2);
			}
			journalNumber.WriteEndElement();
		}
	}
}
