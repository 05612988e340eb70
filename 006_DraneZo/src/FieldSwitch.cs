/*
 * Resolves a named switch on a report element into flags: Evaluate sets SourceName or IsMarked
 * depending on which decoded names Name equals.
 */
using System.Text;
using System;
using System.Drawing.Drawing2D;
using System.Linq;

internal sealed class FieldSwitch : ModelBase
{
    public bool IsMarked;
    private string knownNames = StringDecoder2.GetString(1580660195);

    public FieldSwitch(string name, ReportElement doc)
    {
        Name = name;
        target = doc;
        isActive = true;
        isEnabled = false;
    }

    /// <summary>
    /// The three checks are independent, so a later match overwrites SourceName set by an earlier
    /// one. IsMarked is set here but never cleared. Wrapping Name in the decoded delimiter on both
    /// sides makes it match only whole entries of knownNames.
    /// </summary>
    public override void Evaluate()
    {
        if (UtilityHelpers.Contains(knownNames, StringDecoder2.GetString(1580709144) + Name + StringDecoder2.GetString(1580709144), true))
        {
            SourceName = Name;
        }

        if (Name.Equals(StringDecoder2.GetString(1580722336)))
        {
            SourceName = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580655505));
        }

        if (Name.Equals(StringDecoder2.GetString(1580669102)))
        {
            IsMarked = true;
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement context)
    {
    }
}
