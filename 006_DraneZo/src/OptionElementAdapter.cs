/// <summary>
/// Exposes an OptionElement's disabled, label, selected, text and value properties to COM as
/// get/set pairs, each reading or writing the object from GetValue3 with no conversion. GetText
/// reads Text while SetTextContent writes TextContent, and GetValue/SetValue override the base
/// value accessors.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)][Scope(ElementKind.Dom)]
internal sealed class OptionElementAdapter : ValueHolder11<OptionElement> {
    public bool GetDisabled() {
    return GetValue3().Disabled;
    }

    public void SetDisabled(bool value) {
    GetValue3().Disabled = value;
    }

    public string GetLabel4() {
    return GetValue3().Label;
    }

    public void SetLabel4(string value) {
    GetValue3().Label = value;
    }

    public bool GetSelected() {
    return GetValue3().Selected;
    }

    public void SetSelected(bool value) {
    GetValue3().Selected = value;
    }

    public string GetText() {
    return GetValue3().Text;
    }

    public void SetTextContent(string value) {
    GetValue3().TextContent = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetValue() {
    return GetValue3().Value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValue(string value) {
    GetValue3().Value = value;
    }
}
