/*
 * Holds payee details: an identifier, an ID scope enum, a name and days-to-pay as text. It reads
 * them from an XML node's children and writes them back inside a caller-named element. The scope
 * has no null state, so a bool flag records whether it was ever assigned. The writer emits the
 * scope only when that flag is true.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class ExtendedPayee
    {
        #region public Constructors
        public ExtendedPayee()
        {
        }
        #endregion
        /// <summary>
        /// Text values are stored as found. If a child is repeated, the last value wins.
        /// </summary>
        internal ExtendedPayee(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589491)))
                {
                    this._payeeId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589473)))
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException when the text is
                    // neither a member name nor a number, so one malformed scope child aborts
                    // construction of the whole object.
                    this._idScope = (IdScopeEnum)Enum.Parse(typeof(IdScopeEnum), childNode.InnerText);
                    // Marking the scope as assigned is what makes WriteExtendedPayee emit it
                    // later. A scope that was never parsed or set is left out.
                    this._payeeIdScopeUndefined = true;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901579458)))
                {
                    this._name = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589487)))
                {
                    this._daysToPay = childNode.InnerText;
                }
            }
        }
        #region public Properties
        public string PayeeId
        {
            get
            {
                return this._payeeId;
            }
               set
            {
                this._payeeId = value;
            }
        }

        /// <summary>
        /// Until this is set or parsed, the getter returns the enum's zero value, and that value is
        /// not written because the flag is still false. Any assignment, even of the zero value,
        /// sets the flag, and the flag is never cleared.
        /// </summary>
        public IdScopeEnum IdScope
        {
            get
            {
                return this._idScope;
            }
               set
            {
                this._idScope = value;
                this._payeeIdScopeUndefined = true;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
               set
            {
                this._name = value;
            }
        }

        public string DaysToPay
        {
            get
            {
                return this._daysToPay;
            }
               set
            {
                this._daysToPay = value;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// The output order is payee identifier, scope, name, then days-to-pay. Null strings are
        /// skipped, but an empty string is still written.
        /// </summary>
        internal void WriteExtendedPayee(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._payeeId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589491), this._payeeId);
            }
            if (this._payeeIdScopeUndefined)
            {
                // Enum.GetName turns the stored value back into its member name, so a value read
                // by Enum.Parse is written out under that member's name.
                writer.WriteElementString(StringTable2.fmp(1901589473), Enum.GetName(typeof(IdScopeEnum), this._idScope));
            }
            if (this._name != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901579458), this._name);
            }
            if (this._daysToPay != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589487), this._daysToPay);
            }
            writer.WriteEndElement();
        }
        #endregion
        #region private properties
        #region properties
        private string _payeeId;
        private IdScopeEnum _idScope;
        /// <summary>
        /// True once IdScope has been assigned or parsed. It is the only signal the writer uses to
        /// decide whether to emit the scope.
        /// </summary>
        private bool _payeeIdScopeUndefined;
        private string _name;
        private string _daysToPay;
        #endregion
        #endregion
    }
}
