/*
 * Models a security of a kind the other security-info classes do not cover. It holds a free-text
 * type description plus an optional asset class and institution-defined class. Reading hands the
 * node to the base constructor and then scans the children. Writing opens the element and emits
 * the base part first, then these three values, each only when present.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Other security
    /// </summary>
    public class OtherInfo:AbstractSecurityInfo
    {
        private string typeDescription;
        private AssetClassEnum assetClass;
        /// <summary>
        /// True only after the asset class was parsed or assigned, so the writer can leave out an
        /// unset value instead of writing the enum default.
        /// </summary>
        private bool assetClassSpecified=false;
        private string fiAssetClass;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public OtherInfo()
            : base()
        {
        }

        internal OtherInfo(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                // Children not matched by this loop are ignored here. A repeated element keeps the
                // last value.
                if (childNode.LocalName.Equals(StringTable2.fmp(1901574019)))
                {
                    this.typeDescription = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561997)))
                {
                    // Throws ArgumentException if the text is not exactly the name of an
                    // AssetClassEnum member, and the flag below is then never set.
                    this.assetClass = (AssetClassEnum)Enum.Parse(typeof(AssetClassEnum), childNode.InnerText);
                    this.assetClassSpecified = true;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901562044)))
                {
                    this.fiAssetClass = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required] Description
        /// </summary>
        public string TypeDescription
        {
            get
            {
                return typeDescription;
            }
            set
            {
                typeDescription = value;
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

        internal void WriteOtherInfo(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            WriteSecurityInfo(xmlTextWriter);
            // A null description produces no element at all, not an empty one.
            if (this.typeDescription != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901574019), this.typeDescription);
            }
            // The asset class is written by member name, and only when the flag is set.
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
