/*
 * Holds one Tax1099 MISC form as raw text amounts, identity strings, two nested address objects, a
 * nested aggregate and three optional flags, and converts it to and from XML. The internal
 * constructor lets the base class read the node first, then walks the node's direct children and
 * stores each one whose local name matches a key from StringTable2. WriteMisc writes the base's
 * common elements and then every field that is set, in a fixed order, using the same table key for
 * each field that the constructor matched. Amounts are never parsed as numbers, so a null string
 * means "absent". Each bool is paired with a Specified flag because a bool has no absent state.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
    /// <summary>
    /// Tax1099 MISC Message
    /// </summary>
    public class Tax1099MISC_V100: AbstractTaxForm1099 {
    /// <summary>
    /// Each string field holds the element text unchanged; null means the element was not seen and
    /// WriteMisc leaves it out, while an empty string is still written as an empty element.
    /// </summary>
    private string rents;
    private string royalties;
    private string otherIncome;
    private string federalTaxWithheld;
    private string fishBoatProceed;
    private string medicalHealthPayment;
    private string nonemployeeCompensation;
    private string substitutePayments;
    /// <summary>
    /// A bool cannot be null, so payer5KSalesSpecified on the next line records whether this value
    /// was ever supplied.
    /// </summary>
    private bool payer5KSales;
    /// <summary>
    /// Set by the constructor when the element is read and by the Payer5KSales setter; WriteMisc
    /// emits the element only when this is true, so a default false produces nothing.
    /// </summary>
    private bool payer5KSalesSpecified;
    private string cropInsuranceProceed;
    private string stateTaxWithheld;
    private string payerState;
    private string payerStateId;
    private string stateIncome;
    /// <summary>
    /// Built from its own child element and written back through WriteAggregate with the same table
    /// key.
    /// </summary>
    private AdditionalStateTaxWithheldAggregate additionalStateTaxWithheldAggregate;
    private string grossAttorney;
    private string excessGolden;
    private string section409ADeferrals;
    private string section409AIncome;
    /// <summary>
    /// Read by the PayerAddress constructor and written by WritePayerAddress; the same pair of
    /// table keys appears in the OID and R forms.
    /// </summary>
    private PayerAddress payerAddress;
    private string payerId;
    private RecipientAddress recipientAddress;
    private string recipientId;
    private string recipientAccount;
    /// <summary>
    /// Paired with tinNotificationSpecified, which follows the same Specified rule as
    /// payer5KSalesSpecified.
    /// </summary>
    private bool tinNotification;
    private bool tinNotificationSpecified;
    /// <summary>
    /// Paired with foreignAccountTaxComplianceActSpecified, which decides whether the element is
    /// written at all.
    /// </summary>
    private bool foreignAccountTaxComplianceAct;
    private bool foreignAccountTaxComplianceActSpecified;
    /// <summary>
    /// Leaves every string and object null and every flag unspecified, so writing a new instance
    /// emits only the wrapper element and whatever WriteCommonElements writes.
    /// </summary>
    public Tax1099MISC_V100(){}
    /// <summary>
    /// base(node) runs before this loop, so the base class reads its own children first; the loop
    /// then sees those same children again and skips any name it does not match.
    /// </summary>
    internal Tax1099MISC_V100(XmlNode node):base(node){
        // Only direct children are examined, matched on LocalName so a namespace prefix makes no
        // difference, with the case-sensitive ordinal comparison of string.Equals. If a name
        // appears twice, the later element overwrites the earlier value. InnerText joins all text
        // below the element, so a child that holds markup yields its flattened text.
        foreach( XmlNode element in node.ChildNodes)
        if (element.LocalName.Equals(StringTable2.GetString(1901569013)))
		rents = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568993)))
		royalties = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568913)))
		otherIncome = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569996)))
		federalTaxWithheld = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568899)))
		fishBoatProceed = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568949)))
		medicalHealthPayment = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568934)))
		nonemployeeCompensation = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568857)))
		substitutePayments = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568839))){
		// Storing the Specified flag along with the value lets a parsed false survive a round
		// trip; without the flag WriteMisc would drop the element.
		payer5KSales = InvariantFormatter.ParseBoolean(element.InnerText);
		payer5KSalesSpecified = true;
            } else if (element.LocalName.Equals(StringTable2.GetString(1901568888)))
		cropInsuranceProceed = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574555)))
		stateTaxWithheld = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574537)))
		payerState = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574584)))
		payerStateId = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901574568)))
		stateIncome = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568875)))
		additionalStateTaxWithheldAggregate = new AdditionalStateTaxWithheldAggregate(element);
            else if (element.LocalName.Equals(StringTable2.GetString(1901568798)))
		grossAttorney = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568817)))
		excessGolden = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568830)))
		section409ADeferrals = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568727)))
		section409AIncome = element.InnerText;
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
		// Parsed the same way as payer5KSales, with its own Specified flag.
		tinNotification = InvariantFormatter.ParseBoolean(element.InnerText);
		tinNotificationSpecified = true;
            } else if (element.LocalName.Equals(StringTable2.GetString(1901569187))){
		// Parsed the same way as payer5KSales; the flag on the next line makes even a false value
		// reappear on write.
		foreignAccountTaxComplianceAct = InvariantFormatter.ParseBoolean(element.InnerText);
		foreignAccountTaxComplianceActSpecified = true;
            }
    }
    /// <summary>
    /// Rents.
    /// </summary>
    public string Rents
    {
        get { 
            return rents;
        }
        // Setters store any string as given, with no format or range check, so non-numeric text is
        // written out verbatim.
        set { 
            rents=value;
        }
    }
    /// <summary>
    /// Royalties.
    /// </summary>
    public string Royalties
    {
        get { 
            return royalties;
        }
        set { 
            royalties=value;
        }
    }
    /// <summary>
    /// OtherIncome.
    /// </summary>
    public string OtherIncome
    {
        get { 
            return otherIncome;
        }
        set { 
            otherIncome=value;
        }
    }
    /// <summary>
    /// FederalTaxWithheld.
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
    /// FishBoatProceed.
    /// </summary>
    public string FishBoatProceed
    {
        get { 
            return fishBoatProceed;
        }
        set { 
            fishBoatProceed=value;
        }
    }
    /// <summary>
    /// MedicalHealthPayment.
    /// </summary>
    public string MedicalHealthPayment
    {
        get { 
            return medicalHealthPayment;
        }
        set { 
            medicalHealthPayment=value;
        }
    }
    /// <summary>
    /// NonemployeeCompensation.
    /// </summary>
    public string NonemployeeCompensation
    {
        get { 
            return nonemployeeCompensation;
        }
        set { 
            nonemployeeCompensation=value;
        }
    }
    /// <summary>
    /// SubstitutePayments.
    /// </summary>
    public string SubstitutePayments
    {
        get { 
            return substitutePayments;
        }
        set { 
            substitutePayments=value;
        }
    }
    /// <summary>
    /// Payer5KSales.
    /// </summary>
    public bool Payer5KSales
    {
        get { 
            return payer5KSales;
        }
        set { 
            payer5KSales=value;
            // Assigning either true or false marks the value as specified, and no member here
            // clears the flag again, so after any assignment the element is always written.
            payer5KSalesSpecified=true;
        }
    }
    /// <summary>
    /// CropInsuranceProceed.
    /// </summary>
    public string CropInsuranceProceed
    {
        get { 
            return cropInsuranceProceed;
        }
        set { 
            cropInsuranceProceed=value;
        }
    }
    /// <summary>
    /// StateTaxWithheld.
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
    /// PayerState.
    /// </summary>
    public string PayerState
    {
        get { 
            return payerState;
        }
        set { 
            payerState=value;
        }
    }
    /// <summary>
    /// PayerStateId.
    /// </summary>
    public string PayerStateId
    {
        get { 
            return payerStateId;
        }
        set { 
            payerStateId=value;
        }
    }
    /// <summary>
    /// StateIncome.
    /// </summary>
    public string StateIncome
    {
        get { 
            return stateIncome;
        }
        set { 
            stateIncome=value;
        }
    }
    /// <summary>
    /// AdditionalStateTaxWithheldAggregate.
    /// </summary>
    public AdditionalStateTaxWithheldAggregate AdditionalStateTaxWithheldAggregate
    {
        // Returns the stored object itself, so changes made through the returned reference show up
        // in the next WriteMisc call.
        get { 
            return additionalStateTaxWithheldAggregate;
        }
        set { 
            additionalStateTaxWithheldAggregate=value;
        }
    }
    /// <summary>
    /// GrossAttorney.
    /// </summary>
    public string GrossAttorney
    {
        get { 
            return grossAttorney;
        }
        set { 
            grossAttorney=value;
        }
    }
    /// <summary>
    /// ExcessGolden.
    /// </summary>
    public string ExcessGolden
    {
        get { 
            return excessGolden;
        }
        set { 
            excessGolden=value;
        }
    }
    /// <summary>
    /// Section409ADeferrals.
    /// </summary>
    public string Section409ADeferrals
    {
        get { 
            return section409ADeferrals;
        }
        set { 
            section409ADeferrals=value;
        }
    }
    /// <summary>
    /// Section409AIncome.
    /// </summary>
    public string Section409AIncome
    {
        get { 
            return section409AIncome;
        }
        set { 
            section409AIncome=value;
        }
    }
    /// <summary>
    /// PayerAddress.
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
    /// PayerId.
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
    /// RecipientAddress.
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
    /// RecipientId.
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
    /// RecipientAccount.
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
    /// TINNotification.
    /// </summary>
    public bool TINNotification
    {
        get { 
            return tinNotification;
        }
        set { 
            tinNotification=value;
            // Like Payer5KSales, any assignment turns on writing of the element.
            tinNotificationSpecified=true;
        }
    }
    /// <summary>
    /// ForeignAccountTaxComplianceAct.
    /// </summary>
    public bool ForeignAccountTaxComplianceAct
    {
        get { 
            return foreignAccountTaxComplianceAct;
        }
        set { 
            foreignAccountTaxComplianceAct=value;
            // Any assignment marks this value as specified for the next write.
            foreignAccountTaxComplianceActSpecified=true;
        }
    }
    /// <summary>
    /// Opens the wrapper under the caller's elementName; only the child names come from the table.
    /// The order of the checks below fixes the child order in the output, whatever the input order
    /// was: for example, input with the payer id before the rents element is written back with
    /// rents first.
    /// </summary>
    internal void WriteMisc(XmlTextWriter writer, string elementName){
        writer.WriteStartElement(elementName);
        // Common elements always come before any MISC-specific field; moving this call would
        // change the child order in the output.
        WriteCommonElements(writer);
        // Only null is skipped; a field read from an empty element holds "" and is written back as
        // an empty element.
        if (rents!=null)
            writer.WriteElementString(StringTable2.GetString(1901569013), rents);
        if (royalties!=null)
            writer.WriteElementString(StringTable2.GetString(1901568993), royalties);
        if (otherIncome!=null)
            writer.WriteElementString(StringTable2.GetString(1901568913), otherIncome);
        if (federalTaxWithheld!=null)
            writer.WriteElementString(StringTable2.GetString(1901569996), federalTaxWithheld);
        if (fishBoatProceed!=null)
            writer.WriteElementString(StringTable2.GetString(1901568899), fishBoatProceed);
        if (medicalHealthPayment!=null)
            writer.WriteElementString(StringTable2.GetString(1901568949), medicalHealthPayment);
        if (nonemployeeCompensation!=null)
            writer.WriteElementString(StringTable2.GetString(1901568934), nonemployeeCompensation);
        if (substitutePayments!=null)
            writer.WriteElementString(StringTable2.GetString(1901568857), substitutePayments);
        // Tests the flag, not the value, so a specified false produces an element and an
        // unspecified false produces none.
        if (payer5KSalesSpecified)
            writer.WriteElementString(StringTable2.GetString(1901568839), InvariantFormatter.ToInvariantString(payer5KSales));
        if (cropInsuranceProceed!=null)
            writer.WriteElementString(StringTable2.GetString(1901568888), cropInsuranceProceed);
        if (stateTaxWithheld!=null)
            writer.WriteElementString(StringTable2.GetString(1901574555), stateTaxWithheld);
        if (payerState!=null)
            writer.WriteElementString(StringTable2.GetString(1901574537), payerState);
        if (payerStateId!=null)
            writer.WriteElementString(StringTable2.GetString(1901574584), payerStateId);
        if (stateIncome!=null)
            writer.WriteElementString(StringTable2.GetString(1901574568), stateIncome);
        // Nested objects write their own start and end tags under the key given here, which is the
        // same key the constructor used to build them.
        if (additionalStateTaxWithheldAggregate!=null)
            additionalStateTaxWithheldAggregate.WriteAggregate(writer, StringTable2.GetString(1901568875));
        if (grossAttorney!=null)
            writer.WriteElementString(StringTable2.GetString(1901568798), grossAttorney);
        if (excessGolden!=null)
            writer.WriteElementString(StringTable2.GetString(1901568817), excessGolden);
        if (section409ADeferrals!=null)
            writer.WriteElementString(StringTable2.GetString(1901568830), section409ADeferrals);
        if (section409AIncome!=null)
            writer.WriteElementString(StringTable2.GetString(1901568727), section409AIncome);
        // Address objects are written only when present; their inner layout is decided by their
        // own write methods.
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
        // Written through InvariantFormatter so the text does not depend on the current culture,
        // mirroring ParseBoolean in the constructor.
        if (tinNotificationSpecified)
            writer.WriteElementString(StringTable2.GetString(1901569460), InvariantFormatter.ToInvariantString(tinNotification));
        if (foreignAccountTaxComplianceActSpecified)
            writer.WriteElementString(StringTable2.GetString(1901569187), InvariantFormatter.ToInvariantString(foreignAccountTaxComplianceAct));
        // Closes the wrapper opened at the top; every child write must stay between the two calls.
        writer.WriteEndElement();
    }
}
}
