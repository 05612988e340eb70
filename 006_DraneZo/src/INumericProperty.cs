/// <summary>
/// A PDF object whose value can be read or written as a double or as text.
/// </summary>
internal interface INumericProperty : IPdfObject {
    double GetNumericValue();
    void SetNumericValue(double value);
    string GetTextValue();
    void SetTextValue(string value);
}
