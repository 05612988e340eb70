using System;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
    /// This class represents one loan account.
    /// </summary>

	public class LoanAccount : AbstractAccount
	{
				
		private string _LoanAccountId;

		private LoanAccountEnum	_LoanAccountType;


		/// <summary>
        /// Default constructor.    
        /// </summary>
        /// <returns>
        /// Not applicable.
        /// </returns>	
                     
		public LoanAccount() 
		{}

		
		internal LoanAccount(XmlNode aNode)
		{
			foreach(XmlNode node in aNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901564240)))
				{
					_LoanAccountId = node.InnerText;
				}
				if(node.LocalName.Equals(StringTable2.fmp(1901589935)))
				{					
					// The account type must be a LoanAccountEnum name, or Enum.Parse throws.
					_LoanAccountType = (LoanAccountEnum)System.Enum.Parse(typeof(LoanAccountEnum), node.InnerText);
				}
			}
		}
		

		/// <summary>
        /// Gets and sets your loan account number.
        /// </summary>
		public string LoanAccountId
		{
			get { return _LoanAccountId; }
			set { _LoanAccountId = value; }
		}

		/// <summary>
        /// Gets and sets the specified type of the loan account.
        /// </summary>
		public LoanAccountEnum LoanAccountType
		{
			get { return _LoanAccountType; }
			set { _LoanAccountType = value; }
		}		

		
		/// <summary>
		/// The id is optional, but the account type is always written, falling back to the enum
		/// default when unset.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, string name)
		{
			writer.WriteStartElement(name);
			if(_LoanAccountId!=null)
			{				
				writer.WriteElementString(StringTable2.fmp(1901564240), _LoanAccountId);
			}			
			writer.WriteElementString(StringTable2.fmp(1901589935), System.Enum.GetName(typeof(LoanAccountEnum), _LoanAccountType));
			writer.WriteEndElement();
		}		
	}
}
