/// <summary>
/// Stores one string value through a matching setter and getter pair.
/// </summary>
internal interface IStringHolder2
{
    void SetValue(string value);
    string GetValue();
}
