/*
 * Describes a weight rule made of an optional ScoreValue source and a WheightRuleType.
 * BuildEntries lists both as two named descriptors, BuildLinkEntries returns none, and Validate
 * writes at most one item to an RtfContainer.
 */
using System.Collections.Generic;

internal sealed class WeightRule : IResources
{
    private ScoreValue source;

    private Aspose.Doc.ML.WheightRuleType rule;

    public ScoreValue GetSource()
    {
        return source;
    }

    public void SetSource(ScoreValue value)
    {
        source = value;
    }

    public Aspose.Doc.ML.WheightRuleType GetRule()
    {
        return rule;
    }

    public void SetRule(Aspose.Doc.ML.WheightRuleType value)
    {
        rule = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719538), source));
        list.Add(ItemDescriptor2.CreateDescribed<Aspose.Doc.ML.WheightRuleType>(StringDecoder2.GetString(1580719745), rule));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    internal void Validate(RtfContainer container)
    {
        // A source takes precedence: its scaled value is written as tagged float text, and the
        // rule is not consulted.
        if (source != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725828), NumberText.FormatFloatTagged(source.GetScaledValue())));
            return;
        }

        // Without a source, only rule value 0 writes an item, using the same key with fixed text.
        // Other rules add nothing.
        if (rule == 0)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580722351)));
        }
    }
}
