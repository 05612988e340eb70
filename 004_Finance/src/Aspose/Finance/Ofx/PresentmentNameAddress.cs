/*
 * Carries an account holder's personal or business name, up to three address lines, city, state,
 * postal code, country, and day and evening phones, all as plain strings with no validation or
 * formatting. The internal constructor fills the fields from the child elements of a parsed node,
 * and WriteAddress emits them back as child elements under a tag chosen by the caller. Every value
 * is optional: a field left null is omitted on output, and the written order is fixed by
 * WriteAddress regardless of the order in which the elements arrived.
 */
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
    /// Aggregate containing name and address
    /// </summary>
    public class PresentmentNameAddress
    {

        #region Fields
        /// <summary>
        /// The two name fields are independent. Nothing here requires exactly one of them, so both
        /// or neither may be set, and each is written whenever it is non-null.
        /// </summary>
        private string nameHoldAccountValue;

        private string nameBusinessHoldAccountValue;

        private string addrLine1Value;

        private string addrLine2Value;

        private string addrLine3Value;

        private string addrCityValue;

        private string addrStateValue;

        private string addrPostalCodeValue;

        private string addrCountryValue;

        private string phoneDayValue;

        private string phoneEveningValue;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Leaves every field null, so writing a fresh instance yields only the empty wrapper
        /// element.
        /// </summary>
        public PresentmentNameAddress()
        {
        }

        internal PresentmentNameAddress(XmlNode input)
        {
            // Each child is tested against the tag constants in turn, and the first match decides
            // the field. Unmatched children are ignored. If the same tag appears twice, the later
            // element's text overwrites the earlier one.
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_NAMEACCTHOLDER))
                {
                    // InnerText concatenates all text beneath the element. Any nested markup
                    // inside a value is therefore flattened into one string rather than rejected.
                    this.nameHoldAccountValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_NAMEBUSACCTHOLDER))
                {
                    this.nameBusinessHoldAccountValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_ADDRESS1))
                {
                    this.addrLine1Value = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_ADDRESS2))
                {
                    this.addrLine2Value = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_ADDRESS3))
                {
                    this.addrLine3Value = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_CITY))
                {
                    this.addrCityValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_STATE))
                {
                    this.addrStateValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_POSTALCODE))
                {
                    this.addrPostalCodeValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_COUNTRY))
                {
                    this.addrCountryValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_PHONEDAY))
                {
                    this.phoneDayValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_PHONEEVENING))
                {
                    this.phoneEveningValue = node.InnerText;
                }
            }
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Like every setter in this class, it accepts any string, including null. Null removes the
        /// element from the next write, while an empty string still writes an empty element.
        /// </summary>
        public string NameAccountHeld
        {
            set
            {
                this.nameHoldAccountValue = value;
            }
            get
            {
                return this.nameHoldAccountValue;
            }
        }

        public string BusinessNameAccountHeld
        {
            set
            {
                this.nameBusinessHoldAccountValue = value;
            }
            get
            {
                return this.nameBusinessHoldAccountValue;
            }
        }

        public string Address1
        {
            set
            {
                this.addrLine1Value = value;
            }
            get
            {
                return this.addrLine1Value;
            }
        }

        public string Address2
        {
            set
            {
                this.addrLine2Value = value;
            }
            get
            {
                return this.addrLine2Value;
            }
        }

        public string Address3
        {
            set
            {
                this.addrLine3Value = value;
            }
            get
            {
                return this.addrLine3Value;
            }
        }

        /// <summary>
        /// City, state, postal code and country are independent strings. No combination is checked
        /// for consistency before writing.
        /// </summary>
        public string City
        {
            set
            {
                this.addrCityValue = value;
            }
            get
            {
                return this.addrCityValue;
            }
        }

        public string State
        {
            set
            {
                this.addrStateValue = value;
            }
            get
            {
                return this.addrStateValue;
            }
        }

        public string PostalCode
        {
            set
            {
                this.addrPostalCodeValue = value;
            }
            get
            {
                return this.addrPostalCodeValue;
            }
        }

        public string Country
        {
            set
            {
                this.addrCountryValue = value;
            }
            get
            {
                return this.addrCountryValue;
            }
        }

        /// <summary>
        /// Phone numbers are stored verbatim. No digits are checked or normalised, either when read
        /// or when written.
        /// </summary>
        public string DayPhone
        {
            set
            {
                this.phoneDayValue = value;
            }
            get
            {
                return this.phoneDayValue;
            }
        }

        public string EveningPhone
        {
            set
            {
                this.phoneEveningValue = value;
            }
            get
            {
                return this.phoneEveningValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Opens the wrapper element named by tagName, writes each non-null field as a simple child
        /// element, then closes it. Because the caller supplies the wrapper name, the same object
        /// can be written under different parent tags.
        /// </summary>
        internal void WriteAddress(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // A null check, not an empty check: a value set to the empty string is emitted as an
            // empty element, whereas null is left out entirely.
            if (this.nameHoldAccountValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_NAMEACCTHOLDER, this.nameHoldAccountValue);
            }
            if (this.nameBusinessHoldAccountValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_NAMEBUSACCTHOLDER, this.nameBusinessHoldAccountValue);
            }
            if (this.addrLine1Value != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_ADDRESS1, this.addrLine1Value);
            }
            if (this.addrLine2Value != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_ADDRESS2, this.addrLine2Value);
            }
            if (this.addrLine3Value != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_ADDRESS3, this.addrLine3Value);
            }
            if (this.addrCityValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_CITY, this.addrCityValue);
            }
            if (this.addrStateValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_STATE, this.addrStateValue);
            }
            if (this.addrPostalCodeValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_POSTALCODE, this.addrPostalCodeValue);
            }
            if (this.addrCountryValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_COUNTRY, this.addrCountryValue);
            }
            if (this.phoneDayValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_PHONEDAY, this.phoneDayValue);
            }
            if (this.phoneEveningValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PRESENTMENTDIR_NAMEADDRESS_PHONEEVENING, this.phoneEveningValue);
            }
            
            // The wrapper is always closed. An object with every field null still produces an
            // empty element named by tagName.
            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
