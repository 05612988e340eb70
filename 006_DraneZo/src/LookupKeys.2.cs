/// <summary>
/// Plain struct of five string fields, each null until assigned.
/// </summary>
internal struct LookupKeys
{
    public string Key;
    public string Value;
    public string Prefix;
    public string Suffix;
    public string Label;
}
