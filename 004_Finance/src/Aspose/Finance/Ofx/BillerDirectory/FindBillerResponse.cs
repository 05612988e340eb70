/*
 * Holds the result of a biller lookup and reads it from and writes it to XML: an update stamp and
 * zero or more BillerInfo entries. BillerInfo elements sit directly under the response element
 * with no wrapper, both when read and when written.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillerDirectory
{
    public class FindBillerResponse
    {
        /// <summary>
        /// Created lazily by the BillerInfos getter, so the property never returns null.
        /// </summary>
        private List<BillerInfo> _billerInfos;

        public FindBillerResponse() { }

        internal FindBillerResponse(XmlNode xmlNode)
        {
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(UpdateDate)))
                {
                    UpdateDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(BillerInfo)))
                {
                    // Each BillerInfo child appends a new entry, so document order is kept; a
                    // child with any other name is skipped.
                    BillerInfos.Add(new BillerInfo(childXmlNode));
                }
            }
        }
        public string UpdateDate { get; set; }
        public List<BillerInfo> BillerInfos { get { if (_billerInfos == null) { _billerInfos = new List<BillerInfo>(); } return _billerInfos; } set { _billerInfos = value; } }
        internal void WriteFindBillerResponse(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            if (UpdateDate != null)
            {
                writer.WriteElementString(nameof(UpdateDate), UpdateDate);
            }
            if (BillerInfos != null && BillerInfos.Count > 0)
            {
                foreach (var item in BillerInfos)
                {
                    item.WriteBillerInfo(writer, nameof(BillerInfo));
                }
            }
            writer.WriteEndElement();
        }
    }
}
