/*
 * Defines data types for wire transfers: two empty abstract bases for wire requests and responses,
 * an external bank description, a beneficiary record, and cancellation request and response
 * objects. Each concrete type reads its fields from the direct children of an XmlNode by local
 * name, ignoring unknown children. It writes them back under a caller-chosen element name,
 * skipping null fields. The beneficiary nests a BankAccount, and the two cancellation types carry
 * only the SRVRTID value.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx.WireTransfer;

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Adds no state or behavior. In this code its only role is as the base of
    /// WireCancellationRequest.
    /// </summary>
    public abstract class AbstractWireRequest
    {
    }

    /// <summary>
    /// Adds no state or behavior. In this code its only role is as the base of
    /// WireCancellationResponse.
    /// </summary>
    public abstract class AbstractWireResponse
    {
    }
}

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Describes a bank by name, bank id, three address lines, city, state, postal code, country
    /// and phone, all kept as plain strings taken from element text.
    /// </summary>
    public class ExtBankDescription
    {
        private String name;
        private String bankId;
        private String address1;
        private String address2;
        private String address3;
        private String city;
        private String state;
        private String postalCode;
        private String country;
        private String phone;

        public ExtBankDescription()
        {
        }

        internal ExtBankDescription(XmlNode root)
        {
            // Each recognized child fills one field. A repeated tag keeps its last value, and an
            // absent tag leaves the field null.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("NAME"))
                {
                    name = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("BANKID"))
                {
                    bankId = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ADDRESS1"))
                {
                    address1 = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ADDRESS2"))
                {
                    address2 = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ADDRESS3"))
                {
                    address3 = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("CITY"))
                {
                    city = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("STATE"))
                {
                    state = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("POSTALCODE"))
                {
                    postalCode = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("COUNTRY"))
                {
                    country = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("PHONE"))
                {
                    // This is the last branch, so it needs no continue.
                    phone = node.InnerText;
                }
            }
        }

        /// <returns>NAME</returns>
        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        /// <returns>BANKID</returns>
        public string BANKID
        {
            // Backs the BANKID property; the writer emits this value under the BANKID tag.
            get { return bankId; }
            set { this.bankId = value; }
        }

        /// <returns>ADDRESS1</returns>
        public string Address1
        {
            get { return address1; }
            set { this.address1 = value; }
        }

        /// <returns>ADDRESS2</returns>
        public string Address2
        {
            get { return address2; }
            set { this.address2 = value; }
        }

        /// <returns>ADDRESS3</returns>
        public string Address3
        {
            get { return address3; }
            set { this.address3 = value; }
        }

        /// <returns>CITY</returns>
        public string City
        {
            get { return city; }
            set { this.city = value; }
        }

        /// <returns>STATE</returns>
        public string State
        {
            get { return state; }
            set { this.state = value; }
        }

        /// <returns>POSTALCODE</returns>
        public string PostalCode
        {
            get { return postalCode; }
            set { this.postalCode = value; }
        }

        /// <returns>COUNTRY</returns>
        public string Country
        {
            get { return country; }
            set { this.country = value; }
        }

        /// <returns>PHONE</returns>
        public string Phone
        {
            get { return phone; }
            set { this.phone = value; }
        }

        /// <summary>
        /// Opens one element named tagName and writes each non-null field as a child, from NAME
        /// through PHONE in a fixed order. Only null is skipped; an empty string is still written.
        /// With every field null, the result is an empty element.
        /// </summary>
        internal void WriteBankDescriptionXml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            if (name != null)
            {
                xmlOut.WriteElementString("NAME", name);
            }
            if (bankId != null)
            {
                xmlOut.WriteElementString("BANKID", bankId);
            }
            if (address1 != null)
            {
                xmlOut.WriteElementString("ADDRESS1", address1);
            }
            if (address2 != null)
            {
                xmlOut.WriteElementString("ADDRESS2", address2);
            }
            if (address3 != null)
            {
                xmlOut.WriteElementString("ADDRESS3", address3);
            }
            if (city != null)
            {
                xmlOut.WriteElementString("CITY", city);
            }
            if (state != null)
            {
                xmlOut.WriteElementString("STATE", state);
            }
            if (postalCode != null)
            {
                xmlOut.WriteElementString("POSTALCODE", postalCode);
            }
            if (country != null)
            {
                xmlOut.WriteElementString("COUNTRY", country);
            }
            if (phone != null)
            {
                xmlOut.WriteElementString("PHONE", phone);
            }
            xmlOut.WriteEndElement();
        }
    }

    /// <summary>
    /// Recipient of a wire: a name, a destination BankAccount and a memo.
    /// </summary>
    public class WireBeneficiary
    {
        private String name;
        private BankAccount bankAccountTo;
        private String memo;

        public WireBeneficiary()
        {
        }

        internal WireBeneficiary(XmlNode root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("NAME"))
                {
                    name = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("BANKACCTTO"))
                {
                    // BankAccount builds itself from the BANKACCTTO subtree; a second such child
                    // replaces the first object.
                    bankAccountTo = new BankAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("MEMO"))
                {
                    memo = node.InnerText;
                }
            }
        }

        /// <returns>NAME</returns>
        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        /// <returns>BANKACCTTO</returns>
        public BankAccount BankAccountTo
        {
            get { return bankAccountTo; }
            set { this.bankAccountTo = value; }
        }

        /// <returns>MEMO</returns>
        public string Memo
        {
            get { return memo; }
            set { this.memo = value; }
        }

        /// <summary>
        /// Writes NAME, then the nested account under BANKACCTTO through
        /// BankAccount.WriteXmlElement, then MEMO; null members are left out. The account tag
        /// matches the one the parser reads, so the output can be parsed again.
        /// </summary>
        internal void WriteBeneficiaryXml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            if (name != null)
            {
                xmlOut.WriteElementString("NAME", name);
            }
            if (bankAccountTo != null)
            {
                bankAccountTo.WriteXmlElement(xmlOut, "BANKACCTTO");
            }
            if (memo != null)
            {
                xmlOut.WriteElementString("MEMO", memo);
            }
            xmlOut.WriteEndElement();
        }
    }
}

namespace Aspose.Finance.Ofx.WireTransfer
{
    /// <summary>
    /// Cancellation request identified only by the SRVRTID value; it extends the empty request
    /// base.
    /// </summary>
    public class WireCancellationRequest : AbstractWireRequest
    {
        private String serverId;

        public WireCancellationRequest()
        {
        }

        internal WireCancellationRequest(XmlNode root)
        {
            // Only SRVRTID is read. If it appears twice, the later value is kept; if it is absent,
            // ServerId stays null.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("SRVRTID"))
                {
                    serverId = node.InnerText;
                }
            }
        }

        /// <returns>SRVRTID</returns>
        public String ServerId
        {
            get { return serverId; }
            set { this.serverId = value; }
        }

        internal void WriteCancellationRequestXml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            // Without an id, the element is still opened and closed, so it is written empty.
            if (serverId != null)
            {
                xmlOut.WriteElementString("SRVRTID", serverId);
            }
            xmlOut.WriteEndElement();
        }
    }

    /// <summary>
    /// Response counterpart to the cancellation request, with the same single field and the same
    /// read and write rules.
    /// </summary>
    public class WireCancellationResponse : AbstractWireResponse
    {
        private String serverId;

        public WireCancellationResponse()
        {
        }

        internal WireCancellationResponse(XmlNode root)
        {
            // Reads SRVRTID exactly as the request does; other children are ignored.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("SRVRTID"))
                {
                    serverId = node.InnerText;
                }
            }
        }

        /// <returns>SRVRTID</returns>
        public String ServerId
        {
            get { return serverId; }
            set { this.serverId = value; }
        }

        internal void WriteCancellationResponseXml(XmlTextWriter xmlOut, string tagName)
        {
            // The caller picks the wrapping tag name; the id, when present, is the only child.
            xmlOut.WriteStartElement(tagName);
            if (serverId != null)
            {
                xmlOut.WriteElementString("SRVRTID", serverId);
            }
            xmlOut.WriteEndElement();
        }
    }
}
