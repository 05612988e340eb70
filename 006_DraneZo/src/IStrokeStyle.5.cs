/*
 * Script-exported pair of HTTP request and response values, each read and written through get and
 * set methods.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[JSModuleExport(JSExportMode.All)]
internal interface IStrokeStyle
{
    HttpRequest GetInformation();

    void SetInformation(HttpRequest value);

    HttpResponse GetClear();

    void SetClear(HttpResponse value);
}
