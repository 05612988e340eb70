/*
 * Reads a JRNLSEC element's security id, destination and source sub-accounts and unit count on top
 * of the AbstractInvestmentTransaction fields, and writes them back. The base constructor runs
 * before this class reads its own children, and the writer emits the base fields before SECID,
 * SUBACCTTO, SUBACCTFROM and UNITS in that order.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for JRNLSEC element.
    /// </summary>
    public class JournalSecurity : AbstractInvestmentTransaction
    {
        /// <summary>
        /// Stays null unless a SECID child was parsed or a value was assigned, and while it is null
        /// no SECID element is written.
        /// </summary>
        private SecurityId _securityId;
        private SubAccountEnum _subAccountTo;
        private SubAccountEnum _subAccountFrom;
        private string _units;

        public JournalSecurity()
        {
        }

        internal JournalSecurity(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // The whole SECID node is handed to SecurityId to parse. The sub-accounts go
                // through Enum.Parse, which throws on text that names no member, and UNITS is kept
                // as raw text. A repeated tag replaces the earlier value.
                if (node.LocalName.Equals("SECID"))
                    this._securityId = new SecurityId(node);
                else if (node.LocalName.Equals("SUBACCTTO"))
                    this._subAccountTo = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                else if (node.LocalName.Equals("SUBACCTFROM"))
                    this._subAccountFrom = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                else if (node.LocalName.Equals("UNITS"))
                    this._units = node.InnerText;
            }
        }

        /// <summary>
        /// Element SECID.
        /// To specify the ID of the security.
        /// </summary>
        public SecurityId SecurityId
        {
            get { return this._securityId; }
            set { this._securityId = value; }
        }

        /// <summary>
        /// Element SUBACCTTO.
        /// To specify the destination sub-Account.
        /// </summary>
        public SubAccountEnum SubAccountTo
        {
            get { return this._subAccountTo; }
            set { this._subAccountTo = value; }
        }

        /// <summary>
        /// Element SUBACCTFROM.
        /// To specify the source sub-Account.
        /// </summary>
        public SubAccountEnum SubAccountFrom
        {
            get { return this._subAccountFrom; }
            set { this._subAccountFrom = value; }
        }

        /// <summary>
        /// Element UNITS.
        /// </summary>
        public string Units
        {
            get { return this._units; }
            set { this._units = value; }
        }

        internal void WriteJournalSecurity(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteInvestmentTransaction(w);
            if (this._securityId != null)
                this._securityId.WriteSecurityId(w, "SECID");
            // Unlike SECID and UNITS, the two sub-account elements are written unconditionally. An
            // instance built with the parameterless constructor therefore outputs the enum's
            // default value for both.
            w.WriteElementString("SUBACCTTO", Enum.GetName(typeof(SubAccountEnum), this._subAccountTo));
            w.WriteElementString("SUBACCTFROM", Enum.GetName(typeof(SubAccountEnum), this._subAccountFrom));
            if (this._units != null)
                w.WriteElementString("UNITS", this._units);
            w.WriteEndElement();
        }

    }

}
