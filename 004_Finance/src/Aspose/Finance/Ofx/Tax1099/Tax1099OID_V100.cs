/*
 * Holds one Tax1099 OID form as raw text amounts and identifiers, one nested additional-state
 * aggregate, payer and recipient address objects and two optional flags, and reads and writes it
 * as XML. The internal constructor passes the node to the base class first and then matches each
 * direct child's local name against StringTable2 keys, storing the text or building the nested
 * object. WriteOid writes the base's common elements and then each field that is set, in a fixed
 * order, with the same key for each field as the reader. The federal tax, payer, recipient and
 * flag fields use the same table keys as the MISC form, so they share element names with it.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
    /// <summary>
    /// Tax1099 OID Message 
    /// </summary>
    public class Tax1099OID_V100: AbstractTaxForm1099 {
    /// <summary>
    /// Amount strings are kept exactly as read; null marks an absent element, which WriteOid then
    /// omits.
    /// </summary>
    private string originalIssueDiscount;
    private string otherPeriodicInterest;
    private string earlyWithdrawalPenalty;
    private string federalTaxWithheld;
    private string marketDiscount;
    private string acquisitionPremium;
    /// <summary>
    /// Free text like the other strings; nothing limits its length or content.
    /// </summary>
    private string description;
    private string originalIssueDiscountOnUSTreasury;
    private string investmentExpense;
    /// <summary>
    /// State fields use their own table keys, distinct from the keys the MISC form uses for its
    /// state fields.
    /// </summary>
    private string stateCode;
    private string stateIdNumber;
    private string stateTaxWithheld;
    /// <summary>
    /// Parsed from and written to the same child key through this type's constructor and
    /// WriteAggregate.
    /// </summary>
    private AddlStateTaxWheldAggregate addlStateTaxWheldAggregate;
    private PayerAddress payerAddress;
    private string payerId;
    private RecipientAddress recipientAddress;
    private string recipientId;
    private string recipientAccount;
    /// <summary>
    /// Paired with tinNotificationSpecified because a bool cannot be null; only a specified value
    /// is written.
    /// </summary>
    private bool tinNotification;
    private bool tinNotificationSpecified;
    /// <summary>
    /// Paired with foreignAccountTaxComplianceActSpecified on the same rule.
    /// </summary>
    private bool foreignAccountTaxComplianceAct;
    private bool foreignAccountTaxComplianceActSpecified;
    /// <summary>
    /// All fields start null or false with no flag specified, so a new instance writes only the
    /// wrapper and the common elements.
    /// </summary>
    public Tax1099OID_V100(){}
    /// <summary>
    /// base(node) reads the base class's children first; this loop sees every child again and skips
    /// names it does not recognise.
    /// </summary>
    internal Tax1099OID_V100(XmlNode node):base(node){
        // Matching is on LocalName with a case-sensitive ordinal compare, over direct children
        // only. A repeated element overwrites the earlier value, and an empty element stores ""
        // rather than null.
        foreach( XmlNode element in node.ChildNodes)
        if (element.LocalName.Equals(StringTable2.GetString(1901568715)))
		originalIssueDiscount = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568762)))
		otherPeriodicInterest = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569100)))
		earlyWithdrawalPenalty = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569996)))
		federalTaxWithheld = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569080)))
		marketDiscount = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568748)))
		acquisitionPremium = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568671)))
		description = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568689)))
		originalIssueDiscountOnUSTreasury = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569330)))
		investmentExpense = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574489)))
		stateCode = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574473)))
		stateIdNumber = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574520)))
		stateTaxWithheld = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569163)))
		addlStateTaxWheldAggregate = new AddlStateTaxWheldAggregate(element);
            else if (element.LocalName.Equals(StringTable2.GetString(1901569486)))
		payerAddress = new PayerAddress(element);
            else if (element.LocalName.Equals(StringTable2.GetString(1901569534)))
		payerId = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569516)))
		recipientAddress = new RecipientAddress(element);
            else if (element.LocalName.Equals(StringTable2.GetString(1901569434)))
		recipientId = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569414)))
		recipientAccount = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569460))){
		// The Specified flag is set together with the value so that a parsed false is written back
		// on a round trip.
		tinNotification = InvariantFormatter.ParseBoolean(element.InnerText);
		tinNotificationSpecified = true;
            } else if (element.LocalName.Equals(StringTable2.GetString(1901569187))){
		// Same pattern as tinNotification: value and Specified flag are set together.
		foreignAccountTaxComplianceAct = InvariantFormatter.ParseBoolean(element.InnerText);
		foreignAccountTaxComplianceActSpecified = true;
            }
    }
    /// <summary>
    /// Original issue discount
    /// </summary>
    public string OriginalIssueDiscount
    {
        get { 
            return originalIssueDiscount;
        }
        set { 
            // Setters apply no validation; the text is stored and later written as it stands.
            originalIssueDiscount=value;
        }
    }
    /// <summary>
    /// Other Periodic Interest – amounts of accrued interest for the year when the amount includes payments not made during the year
    /// </summary>
    public string OtherPeriodicInterest
    {
        get { 
            return otherPeriodicInterest;
        }
        set { 
            otherPeriodicInterest=value;
        }
    }
    /// <summary>
    /// Early Withdrawal Penalty
    /// </summary>
    public string EarlyWithdrawalPenalty
    {
        get { 
            return earlyWithdrawalPenalty;
        }
        set { 
            earlyWithdrawalPenalty=value;
        }
    }
    /// <summary>
    /// Federal tax withheld
    /// </summary>
    public string FederalTaxWithheld
    {
        get { 
            return federalTaxWithheld;
        }
        set { 
            federalTaxWithheld=value;
        }
    }
    /// <summary>
    /// Market Discount
    /// </summary>
    public string MarketDiscount
    {
        get { 
            return marketDiscount;
        }
        set { 
            marketDiscount=value;
        }
    }
    /// <summary>
    /// Acquisition Premium
    /// </summary>
    public string AcquisitionPremium
    {
        get { 
            return acquisitionPremium;
        }
        set { 
            acquisitionPremium=value;
        }
    }
    /// <summary>
    /// Description
    /// </summary>
    public string Description
    {
        get { 
            return description;
        }
        set { 
            description=value;
        }
    }
    /// <summary>
    /// Original issue discount US Treasury
    /// </summary>
    public string OriginalIssueDiscountOnUSTreasury
    {
        get { 
            return originalIssueDiscountOnUSTreasury;
        }
        set { 
            originalIssueDiscountOnUSTreasury=value;
        }
    }
    /// <summary>
    /// Investment Expense–Dollar amount of any investment expense, such as a trustee’s fee, associated with the holding of a publicly offered single-class pro rata interest in the Trust
    /// </summary>
    public string InvestmentExpense
    {
        get { 
            return investmentExpense;
        }
        set { 
            investmentExpense=value;
        }
    }
    /// <summary>
    /// StateCode
    /// </summary>
    public string StateCode
    {
        get { 
            return stateCode;
        }
        set { 
            stateCode=value;
        }
    }
    /// <summary>
    /// State id Number
    /// </summary>
    public string StateIdNumber
    {
        get { 
            return stateIdNumber;
        }
        set { 
            stateIdNumber=value;
        }
    }
    /// <summary>
    /// State tax withheld–Enter the dollar amount of the state tax withheld
    /// </summary>
    public string StateTaxWithheld
    {
        get { 
            return stateTaxWithheld;
        }
        set { 
            stateTaxWithheld=value;
        }
    }
    /// <summary>
    /// AddlStateTaxWheldAggregate
    /// </summary>
    public AddlStateTaxWheldAggregate AddlStateTaxWheldAggregate
    {
        get { 
            // Returns the stored object itself, so edits through it reach the next WriteOid call.
            return addlStateTaxWheldAggregate;
        }
        set { 
            addlStateTaxWheldAggregate=value;
        }
    }
    /// <summary>
    /// PayerAddress
    /// </summary>
    public PayerAddress PayerAddress
    {
        get { 
            return payerAddress;
        }
        set { 
            payerAddress=value;
        }
    }
    /// <summary>
    /// PayerId
    /// </summary>
    public string PayerId
    {
        get { 
            return payerId;
        }
        set { 
            payerId=value;
        }
    }
    /// <summary>
    /// RecipientAddress
    /// </summary>
    public RecipientAddress RecipientAddress
    {
        get { 
            return recipientAddress;
        }
        set { 
            recipientAddress=value;
        }
    }
    /// <summary>
    /// RecipientId
    /// </summary>
    public string RecipientId
    {
        get { 
            return recipientId;
        }
        set { 
            recipientId=value;
        }
    }
    /// <summary>
    /// RecipientAccount
    /// </summary>
    public string RecipientAccount
    {
        get { 
            return recipientAccount;
        }
        set { 
            recipientAccount=value;
        }
    }
    /// <summary>
    /// TINNotification
    /// </summary>
    public bool TINNotification
    {
        get { 
            return tinNotification;
        }
        set { 
            tinNotification=value;
            // Any assignment, including false, marks the value as specified, and nothing here
            // resets it.
            tinNotificationSpecified=true;
        }
    }
    /// <summary>
    /// ForeignAccountTaxComplianceAct
    /// </summary>
    public bool ForeignAccountTaxComplianceAct
    {
        get { 
            return foreignAccountTaxComplianceAct;
        }
        set { 
            foreignAccountTaxComplianceAct=value;
            // Any assignment marks the flag specified, so the element is written from then on.
            foreignAccountTaxComplianceActSpecified=true;
        }
    }
    /// <summary>
    /// The wrapper name comes from the caller; the child order is fixed by the sequence of checks
    /// below, so for example an input with the description element before the market discount
    /// element is written back with market discount first.
    /// </summary>
    internal void WriteOid(XmlTextWriter writer, string elementName){
        writer.WriteStartElement(elementName);
        // Common base elements precede all OID fields in the output.
        WriteCommonElements(writer);
        // Only null is skipped; an empty string still yields an empty element.
        if (originalIssueDiscount!=null)
            writer.WriteElementString(StringTable2.GetString(1901568715), originalIssueDiscount);
        if (otherPeriodicInterest!=null)
            writer.WriteElementString(StringTable2.GetString(1901568762), otherPeriodicInterest);
        if (earlyWithdrawalPenalty!=null)
            writer.WriteElementString(StringTable2.GetString(1901569100), earlyWithdrawalPenalty);
        if (federalTaxWithheld!=null)
            writer.WriteElementString(StringTable2.GetString(1901569996), federalTaxWithheld);
        if (marketDiscount!=null)
            writer.WriteElementString(StringTable2.GetString(1901569080), marketDiscount);
        if (acquisitionPremium!=null)
            writer.WriteElementString(StringTable2.GetString(1901568748), acquisitionPremium);
        if (description!=null)
            writer.WriteElementString(StringTable2.GetString(1901568671), description);
        if (originalIssueDiscountOnUSTreasury!=null)
            writer.WriteElementString(StringTable2.GetString(1901568689), originalIssueDiscountOnUSTreasury);
        if (investmentExpense!=null)
            writer.WriteElementString(StringTable2.GetString(1901569330), investmentExpense);
        if (stateCode!=null)
            writer.WriteElementString(StringTable2.GetString(1901574489), stateCode);
        if (stateIdNumber!=null)
            writer.WriteElementString(StringTable2.GetString(1901574473), stateIdNumber);
        if (stateTaxWithheld!=null)
            writer.WriteElementString(StringTable2.GetString(1901574520), stateTaxWithheld);
        // The nested aggregate writes its own start and end tags under the key the constructor
        // matched.
        if (addlStateTaxWheldAggregate != null)
            addlStateTaxWheldAggregate.WriteAggregate(writer, StringTable2.GetString(1901569163));
        if (payerAddress != null)
            payerAddress.WritePayerAddress(writer, StringTable2.GetString(1901569486));
        if (payerId!=null)
            writer.WriteElementString(StringTable2.GetString(1901569534), payerId);
        if (recipientAddress != null)
            recipientAddress.WriteRecipientAddress(writer, StringTable2.GetString(1901569516));
        if (recipientId!=null)
            writer.WriteElementString(StringTable2.GetString(1901569434), recipientId);
        if (recipientAccount!=null)
            writer.WriteElementString(StringTable2.GetString(1901569414), recipientAccount);
        // Decided by the Specified flag rather than the value, so only values that were read or
        // assigned appear.
        if (tinNotificationSpecified)
            writer.WriteElementString(StringTable2.GetString(1901569460), InvariantFormatter.ToInvariantString(tinNotification));
        if (foreignAccountTaxComplianceActSpecified)
            writer.WriteElementString(StringTable2.GetString(1901569187), InvariantFormatter.ToInvariantString(foreignAccountTaxComplianceAct));
        // Closes the wrapper; all child writes must stay before this call.
        writer.WriteEndElement();
    }
}
}
