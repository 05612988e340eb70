/*
 * Get and set pairs for page setup, margins, lock flag, theme, protection flag, palette and title;
 * each setter takes the type its getter returns.
 */
#nullable disable
namespace DraneZo;

internal interface IDocumentOptions
{
  oph GetPageSetup();

  void SetPageSetup(oph arg0);

  zfb GetMargins();

  void SetMargins(zfb arg0);

  bool GetIsLocked();

  void SetIsLocked(bool arg0);

  qyc GetTheme();

  void SetTheme(qyc arg0);

  bool GetIsProtected();

  void SetIsProtected(bool arg0);

  bfz GetPalette();

  void SetPalette(bfz arg0);

  string GetTitle();

  void SetTitle(string arg0);
}
