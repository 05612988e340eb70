/*
 * Holds a kind and four strings and publishes them as resources. BuildEntries emits the kind
 * first, through CreateDescribed, and then the primary, secondary, tertiary and quaternary values
 * in that order. BuildLinkEntries is always empty. The accessors store and return values
 * unchanged.
 */
using Aspose.Doc.ML;
using System.Collections.Generic;

internal sealed class WhintInfo : IResources
{
    private WhintType kind;

    private string primaryValue;

    private string secondaryValue;

    private string tertiaryValue;

    private string quaternaryValue;

    public WhintType GetKind()
    {
        return kind;
    }

    public void SetKind(WhintType value)
    {
        kind = value;
    }

    public string GetPrimaryValue()
    {
        return primaryValue;
    }

    public void SetPrimaryValue(string value)
    {
        primaryValue = value;
    }

    public string GetSecondaryValue()
    {
        return secondaryValue;
    }

    public void SetSecondaryValue(string value)
    {
        secondaryValue = value;
    }

    public string GetTertiaryValue()
    {
        return tertiaryValue;
    }

    public void SetTertiaryValue(string value)
    {
        tertiaryValue = value;
    }

    public string GetQuaternaryValue()
    {
        return quaternaryValue;
    }

    public void SetQuaternaryValue(string value)
    {
        quaternaryValue = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> list = new List<ItemDescriptor2>();
        // The kind goes through CreateDescribed, while the strings use the plain constructor.
        list.Add(ItemDescriptor2.CreateDescribed(StringDecoder2.GetString(1580719340), kind));
        // Null strings are passed to their descriptors as they are.
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719329), primaryValue));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719349), secondaryValue));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719241), tertiaryValue));
        list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719262), quaternaryValue));
        return list.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
