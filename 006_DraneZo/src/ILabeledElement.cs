/// <summary>
/// Linked node carrying a string label and an rdy style, each settable.
/// </summary>
internal interface ILabeledElement : ILinkedNode2
{
    string GetLabel();
    void SetLabel(string label);
    rdy GetStyle();
    void SetStyle(rdy style);
}
