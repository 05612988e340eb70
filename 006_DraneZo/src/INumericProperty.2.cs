/// <summary>
/// Dictionary item whose value can be read and set as a number or as text.
/// </summary>
internal interface INumericProperty : IDictionaryItem
{
    double GetNumber();

    void SetNumber(double value);

    string GetText();

    void SetText(string value);
}
