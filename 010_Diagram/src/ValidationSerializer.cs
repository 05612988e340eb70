/*
 * Reads and writes a validation object's properties, rule sets and issues. On read, OnFinish walks
 * child tokens and dispatches each recognised tag to ReadValidationProperties, ReadRuleSet or
 * ReadIssue. Each rule set and each issue gets a fresh item, is parsed by its own serializer using
 * the shared container, and is then appended. On write, Validate calls WriteHeader and WriteFooter
 * between an snv call and a closing snw call. WriteFooter emits three sections in a fixed order,
 * and each section is skipped when its data is at default values.
 */
using System;
using System.Drawing.Text;
using System.Security.Cryptography;
using Aspose.Diagram;

internal sealed class ValidationSerializer : DocumentProcessorBase
{
    private Aspose.Diagram.Validation validation;

    /// <summary>
    /// Passed unchanged to every RuleSetSerializer and IssueHandler created here, for both reading
    /// and writing.
    /// </summary>
    private DisposableBase2 container;

    public ValidationSerializer(Aspose.Diagram.Validation validation, DisposableBase2 container) : base(validation.agdl(), container)
    {
        this.validation = validation;
        this.container = container;
    }

    protected override void OnInitialize()
    {
        // Each tag is mapped to one or two method invokers named by string.
        base.GetProperties().Register(StringTable.GetString2(-231375608), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301231)), new MethodInvoker(this, StringTable.GetString2(-231301520)) });
        base.GetProperties().Register(StringTable.GetString2(-231375415), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301545)), new MethodInvoker(this, StringTable.GetString2(-231301598)) });
        base.GetProperties().Register(StringTable.GetString2(-231418084), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301619)) });
        base.GetProperties().Register(StringTable.GetString2(-231372722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301601)), new MethodInvoker(this, StringTable.GetString2(-231301400)) });
        base.GetProperties().Register(StringTable.GetString2(-231372678), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231301383)) });
    }

    protected override void OnFinish()
    {
        TokenReader reader = new TokenReader();
        while ((base.GetSheet()).eyo(reader, StringTable.GetString2(-231436180)))
        {
            string text;
            if ((text = reader.ooh()) != null)
            {
                // The read loop compares tags against three of the strings registered in
                // OnInitialize; any other tag is ignored.
                if (!(text == StringTable.GetString2(-231375608)))
                {
                    if (!(text == StringTable.GetString2(-231418084)))
                    {
                        if (text == StringTable.GetString2(-231372678))
                        {
                            this.ReadIssue();
                        }
                    }
                    else
                    {
                        this.ReadRuleSet();
                    }
                }
                else
                {
                    this.ReadValidationProperties();
                }
            }
        }
    }

    protected override void WriteFooter()
    {
        this.WriteValidationProperties(StringTable.GetString2(-231375608));
        this.WriteRuleSets(StringTable.GetString2(-231375415));
        this.WriteIssues(StringTable.GetString2(-231372722));
    }

    public override void Validate()
    {
        // When this context check is true, nothing at all is written, not even the enclosing
        // element.
        if ((base.GetContext()).__na9ad7503c5e09269c9b033da())
        {
            return;
        }
        (base.GetList()).snv((base.GetContext()).wom(), WriteMode.light34c9a134);
        this.WriteHeader();
        this.WriteFooter();
        (base.GetList()).snw();
    }

    public void ReadValidationProperties()
    {
        (this.validation).ValidationProperties.LastValidated = (base.GetSheet()).eyo(StringTable.GetString2(-231375597), (this.validation).ValidationProperties.LastValidated);
        (this.validation).ValidationProperties.ShowIgnored = (base.GetSheet()).eyo(StringTable.GetString2(-231375361), (this.validation).ValidationProperties.ShowIgnored);
    }

    public void ReadRuleSets()
    {
    }

    public void ReadRuleSet()
    {
        // The rule set is built from a value taken from the collection before it is parsed. It is
        // appended only after its serializer finishes, so the parse runs on an item not yet in the
        // collection. ReadIssue follows the same order.
        Aspose.Diagram.RuleSet ruleSet = new Aspose.Diagram.RuleSet((this.validation).RuleSets.afdu());
        new RuleSetSerializer(ruleSet, this.container).Execute();
        (this.validation).RuleSets.Add(ruleSet);
    }

    public void ReadIssues()
    {
    }

    public void ReadIssue()
    {
        Aspose.Diagram.Issue issue = new Aspose.Diagram.Issue((this.validation).Issues.aecz());
        new IssueHandler(issue, this.container).Execute();
        (this.validation).Issues.Add(issue);
    }

    public void WriteValidationProperties(string text)
    {
        DateTime lastValidated = (this.validation).ValidationProperties.LastValidated;
        BOOL showIgnored = (this.validation).ValidationProperties.ShowIgnored;
        // The section is skipped only when both values are at their defaults: LastValidated equals
        // DateConstants.poh and ShowIgnored is False. If either differs, both values are written.
        // For example, ShowIgnored True with the default date still writes the date.
        if (!(lastValidated == DateConstants.poh) || showIgnored != BOOL.False)
        {
            (base.GetList()).snv(text, WriteMode.light34c9a134);
            (base.GetList()).snw(StringTable.GetString2(-231375597), lastValidated);
            (base.GetList()).snw(StringTable.GetString2(-231375361), showIgnored);
            (base.GetList()).snw();
        }
    }

    public void WriteRuleSets(string text)
    {
        // When the collection is default, even the enclosing section is omitted. WriteIssues
        // applies the same rule to issues.
        if (!(this.validation.RuleSets).IsDefault)
        {
            (base.GetList()).snv(text, WriteMode.light34c9a134);
            this.WriteEachRuleSet();
            (base.GetList()).snw();
        }
    }

    public void WriteEachRuleSet()
    {
        foreach (Aspose.Diagram.RuleSet item in this.validation.RuleSets)
        {
            // Each rule set is written through its own RuleSetSerializer's Validate, in collection
            // order.
            new RuleSetSerializer(item, this.container).Validate();
        }
    }

    public void WriteIssues(string text)
    {
        if (!(this.validation.Issues).IsDefault)
        {
            (base.GetList()).snv(text, WriteMode.light34c9a134);
            this.WriteEachIssue();
            (base.GetList()).snw();
        }
    }

    public void WriteEachIssue()
    {
        foreach (Aspose.Diagram.Issue item in this.validation.Issues)
        {
            // Each issue is written through its own IssueHandler's Validate, in collection order.
            new IssueHandler(item, this.container).Validate();
        }
    }
}
