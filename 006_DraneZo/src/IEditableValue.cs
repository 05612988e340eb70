/// <summary>
/// Extends hfj with a get and set of an epm value plus element bounds.
/// </summary>
internal interface IEditableValue : hfj {
    epm GetValue();
    void SetValue(epm value);
    IElement GetBounds();
}
