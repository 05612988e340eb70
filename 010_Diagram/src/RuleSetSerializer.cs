/*
 * Reads and writes one RuleSet against an XML source. OnLoad copies the ID, NameU, Name,
 * Description and Enabled attributes. OnFinish walks the child elements, reads RuleSetFlags into
 * the flags and turns each Rule element into a new Rule through its own RuleSerializer. Validate
 * writes the set back as an element with the same attributes, followed by the flags and the rules.
 */
using Aspose.Diagram;

internal sealed class RuleSetSerializer : DocumentProcessorBase
{
    private RuleSet ruleSet;

    private DisposableBase2 content;

    public RuleSetSerializer(RuleSet ruleSet, DisposableBase2 ruleSetXmlContent)
        : base(ruleSet.afdp(), ruleSetXmlContent)
    {
        this.ruleSet = ruleSet;
        content = ruleSetXmlContent;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void OnLoad()
    {
        // Each read receives the property's current value as its second argument.
        ruleSet.ID = GetSheet().eyo("ID", ruleSet.ID);
        ruleSet.NameU = GetSheet().eyo("NameU", ruleSet.NameU);
        ruleSet.Name = GetSheet().eyo("Name", ruleSet.Name);
        ruleSet.Description = GetSheet().eyo("Description", ruleSet.Description);
        ruleSet.Enabled = GetSheet().eyo("Enabled", ruleSet.Enabled);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void OnFinish()
    {
        TokenReader readerTarget = new TokenReader();
        while (GetSheet().eyo(readerTarget, "RuleSet"))
        {
            // Child elements other than RuleSetFlags and Rule are passed over with no action.
            if (readerTarget.ooh() == "RuleSetFlags")
            {
                ReadFlags();
            }
            else if (readerTarget.ooh() == "Rule")
            {
                ReadRule();
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void WriteFooter()
    {
        WriteFlags("RuleSetFlags");
        WriteRules("Rule");
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void Validate()
    {
        // Nothing is written when the context check returns true.
        if (!GetContext().__na9ad7503c5e09269c9b033da())
        {
            // The header and footer are bracketed between snv with the element name from wom() and
            // the argument-less snw call.
            GetList().snv(GetContext().wom(), WriteMode.Element);
            WriteHeader();
            WriteFooter();
            GetList().snw();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override void WriteHeader()
    {
        GetList().snw("ID", ruleSet.ID);
        GetList().snw("NameU", ruleSet.NameU);
        GetList().snw("Name", ruleSet.Name);
        GetList().snw("Description", ruleSet.Description);
        GetList().snw("Enabled", ruleSet.Enabled);
    }

    public void ReadFlags()
    {
        ruleSet.RuleSetFlags = GetSheet().eyo("V", ruleSet.RuleSetFlags);
    }

    public void ReadRule()
    {
        // Each rule is built with the set's afdp() value and read through a serializer that shares
        // this content.
        Rule rule = new Rule(ruleSet.afdp());
        new RuleSerializer(rule, content).Execute();
        // Rules are appended in the order their elements appear.
        ruleSet.Rules.Add(rule);
    }

    public void WriteFlags(string name)
    {
        // A zero flags value produces no RuleSetFlags element.
        if (ruleSet.RuleSetFlags != 0)
        {
            GetList().snv(name, WriteMode.Element);
            GetList().snw("V", ruleSet.RuleSetFlags);
            GetList().snw();
        }
    }

    public void WriteRules(string name)
    {
        foreach (Rule rule in ruleSet.Rules)
        {
            new RuleSerializer(rule, content).Validate();
        }
    }
}
