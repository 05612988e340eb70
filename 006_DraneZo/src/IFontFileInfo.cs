/*
 * Font file name, family, full name, data stream, size and metrics; ScaleWidth and ScaleHeight
 * each turn one float into another.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

#nullable disable
[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IFontFileInfo
{
  string GetName();

  string GetFamily();

  string GetFullName();

  System.IO.Stream GetStream();

  float GetSize();

  FontMetrics3 GetMetrics();

  float ScaleWidth(float p0);

  float ScaleHeight(float p0);
}
