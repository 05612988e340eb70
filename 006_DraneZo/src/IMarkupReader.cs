/*
 * Reads markup for a paragraph through the Try pattern, returning a count, a size and font styles
 * as out values. It also adds marker sources to a collection the caller supplies.
 */
using System.Collections.Generic;
interface IMarkupReader {
  bool TryReadMarkup(DraneZo.Text.MarkupParagraph paragraph, out int count, out double size, out DraneZo.Text.FontStyles styles);
  void CollectMarkers(ICollection<IMarkerSource> markers);
}
