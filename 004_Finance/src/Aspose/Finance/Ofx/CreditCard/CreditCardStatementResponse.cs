using System;
using System.Collections.Generic;

using System.Xml;

namespace Aspose.Finance.Ofx.CreditCard
{
    /// <summary> <p>Class for CreditCardStatementResponse complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardStatementResponse"> &lt;complexContent> &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType">
    /// &lt;sequence> &lt;element name="Currency" type="{http://ofx.net/types/2003/04}Currency"/> &lt;element name="CreditCardAccountFrom"
    /// type="{http://ofx.net/types/2003/04}CreditCardAccount"/> &lt;element name="BankTransactionList"
    /// type="{http://ofx.net/types/2003/04}BankTransactionList" minOccurs="0"/> &lt;element name="PendingTransactionList"
    /// type="{http://ofx.net/types/2003/04}PendingTransactionList" minOccurs="0"/> &lt;element name="LedgerBalance"
    /// type="{http://ofx.net/types/2003/04}LedgerBalance" minOccurs="0"/> &lt;element name="AvailableBalance"
    /// type="{http://ofx.net/types/2003/04}AvailableBalance" minOccurs="0"/> &lt;element name="CashAdvanceBalanceAmount" type="{http://ofx.net/types/2003/04}Amount"
    /// minOccurs="0"/> &lt;element name="InterestRatePurchases" type="{http://ofx.net/types/2003/04}Rate" minOccurs="0"/> &lt;element name="InterestRateCash"
    /// type="{http://ofx.net/types/2003/04}Rate" minOccurs="0"/> &lt;element name="InterestRateTransfer" type="{http://ofx.net/types/2003/04}Rate"
    /// minOccurs="0"/> &lt;element name="RewardInfo" type="{http://ofx.net/types/2003/04}RewardInfoType" maxOccurs="unbounded" minOccurs="0"/> &lt;element
    /// name="BalanceList" maxOccurs="unbounded" minOccurs="0"> &lt;complexType> &lt;complexContent> &lt;restriction
    /// base="{http://www.w3.org/2001/XMLSchema}anyType"> &lt;sequence> &lt;element name="Balance" type="{http://ofx.net/types/2003/04}Balance"
    /// maxOccurs="unbounded"/> &lt;/sequence> &lt;/restriction> &lt;/complexContent> &lt;/complexType> &lt;/element> &lt;element
    /// name="MarketingInfo" minOccurs="0"> &lt;complexType> &lt;simpleContent> &lt;extension base="&lt;http://www.w3.org/2001/XMLSchema>string">
    /// &lt;/extension> &lt;/simpleContent> &lt;/complexType> &lt;/element> &lt;/sequence> &lt;/restriction> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditCardStatementResponse
    {
        /// <summary>
        /// Starts as USD, so a statement read without a Currency element, or built in code, still
        /// writes USD.
        /// </summary>
        private CurrencyEnum mCurrency = CurrencyEnum.USD;
        
        private CreditCardAccount mCreditCardAccountFrom;
        
        private BankTransactionList mBankTransactionList;
        
        private PendingTransactionList mPendingTransactionList;
        
        private LedgerBalance mLedgerBalance;
        
        private AvailableBalance mAvailableBalance;
        
        private string mCashAdvanceBalanceAmount;
        
        private string mInterestRatePurchases;
        
        private string mInterestRateCash;
        
        private string mInterestRateTransfer;
        
        private RewardInfoType mRewardInfo;
        
        private List<Aspose.Finance.Ofx.Balance> mBalanceList;
        
        private string mMarketingInformation;
        
        public CreditCardStatementResponse()
        {
        }
        /// <summary>
        /// Matches children by local name. Currency is parsed with Enum.Parse, which is
        /// case-sensitive and throws on an unknown code, so a bad value aborts the whole read. The
        /// amount and rate fields are kept as raw strings and not parsed. Only the last RewardInfo
        /// is kept. Every BalanceList element adds to a single list, so several lists merge into
        /// one, in document order.
        /// </summary>
        internal CreditCardStatementResponse(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("Currency"))
            {
                mCurrency = (CurrencyEnum)Enum.Parse(typeof (CurrencyEnum), childNode.InnerText);
            }
            else if (childNode.LocalName.Equals("CreditCardAccountFrom"))
            {
                mCreditCardAccountFrom = new CreditCardAccount(childNode);
            }
            else if (childNode.LocalName.Equals("BankTransactionList"))
            {
                mBankTransactionList = new BankTransactionList(childNode);
            }
            else if (childNode.LocalName.Equals("PendingTransactionList"))
            {
                mPendingTransactionList = new PendingTransactionList(childNode);
            }
            else if (childNode.LocalName.Equals("LedgerBalance"))
            {
                mLedgerBalance = new LedgerBalance(childNode);
            }
            else if (childNode.LocalName.Equals("AvailableBalance"))
            {
                mAvailableBalance = new AvailableBalance(childNode);
            }
            else if (childNode.LocalName.Equals("CashAdvanceBalanceAmount"))
            {
                mCashAdvanceBalanceAmount = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("InterestRatePurchases"))
            {
                mInterestRatePurchases = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("InterestRateCash"))
            {
                mInterestRateCash = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("InterestRateTransfer"))
            {
                mInterestRateTransfer = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("RewardInfo"))
            {
                mRewardInfo = new RewardInfoType(childNode);
            }
            else if (childNode.LocalName.Equals("BalanceList"))
            {
                // The list is created only when a BalanceList element appears, so a null list
                // means no element was present, while an empty list means the element held no
                // Balance children.
                if (mBalanceList == null)
                {
                    mBalanceList = new List<Aspose.Finance.Ofx.Balance>();
                }
                foreach (XmlNode balanceNode in childNode.ChildNodes)
                {
                    // Children of the list other than Balance, such as whitespace or comments, are
                    // skipped.
                    if (balanceNode.LocalName.Equals("Balance"))
                    {
                        mBalanceList.Add(new Balance(balanceNode));
                    }
                }
            }
            else if (childNode.LocalName.Equals("MarketingInfo") || childNode.LocalName.Equals("MarketingInformation"))
            {
                mMarketingInformation = childNode.InnerText;
            }
        }
    }
        
        /// <summary> Gets or sets the value of the currency property.
        /// </summary>
        public CurrencyEnum Currency
        {
            get
            {
                return this.mCurrency;
            }
            set
            {
                
                this.mCurrency = value;
            }
        }
        
        /// <summary> Gets or sets the value of the creditCardAccountFrom property.
        /// </summary>
        public CreditCardAccount CreditCardAccountFrom
        {
            get
            {
                return this.mCreditCardAccountFrom;
            }
            set
            {
                
                this.mCreditCardAccountFrom = value;
            }
        }
        
        /// <summary> Gets or sets the value of the bankTransactionList property.
        /// </summary>
        public BankTransactionList BankTransactionList
        {
            get
            {
                return this.mBankTransactionList;
            }
            set
            {
                
                this.mBankTransactionList = value;
            }
        }
        
        /// <summary> Gets or sets the value of the pendingTransactionList property.
        /// </summary>
        public PendingTransactionList PendingTransactionList
        {
            get
            {
                return this.mPendingTransactionList;
            }
            set
            {
                
                this.mPendingTransactionList = value;
            }
        }
        
        /// <summary> Gets or sets the value of the ledgerBalance property.
        /// </summary>
        public LedgerBalance LedgerBalance
        {
            get
            {
                return this.mLedgerBalance;
            }
            set
            {
                
                this.mLedgerBalance = value;
            }
        }
        
        /// <summary> Gets or sets the value of the availableBalance property.
        /// </summary>
        public AvailableBalance AvailableBalance
        {
            get
            {
                return this.mAvailableBalance;
            }
            set
            {
                
                this.mAvailableBalance = value;
            }
        }
        
        /// <summary> Gets or sets the value of the cashAdvanceBalanceAmount property.
        /// </summary>
        public string CashAdvanceBalanceAmount
        {
            get
            {
                return this.mCashAdvanceBalanceAmount;
            }
            set
            {
                
                this.mCashAdvanceBalanceAmount = value;
            }
        }
        
        /// <summary> Gets or sets the value of the interestRatePurchases property.
        /// </summary>
        public string InterestRatePurchases
        {
            get
            {
                return this.mInterestRatePurchases;
            }
            set
            {
                
                this.mInterestRatePurchases = value;
            }
        }
        
        /// <summary> Gets or sets the value of the interestRateCash property.
        /// </summary>
        public string InterestRateCash
        {
            get
            {
                return this.mInterestRateCash;
            }
            set
            {
                
                this.mInterestRateCash = value;
            }
        }
        
        /// <summary> Gets or sets the value of the interestRateTransfer property.
        /// </summary>
        public string InterestRateTransfer
        {
            get
            {
                return this.mInterestRateTransfer;
            }
            set
            {
                
                this.mInterestRateTransfer = value;
            }
        }
        
        /// <summary> Gets or sets the value of the rewardInfo property.
        /// </summary>
        public RewardInfoType RewardInfo
        {
            get
            {
                return this.mRewardInfo;
            }
            set
            {
                
                this.mRewardInfo = value;
            }
        }
        /// <summary> Gets or sets the value of the balanceList property.
        /// </summary>
        public List<Aspose.Finance.Ofx.Balance> BalanceList
        {
            get
            {
                return this.mBalanceList;
            }
            set
            {
                this.mBalanceList = value;
            }
        }
        
        /// <summary> Gets or sets the value of the marketingInfo property.
        /// </summary>
        public string MarketingInformation
        {
            get
            {
                return mMarketingInformation;
            }
            set
            {
                this.mMarketingInformation = value;
            }
        }

    /// <summary>
    /// Writes children in schema order. Currency is always written. The other members are written
    /// only when they are not null, and an empty string still produces an empty element.
    /// </summary>
    internal void WriteResponseXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        
        //save mCurrency
        xmlWriter.WriteElementString("Currency", Enum.GetName(typeof (CurrencyEnum), mCurrency));
        
        //save mCreditCardAccountFrom
        if (mCreditCardAccountFrom != null)
        {
            mCreditCardAccountFrom.save(xmlWriter, "CreditCardAccountFrom");
        }
        
        //save mBankTransactionList
        if (mBankTransactionList != null)
        {
            mBankTransactionList.WriteTransactionList(xmlWriter, "BankTransactionList");
        }
        
        //save mPendingTransactionList
        if (mPendingTransactionList != null)
        {
            mPendingTransactionList.WriteXml(xmlWriter, "PendingTransactionList");
        }
        
        //save mLedgerBalance
        if (mLedgerBalance != null)
        {
            mLedgerBalance.WriteXml(xmlWriter, "LedgerBalance");
        }
        
        //save mAvailableBalance
        if (mAvailableBalance != null)
        {
            mAvailableBalance.WriteAvailableBalance(xmlWriter, "AvailableBalance");
        }
        if (mCashAdvanceBalanceAmount != null)
        {
            xmlWriter.WriteElementString("CashAdvanceBalanceAmount", mCashAdvanceBalanceAmount);
        }
        if (mInterestRatePurchases != null)
        {
            xmlWriter.WriteElementString("InterestRatePurchases", mInterestRatePurchases);
        }
        if (mInterestRateCash != null)
        {
            xmlWriter.WriteElementString("InterestRateCash", mInterestRateCash);
        }
        if (mInterestRateTransfer != null)
        {
            xmlWriter.WriteElementString("InterestRateTransfer", mInterestRateTransfer);
        }
        
        //save mRewardInfo
        if (mRewardInfo != null)
        {
            mRewardInfo.WriteRewardInfo(xmlWriter, "RewardInfo");
        }
        
        // An empty list writes no BalanceList element, so if the result is read back, the property
        // becomes null instead of an empty list.
        if (mBalanceList != null && mBalanceList.Count > 0)
        {
            xmlWriter.WriteStartElement("BalanceList");
            foreach (Balance curBalance in mBalanceList)
            {
                curBalance.WriteBalance(xmlWriter, "Balance");
            }
            xmlWriter.WriteEndElement();
        }
        
        if (mMarketingInformation != null)
        {
            xmlWriter.WriteElementString("MarketingInfo", mMarketingInformation);
        }
        xmlWriter.WriteEndElement();
    }
    }
}
