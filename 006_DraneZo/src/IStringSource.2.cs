internal interface IStringSource : IStyleContext2
{
    string GetName();
    string GetValue();
    void SetValue(string value);
    /// <summary>
    /// object.ToString already satisfies this member in any implementing class.
    /// </summary>
    string ToString();
}
