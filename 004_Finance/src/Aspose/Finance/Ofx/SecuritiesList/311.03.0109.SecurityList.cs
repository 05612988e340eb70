/*
 * Holds a mixed list of security descriptions and converts it to and from XML. The parser maps
 * each child's local name to one of five concrete types (mutual fund, stock, option, debt or
 * other) and appends the new object in document order. The writer reverses that mapping: it tests
 * each item's runtime type and calls that type's writer under the matching key. The list is
 * created lazily and may stay null until something is added.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Security list
    /// </summary>
    public class SecurityList
    {
        private List<AbstractSecurityInfo> securityInfos;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityList()
            : base()
        {
        }

        internal SecurityList(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            // Children with any other name are skipped, so unrecognised kinds of security are
            // dropped without an error.
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901574064)))
                {
                    // Each branch constructs the concrete type from its node. A failure inside
                    // that constructor, such as an enum that will not parse, propagates out of
                    // this one.
                    this.SecurityInfos.Add(new MutualFundInfo(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901574079)))
                {
                    this.SecurityInfos.Add(new StockInfo(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901574063)))
                {
                    this.SecurityInfos.Add(new OptionInfo(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573981)))
                {
                    this.SecurityInfos.Add(new DebtInfo(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573962)))
                {
                    this.SecurityInfos.Add(new OtherInfo(childNode));
                }
            }
        }

        /// <summary>
        /// [Required] MutualFundInfo, StockInfo, OptionInfo, DebtInfo, or OtherInfo
        /// The response can include none, some, or all possible securities listed in one or more aggregates.
        /// </summary>
        public List<AbstractSecurityInfo> SecurityInfos
        {
            get
            {
                // Never returns null. A null field is replaced with a new empty list before it is
                // returned.
                if(securityInfos==null)
                {
                    securityInfos=new List<AbstractSecurityInfo>();
                }
                return securityInfos;
            }
            set
            {
                securityInfos=value;
            }
        }

        internal void WriteSecurityList(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // A null or empty list writes only the wrapper element. Reading the field rather than
            // the property avoids allocating a list.
            if (this.securityInfos != null && this.securityInfos.Count > 0)
            {
                foreach (AbstractSecurityInfo securityInfo in this.securityInfos)
                {
                    // The type checks run in a fixed order and the first match wins. An item that
                    // is none of the five types writes nothing, and a null item matches no check
                    // and is skipped.
                    if (securityInfo is MutualFundInfo)
                    {
                        (securityInfo as MutualFundInfo).WriteMutualFundInfo(xmlTextWriter, StringTable2.fmp(1901574064));
                    }
                    else if (securityInfo is StockInfo)
                    {
                        (securityInfo as StockInfo).WriteStockInfo(xmlTextWriter, StringTable2.fmp(1901574079));
                    }
                    else if (securityInfo is OptionInfo)
                    {
                        (securityInfo as OptionInfo).WriteOptionInfo(xmlTextWriter, StringTable2.fmp(1901574063));
                    }
                    else if (securityInfo is DebtInfo)
                    {
                        (securityInfo as DebtInfo).WriteDebtInfo(xmlTextWriter, StringTable2.fmp(1901573981));
                    }
                    else if (securityInfo is OtherInfo)
                    {
                        (securityInfo as OtherInfo).WriteOtherInfo(xmlTextWriter, StringTable2.fmp(1901573962));
                    }
                }
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
