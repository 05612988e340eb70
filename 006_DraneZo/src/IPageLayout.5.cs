/*
 * A COM-visible layout exposing a header and a footer, each with its own getter and setter.
 */
using System.Runtime.InteropServices;

[Provider(ProviderKind.Interface)]
[ComVisible(true)]
internal interface IPageLayout
{
    wbk GetHeader();
    void SetHeader(wbk header);
    svy GetFooter();
    void SetFooter(svy footer);
}
