/*
 * Writes a RuleSet as one element: its identifying attributes first, then an optional flags child,
 * then one child per rule written by RuleWriter, and finally the closing of the element.
 */
using Aspose.Diagram;

/// <summary>
/// Write rule set.
/// </summary>
internal sealed class RuleSetRecord
{
    private RuleSet ruleSet;
    private XmlStreamWriter writer;

    /// <summary>
    /// Constructor,initializes a new instance.
    /// </summary>
    /// <param name="ruleSet">RuleSet object.</param>
    /// <param name="writer">Writer object.</param>
    internal RuleSetRecord(RuleSet ruleSet, XmlStreamWriter writer)
    {
        this.ruleSet = ruleSet;
        this.writer = writer;
    }

    /// <summary>
    /// Output rule set to writer.
    /// </summary>
    internal void Write()
    {
        this.writer.StartElement(StringTable.GetString2(-231418084));

        // Properties must come first because they are written as attributes of the element just
        // started, before any child element.
        WriteProperties();
        WriteFlags();
        WriteRules();

        this.writer.EndEmptyOrFullElement();
    }
    /// <summary>
    /// Writes element of ruleset.
    /// </summary>
    internal void WriteProperties()
    {

        this.writer.WriteAttribute(StringTable.GetString2(-231419230), this.ruleSet.ID);

        // NameU, Name and Description are omitted when empty, while ID and Enabled are always
        // written.
        this.writer.WriteNonEmptyAttribute(
            StringTable.GetString2(-231419218), this.ruleSet.NameU);

        this.writer.WriteNonEmptyAttribute(
            StringTable.GetString2(-231419173), this.ruleSet.Name);

        this.writer.WriteNonEmptyAttribute(
           StringTable.GetString2(-231412947), this.ruleSet.Description);

        this.writer.WriteAttribute(
            StringTable.GetString2(-231450990), this.ruleSet.Enabled);
    }

    internal void WriteFlags()
    {
        // The flags element is written only when the flags are nonzero, with their integer value
        // as its single attribute.
        if ((int)this.ruleSet.RuleSetFlags != 0)
        {

            this.writer.StartElement(StringTable.GetString2(-231390703));

            this.writer.WriteAttribute(
                StringTable.GetString2(-231365055), (int)this.ruleSet.RuleSetFlags);

            this.writer.EndEmptyOrFullElement();
        }

    }

    internal void WriteRules()
    {
        // Rules are written in collection order, each by a new RuleWriter on the shared writer.
        foreach (Rule objRule in this.ruleSet.Rules)
        {
            RuleWriter tmpRuleWriter = new RuleWriter(objRule, this.writer);
            tmpRuleWriter.WriteRule();
        }
    }
}
