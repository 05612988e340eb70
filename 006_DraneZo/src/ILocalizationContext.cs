/*
 * Holds culture and base path settings, produces RenderTarget formatters from a path and name set,
 * and clears.
 */
using System.Globalization;
internal interface ILocalizationContext
{
  void SetCulture(CultureInfo value);

  RenderTarget GetFormatter(
    string inPath,
    ILocalizedNames filterMgr);

  void SetBasePath(string value);

  RenderTarget CreateFormatter(
    string inPath,
    ILocalizedNames filterMgr);

  RenderTarget AddFormatter(
    string inPath,
    ILocalizedNames filterMgr);

  void Clear();
}
