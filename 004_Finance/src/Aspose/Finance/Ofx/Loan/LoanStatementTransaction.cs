using System;
using Aspose.Finance.Ofx;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Loan
{	
	/// <summary>
    /// This class represents one loan transaction.
    /// </summary>

	public class LoanStatementTransaction
	{

		private LoanTransactionEnum _LoanTransactionType;

		private string _PostedDate;
	
		private string _UserDate;
	
		private string _TransactionAmount;

		private LoanTransactionAmount _LoanTransactionAmount;

		private string _FITransactionId;

		private string	_CorrectFITransactionId;

		/// <summary>
		/// A corrective action needs its own flag because the enum always has some value, even when
		/// none was given.
		/// </summary>
		private CorrectiveActionEnum	_CorrectiveAction;

		private bool _CorrectiveActionSpecified=false;

		private string	_ServerTransactionId;

		private string	_CheckNumber;

		private string	_ReferenceNumber;

		private string	_Name;

		private string	_ExtendedName;

		private AbstractAccount	_AccountTo;

		private string	_Memo;

		private List<ImageData> _ImageDatas;

		private Currency	_Currency;

		private Currency	_OriginCurrency;


		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanStatementTransaction() 
		{}

		
		/// <summary>
		/// Child elements are matched by name in any order; a later duplicate replaces an earlier
		/// value, except image data, which is collected.
		/// </summary>
		internal LoanStatementTransaction(XmlNode aNode)
		{
			
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901564453)))
				{
					// The transaction type is parsed with Enum.Parse, so text outside
					// LoanTransactionEnum throws and ends the read.
					_LoanTransactionType = (LoanTransactionEnum)System.Enum.Parse(typeof(LoanTransactionEnum), node.InnerText);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578502)))
				{
					_PostedDate = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578995)))
				{					
					_UserDate = node.InnerText;
				}	
				if(node.LocalName.Equals(StringTable2.fmp(1901579006)))
				{					
					_TransactionAmount = node.InnerText;
				}	
				if(node.LocalName.Equals(StringTable2.fmp(1901564879)))
				{
					_LoanTransactionAmount = new LoanTransactionAmount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578937)))
				{					
					_FITransactionId = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564375)))
				{					
					_CorrectFITransactionId = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564360)))
				{
					_CorrectiveAction = (CorrectiveActionEnum)System.Enum.Parse(typeof(CorrectiveActionEnum), node.InnerText);
					_CorrectiveActionSpecified=true;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578589)))
				{					
					_ServerTransactionId = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578946)))
				{					
					_CheckNumber = node.InnerText;
				}	
				if(node.LocalName.Equals(StringTable2.fmp(1901585530)))
				{					
					_ReferenceNumber = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901579458)))
				{					
					_Name = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901564412)))
				{					
					_ExtendedName = node.InnerText;
				}
				// Either account element fills the same target, so whichever of the two comes last
				// wins.
				if(node.LocalName.Equals(StringTable2.fmp(1901564397)))
				{
					_AccountTo = new LoanAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589373)))
				{
					_AccountTo = new BankAccount(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589158)))
				{					
					_Memo = node.InnerText;
				}												
				if (node.LocalName.Equals(StringTable2.fmp(1901578680)))
				{
					// Uses the property so the list is created lazily before the first image is
					// added.
					ImageDatas.Add(new ImageData(node));
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901579243)))
				{
					_Currency = new Currency(node);
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901578664)))
				{
					_OriginCurrency = new Currency(node);
				}
			}
		}
		

		/// <summary>
        /// Gets and sets the type of your loan transaction.
        /// </summary>
		public LoanTransactionEnum LoanTransactionType
		{
			get { return _LoanTransactionType; }
			set { _LoanTransactionType = value; }
		}

		/// <summary>
        /// Gets and sets posted date of the transaction.
        /// </summary>
		public string PostedDate
		{
			get { return _PostedDate; }
			set { _PostedDate = value; }
		}

		/// <summary>
        /// Gets and sets the date that the client created the transaction.
        /// </summary>
		public string UserDate
		{
			get { return _UserDate; }
			set { _UserDate = value; }
		}

		/// <summary>
        /// Gets and sets the amount of the transaction.
        /// </summary>		
		public string TransactionAmount
		{
			get { return _TransactionAmount; }
			set { _TransactionAmount = value; }
		}	

		/// <summary>
        /// Gets and sets the details for loan transaction amount.
        /// </summary>
		public LoanTransactionAmount LoanTransactionAmount
		{
			get { return _LoanTransactionAmount; }
			set { _LoanTransactionAmount = value; }
		}		
		
		/// <summary>
        /// Gets and sets the financial institution identifier, which is assigned by the Financial Institution 
		/// and is immutable, for the transaction.
        /// </summary>
		public string FITransactionId
		{
			get { return _FITransactionId; }
			set { _FITransactionId = value; }
		}

		/// <summary>
        /// Gets and sets the value of FITID that appears in a previously processed request against which
		/// this transaction is a corrective action.
        /// </summary>
		public string CorrectFITransactionId
		{
			get { return _CorrectFITransactionId; }
			set { _CorrectFITransactionId = value; }
		}

		/// <summary>
        /// Gets and sets the type of corrective action, which is required only when the value for CorrectFITransactionId 
		/// is present.
        /// </summary>
		public CorrectiveActionEnum CorrectiveAction
		{
			get { return _CorrectiveAction; }
			// Any assignment marks the action as specified so that it will be written.
			set 
			{ 
				_CorrectiveAction = value;
				_CorrectiveActionSpecified=true;
			}
		}

		/// <summary>
        /// Gets and sets the server identifier for the transaction.
        /// </summary>
		public string ServerTransactionId
		{
			get { return _ServerTransactionId; }
			set { _ServerTransactionId = value; }
		}

		/// <summary>
        /// Gets and sets the number of the paper check for the transaction.
        /// </summary>
		public string CheckNumber
		{
			get { return _CheckNumber; }
			set { _CheckNumber = value; }
		}

		/// <summary>
        /// Gets and sets the number specified to uniquely reference the transaction, across any
		/// system or institution.
        /// </summary>
		public string ReferenceNumber
		{
			get { return _ReferenceNumber; }
			set { _ReferenceNumber = value; }
		}

		/// <summary>
        /// Gets and sets the payee name associated with the transaction.
        /// </summary>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
        /// Gets and sets the extended name or description of the payee.
        /// It shall be interpreted as the pre-parsed description from the FI.
        /// This name shall conform to memorized naming conventions.
        /// </summary>
		public string ExtendedName
		{
			get { return _ExtendedName; }
			set { _ExtendedName = value; }
		}

		/// <summary>
        /// Gets and sets the account to which the application creates the transfer.
        /// </summary>
		public AbstractAccount AccountTo
		{
			get { return _AccountTo; }
			set { _AccountTo = value; }
		}

		/// <summary>
        /// Gets and sets the additional transaction information. This is optional.
        /// </summary>
		public string Memo
		{
			get { return _Memo; }
			set { _Memo = value; }
		}

		/// <summary>
        /// Gets and sets a collection of image data. This is optional.
        /// </summary>	
		public List<ImageData> ImageDatas
		{
			get
			{
				if(_ImageDatas==null)
				{
					_ImageDatas = new List<ImageData>();
				}
				return _ImageDatas; 	
			}
			set { _ImageDatas = value; }
		}

		/// <summary>
        /// Gets and sets the currency of the transaction amount.
        /// </summary>
		public Currency Currency
		{
			get { return _Currency; }
			set { _Currency = value; }
		}

		/// <summary>
        /// Gets and sets  the original currency of the transaction amount.
        /// </summary>
		public Currency OriginCurrency
		{
			get { return _OriginCurrency; }
			set { _OriginCurrency = value; }
		}


		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			// The transaction type is always written; when it was never set, the enum's default
			// value is written.
			writer.WriteElementString(StringTable2.fmp(1901564453), System.Enum.GetName(typeof(LoanTransactionEnum), _LoanTransactionType));
			if(_PostedDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901578502), _PostedDate);
			}
			if(_UserDate!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901578995), _UserDate);
			}
			if(_TransactionAmount!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901579006), _TransactionAmount);
			}
			if(_LoanTransactionAmount!=null)
			{				
				_LoanTransactionAmount.SerializeTransaction(writer, StringTable2.fmp(1901564879));
			}
			if(_FITransactionId!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901578937), _FITransactionId);
			}
			if(_CorrectFITransactionId!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564375), _CorrectFITransactionId);
			}
			// The corrective action is written only when it was read or assigned, never from the
			// enum's default value alone.
			if(_CorrectiveActionSpecified)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564360), System.Enum.GetName(typeof(CorrectiveActionEnum), _CorrectiveAction));
			}
			if(_ServerTransactionId!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901578589), _ServerTransactionId);
			}						
			if(_CheckNumber!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901578946), _CheckNumber);
			}
			if(_ReferenceNumber!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901585530), _ReferenceNumber);
			}
			if(_Name!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901579458), _Name);
			}
			if(_ExtendedName!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564412), _ExtendedName);
			}
			// Only LoanAccount and BankAccount have a known element; any other AbstractAccount
			// subtype is silently not written.
			if(_AccountTo!=null)
			{
				if(_AccountTo is(LoanAccount))
				{
					(_AccountTo as LoanAccount).WriteXml(writer, StringTable2.fmp(1901564397));
				}
				else if(_AccountTo is(BankAccount))
				{
					(_AccountTo as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901589373));
				}
			}
			if(_Memo!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901589158), _Memo);
			}	 		
			// An empty image list writes nothing, the same as a null one.
			if (_ImageDatas != null && _ImageDatas.Count > 0)
			{
				foreach(ImageData item in _ImageDatas)
				{
					item.WriteElement(writer, StringTable2.fmp(1901578680));
				}
			}
			if (_Currency != null)
			{
				_Currency.WriteCurrencyXml(writer, StringTable2.fmp(1901579243));
			}
			if (_OriginCurrency != null)
			{
				_OriginCurrency.WriteCurrencyXml(writer, StringTable2.fmp(1901578664));
			}
			writer.WriteEndElement();
		}	
	}
}
