/*
 * Maps fonts between two workbook views for a given node, or between two aaoc objects, and exposes
 * the resulting Font-to-Font dictionary.
 */
using System.Collections.Generic;

internal interface IFontMapper
{
  void MapFont(IWorkbookView source, IWorkbookView target, IDomNode node);

  void MapFont(aaoc source, aaoc target);

  Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap();
}
