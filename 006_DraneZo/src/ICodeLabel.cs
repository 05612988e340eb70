/// <summary>
/// Get and set pairs for a text label and a 16-bit short code held on the same object.
/// </summary>
internal interface ICodeLabel
{
    string GetLabel();

    void SetLabel(string label);

    short GetCode();

    void SetCode(short code);
}
