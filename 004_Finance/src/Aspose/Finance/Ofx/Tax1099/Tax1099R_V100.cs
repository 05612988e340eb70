/*
 * Holds one Tax1099 R form: raw text amounts, three optional flags, a list of distribution codes,
 * lists of state and local tax aggregates, and payer and recipient details. The internal
 * constructor lets the base class read the node first, then matches each direct child's local name
 * against StringTable2 keys; repeated elements for the three lists are appended, so several codes
 * or aggregates can be read in order. WriteR writes the base's common elements and then each set
 * field in a fixed order, emitting one element per list entry. The lists are created lazily by
 * their property getters, while WriteR reads the fields directly, so writing never creates a list.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
    /// <summary>
    /// Tax1099R Message 
    /// </summary>
    public class Tax1099R_V100: AbstractTaxForm1099 {
    /// <summary>
    /// Amounts stay as the element text; null means absent and is omitted on write.
    /// </summary>
    private string grossDistribution;
    private string taxableAmount;
    /// <summary>
    /// The next six fields form three value and Specified pairs, because a bool has no absent
    /// state; WriteR emits each element only when its flag is true.
    /// </summary>
    private bool taxableAmountNotDetermined;
    private bool taxableAmountNotDeterminedSpecified;
    private bool totalDistribution;
    private bool totalDistributionSpecified;
    private string capitalGain;
    private string federalTaxWithheld;
    private string employeeContribInsurance;
    private string netUnrealizedAppreciationEmployer;
    /// <summary>
    /// Stays null until the DistributionCodes getter first runs; the constructor fills it through
    /// that getter.
    /// </summary>
    private System.Collections.Generic.List<string> distributionCodes;
    private bool iraSepSimp;
    private bool iraSepSimpSpecified;
    private string annualContractDistribution;
    private string annualContractPercentage;
    private string percentageTotalDistribution;
    private string totalEmployeeContribution;
    private string amountAllocableIRR;
    private string firstYearDesignRoth;
    /// <summary>
    /// Each entry becomes its own element on write, in list order.
    /// </summary>
    private System.Collections.Generic.List<StateTaxWithheldAggregate> stateTaxWithheldAggregates;
    /// <summary>
    /// Filled and written like stateTaxWithheldAggregates, under its own table key.
    /// </summary>
    private System.Collections.Generic.List<LocalTaxWithheldAggregate> localTaxWithheldAggregates;
    private PayerAddress payerAddress;
    private string payerId;
    private RecipientAddress recipientAddress;
    private string recipientId;
    private string recipientAccount;
    /// <summary>
    /// Leaves all lists null and all flags unspecified, so a new instance writes only the wrapper
    /// and the common elements.
    /// </summary>
    public Tax1099R_V100(){}
    /// <summary>
    /// base(node) runs first; this loop sees the same children again and ignores names it does not
    /// match.
    /// </summary>
    internal Tax1099R_V100(XmlNode node):base(node){
        // Scalar fields keep the last matching element when a name repeats, while the code and
        // aggregate branches go through the lazy getters and append, so two code elements give a
        // list of two entries in input order.
        foreach( XmlNode element in node.ChildNodes)
        if (element.LocalName.Equals(StringTable2.GetString(1901568675)))
		grossDistribution = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568595)))
		taxableAmount = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568606))){
		// Value and Specified flag are set together so a parsed false is written back.
		taxableAmountNotDetermined = InvariantFormatter.ParseBoolean(element.InnerText);
		taxableAmountNotDeterminedSpecified = true;
            } else if (element.LocalName.Equals(StringTable2.GetString(1901568591))){
		// Same pairing as taxableAmountNotDetermined.
		totalDistribution = InvariantFormatter.ParseBoolean(element.InnerText);
		totalDistributionSpecified = true;
            } else if (element.LocalName.Equals(StringTable2.GetString(1901568639)))
		capitalGain = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569996)))
		federalTaxWithheld = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568621)))
		employeeContribInsurance = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568540)))
		netUnrealizedAppreciationEmployer = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568527)))
		DistributionCodes.Add(element.InnerText);
            else if (element.LocalName.Equals(StringTable2.GetString(1901568572))){
		// Same pairing; without the flag a parsed false would be dropped by WriteR.
		iraSepSimp = InvariantFormatter.ParseBoolean(element.InnerText);
		iraSepSimpSpecified = true;
            } else if (element.LocalName.Equals(StringTable2.GetString(1901568559)))
		annualContractDistribution = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568448)))
		annualContractPercentage = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568498)))
		percentageTotalDistribution = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568485)))
		totalEmployeeContribution = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568404)))
		amountAllocableIRR = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568394)))
		firstYearDesignRoth = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568421)))
		StateTaxWithheldAggregates.Add(new StateTaxWithheldAggregate(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568340)))
		LocalTaxWithheldAggregates.Add(new LocalTaxWithheldAggregate(element));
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
    }
    /// <summary>
    /// Gross distribution
    /// </summary>
    public string GrossDistribution
    {
        get { 
            return grossDistribution;
        }
        set { 
            grossDistribution=value;
        }
    }
    /// <summary>
    /// Monetary amount of taxable distribution. If gross distribution is greater than zero and taxable is zero, set TaxableAmountNotDetermined to true
    /// </summary>
    public string TaxableAmount
    {
        get { 
            return taxableAmount;
        }
        // The setter does not touch TaxableAmountNotDetermined; that flag changes only when it is
        // assigned itself or read from XML.
        set { 
            taxableAmount=value;
        }
    }
    /// <summary>
    /// TaxableAmountNotDetermined
    /// </summary>
    public bool TaxableAmountNotDetermined
    {
        get { 
            return taxableAmountNotDetermined;
        }
        set { 
            taxableAmountNotDetermined=value;
            // Any assignment, true or false, marks the value as specified, and nothing here resets
            // it.
            taxableAmountNotDeterminedSpecified=true;
        }
    }
    /// <summary>
    /// Indicates whether the report is regarding a total distribution
    /// </summary>
    public bool TotalDistribution
    {
        get { 
            return totalDistribution;
        }
        set { 
            totalDistribution=value;
            // Any assignment turns on writing of this element.
            totalDistributionSpecified=true;
        }
    }
    /// <summary>
    /// Capital gain
    /// </summary>
    public string CapitalGain
    {
        get { 
            return capitalGain;
        }
        set { 
            capitalGain=value;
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
    /// Employee contributions or insurance premiums
    /// </summary>
    public string EmployeeContribInsurance
    {
        get { 
            return employeeContribInsurance;
        }
        set { 
            employeeContribInsurance=value;
        }
    }
    /// <summary>
    /// Net unrealized appreciation in employer’s securities
    /// </summary>
    public string NetUnrealizedAppreciationEmployer
    {
        get { 
            return netUnrealizedAppreciationEmployer;
        }
        set { 
            netUnrealizedAppreciationEmployer=value;
        }
    }
    /// <summary>
    /// Distribution code(s) (multiple possible)
    /// </summary>
    public System.Collections.Generic.List<string> DistributionCodes
    {
        get {
            // Creates the list on first read, so callers can Add without a null check; after
            // assigning null through the setter, the next read returns a new empty list, for
            // example Count then gives 0.
            if (distributionCodes == null) distributionCodes = new System.Collections.Generic.List<string>();
            return distributionCodes; 
        }
        set { 
            // Stores the caller's list reference as is, so later changes the caller makes to that
            // list show up in the next WriteR call.
            distributionCodes=value;
        }
    }
    /// <summary>
    /// IRA/SEP/SIMPLE
    /// </summary>
    public bool IraSepSimp
    {
        get { 
            return iraSepSimp;
        }
        set { 
            iraSepSimp=value;
            // Any assignment turns on writing of this element.
            iraSepSimpSpecified=true;
        }
    }
    /// <summary>
    /// The total amount of the distribution from annuity contracts
    /// </summary>
    public string AnnualContractDistribution
    {
        get { 
            return annualContractDistribution;
        }
        set { 
            annualContractDistribution=value;
        }
    }
    /// <summary>
    /// The percentage of the total distribution that was from annuity contracts
    /// </summary>
    public string AnnualContractPercentage
    {
        get { 
            return annualContractPercentage;
        }
        set { 
            annualContractPercentage=value;
        }
    }
    /// <summary>
    /// The total distribution percentage
    /// </summary>
    public string PercentageTotalDistribution
    {
        get { 
            return percentageTotalDistribution;
        }
        set { 
            percentageTotalDistribution=value;
        }
    }
    /// <summary>
    /// The amount of the distribution representing the employee's investment
    /// </summary>
    public string TotalEmployeeContribution
    {
        get { 
            return totalEmployeeContribution;
        }
        set { 
            totalEmployeeContribution=value;
        }
    }
    /// <summary>
    /// AmountAllocableIRR
    /// </summary>
    public string AmountAllocableIRR
    {
        get { 
            return amountAllocableIRR;
        }
        set { 
            amountAllocableIRR=value;
        }
    }
    /// <summary>
    /// FirstYearDesignRoth
    /// </summary>
    public string FirstYearDesignRoth
    {
        get { 
            return firstYearDesignRoth;
        }
        set { 
            firstYearDesignRoth=value;
        }
    }
    /// <summary>
    /// StateTaxWithheldAggregate
    /// </summary>
    public System.Collections.Generic.List<StateTaxWithheldAggregate> StateTaxWithheldAggregates
    {
        get {
            // Lazily created on first read, like DistributionCodes.
            if (stateTaxWithheldAggregates == null) stateTaxWithheldAggregates = new System.Collections.Generic.List<StateTaxWithheldAggregate>();
            return stateTaxWithheldAggregates; 
        }
        set { 
            // Stores the caller's list itself; null is accepted and the next read replaces it with
            // an empty list.
            stateTaxWithheldAggregates=value;
        }
    }
    /// <summary>
    /// LocalTaxWithheldAggregate
    /// </summary>
    public System.Collections.Generic.List<LocalTaxWithheldAggregate> LocalTaxWithheldAggregates
    {
        get {
            // Lazily created on first read, like the other lists in this class.
            if (localTaxWithheldAggregates == null) localTaxWithheldAggregates = new System.Collections.Generic.List<LocalTaxWithheldAggregate>();
            return localTaxWithheldAggregates; 
        }
        set { 
            localTaxWithheldAggregates=value;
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
    /// The wrapper name comes from the caller. The sequence of checks fixes the output order, so
    /// list elements always appear after the scalar fields that precede them here, whatever the
    /// input order.
    /// </summary>
    internal void WriteR(XmlTextWriter writer, string elementName){
        writer.WriteStartElement(elementName);
        // Common base elements are written before any R-specific child.
        WriteCommonElements(writer);
        // Only null is skipped; a field read from an empty element holds "" and comes back as an
        // empty element.
        if (grossDistribution!=null)
            writer.WriteElementString(StringTable2.GetString(1901568675), grossDistribution);
        if (taxableAmount!=null)
            writer.WriteElementString(StringTable2.GetString(1901568595), taxableAmount);
        // Decided by the Specified flag, not by the value, so a default false that was never set
        // writes nothing.
        if (taxableAmountNotDeterminedSpecified)
            writer.WriteElementString(StringTable2.GetString(1901568606), InvariantFormatter.ToInvariantString(taxableAmountNotDetermined));
        if (totalDistributionSpecified)
            writer.WriteElementString(StringTable2.GetString(1901568591), InvariantFormatter.ToInvariantString(totalDistribution));
        if (capitalGain!=null)
            writer.WriteElementString(StringTable2.GetString(1901568639), capitalGain);
        if (federalTaxWithheld!=null)
            writer.WriteElementString(StringTable2.GetString(1901569996), federalTaxWithheld);
        if (employeeContribInsurance!=null)
            writer.WriteElementString(StringTable2.GetString(1901568621), employeeContribInsurance);
        if (netUnrealizedAppreciationEmployer!=null)
            writer.WriteElementString(StringTable2.GetString(1901568540), netUnrealizedAppreciationEmployer);
        // Checks the field, not the property, so writing never creates an empty list; an empty or
        // null list writes nothing at all.
        if (distributionCodes != null && distributionCodes .Count > 0) {
            foreach (string code in distributionCodes) {
                // Every code is written under the same element name, one element per entry, so two
                // codes read from two elements come back as two elements in the same order.
                writer.WriteElementString(StringTable2.GetString(1901568527), code);
            }
        }
        // Written only when the flag was read from XML or assigned through IraSepSimp.
        if (iraSepSimpSpecified)
            writer.WriteElementString(StringTable2.GetString(1901568572), InvariantFormatter.ToInvariantString(iraSepSimp));
        if (annualContractDistribution!=null)
            writer.WriteElementString(StringTable2.GetString(1901568559), annualContractDistribution);
        if (annualContractPercentage!=null)
            writer.WriteElementString(StringTable2.GetString(1901568448), annualContractPercentage);
        if (percentageTotalDistribution!=null)
            writer.WriteElementString(StringTable2.GetString(1901568498), percentageTotalDistribution);
        if (totalEmployeeContribution!=null)
            writer.WriteElementString(StringTable2.GetString(1901568485), totalEmployeeContribution);
        if (amountAllocableIRR!=null)
            writer.WriteElementString(StringTable2.GetString(1901568404), amountAllocableIRR);
        if (firstYearDesignRoth!=null)
            writer.WriteElementString(StringTable2.GetString(1901568394), firstYearDesignRoth);
        // As with the codes, a null or empty list writes nothing.
        if (stateTaxWithheldAggregates != null && stateTaxWithheldAggregates.Count > 0)
        {
            foreach (StateTaxWithheldAggregate stateTax in stateTaxWithheldAggregates)
            {
                // Each aggregate writes its own start and end tags under the key the constructor
                // matched.
                stateTax.WriteStateTax(writer, StringTable2.GetString(1901568421));
            }
        }
        if (localTaxWithheldAggregates != null && localTaxWithheldAggregates.Count > 0)
        {
            foreach (LocalTaxWithheldAggregate localTax in localTaxWithheldAggregates)
            {
                // Local aggregates follow all state aggregates in the output, whatever their order
                // in the input.
                localTax.WriteLocalTax(writer, StringTable2.GetString(1901568340));
            }
        }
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
        // Closes the wrapper; all child writes must stay before this call.
        writer.WriteEndElement();
    }
}
}
