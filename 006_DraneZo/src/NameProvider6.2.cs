/*
 * A config element whose string field can be read as a point. GetPoint splits the value on commas,
 * dropping empty pieces, and builds a ColorValue6 from the first three integers. Extra parts are
 * ignored, and any failure returns ColorValue6.Empty.
 */
using System;

internal sealed class NameProvider6 : BaseElement2
{
    internal override string[] RequiredKeys()
    {
        return new string[] { KeyProvider2.GetKey() };
    }

    internal override ConfigNode2 CreateInstance()
    {
        return new NameProvider6();
    }

    internal static string GetLabel()
    {
        return StringTable5.Lookup(-844749415);
    }

    internal string GetValue()
    {
        return (string)GetField(StringTable5.Lookup(-844755475)).GetValue();
    }

    internal void SetValue(string value)
    {
        GetField(StringTable5.Lookup(-844755475)).SetValue(value);
    }

    internal ColorValue6 GetPoint()
    {
        try
        {
            // Example: "10,20,30" gives (10, 20, 30), but "10,,30" leaves only two parts once
            // empty entries are removed, so parts[2] throws and Empty is returned.
            string[] parts = GetValue().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return new ColorValue6(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
        }
        catch (Exception)
        {
            return ColorValue6.Empty;
        }
    }

    internal override string GetTypeName()
    {
        return GetLabel();
    }

    internal bool IsEnabled()
    {
        return ((string)GetField(StringTable5.Lookup(-844425166)).GetValue()).ToUpper() == StringTable5.Lookup(-844425019);
    }
}
