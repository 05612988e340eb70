/// <summary>
/// PDF element holding both a settable number and a settable text.
/// </summary>
internal interface INumericTextNode : IPdfElement {
    double GetNumber();
    void SetNumber(double value);
    string GetText();
    void SetText(string value);
}
