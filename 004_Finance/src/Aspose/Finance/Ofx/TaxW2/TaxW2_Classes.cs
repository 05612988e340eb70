/*
 * Models the W-2 tax form in two message versions, each read from an XML node and written back as
 * XML. Each class's internal XmlNode constructor lets the base class read the shared fields first.
 * It then walks the direct children once, keeping amounts as raw text, building nested objects for
 * employer, employee, codes, other entries, and state and local info, and recording which yes/no
 * flags were present. The matching Write method emits the base fields first, then only the members
 * that are set, in a fixed order that does not depend on the order they were read. The two
 * versions differ in some flag tag names, in the extra fields they carry, and in which flags have
 * public setters.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.WireTransfer;

namespace Aspose.Finance.Ofx.TaxW2
{
    /// <summary>
    /// v.100
    /// </summary>
    public class TaxW2_V100 : AbstractTaxW2
    {
        /// <summary>
        /// Model for the first message version. Each amount is stored as the element text just as
        /// read, with no numeric parsing, so a value such as 1234.50 is written back character for
        /// character. A null field means the element was absent or cleared, and the writer skips
        /// it.
        /// </summary>
        private Employer employer;
        private Employee employee;
        private String wages;
        private String federalTaxWithheld;
        private String socialSecurityWages;
        private String socialSecurityTaxWithheld;
        private String medicareWages;
        private String medicareTaxWithheld;
        private String socialSecurityTips;
        private String allocatedTips;
        private String advancedEIC;
        private String dependentCareBenefit;
        private String nonqualifiedPlan;
        private String additionalAmount;
        /// <summary>
        /// Each list stays null until it is read through its property or a matching child is
        /// parsed. The writer treats null and empty the same way.
        /// </summary>
        private List<Codes> codeses;
        private List<Other> others;
        /// <summary>
        /// Each flag pairs a value with an isSet marker, so a missing element (false, not set) can
        /// be told apart from an explicit false (false, set). Only set flags are written.
        /// </summary>
        private bool statutory;
        private bool isSetStatutory;
        private bool retirementPlan;
        private bool isSetRetirementPlan;
        private bool thirdPartySickPay;
        private bool isSetThirdPartySickPay;
        private bool deceased;
        private bool isSetDeceased;
        private bool pensionPlan;
        private bool isSetPensionPlan;
        private List<StateInfo> stateInfos;
        private List<LocalInfo> localInfos;

        /// <summary>
        /// Builds an empty form for callers that fill it through properties. Every field starts
        /// null or false and unset, so writing it adds no W-2 children beyond what the base class
        /// writes.
        /// </summary>
        public TaxW2_V100()
        {
        }

        /// <summary>
        /// The base constructor consumes root before this body runs, and this loop then handles
        /// only the W-2 specific children. Children are matched by local name, so a namespace
        /// prefix does not change the match. Children with no matching branch are ignored. A
        /// repeated single-value tag overwrites the earlier value: two WAGES children holding
        /// 100.00 then 200.00 leave wages as 200.00. Repeated list tags are appended in document
        /// order.
        /// </summary>
        internal TaxW2_V100(XmlNode root) : base(root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("EMPLOYER"))
                {
                    // Employer parses its own subtree; a second EMPLOYER child replaces the first
                    // object.
                    employer = new Employer(node);
                    continue;
                }
                if (node.LocalName.Equals("EE"))
                {
                    employee = new Employee(node);
                    continue;
                }
                if (node.LocalName.Equals("WAGES"))
                {
                    // InnerText gathers all descendant text of the element, so the stored amount
                    // is the whole text content, not a parsed number.
                    wages = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("FEDTAXWH"))
                {
                    federalTaxWithheld = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("SSWAGES"))
                {
                    socialSecurityWages = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("SSTAXWH"))
                {
                    socialSecurityTaxWithheld = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("MEDWAGES"))
                {
                    medicareWages = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("MEDTAXWH"))
                {
                    medicareTaxWithheld = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("SSTIPS"))
                {
                    socialSecurityTips = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ALLOCTIP"))
                {
                    allocatedTips = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ADVEIC"))
                {
                    advancedEIC = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("DEPCARE"))
                {
                    dependentCareBenefit = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("NONQUAL"))
                {
                    nonqualifiedPlan = node.InnerText;
                    continue;
                }
                // The tag for the additional amount comes from a string table lookup rather than a
                // literal. The writer uses the same lookup, so the tag read and the tag written
                // stay equal.
                if (node.LocalName.Equals(StringTable2.GetString(1901571760)))
                {
                    additionalAmount = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("CODES"))
                {
                    // This goes through the property rather than the field, so the list is created
                    // on the first CODES child and each further one is appended.
                    Codeses.Add(new Codes(node));
                    continue;
                }
                if (node.LocalName.Equals("OTHERS"))
                {
                    Others.Add(new Other(node));
                    continue;
                }
                if (node.LocalName.Equals("STATUTORY"))
                {
                    // The shared invariant formatter parses the text. isSet is raised even when
                    // the parsed value is false, so an explicit false is written back as an
                    // element.
                    statutory = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetStatutory = true;
                    continue;
                }
                if (node.LocalName.Equals("RETPLAN"))
                {
                    // This version reads the retirement flag from RETPLAN and the sick pay flag
                    // from THIRTYSICK; the later version uses other tags.
                    retirementPlan = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetRetirementPlan = true;
                    continue;
                }
                if (node.LocalName.Equals("THIRTYSICK"))
                {
                    thirdPartySickPay = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetThirdPartySickPay = true;
                    continue;
                }
                if (node.LocalName.Equals("DECEASED"))
                {
                    deceased = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetDeceased = true;
                    continue;
                }
                if (node.LocalName.Equals("PENSIONPLANEXEMPT"))
                {
                    pensionPlan = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetPensionPlan = true;
                    continue;
                }
                if (node.LocalName.Equals("STATEINFO"))
                {
                    StateInfos.Add(new StateInfo(node));
                    continue;
                }
                if (node.LocalName.Equals("LOCALINFO"))
                {
                    // This is the last branch, so it needs no continue.
                    LocalInfos.Add(new LocalInfo(node));
                }
            }
        }

        /// <returns>EMPLOYER</returns>
        public Employer Employer
        {
            get { return employer; }
            // Assigning null drops the EMPLOYER element on the next write.
            set { this.employer = value; }
        }

        /// <returns>EE</returns>
        public Employee Employee
        {
            get { return employee; }
            set { this.employee = value; }
        }

        /// <returns>WAGES</returns>
        public String Wages
        {
            get { return wages; }
            // Any string is stored as is, and the writer copies it verbatim. Setting null removes
            // WAGES from the output.
            set { this.wages = value; }
        }

        /// <returns>FEDTAXWH</returns>
        public String FederalTaxWithheld
        {
            get { return federalTaxWithheld; }
            set { this.federalTaxWithheld = value; }
        }

        /// <returns>SSWAGES</returns>
        public String SocialSecurityWages
        {
            get { return socialSecurityWages; }
            set { this.socialSecurityWages = value; }
        }

        /// <returns>SSTAXWH</returns>
        public String SocialSecurityTaxWithheld
        {
            get { return socialSecurityTaxWithheld; }
            set { this.socialSecurityTaxWithheld = value; }
        }

        /// <returns>MEDWAGES</returns>
        public String MedicareWages
        {
            get { return medicareWages; }
            set { this.medicareWages = value; }
        }

        /// <returns>MEDTAXWH</returns>
        public String MedicareTaxWithheld
        {
            get { return medicareTaxWithheld; }
            set { this.medicareTaxWithheld = value; }
        }

        /// <returns>SSTIPS</returns>
        public String SocialSecurityTips
        {
            get { return socialSecurityTips; }
            set { this.socialSecurityTips = value; }
        }

        /// <returns>ALLOCTIP</returns>
        public String AllocatedTips
        {
            get { return allocatedTips; }
            set { this.allocatedTips = value; }
        }

        /// <returns>ADVEIC</returns>
        public String AdvancedEIC
        {
            get { return advancedEIC; }
            set { this.advancedEIC = value; }
        }

        /// <returns>DEPCARE</returns>
        public String DependentCareBenefit
        {
            get { return dependentCareBenefit; }
            set { this.dependentCareBenefit = value; }
        }

        /// <returns>NONQUAL</returns>
        public String NonqualifiedPlan
        {
            get { return nonqualifiedPlan; }
            set { this.nonqualifiedPlan = value; }
        }

        /// <returns>CODES</returns>
        public List<Codes> Codeses
        {
            // Creates the list on first access, so callers can Add without a null check. The
            // setter may store null; the next get then creates a fresh empty list.
            get
            {
                if (codeses == null)
                {
                    codeses = new List<Codes>();
                }
                return codeses;
            }
            set { this.codeses = value; }
        }

        /// <returns>OTHERS</returns>
        public List<Other> Others
        {
            get
            {
                if (others == null)
                {
                    others = new List<Other>();
                }
                return others;
            }
            set { this.others = value; }
        }

        /// <returns>STATUTORY</returns>
        public bool Statutory
        {
            get { return statutory; }
            set
            {
                // Assigning marks the flag as set, so even false makes the writer emit STATUTORY.
                // Nothing in this class clears the marker once it is raised.
                this.statutory = value;
                isSetStatutory = true;
            }
        }

        /// <returns>STATEINFO</returns>
        public List<StateInfo> StateInfos
        {
            get
            {
                if (stateInfos == null)
                {
                    stateInfos = new List<StateInfo>();
                }
                return stateInfos;
            }
            set { this.stateInfos = value; }
        }

        /// <returns>LOCALINFO</returns>
        public List<LocalInfo> LocalInfos
        {
            get
            {
                if (localInfos == null)
                {
                    localInfos = new List<LocalInfo>();
                }
                return localInfos;
            }
            set { this.localInfos = value; }
        }

        /// <summary>
        /// Opens exactly one element named tagName and closes it at the end. Between the tags come
        /// the base common fields, then employer and employee, the amounts, the codes and others,
        /// the flags, and finally state and local info. A reader of this output always sees the
        /// children in this order, whatever order they were parsed or assigned in.
        /// </summary>
        internal void WriteV100Xml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            // Common fields are written right after the start tag, so they come before every W-2
            // specific child.
            base.WriteCommonFields(xmlOut);

            if (employer != null)
            {
                // Each nested object writes its own element under the tag given here. That tag is
                // the one the parser looks for, so the output can be read back.
                employer.WriteEmployer(xmlOut, "EMPLOYER");
            }
            if (employee != null)
            {
                employee.WriteEmployee(xmlOut, "EE");
            }
            // Only null skips an amount; an empty string still produces an empty WAGES element.
            if (wages != null)
            {
                xmlOut.WriteElementString("WAGES", wages);
            }
            if (federalTaxWithheld != null)
            {
                xmlOut.WriteElementString("FEDTAXWH", federalTaxWithheld);
            }
            if (socialSecurityWages != null)
            {
                xmlOut.WriteElementString("SSWAGES", socialSecurityWages);
            }
            if (socialSecurityTaxWithheld != null)
            {
                xmlOut.WriteElementString("SSTAXWH", socialSecurityTaxWithheld);
            }
            if (medicareWages != null)
            {
                xmlOut.WriteElementString("MEDWAGES", medicareWages);
            }
            if (medicareTaxWithheld != null)
            {
                xmlOut.WriteElementString("MEDTAXWH", medicareTaxWithheld);
            }
            if (socialSecurityTips != null)
            {
                xmlOut.WriteElementString("SSTIPS", socialSecurityTips);
            }
            if (allocatedTips != null)
            {
                xmlOut.WriteElementString("ALLOCTIP", allocatedTips);
            }
            if (advancedEIC != null)
            {
                xmlOut.WriteElementString("ADVEIC", advancedEIC);
            }
            if (dependentCareBenefit != null)
            {
                xmlOut.WriteElementString("DEPCARE", dependentCareBenefit);
            }
            if (nonqualifiedPlan != null)
            {
                xmlOut.WriteElementString("NONQUAL", nonqualifiedPlan);
            }
            if (additionalAmount != null)
            {
                // Uses the same table lookup as the parser for the tag name.
                xmlOut.WriteElementString(StringTable2.GetString(1901571760), additionalAmount);
            }
            // The Count test only avoids an empty loop. Null and empty lists both produce no CODES
            // elements, and a list of three produces three CODES siblings in list order.
            if ((codeses != null) && (codeses.Count > 0))
            {
                foreach (var codes in codeses)
                {
                    codes.WriteCodes(xmlOut, "CODES");
                }
            }
            if ((others != null) && (others.Count > 0))
            {
                foreach (var other in others)
                {
                    other.WriteOther(xmlOut, "OTHERS");
                }
            }
            // Flags are written according to isSet, not their value. A parsed or assigned false
            // appears as an element, while a flag that was never touched is left out.
            if (isSetStatutory)
            {
                xmlOut.WriteElementString("STATUTORY", InvariantFormatter.ToInvariantString(statutory));
            }
            if (isSetRetirementPlan)
            {
                xmlOut.WriteElementString("RETPLAN", InvariantFormatter.ToInvariantString(retirementPlan));
            }
            if (isSetThirdPartySickPay)
            {
                xmlOut.WriteElementString("THIRTYSICK", InvariantFormatter.ToInvariantString(thirdPartySickPay));
            }
            if (isSetDeceased)
            {
                xmlOut.WriteElementString("DECEASED", InvariantFormatter.ToInvariantString(deceased));
            }
            if (isSetPensionPlan)
            {
                xmlOut.WriteElementString("PENSIONPLANEXEMPT", InvariantFormatter.ToInvariantString(pensionPlan));
            }
            // State entries follow the flags; each one writes itself as a separate STATEINFO
            // element.
            if ((stateInfos != null) && (stateInfos.Count > 0))
            {
                foreach (var stateInfo in stateInfos)
                {
                    stateInfo.WriteStateInfo(xmlOut, "STATEINFO");
                }
            }
            if ((localInfos != null) && (localInfos.Count > 0))
            {
                foreach (var localInfo in localInfos)
                {
                    localInfo.WriteLocalInfo(xmlOut, "LOCALINFO");
                }
            }

            // Closes the element opened above. Each call between the two tags writes complete
            // elements, so nesting stays balanced.
            xmlOut.WriteEndElement();
        }
    }

    /// <summary>
    /// v.200 and better
    /// </summary>
    public class TaxW2_V200 : AbstractTaxW2
    {
        /// <summary>
        /// Model for the later message version. Compared with the first version, it drops the
        /// additional amount and the deceased flag, renames the retirement and sick pay tags to
        /// RTRMNT and THIRDPARTYSICKPAY, and adds W2VERCODE. It also exposes setters for three of
        /// its four flags. Storage follows the same rules: text amounts, null as absent, lazily
        /// created lists and isSet flags.
        /// </summary>
        private Employer employer;
        private Employee employee;
        private String wages;
        private String federalTaxWithheld;
        private String socialSecurityWages;
        private String socialSecurityTaxWithheld;
        private String medicareWages;
        private String medicareTaxWithheld;
        private String socialSecurityTips;
        private String allocatedTips;
        private String advancedEIC;
        private String dependentCareBenefit;
        private String nonqualifiedPlan;
        private List<Codes> codeses;
        private List<Other> others;
        private bool statutory;
        private bool isSetStatutory;
        private bool retirementPlan;
        private bool isSetRetirementPlan;
        private bool thirdPartySickPay;
        private bool isSetThirdPartySickPay;
        private bool pensionPlan;
        private bool isSetPensionPlan;
        private List<StateInfo> stateInfos;
        private List<LocalInfo> localInfos;
        /// <summary>
        /// Verification code text; null means the element is omitted.
        /// </summary>
        private String w2VerificationCode;

        public TaxW2_V200()
        {
        }

        /// <summary>
        /// Makes the same single pass over direct children as the first version, but with this
        /// version's tag names. A first-version tag such as RETPLAN or DECEASED matches no branch
        /// here and is ignored.
        /// </summary>
        internal TaxW2_V200(XmlNode root) : base(root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("EMPLOYER"))
                {
                    employer = new Employer(node);
                    continue;
                }
                if (node.LocalName.Equals("EE"))
                {
                    employee = new Employee(node);
                    continue;
                }
                if (node.LocalName.Equals("WAGES"))
                {
                    wages = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("FEDTAXWH"))
                {
                    federalTaxWithheld = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("SSWAGES"))
                {
                    socialSecurityWages = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("SSTAXWH"))
                {
                    socialSecurityTaxWithheld = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("MEDWAGES"))
                {
                    medicareWages = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("MEDTAXWH"))
                {
                    medicareTaxWithheld = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("SSTIPS"))
                {
                    socialSecurityTips = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ALLOCTIP"))
                {
                    allocatedTips = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("ADVEIC"))
                {
                    advancedEIC = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("DEPCARE"))
                {
                    dependentCareBenefit = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("NONQUAL"))
                {
                    nonqualifiedPlan = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("CODES"))
                {
                    Codeses.Add(new Codes(node));
                    continue;
                }
                if (node.LocalName.Equals("OTHERS"))
                {
                    Others.Add(new Other(node));
                    continue;
                }
                if (node.LocalName.Equals("STATUTORY"))
                {
                    statutory = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetStatutory = true;
                    continue;
                }
                // Retirement flag tag for this version.
                if (node.LocalName.Equals("RTRMNT"))
                {
                    retirementPlan = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetRetirementPlan = true;
                    continue;
                }
                // Sick pay flag tag for this version.
                if (node.LocalName.Equals("THIRDPARTYSICKPAY"))
                {
                    thirdPartySickPay = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetThirdPartySickPay = true;
                    continue;
                }
                if (node.LocalName.Equals("PENSIONPLANEXEMPT"))
                {
                    pensionPlan = InvariantFormatter.ParseBoolean(node.InnerText);
                    isSetPensionPlan = true;
                    continue;
                }
                if (node.LocalName.Equals("STATEINFO"))
                {
                    StateInfos.Add(new StateInfo(node));
                    continue;
                }
                if (node.LocalName.Equals("LOCALINFO"))
                {
                    LocalInfos.Add(new LocalInfo(node));
                    continue;
                }
                if (node.LocalName.Equals("W2VERCODE"))
                {
                    // This is the last branch, so it needs no continue.
                    w2VerificationCode = node.InnerText;
                }
            }
        }

        /// <returns>EMPLOYER</returns>
        public Employer Employer
        {
            get { return employer; }
            set { this.employer = value; }
        }

        /// <returns>EE</returns>
        public Employee Employee
        {
            get { return employee; }
            set { this.employee = value; }
        }

        /// <returns>WAGES</returns>
        public String Wages
        {
            get { return wages; }
            set { this.wages = value; }
        }

        /// <returns>FEDTAXWH</returns>
        public String FederalTaxWithheld
        {
            get { return federalTaxWithheld; }
            set { this.federalTaxWithheld = value; }
        }

        /// <returns>SSWAGES</returns>
        public String SocialSecurityWages
        {
            get { return socialSecurityWages; }
            set { this.socialSecurityWages = value; }
        }

        /// <returns>SSTAXWH</returns>
        public String SocialSecurityTaxWithheld
        {
            get { return socialSecurityTaxWithheld; }
            set { this.socialSecurityTaxWithheld = value; }
        }

        /// <returns>MEDWAGES</returns>
        public String MedicareWages
        {
            get { return medicareWages; }
            set { this.medicareWages = value; }
        }

        /// <returns>MEDTAXWH</returns>
        public String MedicareTaxWithheld
        {
            get { return medicareTaxWithheld; }
            set { this.medicareTaxWithheld = value; }
        }

        /// <returns>SSTIPS</returns>
        public String SocialSecurityTips
        {
            get { return socialSecurityTips; }
            set { this.socialSecurityTips = value; }
        }

        /// <returns>ALLOCTIP</returns>
        public String AllocatedTips
        {
            get { return allocatedTips; }
            set { this.allocatedTips = value; }
        }

        /// <returns>ADVEIC</returns>
        public String AdvancedEIC
        {
            get { return advancedEIC; }
            set { this.advancedEIC = value; }
        }

        /// <returns>DEPCARE</returns>
        public String DependentCareBenefit
        {
            get { return dependentCareBenefit; }
            set { this.dependentCareBenefit = value; }
        }

        /// <returns>NONQUAL</returns>
        public String NonqualifiedPlan
        {
            get { return nonqualifiedPlan; }
            set { this.nonqualifiedPlan = value; }
        }

        /// <returns>CODES</returns>
        public List<Codes> Codeses
        {
            get
            {
                if (codeses == null)
                {
                    codeses = new List<Codes>();
                }
                // Same lazy creation as the other lists: the first get makes an empty list, and a
                // null assigned through the setter is replaced on the next get.
                return codeses;
            }
            set { this.codeses = value; }
        }

        /// <returns>OTHERS</returns>
        public List<Other> Others
        {
            get
            {
                if (others == null)
                {
                    others = new List<Other>();
                }
                return others;
            }
            set { this.others = value; }
        }

        /// <returns>STATUTORY</returns>
        public bool Statutory
        {
            get { return statutory; }
            set
            {
                this.statutory = value;
                isSetStatutory = true;
            }
        }

        /// <returns>RTRMNT</returns>
        public bool RetirementPlan
        {
            get { return retirementPlan; }
            set
            {
                // As with Statutory, assigning marks the flag as set, so RTRMNT is written even
                // for false.
                this.retirementPlan = value;
                isSetRetirementPlan = true;
            }
        }

        /// <returns>THIRDPARTYSICKPAY</returns>
        public bool ThirdPartySickPay
        {
            get { return thirdPartySickPay; }
            set
            {
                // Assigning marks the flag as set, so THIRDPARTYSICKPAY is written even for false.
                this.thirdPartySickPay = value;
                isSetThirdPartySickPay = true;
            }
        }

        /// <returns>STATEINFO</returns>
        public List<StateInfo> StateInfos
        {
            get
            {
                if (stateInfos == null)
                {
                    stateInfos = new List<StateInfo>();
                }
                return stateInfos;
            }
            set { this.stateInfos = value; }
        }

        /// <returns>LOCALINFO</returns>
        public List<LocalInfo> LocalInfos
        {
            get
            {
                if (localInfos == null)
                {
                    localInfos = new List<LocalInfo>();
                }
                return localInfos;
            }
            set { this.localInfos = value; }
        }

        /// <returns>W2VERCODE</returns>
        public String W2VerificationCode
        {
            get { return w2VerificationCode; }
            set { this.w2VerificationCode = value; }
        }

        /// <summary>
        /// Writes in the same order as the first version's writer, without that version's dropped
        /// fields and with this version's flag tags. W2VERCODE is the last child before the end
        /// tag.
        /// </summary>
        internal void WriteV200Xml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            base.WriteCommonFields(xmlOut);

            if (employer != null)
            {
                employer.WriteEmployer(xmlOut, "EMPLOYER");
            }
            if (employee != null)
            {
                employee.WriteEmployee(xmlOut, "EE");
            }
            if (wages != null)
            {
                xmlOut.WriteElementString("WAGES", wages);
            }
            if (federalTaxWithheld != null)
            {
                xmlOut.WriteElementString("FEDTAXWH", federalTaxWithheld);
            }
            if (socialSecurityWages != null)
            {
                xmlOut.WriteElementString("SSWAGES", socialSecurityWages);
            }
            if (socialSecurityTaxWithheld != null)
            {
                xmlOut.WriteElementString("SSTAXWH", socialSecurityTaxWithheld);
            }
            if (medicareWages != null)
            {
                xmlOut.WriteElementString("MEDWAGES", medicareWages);
            }
            if (medicareTaxWithheld != null)
            {
                xmlOut.WriteElementString("MEDTAXWH", medicareTaxWithheld);
            }
            if (socialSecurityTips != null)
            {
                xmlOut.WriteElementString("SSTIPS", socialSecurityTips);
            }
            if (allocatedTips != null)
            {
                xmlOut.WriteElementString("ALLOCTIP", allocatedTips);
            }
            if (advancedEIC != null)
            {
                xmlOut.WriteElementString("ADVEIC", advancedEIC);
            }
            if (dependentCareBenefit != null)
            {
                xmlOut.WriteElementString("DEPCARE", dependentCareBenefit);
            }
            if (nonqualifiedPlan != null)
            {
                xmlOut.WriteElementString("NONQUAL", nonqualifiedPlan);
            }
            if ((codeses != null) && (codeses.Count > 0))
            {
                foreach (var codes in codeses)
                {
                    codes.WriteCodes(xmlOut, "CODES");
                }
            }
            if ((others != null) && (others.Count > 0))
            {
                foreach (var other in others)
                {
                    other.WriteOther(xmlOut, "OTHERS");
                }
            }
            if (isSetStatutory)
            {
                xmlOut.WriteElementString("STATUTORY", InvariantFormatter.ToInvariantString(statutory));
            }
            if (isSetRetirementPlan)
            {
                // The retirement flag is written under RTRMNT, matching what this version's parser
                // reads.
                xmlOut.WriteElementString("RTRMNT", InvariantFormatter.ToInvariantString(retirementPlan));
            }
            if (isSetThirdPartySickPay)
            {
                xmlOut.WriteElementString("THIRDPARTYSICKPAY", InvariantFormatter.ToInvariantString(thirdPartySickPay));
            }
            if (isSetPensionPlan)
            {
                xmlOut.WriteElementString("PENSIONPLANEXEMPT", InvariantFormatter.ToInvariantString(pensionPlan));
            }
            if ((stateInfos != null) && (stateInfos.Count > 0))
            {
                foreach (var stateInfo in stateInfos)
                {
                    stateInfo.WriteStateInfo(xmlOut, "STATEINFO");
                }
            }
            if ((localInfos != null) && (localInfos.Count > 0))
            {
                foreach (var localInfo in localInfos)
                {
                    localInfo.WriteLocalInfo(xmlOut, "LOCALINFO");
                }
            }
            // The verification code comes last, after all local info elements.
            if (w2VerificationCode != null)
            {
                xmlOut.WriteElementString("W2VERCODE", w2VerificationCode);
            }

            xmlOut.WriteEndElement();
        }
    }
}
