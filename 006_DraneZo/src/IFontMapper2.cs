/*
 * Swaps one Font for another, reports whether a fallback exists and exposes font info.
 */
using DraneZo.Text;

internal interface IFontMapper2 {
  void ReplaceFont ( Font oldFont, Font newFont ) ; 
  bool HasFallback        (           ) ; 
  ITableLayout GetFontInfo (           ) ; 
}
