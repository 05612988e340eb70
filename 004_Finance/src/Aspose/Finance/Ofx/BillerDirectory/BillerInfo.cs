/*
 * Holds one biller directory entry and converts it to and from XML. The internal constructor walks
 * the direct children of a node and matches each child's local name against a property name,
 * copying that child's text. PaymentInstrument children found inside a PaymentInstruments wrapper
 * become PaymentInstrument objects. WriteBillerInfo does the reverse: it opens an element with a
 * caller-chosen name, writes one child per non-null property in a fixed order, and puts the
 * instruments inside a PaymentInstruments wrapper. Reading accepts children in any order and skips
 * unknown names, so a round trip can reorder elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillerDirectory
{
    public class BillerInfo
    {
        /// <summary>
        /// Backing list for PaymentInstruments. It stays null until the getter first runs, which
        /// then creates an empty list, so a new instance writes no PaymentInstruments element.
        /// </summary>
        private List<PaymentInstrument> _paymentInstruments;

        /// <summary>
        /// Leaves every string property null and the instrument list uncreated, so writing an
        /// instance made here emits only the empty outer element until properties are set.
        /// </summary>
        public BillerInfo() { }

        /// <summary>
        /// Matching uses string.Equals on LocalName, which is ordinal and case-sensitive and
        /// ignores any namespace prefix, so a child whose name differs only in case is ignored. If
        /// the same element appears twice, the later text overwrites the earlier one for the string
        /// properties.
        /// </summary>
        internal BillerInfo(XmlNode xmlNode)
        {
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                // nameof yields the property name itself, so each XML element name equals the C#
                // property name; renaming a property changes the element it reads and writes.
                if (childXmlNode.LocalName.Equals(nameof(BillPublisher)))
                {
                    // InnerText joins the text of all descendants, so a child with nested markup
                    // is flattened into one string rather than rejected.
                    BillPublisher = childXmlNode.InnerText;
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
                else if (childXmlNode.LocalName.Equals(nameof(StandardIndustrialClassification)))
                {
                    StandardIndustrialClassification = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Phone)))
                {
                    Phone = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PaymentInstruments)))
                {
                    // Only children named PaymentInstrument are taken; any other child of the
                    // wrapper, including whitespace or comment nodes, is skipped. Instruments are
                    // appended to the list, so two PaymentInstruments wrappers add up rather than
                    // replace each other.
                    foreach (XmlNode paymentInstrumentXmlNode in childXmlNode.ChildNodes)
                    {
                        if (paymentInstrumentXmlNode.LocalName.Equals(nameof(PaymentInstrument)))
                        {
                            // Going through the property creates the list on first use, so the
                            // parsed entries land in the same list callers later read.
                            PaymentInstruments.Add(new PaymentInstrument(paymentInstrumentXmlNode));
                        }
                    }
                }
                else if (childXmlNode.LocalName.Equals(nameof(AccountFormat)))
                {
                    AccountFormat = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(AccountEditMask)))
                {
                    AccountEditMask = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(HelpMessage)))
                {
                    HelpMessage = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Restrict)))
                {
                    Restrict = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Logo)))
                {
                    Logo = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(Validate)))
                {
                    Validate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(BillerInfoUrl)))
                {
                    BillerInfoUrl = childXmlNode.InnerText;
                }
            }
        }
        public string BillPublisher { get; set; }
        public string BillerId { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string StandardIndustrialClassification { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Never returns null: setting null only resets the backing field, and the next read
        /// creates a fresh empty list.
        /// </summary>
        public List<PaymentInstrument> PaymentInstruments { get { if (_paymentInstruments == null) { _paymentInstruments = new List<PaymentInstrument>(); } return _paymentInstruments; } set { _paymentInstruments = value; } }
        public string AccountFormat { get; set; }
        public string AccountEditMask { get; set; }
        public string HelpMessage { get; set; }
        public string Restrict { get; set; }
        public string Logo { get; set; }
        public string Validate { get; set; }
        public string BillerInfoUrl { get; set; }
        /// <summary>
        /// The caller picks the outer element name. The children are written in the order of the
        /// checks below, whatever order they were read in. An empty string is not null, so it is
        /// written as an empty element.
        /// </summary>
        internal void WriteBillerInfo(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            if (BillPublisher != null)
            {
                writer.WriteElementString(nameof(BillPublisher), BillPublisher);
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
            if (StandardIndustrialClassification != null)
            {
                writer.WriteElementString(nameof(StandardIndustrialClassification), StandardIndustrialClassification);
            }
            if (Phone != null)
            {
                writer.WriteElementString(nameof(Phone), Phone);
            }
            // Reading the property creates the list if needed, so this test is false only when the
            // list is empty. An empty list produces no wrapper at all, which the constructor reads
            // back as an empty list too.
            if (PaymentInstruments != null && PaymentInstruments.Count > 0)
            {
                writer.WriteStartElement(nameof(PaymentInstruments));
                foreach (var item in PaymentInstruments)
                {
                    // Each instrument writes its own element named PaymentInstrument, which is the
                    // name the constructor looks for inside the wrapper.
                    item.WritePaymentInstrument(writer, nameof(PaymentInstrument));
                }
                writer.WriteEndElement();
            }
            if (AccountFormat != null)
            {
                writer.WriteElementString(nameof(AccountFormat), AccountFormat);
            }
            if (AccountEditMask != null)
            {
                writer.WriteElementString(nameof(AccountEditMask), AccountEditMask);
            }
            if (HelpMessage != null)
            {
                writer.WriteElementString(nameof(HelpMessage), HelpMessage);
            }
            if (Restrict != null)
            {
                writer.WriteElementString(nameof(Restrict), Restrict);
            }
            if (Logo != null)
            {
                writer.WriteElementString(nameof(Logo), Logo);
            }
            if (Validate != null)
            {
                writer.WriteElementString(nameof(Validate), Validate);
            }
            if (BillerInfoUrl != null)
            {
                writer.WriteElementString(nameof(BillerInfoUrl), BillerInfoUrl);
            }
            // Closes the element opened at the start; every path through the method reaches this
            // line, keeping the writer's element nesting balanced.
            writer.WriteEndElement();
        }
    }
}
