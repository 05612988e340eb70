/*
 * Host contract that ties together a window, a hosted document, a printer, localization, a style
 * applier and a drawing surface. It has paired calls such as Activate/Deactivate, Suspend/Resume
 * and BeginUpdate/EndUpdate, sets culture by CultureInfo or by name, and has a per-page Notify
 * with a name, a value and a SizeF.
 */
using System.Drawing;
using System.Globalization;

internal interface IPdfDocumentHost
{
    void SetWindow(HostWindow window);
    HostWindow GetWindow();
    void SetDocument(HostedDocument document);
    HostedDocument GetDocument();
    void CloseDocument(HostedDocument document);
    IPrinter GetPrinter();
    ILocalizationContext GetLocalization();
    IStyleApplier GetStyleApplier();
    bool GetIsReady();
    string GetTitle();
    void Activate();
    void Deactivate();
    void ApplyCulture(CultureInfo culture);
    void Refresh();
    void Invalidate();
    void Suspend();
    void Resume();
    void SetCulture(string cultureName);
    void Clear();
    void Notify(int pageNumber, string name, string value, SizeF size);
    void UpdateProgress();
    void Flush();
    void Close();
    IDrawingSurface GetSurface();
    void BeginUpdate();
    void EndUpdate();
    void Release();
    void Post(object message);
}
