/// <summary>
/// IPdfObject that pairs a double amount with a string label, each with a getter and a setter.
/// </summary>
internal interface INumericLabel : IPdfObject
{
    double GetAmount();
    void SetAmount(double amount);
    string GetLabel();

    void SetLabel(string label);
}
