using System;

using System.Xml;

namespace Aspose.Finance.Ofx
{
    /// <summary> <p>Class for CreditLineInfoType complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditLineInfoType"> &lt;complexContent> &lt;restriction
    /// base="{http://www.w3.org/2001/XMLSchema}anyType"> &lt;sequence> &lt;element name="CreditLimit" type="{http://ofx.net/types/2003/04}Amount"
    /// minOccurs="0"/> &lt;element name="PaymentDueDate" type="{http://ofx.net/types/2003/04}Date" minOccurs="0"/> &lt;element name="MinPaymentDue"
    /// type="{http://ofx.net/types/2003/04}Amount" minOccurs="0"/> &lt;element name="InterestAmount" type="{http://ofx.net/types/2003/04}Amount"
    /// minOccurs="0"/> &lt;element name="PastDueAmount" type="{http://ofx.net/types/2003/04}Amount" minOccurs="0"/> &lt;element name="LateFeeAmount"
    /// type="{http://ofx.net/types/2003/04}Amount" minOccurs="0"/> &lt;element name="AutoPay" type="{http://ofx.net/types/2003/04}Boolean" minOccurs="0"/>
    /// &lt;element name="LastPmtInfo" type="{http://ofx.net/types/2003/04}LastPmtInfoType" minOccurs="0"/> &lt;element name="LoanDetail"
    /// type="{http://ofx.net/types/2003/04}LoanDetailType" minOccurs="0"/> &lt;/sequence> &lt;/restriction> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditLineInfoType
    {
        private string mCreditLimit;
        
        private string mPaymentDueDate;
        
        private string mMinPaymentDue;
        
        private string mInterestAmount;
        
        private string mPastDueAmount;
        
        private string mLateFeeAmount;
        
        private bool mAutoPay;
        
        private bool mAutoPaySpecified = false;
        
        private LastPmtInfoType mLastPmtInfo;
        
        private LoanDetailType mLoanDetail;
        
        public CreditLineInfoType()
        {
        }
        /// <summary>
        /// The amounts and the due date are kept as the raw strings from the document, with no
        /// parsing, so any format is kept unchanged. AutoPay records whether it was present, so an
        /// absent flag is not written back as false.
        /// </summary>
        internal CreditLineInfoType(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("CreditLimit"))
            {
                mCreditLimit = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("PaymentDueDate"))
            {
                mPaymentDueDate = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("MinPaymentDue"))
            {
                mMinPaymentDue = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("InterestAmount"))
            {
                mInterestAmount = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("PastDueAmount"))
            {
                mPastDueAmount = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("LateFeeAmount"))
            {
                mLateFeeAmount = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("AutoPay"))
            {
                mAutoPay = InvariantFormatter.ParseBoolean(childNode.InnerText);
                mAutoPaySpecified = true;
            }
            else if (childNode.LocalName.Equals("LastPmtInfo"))
            {
                mLastPmtInfo = new LastPmtInfoType(childNode);
            }
            else if (childNode.LocalName.Equals("LoanDetail"))
            {
                mLoanDetail = new LoanDetailType(childNode);
            }
        }
    }

        /// <summary> Gets or sets the value of the creditLimit property.
        /// </summary>
        public string CreditLimit
        {
            get
            {
                return this.mCreditLimit;
            }
            set
            {
                
                this.mCreditLimit = value;
            }
        }
        
        /// <summary> Gets or sets the value of the paymentDueDate property.
        /// </summary>
        public string PaymentDueDate
        {
            get
            {
                return this.mPaymentDueDate;
            }
            set
            {
                
                this.mPaymentDueDate = value;
            }
        }
        
        /// <summary> Gets or sets the value of the minPaymentDue property.
        /// </summary>
        public string MinPaymentDue
        {
            get
            {
                return this.mMinPaymentDue;
            }
            set
            {
                
                this.mMinPaymentDue = value;
            }
        }
        
        /// <summary> Gets or sets the value of the interestAmount property.
        /// </summary>
        public string InterestAmount
        {
            get
            {
                return this.mInterestAmount;
            }
            set
            {
                
                this.mInterestAmount = value;
            }
        }
        
        /// <summary> Gets or sets the value of the pastDueAmount property.
        /// </summary>
        public string PastDueAmount
        {
            get
            {
                return this.mPastDueAmount;
            }
            set
            {
                
                this.mPastDueAmount = value;
            }
        }
        
        /// <summary> Gets or sets the value of the lateFeeAmount property.
        /// </summary>
        public string LateFeeAmount
        {
            get
            {
                return this.mLateFeeAmount;
            }
            set
            {
                
                this.mLateFeeAmount = value;
            }
        }
        
        /// <summary> Gets or sets the value of the autoPay property.
        /// </summary>
        public bool AutoPay
        {
            get
            {
                return this.mAutoPay;
            }
            set
            {
                
                this.mAutoPay = value;
            // Assigning any value marks AutoPay as specified, so it is written from then on.
            this.mAutoPaySpecified = true;    
            }
        }
        
        /// <summary> Gets or sets the value of the lastPmtInfo property.
        /// </summary>
        public LastPmtInfoType LastPmtInfo
        {
            get
            {
                return this.mLastPmtInfo;
            }
            set
            {
                
                this.mLastPmtInfo = value;
            }
        }
        
        /// <summary> Gets or sets the value of the loanDetail property.
        /// </summary>
        public LoanDetailType LoanDetail
        {
            get
            {
                return this.mLoanDetail;
            }
            set
            {
                
                this.mLoanDetail = value;
            }
        }
        
    /// <summary>
    /// Every child is optional. The string members are written only when not null, an empty string
    /// gives an empty element, and AutoPay is written only when specified. The order follows the
    /// schema sequence.
    /// </summary>
    internal void WriteCreditLineXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        if (mCreditLimit != null)
        {
            xmlWriter.WriteElementString("CreditLimit", mCreditLimit);
        }
        if (mPaymentDueDate != null)
        {
            xmlWriter.WriteElementString("PaymentDueDate", mPaymentDueDate);
        }
        if (mMinPaymentDue != null)
        {
            xmlWriter.WriteElementString("MinPaymentDue", mMinPaymentDue);
        }
        if (mInterestAmount != null)
        {
            xmlWriter.WriteElementString("InterestAmount", mInterestAmount);
        }
        if (mPastDueAmount != null)
        {
            xmlWriter.WriteElementString("PastDueAmount", mPastDueAmount);
        }
        if (mLateFeeAmount != null)
        {
            xmlWriter.WriteElementString("LateFeeAmount", mLateFeeAmount);
        }
        if (mAutoPaySpecified)
        {
            xmlWriter.WriteElementString("AutoPay", InvariantFormatter.ToInvariantString(mAutoPay));
        }
        
        //save mLastPmtInfo
        if (mLastPmtInfo != null)
        {
            mLastPmtInfo.WriteXml(xmlWriter, "LastPmtInfo");
        }
        
        //save mLoanDetail
        if (mLoanDetail != null)
        {
            mLoanDetail.SerializeDetail(xmlWriter, "LoanDetail");
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
