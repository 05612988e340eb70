/*
 * Models an option security in a security list and maps it to and from XML. The XML constructor
 * first passes the node to the base security-info constructor, then scans the same children for
 * option-specific values. Strike price, expiry and shares per contract stay as raw strings, while
 * option type and asset class are parsed into enums. WriteOptionInfo opens the element and lets
 * the base class write its shared part first. It then writes the option-specific children in a
 * fixed order, skipping null strings and an asset class that was never given.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Options
    /// </summary>
    public class OptionInfo:AbstractSecurityInfo
    {
        /// <summary>
        /// Has no companion flag, so it is always written, even when it was never parsed or set and
        /// still holds the enum's default value.
        /// </summary>
        private OptionTypeEnum optionType;
        private string strikePrice;
        private string expireDate;
        private string sharePerContract;
        private SecurityId securityId;
        private AssetClassEnum assetClass;
        /// <summary>
        /// Tells a given asset class apart from the enum default. It is set by parsing the element
        /// or by the AssetClass setter, and never cleared once true.
        /// </summary>
        private bool assetClassSpecified=false;
        private string fiAssetClass;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionInfo()
            : base()
        {
        }

        internal OptionInfo(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901574115)))
                {
                    // Enum.Parse here is case-sensitive and throws ArgumentException for text that
                    // names no OptionTypeEnum member. That aborts construction of the whole
                    // option.
                    this.optionType = (OptionTypeEnum)Enum.Parse(typeof(OptionTypeEnum), childNode.InnerText);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901574033)))
                {
                    this.strikePrice = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901591415)))
                {
                    this.expireDate = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901584975)))
                {
                    this.sharePerContract = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901585022)))
                {
                    // Builds a nested SecurityId from the child node. A repeated element replaces
                    // the earlier one.
                    this.securityId = new SecurityId(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561997)))
                {
                    this.assetClass = (AssetClassEnum)Enum.Parse(typeof(AssetClassEnum), childNode.InnerText);
                    // Without this flag, WriteOptionInfo would leave out the asset class even
                    // though it was read.
                    this.assetClassSpecified = true;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901562044)))
                {
                    this.fiAssetClass = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required] Option type identifier
        /// </summary>
        public OptionTypeEnum OptionType
        {
            get
            {
                return optionType;
            }
            set
            {
                optionType = value;
            }
        }

        /// <summary>
        /// [Required (see below)] Price at which security can be bought or sold
        /// </summary>
        public string StrikePrice
        {
            get
            {
                return strikePrice;
            }
            set
            {
                strikePrice = value;
            }
        }

        /// <summary>
        /// [Required (see below)] Date option expires
        /// </summary>
        public string ExpireDate
        {
            get
            {
                return expireDate;
            }
            set
            {
                expireDate = value;
            }
        }

        /// <summary>
        /// [Required (see below)] Number of underlying shares per contract
        /// </summary>
        public string SharePerContract
        {
            get
            {
                return sharePerContract;
            }
            set
            {
                sharePerContract = value;
            }
        }

        /// <summary>
        /// [Required (see below)] Option identifer
        /// </summary>
        public SecurityId SecurityId
        {
            get
            {
                return securityId;
            }
            set
            {
                securityId = value;
            }
        }

        /// <summary>
        /// [Optional] ASSETCLASS
        /// </summary>
        public AssetClassEnum AssetClass
        {
            get
            {
                return assetClass;
            }
            set
            {
                assetClass = value;
                // Assigning any value, including the default member, turns on output of the asset
                // class, and nothing turns it off again.
                assetClassSpecified = true;
            }
        }

        /// <summary>
        /// [Optional] Financial institution defined asset class.
        /// </summary>
        public string FIAssetClass
        {
            get
            {
                return fiAssetClass;
            }
            set
            {
                fiAssetClass = value;
            }
        }

        internal void WriteOptionInfo(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Base-class children are written before any option-specific child, so their place
            // inside the element is fixed whatever the input order was.
            WriteSecurityInfo(xmlTextWriter);
            // Enum.GetName gives the member name, which is what Enum.Parse expects when the
            // element is read back.
            xmlTextWriter.WriteElementString(StringTable2.fmp(1901574115), Enum.GetName(typeof(OptionTypeEnum), this.optionType));
            if (this.strikePrice != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901574033), this.strikePrice);
            }
            if (this.expireDate != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901591415), this.expireDate);
            }
            if (this.sharePerContract != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901584975), this.sharePerContract);
            }
            if (this.securityId != null)
            {
                // The nested identifier writes its own wrapper element under the key passed here,
                // the same key the reader matches.
                this.securityId.WriteSecurityId(xmlTextWriter, StringTable2.fmp(1901585022));
            }
            if (this.assetClassSpecified)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901561997), Enum.GetName(typeof(AssetClassEnum), this.assetClass));
            }
            if (this.fiAssetClass != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901562044), this.fiAssetClass);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
