/*
 * Accepts int-keyed dictionaries of IPairProvider or ParagraphInfo values through two SetEntries
 * overloads.
 */
using System.Collections.Generic;
internal interface IEntryMapReceiver
{
  void SetEntries(
    Dictionary<int, IPairProvider> paragraphInfo);

  void SetEntries(
    Dictionary<int, ParagraphInfo> paragraphInfo);
}
