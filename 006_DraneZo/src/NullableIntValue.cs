/*
 * Holds an optional integer alongside label and alias strings kept through agiz, and exposes it as
 * culture-formatted text or compares it with invariant-culture input.
 */
using System.Globalization;

internal sealed class NullableIntValue : IResolver5, ILocalizedText
{
    private int? value;

    public int? GetValue()
    {
        return value;
    }

    public void SetValue(int? a)
    {
        value = a;
    }

    internal string GetLabel()
    {
        return (string)agiz(StringTable2.GetString2(-1499867541)).avlz();
    }

    internal void SetLabel(string a)
    {
        agiz(StringTable2.GetString2(-1499867541)).avma(a);
    }

    internal string GetAlias()
    {
        return (string)agiz(StringTable2.GetString2(-1500392153)).avlz();
    }

    internal void SetAlias(string a)
    {
        agiz(StringTable2.GetString2(-1500392153)).avma(a);
    }

    public override object Clone()
    {
        // The base clone is taken first and the nullable value copied onto it afterward.
        NullableIntValue obj = (NullableIntValue)base.Clone();
        obj.value = value;
        return obj;
    }

internal override void ReadXml(XmlReaderContext a, System.Xml.XmlNode b)
    {
        // The value is read from the node before the base class reads the rest.
        value = a.dfro(b);
        base.ReadXml(a, b);
    }

    internal override IResolver5 CreateNew()
    {
        return new NullableIntValue();
    }

internal override string GetTypeName()
    {
        return StringTable2.GetString2(-1499905576);
    }

    public string GetLocalizedText(CultureInfo a)
    {
        // No value gives null rather than an empty string.
        if (!value.HasValue)
        {
            return null;
        }

        return value.Value.ToString(a);
    }

    public bool MatchesText(string a)
    {
        // An unset value never matches, and text that fails invariant parsing returns false
        // instead of throwing.
        if (!value.HasValue)
        {
            return false;
        }

        try
        {
            int num = int.Parse(a, CultureInfo.InvariantCulture);
            return num.Equals(value.Value);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
