/*
 * COM-visible font settings with get and set pairs for family, face name, file name and xqv
 * encoding info; the ynr metrics are read-only.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IFontSettings
{
    string GetFamily();

    void SetFamily(string p0);

    string GetFaceName();

    void SetFaceName(string p0);

    string GetFileName();

    void SetFileName(string p0);

    xqv GetEncodingInfo();

    void SetEncodingInfo(xqv p0);

    ynr GetMetrics();
}
