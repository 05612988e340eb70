/*
 * Writes a diagram's validation data as one XML element holding up to three optional parts:
 * properties, rule sets and issues, in that order. A part is skipped when it holds only default
 * data. Rule sets and issues hand each item to RuleSetRecord or IssueWriter on the same writer.
 * The writer is flushed once the element is closed.
 */
using System;
using Aspose.Diagram;

internal sealed class ValidationWriter
{
    private Aspose.Diagram.Validation validation;
    internal ValidationWriter(Aspose.Diagram.Validation validation)
    {
        this.validation = validation;
    }

    internal void WriteValidation(XmlStreamWriter writer)
    {
        writer.WriteBoolLiteral(false);
        writer.StartElement(StringTable.GetString2(-231436180));
        WriteValidationProperties(writer);
        WriteRuleSets(writer);
        WriteIssues(writer);
        writer.EndEmptyOrFullElement();
        writer.WriteLineIfIndented();
        // Flush pushes buffered output to its target after the closing tag and the optional line
        // break.
        writer.Flush();

    }

    [ConditionalWrite(true)]
    private void WriteValidationProperties(XmlStreamWriter writer)
    {
        System.DateTime lastValidated = this.validation.ValidationProperties.LastValidated;
        BOOL showIgnored = this.validation.ValidationProperties.ShowIgnored;
        // The element appears if either value differs from its default, and then both attributes
        // are written; e.g. a set date with ShowIgnored false still writes the false flag.
        if (lastValidated != DateConstants.poh || showIgnored != 0)
        {
            writer.StartElement(StringTable.GetString2(-231375608));
            writer.WriteAttribute(StringTable.GetString2(-231375597), lastValidated);
            writer.WriteAttribute(StringTable.GetString2(-231375361), showIgnored);
            writer.EndEmptyOrFullElement();
        }
    }

    [ConditionalWrite(true)]
    private void WriteRuleSets(XmlStreamWriter writer)
    {
        // A default collection produces no container element at all rather than an empty one.
        if (!this.validation.RuleSets.IsDefault)
        {
            writer.StartElement(StringTable.GetString2(-231375415));
            WriteRuleSet(writer);
            writer.EndEmptyOrFullElement();
        }
    }

    public void WriteRuleSet(XmlStreamWriter writer)
    {
        // One record per rule set, in collection order, on the shared writer; an empty collection
        // writes nothing.
        foreach (Aspose.Diagram.RuleSet ruleSet in this.validation.RuleSets)
        {
            RuleSetRecord record;
            record = new RuleSetRecord(ruleSet, writer);
            record.Write();
        }
    }

    [ConditionalWrite(true)]
    private void WriteIssues(XmlStreamWriter writer)
    {
        // Same rule as for rule sets: a default issue collection leaves no element behind.
        if (!this.validation.Issues.IsDefault)
        {
            writer.StartElement(StringTable.GetString2(-231372722));
            WriteIssue(writer);
            writer.EndEmptyOrFullElement();
        }
    }

    public void WriteIssue(XmlStreamWriter writer)
    {
        // Each issue gets its own IssueWriter bound to the same writer, so issues appear in
        // collection order inside the container.
        foreach (Aspose.Diagram.Issue issue in this.validation.Issues)
        {
            IssueWriter issueWriter;
            issueWriter = new IssueWriter(issue, writer);
            issueWriter.WriteIssue();
        }
    }
}
