/// <summary>
/// Node carrying a numeric fill and a string value, both of which can be set.
/// </summary>
internal interface IStyleElement : INode2
{
    double GetFill();

    void SetFill(double value);

    string GetValue();

    void SetValue(string value);
}
