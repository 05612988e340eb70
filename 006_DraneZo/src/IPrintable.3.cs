/*
 * COM-visible holder of settable page options and read-only media options.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IPrintable
{
    mfj GetPageOptions();
    void SetPageOptions(mfj options);
    qce GetMediaOptions();
}
