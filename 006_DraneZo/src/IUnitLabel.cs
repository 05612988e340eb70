/// <summary>
/// Extends IDocumentNode2 with a numeric amount and text caption, both settable.
/// </summary>
internal interface IUnitLabel : IDocumentNode2 {
    double get_Amount();
    void set_Amount(double value);
    string get_Caption();
    void set_Caption(string value);
}
