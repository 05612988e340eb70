/*
 * Models a stock entry in a security list on top of the shared security info from the base class.
 * It adds an optional stock type, a yield and its effective date, plus asset-class details. The
 * XML constructor passes the node to the base constructor and then fills the stock fields. Because
 * an enum field cannot be null, each of the two enum fields has a flag recording whether a value
 * was actually given. WriteStockInfo writes the base part first, then each stock field in a fixed
 * order, skipping nulls and unflagged enums.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Stock
    /// </summary>
    public class StockInfo:AbstractSecurityInfo
    {
        private StockEnum stockType;
        /// <summary>
        /// True once a stock type has been parsed or assigned. It lets the writer leave out a stock
        /// type that was never given instead of writing the enum default.
        /// </summary>
        private bool stockTypeSpecified=false;
        /// <summary>
        /// Yield and its date stay as raw strings; this class does no number or date parsing.
        /// </summary>
        private string yieldValue;
        private string yieldAsOfDate;
        private AssetClassEnum assetClass;
        private bool assetClassSpecified=false;
        private string fiAssetClass;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public StockInfo()
            : base()
        {
        }

        internal StockInfo(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573894)))
                {
                    // Throws ArgumentException for text that is not exactly a StockEnum member
                    // name. The flag below is set only after the parse returns.
                    this.stockType = (StockEnum)Enum.Parse(typeof(StockEnum), childNode.InnerText);
                    this.stockTypeSpecified = true;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561887)))
                {
                    this.yieldValue = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561867)))
                {
                    this.yieldAsOfDate = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561997)))
                {
                    this.assetClass = (AssetClassEnum)Enum.Parse(typeof(AssetClassEnum), childNode.InnerText);
                    // Same pattern as the stock type: the flag lets a parsed asset class reach the
                    // writer.
                    this.assetClassSpecified = true;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901562044)))
                {
                    this.fiAssetClass = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Optional] Security type
        /// </summary>
        public StockEnum StockType
        {
            get
            {
                return stockType;
            }
            set
            {
                stockType = value;
                // Any assignment, even of the default member, makes the stock type appear in the
                // output, and the flag cannot be cleared afterwards.
                stockTypeSpecified = true;
            }
        }

        /// <summary>
        /// [Optional] Yield for the security
        /// </summary>
        public string Yield
        {
            get
            {
                return yieldValue;
            }
            set
            {
                yieldValue = value;
            }
        }

        /// <summary>
        /// [Optional] Effective date for YIELD (datetime)
        /// </summary>
        public string YieldAsOfDate
        {
            get
            {
                return yieldAsOfDate;
            }
            set
            {
                yieldAsOfDate = value;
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

        internal void WriteStockInfo(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Shared security info comes first inside the element, then the stock-specific
            // children.
            WriteSecurityInfo(xmlTextWriter);
            // With neither flag set and all strings null, only the element and the base part are
            // written.
            if (this.stockTypeSpecified)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573894), Enum.GetName(typeof(StockEnum), this.stockType));
            }
            if (this.yieldValue != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901561887), this.yieldValue);
            }
            if (this.yieldAsOfDate != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901561867), this.yieldAsOfDate);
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
