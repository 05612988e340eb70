/// <summary>
/// Per-field state built from binding info. The owner is taken from the info's options at
/// construction, and the label starts as an empty string rather than null. The hidden and read-only
/// flags default to false and change only through their setters.
/// </summary>
internal sealed class FormFieldState : ContextHolder7
{
    private string label;
    private ScalarStyle owner;
    private bool isHidden;
    private bool isReadOnly;

    public FormFieldState(IBindingInfo info) : base(info)
    {
        SetOwner(info.GetOptions());
        SetLabel(string.Empty);
    }

    internal string GetLabel() { return this.label; }

    internal void SetLabel(string value) { this.label = value; }

    internal ScalarStyle GetOwner() { return this.owner; }

    internal void SetOwner(ScalarStyle value) { this.owner = value; }

    internal bool GetIsHidden() { return this.isHidden; }

    internal void SetIsHidden(bool value) { this.isHidden = value; }

    internal bool GetIsReadOnly() { return this.isReadOnly; }

    internal void SetIsReadOnly(bool value) { this.isReadOnly = value; }
}
