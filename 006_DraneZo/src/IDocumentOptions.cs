/// <summary>
/// Document options: title, output stream, settings, culture, mode and validity. One handler type
/// can be set or removed, and two source kinds can be attached. Close takes no arguments.
/// </summary>
internal interface IDocumentOptions {
    string GetTitle();
    void SetStream(System.IO.Stream stream);
    void Close();
    bqh GetSettings();
    void SetSettings(IPenValue settings);
    bool IsValid();
    void SetCulture(System.Globalization.CultureInfo culture);
    void SetMode(kyk mode);
    void SetHandler(nun handler);
    void Attach(mju source);
    void Attach(aabx source);
    void RemoveHandler(nun handler);
}
