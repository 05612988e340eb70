/// <summary>
/// IDocumentNode with a label and settable value text; inherited object.ToString satisfies
/// ToString.
/// </summary>
internal interface ILabeledValue : IDocumentNode
{
    string GetLabel();
    string GetValueText();
    void SetValueText(string value);
    string ToString();
}
