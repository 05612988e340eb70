/*
 * Models a debt security: AbstractSecurityInfo handles the SECINFO block shared with other
 * security kinds, and this class holds the debt-specific fields. The internal constructor lets the
 * base pick out SECINFO, then scans the same children for debt element names. It keeps amounts,
 * rates and dates as raw strings and parses the type, class, coupon frequency, call type and asset
 * class into enums. The four optional enums carry Specified flags, so WriteDebtInfo writes them
 * only when read or set; DEBTTYPE has no flag and is always written.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx;
using Aspose.Finance.Ofx.SecuritiesList;

namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Represents a debt "security"... Can include Bills, Notes, or Bonds.
    /// </summary>
	public class DebtInfo : AbstractSecurityInfo
	{
        private string m_ParValue;
        private DebtEnum m_DebtType;
        private DebtClassEnum m_DebtClass;
        /// <summary>
        /// An enum field defaults to its zero value, which cannot be told apart from a real value,
        /// so these flags record whether the element was present or assigned.
        /// </summary>
        private bool m_DebtClassSpecified;
        private string m_CouponRate;
        private string m_CouponRateSpecified;
        private CouponFrequencyEnum m_CouponFrequency;
        private bool m_CouponFrequencySpecified;
        private string m_CallPrice;
        private string m_YieldToCall;
        private string m_CallDate;
        private CallTypeEnum m_CallType;
        private bool m_CallTypeSpecified;
        private string m_YieldToMaturity;
        private string m_MaturityDate;
        private AssetClassEnum m_AssetClass;
        private bool m_AssetClassSpecified;
        private string m_FIAssetClass;

        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public DebtInfo()
		{
		}

        /// <summary>
        /// Children are matched by LocalName; SECINFO falls through this chain because the base
        /// constructor already handled it, and a repeated element overwrites the earlier value.
        /// </summary>
        internal DebtInfo(XmlNode node)
            : base(node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("PARVALUE"))
                    m_ParValue = n.InnerText;

                else if (n.LocalName.Equals("DEBTTYPE"))
                    m_DebtType = (DebtEnum)Enum.Parse(typeof(DebtEnum), n.InnerText);
                else if (n.LocalName.Equals("DEBTCLASS"))
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for text outside
                    // DebtClassEnum, which stops construction; the same holds for the other enum
                    // elements here.
                    m_DebtClass = (DebtClassEnum)Enum.Parse(typeof(DebtClassEnum), n.InnerText);
                    m_DebtClassSpecified = true;
                }
                else if (n.LocalName.Equals("COUPONRT"))
                    m_CouponRate = n.InnerText;
                else if (n.LocalName.Equals("COUPONFREQ"))
                {
                    m_CouponFrequency = (CouponFrequencyEnum)Enum.Parse(typeof(CouponFrequencyEnum), n.InnerText);
                    m_CouponFrequencySpecified = true;
                }
                else if (n.LocalName.Equals("CALLPRICE"))
                    m_CallPrice = n.InnerText;
                else if (n.LocalName.Equals("YIELDTOCALL"))
                    m_YieldToCall = n.InnerText;
                else if (n.LocalName.Equals("DTCALL"))
                    m_CallDate = n.InnerText;
                else if (n.LocalName.Equals("CALLTYPE"))
                {
                    m_CallType = (CallTypeEnum)Enum.Parse(typeof(CallTypeEnum), n.InnerText);
                    m_CallTypeSpecified = true;
                }
                else if (n.LocalName.Equals("YIELDTOMAT"))
                    m_YieldToMaturity = n.InnerText;
                else if (n.LocalName.Equals("DTMAT"))
                    m_MaturityDate = n.InnerText;
                else if (n.LocalName.Equals("ASSETCLASS"))
                {
                    m_AssetClass = (AssetClassEnum)Enum.Parse(typeof(AssetClassEnum), n.InnerText);
                    m_AssetClassSpecified = true;
                }
                else if (n.LocalName.Equals("FIASSETCLASS"))
                    m_FIAssetClass = n.InnerText;
            }
        }

        ///<summary>
        ///Par value of the debt security
        /// </summary>
        public string ParValue
        {
            get { return m_ParValue; }
            set { m_ParValue = value; }
        }

        ///<summary>
        ///Debt type
        /// </summary>
        public DebtEnum DebtType
        {
            get { return m_DebtType; }
            set { m_DebtType = value; }
        }

        ///<summary>
        ///Debt class
        /// </summary>
        public DebtClassEnum DebtClass
        {
            get { return m_DebtClass; }
            set 
            { 
                m_DebtClass = value;
                // Assigning any value, even the enum's default, marks DEBTCLASS as specified;
                // nothing clears the flag afterwards.
                m_DebtClassSpecified = true;
            }
            
        }

        public string CouponRate
        {
            get { return m_CouponRate; }
            set { m_CouponRate = value; }
        }

        public CouponFrequencyEnum CouponFrequency
        {
            get { return m_CouponFrequency; }
            set 
            { 
                m_CouponFrequency = value;
                m_CouponFrequencySpecified = true;
            }
        }

        public string CallPrice
        {
            get { return m_CallPrice; }
            set { m_CallPrice = value; }
        }

        public string YieldToCall
        {
            get { return m_YieldToCall; }
            set { m_YieldToCall = value; }
        }

        public string CallDate
        {
            get { return m_CallDate; }
            set { m_CallDate = value; }
        }

        public CallTypeEnum CallType
        {
            get { return m_CallType; }
            set 
            { 
                m_CallType = value;
                m_CallTypeSpecified = true;
            }
        }

        public string YieldToMaturity
        {
            get { return m_YieldToMaturity; }
            set { m_YieldToMaturity = value; }
        }

        public string MaturityDate
        {
            get { return m_MaturityDate; }
            set { m_MaturityDate = value; }
        }

        public AssetClassEnum AssetClass
        {
            get { return m_AssetClass; }
            set 
            { 
                m_AssetClass = value;
                m_AssetClassSpecified = true;
            }
        }

        public string FIAssetClass
        {
            get { return m_FIAssetClass; }
            set { m_FIAssetClass = value; }
        }

        /// <summary>
        /// Writes the element named by settingName with SECINFO first, then the debt fields in a
        /// fixed order independent of input order. For example, a DebtInfo read from a node with
        /// DEBTTYPE and COUPONRT but no COUPONFREQ writes DEBTTYPE and COUPONRT and leaves out
        /// COUPONFREQ.
        /// </summary>
        internal void WriteDebtInfo(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // Writes nothing when no SecurityInfo is set.
            this.WriteSecurityInfo(xmlWriter);

            // String fields are written verbatim when non-null; an empty string yields an empty
            // element.
            if (m_ParValue != null)
                xmlWriter.WriteElementString("PARVALUE", m_ParValue);
            // DEBTTYPE is written unconditionally; when it was neither parsed nor set, it carries
            // DebtEnum's default value.
            xmlWriter.WriteElementString("DEBTTYPE", Enum.GetName(typeof(DebtEnum), m_DebtType));
            if (m_DebtClassSpecified)
                xmlWriter.WriteElementString("DEBTCLASS", Enum.GetName(typeof(DebtClassEnum), m_DebtClass));
            if (m_CouponRate != null)
                xmlWriter.WriteElementString("COUPONRT", m_CouponRate);
            // Like the other flagged enums, COUPONFREQ depends on its Specified flag rather than
            // its value, so a read value equal to the enum default is still written.
            if (m_CouponFrequencySpecified)
                xmlWriter.WriteElementString("COUPONFREQ", Enum.GetName(typeof(CouponFrequencyEnum), m_CouponFrequency));
            if (m_CallPrice != null)
                xmlWriter.WriteElementString("CALLPRICE", m_CallPrice);
            if (m_YieldToCall != null)
                xmlWriter.WriteElementString("YIELDTOCALL", m_YieldToCall);
            if (m_CallDate != null)
                xmlWriter.WriteElementString("DTCALL", m_CallDate);
            if (m_CallTypeSpecified)
                xmlWriter.WriteElementString("CALLTYPE", Enum.GetName(typeof(CallTypeEnum), m_CallType));
            if (m_YieldToMaturity != null)
                xmlWriter.WriteElementString("YIELDTOMAT", m_YieldToMaturity);
            if (m_MaturityDate != null)
                xmlWriter.WriteElementString("DTMAT", m_MaturityDate);
            if (m_AssetClassSpecified)
                xmlWriter.WriteElementString("ASSETCLASS", Enum.GetName(typeof(AssetClassEnum), m_AssetClass));
            if (m_FIAssetClass != null)
                xmlWriter.WriteElementString("FIASSETCLASS", m_FIAssetClass);

            xmlWriter.WriteEndElement();
        }
    }
}
