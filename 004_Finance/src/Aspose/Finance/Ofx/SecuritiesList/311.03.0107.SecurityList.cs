/*
 * Represents one asset-class share of a security, an asset class enum and a percentage string,
 * read from and written to XML. Unlike the security-info classes, it has no base class and no
 * specified flag. WritePortion therefore always writes the asset class, followed by the percentage
 * when that is not null.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Portion of security
    /// </summary>
    public class Portion
    {
        private AssetClassEnum assetClass;
        private string percent;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public Portion()
            : base()
        {
        }

        internal Portion(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901561997)))
                {
                    // Throws ArgumentException when the text names no AssetClassEnum member. A
                    // repeated element overwrites the earlier value.
                    this.assetClass = (AssetClassEnum)Enum.Parse(typeof(AssetClassEnum), childNode.InnerText);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561937)))
                {
                    // Kept as raw text, with no numeric parsing or range check. Per the property
                    // documentation, a value of 125 means 12.5 percent.
                    this.percent = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required] ASSETCLASS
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
            }
        }

        /// <summary>
        /// [Required] Percent of security's assets represented by ASSETCLASS
        /// in tenths of a percent.
        /// </summary>
        public string Percent
        {
            get
            {
                return percent;
            }
            set
            {
                percent = value;
            }
        }

        internal void WritePortion(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Written unconditionally, so a portion whose asset class was never assigned still
            // outputs the enum's default member.
            xmlTextWriter.WriteElementString(StringTable2.fmp(1901561997), Enum.GetName(typeof(AssetClassEnum), this.assetClass));
            if (this.percent != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901561937), this.percent);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
