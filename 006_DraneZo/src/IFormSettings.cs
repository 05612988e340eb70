/// <summary>
/// Read-write form settings covering format, options, mode, context and label, with enabled and
/// read-only switches.
/// </summary>
internal interface IFormSettings
{
    nrh GetFormat();
    void SetFormat(nrh format);
    eyz GetOptions();
    void SetOptions(eyz options);
    bool GetIsEnabled();
    void SetIsEnabled(bool value);
    IReportWriter GetMode();
    void SetMode(IReportWriter mode);
    bool GetIsReadOnly();
    void SetIsReadOnly(bool value);
    IReadContext GetContext();
    void SetContext(IReadContext context);
    string GetLabel();
    void SetLabel(string label);
}
