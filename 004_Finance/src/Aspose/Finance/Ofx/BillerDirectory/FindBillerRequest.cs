/*
 * Holds the search criteria of a biller lookup and converts them to and from XML. The internal
 * constructor copies the text of each direct child whose local name matches a property, and parses
 * IncludeImages through InvariantFormatter.ParseBoolean. WriteFindBillerRequest writes the
 * non-null strings in a fixed order inside an element whose name the caller gives. Unlike the
 * string fields, IncludeImages has no record of whether it was set, so it is written every time.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.BillerDirectory
{
    public class FindBillerRequest
    {
        /// <summary>
        /// All criteria start null and IncludeImages starts false; writing such an instance still
        /// emits an IncludeImages element holding false.
        /// </summary>
        public FindBillerRequest() { }

        internal FindBillerRequest(XmlNode xmlNode)
        {
            // Children are matched by exact, case-sensitive local name. Unknown names are skipped,
            // and a repeated name keeps the last value. UpdateDate and the address fields stay raw
            // text, with no date or format checking.
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(UpdateDate)))
                {
                    UpdateDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(BillerId)))
                {
                    BillerId = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Name)))
                {
                    Name = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Address1)))
                {
                    Address1 = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Address2)))
                {
                    Address2 = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Address3)))
                {
                    Address3 = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(City)))
                {
                    City = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(State)))
                {
                    State = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PostalCode)))
                {
                    PostalCode = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Country)))
                {
                    Country = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(StandardIndustryCode)))
                {
                    StandardIndustryCode = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(ConsumerPostalCode)))
                {
                    ConsumerPostalCode = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(IncludeImages)))
                {
                    // The text goes through InvariantFormatter.ParseBoolean, so whatever that
                    // method accepts or rejects decides how a malformed value behaves; the other
                    // fields take the text unchanged.
                    IncludeImages = InvariantFormatter.ParseBoolean(childXmlNode.InnerText);
                }
            }
        }
        public string UpdateDate { get; set; }
        public string BillerId { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string StandardIndustryCode { get; set; }
        public string ConsumerPostalCode { get; set; }
        /// <summary>
        /// A plain bool, so after parsing an absent element cannot be told apart from an explicit
        /// false.
        /// </summary>
        public bool IncludeImages { get; set; }
        /// <summary>
        /// Strings are written only when non-null, in the order of the checks below; an empty
        /// string still produces an empty element.
        /// </summary>
        internal void WriteFindBillerRequest(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            if (UpdateDate != null)
            {
                writer.WriteElementString(nameof(UpdateDate), UpdateDate);
            }
            if (BillerId != null)
            {
                writer.WriteElementString(nameof(BillerId), BillerId);
            }
            if (Name != null)
            {
                writer.WriteElementString(nameof(Name), Name);
            }
            if (Address1 != null)
            {
                writer.WriteElementString(nameof(Address1), Address1);
            }
            if (Address2 != null)
            {
                writer.WriteElementString(nameof(Address2), Address2);
            }
            if (Address3 != null)
            {
                writer.WriteElementString(nameof(Address3), Address3);
            }
            if (City != null)
            {
                writer.WriteElementString(nameof(City), City);
            }
            if (State != null)
            {
                writer.WriteElementString(nameof(State), State);
            }
            if (PostalCode != null)
            {
                writer.WriteElementString(nameof(PostalCode), PostalCode);
            }
            if (Country != null)
            {
                writer.WriteElementString(nameof(Country), Country);
            }
            if (StandardIndustryCode != null)
            {
                writer.WriteElementString(nameof(StandardIndustryCode), StandardIndustryCode);
            }
            if (ConsumerPostalCode != null)
            {
                writer.WriteElementString(nameof(ConsumerPostalCode), ConsumerPostalCode);
            }
            // Written unconditionally, so a request read from XML that lacked IncludeImages gains
            // one holding false when written back.
            writer.WriteElementString(nameof(IncludeImages), InvariantFormatter.ToInvariantString(IncludeImages));
            writer.WriteEndElement();
        }
    }
}
