/// <summary>
/// Reports one name/value pair, with its name from the string table and its value the text of
/// GetValue(), and returns an empty array of child nodes from GetRules.
/// </summary>
sealed class PropertyProvider : ScaledValue
{
    public override NameValuePair2[] GetSheets()
    {
        {
            NameValuePair2[] res;
            {
                NameValuePair2[] created = new NameValuePair2[1];
                res = created;
            }
            {
                NameValuePair2[] entries = res;
                entries[0] = new NameValuePair2(StringTable5.Lookup(-844727135), GetValue().ToString());
                return entries;
            }
        }
    }

    public override ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }
}
