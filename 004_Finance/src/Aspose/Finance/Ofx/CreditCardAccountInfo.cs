using System;

using System.Xml;

namespace Aspose.Finance.Ofx
{
    /// <summary> <p>Class for CreditCardAccountInfo complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardAccountInfo"> &lt;complexContent> &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType">
    /// &lt;sequence> &lt;element name="CreditCardAccountFrom" type="{http://ofx.net/types/2003/04}CreditCardAccount"/> &lt;element
    /// name="SupportTransactionDetailDownload" type="{http://ofx.net/types/2003/04}Boolean"/> &lt;element name="TransferSource"
    /// type="{http://ofx.net/types/2003/04}Boolean"/> &lt;element name="TransferDestination" type="{http://ofx.net/types/2003/04}Boolean"/> &lt;element
    /// name="AccountClassification" type="{http://ofx.net/types/2003/04}AccountClassificationEnum" minOccurs="0"/> &lt;element name="ServiceStatus"
    /// type="{http://ofx.net/types/2003/04}ServiceStatusEnum"/> &lt;/sequence> &lt;/restriction> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    public class CreditCardAccountInfo : AbstractAccountInfo
    {
        private CreditCardAccount mCreditCardAccountFrom;
        
        private bool mSupportTransactionDetailDownload;
        
        private bool mTransferSource;
        
        private bool mTransferDestination;
        
        private AccountClassificationEnum mAccountClassification;
        
        private bool mAccountClassificationSpecified = false;
        
        private ServiceStatusEnum mServiceStatus;
        
        public CreditCardAccountInfo()
        {
        }
        /// <summary>
        /// The three booleans and ServiceStatus hold no specified flag, so if their elements are
        /// absent they keep their defaults and are still written later. Only AccountClassification
        /// tracks whether it was present. Enum.Parse throws on unknown or wrongly cased text.
        /// </summary>
        internal CreditCardAccountInfo(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("CreditCardAccountFrom"))
            {
                mCreditCardAccountFrom = new CreditCardAccount(childNode);
            }
            else if (childNode.LocalName.Equals("SupportTransactionDetailDownload"))
            {
                mSupportTransactionDetailDownload = InvariantFormatter.ParseBoolean(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals("TransferSource"))
            {
                mTransferSource = InvariantFormatter.ParseBoolean(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals("TransferDestination"))
            {
                mTransferDestination = InvariantFormatter.ParseBoolean(childNode.InnerText);
            }
            else if (childNode.LocalName.Equals("AccountClassification"))
            {
                mAccountClassification = (AccountClassificationEnum)Enum.Parse(typeof (AccountClassificationEnum), childNode.InnerText);
                mAccountClassificationSpecified = true;
            }
            else if (childNode.LocalName.Equals("ServiceStatus"))
            {
                mServiceStatus = (ServiceStatusEnum)Enum.Parse(typeof (ServiceStatusEnum), childNode.InnerText);
            }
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
        
        /// <summary> Gets or sets the value of the supportTransactionDetailDownload property.
        /// </summary>
        public bool SupportTransactionDetailDownload
        {
            get
            {
                return this.mSupportTransactionDetailDownload;
            }
            set
            {
                
                this.mSupportTransactionDetailDownload = value;
            }
        }
        
        /// <summary> Gets or sets the value of the transferSource property.
        /// </summary>
        public bool TransferSource
        {
            get
            {
                return this.mTransferSource;
            }
            set
            {
                
                this.mTransferSource = value;
            }
        }
        
        /// <summary> Gets or sets the value of the transferDestination property.
        /// </summary>
        public bool TransferDestination
        {
            get
            {
                return this.mTransferDestination;
            }
            set
            {
                
                this.mTransferDestination = value;
            }
        }
        
        /// <summary> Gets or sets the value of the accountClassification property.
        /// </summary>
        public AccountClassificationEnum AccountClassification
        {
            get
            {
                return this.mAccountClassification;
            }
            set
            {
                
                this.mAccountClassification = value;
            // Any assignment marks the classification for output, even the enum's default value.
            this.mAccountClassificationSpecified = true;    
            }
        }
        
        /// <summary> Gets or sets the value of the serviceStatus property.
        /// </summary>
        public ServiceStatusEnum ServiceStatus
        {
            get
            {
                return this.mServiceStatus;
            }
            set
            {
                
                this.mServiceStatus = value;
            }
        }
    /// <summary>
    /// SupportTransactionDetailDownload, TransferSource, TransferDestination and ServiceStatus are
    /// always written, since the schema requires them. An unset info therefore writes false and the
    /// enum's default. AccountClassification appears only when it was read or set.
    /// </summary>
    internal void WriteInfoXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        
        //save mCreditCardAccountFrom
        if (mCreditCardAccountFrom != null)
        {
            mCreditCardAccountFrom.save(xmlWriter, "CreditCardAccountFrom");
        }
        
        //save mSupportTransactionDetailDownload
        xmlWriter.WriteElementString("SupportTransactionDetailDownload", InvariantFormatter.ToInvariantString(mSupportTransactionDetailDownload));
        
        //save mTransferSource
        xmlWriter.WriteElementString("TransferSource", InvariantFormatter.ToInvariantString(mTransferSource));
        
        //save mTransferDestination
        xmlWriter.WriteElementString("TransferDestination", InvariantFormatter.ToInvariantString(mTransferDestination));
        if (mAccountClassificationSpecified)
        {
            // Enum.GetName returns null for a value that is not defined, and the element is then
            // written with no content.
            xmlWriter.WriteElementString("AccountClassification", Enum.GetName(typeof (AccountClassificationEnum), mAccountClassification));
        }
        
        //save mServiceStatus
        xmlWriter.WriteElementString("ServiceStatus", Enum.GetName(typeof (ServiceStatusEnum), mServiceStatus));
        
        xmlWriter.WriteEndElement();
    }
    }

}
