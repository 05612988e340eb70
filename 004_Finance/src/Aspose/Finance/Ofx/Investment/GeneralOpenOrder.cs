/*
 * Models one open order from an OFX investment statement: identifiers, the security, placement
 * date, units, sub-account, duration, restriction, optional price limits, memo, currency and a
 * 401(k) source. The internal constructor walks the direct children of an XmlNode and fills the
 * properties, and WriteGeneralOpenOrder writes them back in a fixed order under a caller-chosen
 * element name. Nested SecurityId and Currency objects parse and write themselves through their
 * own node constructor and write method, so this class only decides where they go. Strings are
 * kept as raw text, while enum fields are parsed by member name and written back by name.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx.Banking;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX GeneralOpenOrder.
    /// </summary>
    public class GeneralOpenOrder
    {
        #region Fields

        /// <summary>
        /// Reference-type fields use null to mean absent, and the writer skips any that are null.
        /// </summary>
        private string m_fiTransactionId = null;
        private string m_serverId = null;
        private SecurityId m_securityId = null;
        private string m_placedDate = null;
        private string m_units = null;
        /// <summary>
        /// These three enums have no presence flag, so they always hold a value: the type's zero
        /// value until set. That value is written even when the source had no such element.
        /// </summary>
        private SubAccountEnum m_subAccount;
        private DurationEnum m_duration;
        private RestrictionEnum m_restriction;
        private string m_minUnits = null;
        private string m_limitPrice = null;
        private string m_stopPrice = null;
        private string m_memo = null;
        private Currency m_currency = null;
        /// <summary>
        /// Enum fields cannot be null, so whether the 401(k) source is present is tracked
        /// separately in m_hasCheckedInvestment401kSource.
        /// </summary>
        private Investment401kSourceEnum m_investment401kSource;
        /// <summary>
        /// Set to true by the Investment401kSource setter and by the XML constructor; no shown code
        /// resets it, so once set, the source is always written.
        /// </summary>
        private bool m_hasCheckedInvestment401kSource = false;

        #endregion

        #region Constructor

        public GeneralOpenOrder()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Matches direct children by LocalName with an ordinal, case-sensitive compare; unmatched
        /// children are ignored and a repeated child overwrites the earlier value. Enum.Parse
        /// throws ArgumentException if the text is empty or names no member of the enum, so one bad
        /// value aborts the whole order rather than being skipped.
        /// </summary>
        internal GeneralOpenOrder(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.Fitid))
                {
                    FITransactionId = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Srvrtid))
                {
                    ServerId = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_SecurityId))
                {
                    // The SecurityId child is handed over whole, and its own constructor reads the
                    // nested identifier elements.
                    SecurityId = new SecurityId(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_PlacedDate))
                {
                    PlacedDate = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_Units))
                {
                    Units = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_SubAcctFund))
                {
                    // This Enum.Parse overload is case-sensitive and also accepts a numeric
                    // string; for example, "1" yields the enum value 1 whether or not a member has
                    // that value.
                    SubAccount = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), contentNode.InnerText);
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_Duration))
                {
                    Duration = (DurationEnum)Enum.Parse(typeof(DurationEnum), contentNode.InnerText);
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_Restriction))
                {
                    Restriction = (RestrictionEnum)Enum.Parse(typeof(RestrictionEnum), contentNode.InnerText);
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_MinUnits))
                {
                    MinUnits = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_LimitPrice))
                {
                    LimitPrice = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_StopPrice))
                {
                    StopPrice = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_Memo))
                {
                    Memo = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Currency))
                {
                    Currency = new Currency(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.GeneralOpenOrder_Investment401kSource))
                {
                    // If Enum.Parse throws, neither the stored source nor its presence flag
                    // changes.
                    Investment401kSource = (Investment401kSourceEnum)Enum.Parse(typeof(Investment401kSourceEnum), contentNode.InnerText);
                    m_hasCheckedInvestment401kSource = true;
                }
            }
        }

        #endregion

        #region Properties

        #region FITransactionId

        /// <summary>
		/// Gets or sets the FITransactionId.
        /// </summary>
        public string FITransactionId
        {
            get
            {
                return m_fiTransactionId;
            }
            set
            {
                m_fiTransactionId = value;
            }
        }

        #endregion

        #region ServerId

        /// <summary>
		/// Gets or sets the ServerId.
        /// </summary>
        public string ServerId
        {
            get
            {
                return m_serverId;
            }
            set
            {
                m_serverId = value;
            }
        }

        #endregion

        #region SecurityId

        /// <summary>
		/// Gets or sets the SecurityId.
        /// </summary>
        public SecurityId SecurityId
        {
            get
            {
                return m_securityId;
            }
            set
            {
                m_securityId = value;
            }
        }

        #endregion

        #region PlacedDate

        /// <summary>
		/// Gets or sets the PlacedDate.
        /// </summary>
        public string PlacedDate
        {
            get
            {
                return m_placedDate;
            }
            set
            {
                m_placedDate = value;
            }
        }

        #endregion

        #region Units

        /// <summary>
		/// Gets or sets the Units.
        /// </summary>
        public string Units
        {
            get
            {
                return m_units;
            }
            set
            {
                m_units = value;
            }
        }

        #endregion

        #region SubAccount

        /// <summary>
		/// Gets or sets the SubAccount.
        /// </summary>
        public SubAccountEnum SubAccount
        {
            get
            {
                return m_subAccount;
            }
            set
            {
                m_subAccount = value;
            }
        }

        #endregion

        #region Duration

        /// <summary>
		/// Gets or sets the Duration.
        /// </summary>
        public DurationEnum Duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                m_duration = value;
            }
        }

        #endregion

        #region Restriction

        /// <summary>
		/// Gets or sets the Restriction.
        /// </summary>
        public RestrictionEnum Restriction
        {
            get
            {
                return m_restriction;
            }
            set
            {
                m_restriction = value;
            }
        }

        #endregion

        #region MinUnits

        /// <summary>
		/// Gets or sets the MinUnits.
        /// </summary>
        public string MinUnits
        {
            get
            {
                return m_minUnits;
            }
            set
            {
                m_minUnits = value;
            }
        }

        #endregion

        #region LimitPrice

        /// <summary>
		/// Gets or sets the LimitPrice.
        /// </summary>
        public string LimitPrice
        {
            get
            {
                return m_limitPrice;
            }
            set
            {
                m_limitPrice = value;
            }
        }

        #endregion

        #region StopPrice

        /// <summary>
		/// Gets or sets the StopPrice.
        /// </summary>
        public string StopPrice
        {
            get
            {
                return m_stopPrice;
            }
            set
            {
                m_stopPrice = value;
            }
        }

        #endregion

        #region Memo

        /// <summary>
		/// Gets or sets the Memo.
        /// </summary>
        public string Memo
        {
            get
            {
                return m_memo;
            }
            set
            {
                m_memo = value;
            }
        }

        #endregion

        #region Currency

        /// <summary>
		/// Gets or sets the Currency.
        /// </summary>
        public Currency Currency
        {
            get
            {
                return m_currency;
            }
            set
            {
                m_currency = value;
            }
        }

        #endregion

        #region Investment401kSource

        /// <summary>
		/// Gets or sets the Investment401kSource.
        /// </summary>
        public Investment401kSourceEnum Investment401kSource
        {
            get
            {
                return m_investment401kSource;
            }
            // Assigning any value, even the enum's zero value, marks the source as present, so
            // WriteGeneralOpenOrder will emit it.
            set
            {
                m_investment401kSource = value;
                m_hasCheckedInvestment401kSource = true;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteGeneralOpenOrder

        /// <summary>
        /// Opens a wrapper element named by the caller and writes children in this order, whatever
        /// order they were read in: transaction id, server id, security id, placed date, units,
        /// sub-account, duration, restriction, min units, limit price, stop price, memo, currency,
        /// 401(k) source.
        /// </summary>
        internal void WriteGeneralOpenOrder(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_fiTransactionId != null)
            {
                xtw.WriteElementString(Constant.Fitid, m_fiTransactionId);
            }

            if (m_serverId != null)
            {
                xtw.WriteElementString(Constant.Srvrtid, m_serverId);
            }

            // SecurityId writes its own element under the name passed here, so the tag name stays
            // set by this class's constant.
            if (m_securityId != null)
            {
                m_securityId.WriteSecurityId(xtw, Constant.GeneralOpenOrder_SecurityId);
            }

            if (m_placedDate != null)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_PlacedDate, m_placedDate);
            }

            if (m_units != null)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_Units, m_units);
            }

            // Sub-account, duration and restriction are written unconditionally. Enum.GetName
            // returns null for a value that matches no named member, for example an unset field
            // when no member equals zero, and the element is then written with no text.
            xtw.WriteElementString(Constant.GeneralOpenOrder_SubAcctFund, Enum.GetName(typeof(SubAccountEnum), m_subAccount));
            xtw.WriteElementString(Constant.GeneralOpenOrder_Duration, Enum.GetName(typeof(DurationEnum), m_duration));
            xtw.WriteElementString(Constant.GeneralOpenOrder_Restriction, Enum.GetName(typeof(RestrictionEnum), m_restriction));
            if (m_minUnits != null)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_MinUnits, m_minUnits);
            }

            if (m_limitPrice != null)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_LimitPrice, m_limitPrice);
            }

            if (m_stopPrice != null)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_StopPrice, m_stopPrice);
            }

            if (m_memo != null)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_Memo, m_memo);
            }

            // Currency writes itself under the Constant.Currency tag, the same name the
            // constructor matches when reading.
            if (m_currency != null)
            {
                m_currency.WriteCurrencyXml(xtw, Constant.Currency);
            }

            // The check uses the presence flag rather than the value, so a source explicitly set
            // to the zero member is still written, while an untouched one is left out.
            if (m_hasCheckedInvestment401kSource)
            {
                xtw.WriteElementString(Constant.GeneralOpenOrder_Investment401kSource, Enum.GetName(typeof(Investment401kSourceEnum), m_investment401kSource));
            }

            // Closes the wrapper element; every start written above has a matching end, so the
            // writer returns to the caller's level.
            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
