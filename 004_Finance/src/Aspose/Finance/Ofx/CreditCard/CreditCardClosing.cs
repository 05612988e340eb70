/*
 * Holds one credit card statement closing, reads it from an XML node and writes it back. Amounts,
 * rates and dates are kept as the raw text of their elements, with no numeric or date parsing.
 * LastPmtInfo, RewardInfo, ImageData, Currency and OriginCurrency are built from their own child
 * nodes by their own types. AutoPay is a bool, so it is paired with a flag that records whether a
 * value was ever given; the writer emits AutoPay only when that flag is set, which keeps an absent
 * element absent on a round trip. All other parts are written only when non-null.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.CreditCard
{
    public class CreditCardClosing
    {
        /// <summary>
        /// Backing value for AutoPay; false until set.
        /// </summary>
        private bool _autoPay;
        /// <summary>
        /// Turns true once AutoPay is assigned, whether by the property setter or during parsing.
        /// Nothing resets it, so an instance that ever had AutoPay set always writes it, even as
        /// false.
        /// </summary>
        private bool _AutoPayIsSet;

        /// <summary>
        /// Every member starts null or unset, so writing a fresh instance yields just the empty
        /// outer element.
        /// </summary>
        public CreditCardClosing() { }

        internal CreditCardClosing(XmlNode xmlNode)
        {
            // Each direct child is compared by exact, case-sensitive local name with one property
            // name. Unmatched children are skipped, and when a name repeats the later child wins,
            // replacing strings and nested objects alike.
            foreach (XmlNode childXmlNode in xmlNode.ChildNodes)
            {
                if (childXmlNode.LocalName.Equals(nameof(FinancialInstitutionTransactionId)))
                {
                    // InnerText is taken as is, including surrounding whitespace. An empty element
                    // becomes an empty string, not null, so it is written back as an empty
                    // element.
                    FinancialInstitutionTransactionId = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(OpenDate)))
                {
                    OpenDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(CloseDate)))
                {
                    CloseDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(NextDate)))
                {
                    NextDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(BalanceOpen)))
                {
                    // Amounts stay as text, so a value such as 1,234.56 or one in another
                    // culture's number format passes through unchanged and is never checked.
                    BalanceOpen = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(BalanceClose)))
                {
                    BalanceClose = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(InterestYearToDate)))
                {
                    InterestYearToDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PaymentDueDate)))
                {
                    PaymentDueDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(MinPaymentDue)))
                {
                    MinPaymentDue = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PastDueAmount)))
                {
                    PastDueAmount = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(LateFeeAmount)))
                {
                    LateFeeAmount = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(FinanceCharge)))
                {
                    FinanceCharge = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(InterestRatePurchase)))
                {
                    InterestRatePurchase = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(InterestRateCash)))
                {
                    InterestRateCash = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(InterestRateTransfer)))
                {
                    InterestRateTransfer = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PaymentsAndCredits)))
                {
                    PaymentsAndCredits = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PurchasesAndAdvances)))
                {
                    PurchasesAndAdvances = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(DebitAdjustment)))
                {
                    DebitAdjustment = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(CreditLimit)))
                {
                    CreditLimit = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(CashAdvanceCreditLimit)))
                {
                    CashAdvanceCreditLimit = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PostStartDate)))
                {
                    PostStartDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(PostEndDate)))
                {
                    PostEndDate = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(AutoPay)))
                {
                    // The parsed bool goes through the AutoPay setter, which already raises the
                    // flag; the assignment on the next line leaves it raised in any case.
                    AutoPay = InvariantFormatter.ParseBoolean(childXmlNode.InnerText);
                    _AutoPayIsSet = true;
                }
                else if (childXmlNode.LocalName.Equals(nameof(LastPmtInfo)))
                {
                    // The nested types parse their own node, so their rules on missing or bad
                    // content decide what happens here.
                    LastPmtInfo = new LastPmtInfoType(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(RewardInfo)))
                {
                    RewardInfo = new RewardInfoType(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(MarketingInformation)))
                {
                    MarketingInformation = childXmlNode.InnerText;
                }
                else if (childXmlNode.LocalName.Equals(nameof(ImageData)))
                {
                    ImageData = new ImageData(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(Currency)))
                {
                    // Currency and OriginCurrency share the Currency type and differ only in the
                    // element name they are read from and written to.
                    Currency = new Currency(childXmlNode);
                }
                else if (childXmlNode.LocalName.Equals(nameof(OriginCurrency)))
                {
                    OriginCurrency = new Currency(childXmlNode);
                }
            }
        }
        public string FinancialInstitutionTransactionId { get; set; }
        public string OpenDate { get; set; }
        public string CloseDate { get; set; }
        public string NextDate { get; set; }
        public string BalanceOpen { get; set; }
        public string BalanceClose { get; set; }
        public string InterestYearToDate { get; set; }
        public string PaymentDueDate { get; set; }
        public string MinPaymentDue { get; set; }
        public string PastDueAmount { get; set; }
        public string LateFeeAmount { get; set; }
        public string FinanceCharge { get; set; }
        public string InterestRatePurchase { get; set; }
        public string InterestRateCash { get; set; }
        public string InterestRateTransfer { get; set; }
        public string PaymentsAndCredits { get; set; }
        public string PurchasesAndAdvances { get; set; }
        public string DebitAdjustment { get; set; }
        public string CreditLimit { get; set; }
        public string CashAdvanceCreditLimit { get; set; }
        public string PostStartDate { get; set; }
        public string PostEndDate { get; set; }
        /// <summary>
        /// Assigning any value, false included, marks AutoPay as present; nothing in this class can
        /// mark it absent again.
        /// </summary>
        public bool AutoPay { get { return _autoPay; } set { _autoPay = value; _AutoPayIsSet = true; } }
        public LastPmtInfoType LastPmtInfo { get; set; }
        public RewardInfoType RewardInfo { get; set; }
        public string MarketingInformation { get; set; }
        public ImageData ImageData { get; set; }
        public Currency Currency { get; set; }
        public Currency OriginCurrency { get; set; }
        /// <summary>
        /// Writes children in a fixed order, regardless of the order they were read in; the caller
        /// chooses the outer element name.
        /// </summary>
        internal void WriteCreditCardClosing(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            if (FinancialInstitutionTransactionId != null)
            {
                writer.WriteElementString(nameof(FinancialInstitutionTransactionId), FinancialInstitutionTransactionId);
            }
            if (OpenDate != null)
            {
                writer.WriteElementString(nameof(OpenDate), OpenDate);
            }
            if (CloseDate != null)
            {
                writer.WriteElementString(nameof(CloseDate), CloseDate);
            }
            if (NextDate != null)
            {
                writer.WriteElementString(nameof(NextDate), NextDate);
            }
            if (BalanceOpen != null)
            {
                writer.WriteElementString(nameof(BalanceOpen), BalanceOpen);
            }
            if (BalanceClose != null)
            {
                writer.WriteElementString(nameof(BalanceClose), BalanceClose);
            }
            if (InterestYearToDate != null)
            {
                writer.WriteElementString(nameof(InterestYearToDate), InterestYearToDate);
            }
            if (PaymentDueDate != null)
            {
                writer.WriteElementString(nameof(PaymentDueDate), PaymentDueDate);
            }
            if (MinPaymentDue != null)
            {
                writer.WriteElementString(nameof(MinPaymentDue), MinPaymentDue);
            }
            if (PastDueAmount != null)
            {
                writer.WriteElementString(nameof(PastDueAmount), PastDueAmount);
            }
            if (LateFeeAmount != null)
            {
                writer.WriteElementString(nameof(LateFeeAmount), LateFeeAmount);
            }
            if (FinanceCharge != null)
            {
                writer.WriteElementString(nameof(FinanceCharge), FinanceCharge);
            }
            if (InterestRatePurchase != null)
            {
                writer.WriteElementString(nameof(InterestRatePurchase), InterestRatePurchase);
            }
            if (InterestRateCash != null)
            {
                writer.WriteElementString(nameof(InterestRateCash), InterestRateCash);
            }
            if (InterestRateTransfer != null)
            {
                writer.WriteElementString(nameof(InterestRateTransfer), InterestRateTransfer);
            }
            if (PaymentsAndCredits != null)
            {
                writer.WriteElementString(nameof(PaymentsAndCredits), PaymentsAndCredits);
            }
            if (PurchasesAndAdvances != null)
            {
                writer.WriteElementString(nameof(PurchasesAndAdvances), PurchasesAndAdvances);
            }
            if (DebitAdjustment != null)
            {
                writer.WriteElementString(nameof(DebitAdjustment), DebitAdjustment);
            }
            if (CreditLimit != null)
            {
                writer.WriteElementString(nameof(CreditLimit), CreditLimit);
            }
            if (CashAdvanceCreditLimit != null)
            {
                writer.WriteElementString(nameof(CashAdvanceCreditLimit), CashAdvanceCreditLimit);
            }
            if (PostStartDate != null)
            {
                writer.WriteElementString(nameof(PostStartDate), PostStartDate);
            }
            if (PostEndDate != null)
            {
                writer.WriteElementString(nameof(PostEndDate), PostEndDate);
            }
            // Tests the flag rather than the value, so an explicit false is written and a
            // never-set AutoPay is left out; testing AutoPay itself would drop every false.
            if (_AutoPayIsSet)
            {
                writer.WriteElementString(nameof(AutoPay), InvariantFormatter.ToInvariantString(AutoPay));
            }
            if (LastPmtInfo != null)
            {
                // Each nested object writes itself under the property's name, which matches the
                // element name the constructor looks for when reading back.
                LastPmtInfo.WriteXml(writer, nameof(LastPmtInfo));
            }
            if (RewardInfo != null)
            {
                RewardInfo.WriteRewardInfo(writer, nameof(RewardInfo));
            }
            if (MarketingInformation != null)
            {
                writer.WriteElementString(nameof(MarketingInformation), MarketingInformation);
            }
            if (ImageData != null)
            {
                ImageData.WriteElement(writer, nameof(ImageData));
            }
            if (Currency != null)
            {
                Currency.WriteCurrencyXml(writer, nameof(Currency));
            }
            if (OriginCurrency != null)
            {
                OriginCurrency.WriteCurrencyXml(writer, nameof(OriginCurrency));
            }
            // The closing tag is written on every path, matching the start element opened above.
            writer.WriteEndElement();
        }
    }
}
