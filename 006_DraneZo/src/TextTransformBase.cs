/*
 * Helpers for a handler: they set filtering by tag, parse text into command results and route
 * them, then finish; ApplyFilterPattern must run before FinishUpdate, which reads its flag.
 */
using System.Collections.Generic;

internal abstract class TextTransformBase : HandlerBase
{
  private bool restoreState;

  protected void ApplyFilterPattern(string tag)
  {
    // The flag passed is true only when the tag lacks a looked-up substring.
    this.bhcl().__nec5617d2661911cb60d53b56(!tag.Contains(StringTable5.Lookup(-844755688)));
    this.restoreState = TextTransformBase.IsGroupTag(tag);
    if (!this.restoreState)
      return;
    this.bhcl().__n78a240a5404433b8aa8c41fd();
  }

  protected void AddJobs(string text)
  {
    List<CommandResult> list = new FormulaParser(this.bhcl()).ParseText(text);
    this.bhcl().__nd42a3a4ab661ec40fed68af4(list);
    // The list is handed over even when empty; only non-empty lists are routed further.
    if (list.Count <= 0)
      return;
    if (!this.bhcl().__nf18fe5cd7daa0b745819641b() && !this.bhcl().__n3392b74c9b3138da37b1c191())
      AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34().__n7fcc9003df601078aebb561f(list.ToArray());
    else
      this.bhcl().__n802bb1e258e9377ba460d5f0().Add(ElementFactory7.CreateGroup(this.bhcl(), list.ToArray()));
  }

  protected void FinishUpdate()
  {
    if (this.restoreState)
      this.bhcl().__n16815fc298289c65e072cefb();
    this.bhcl().__nad72114dc33038d609a73fda(false);
  }

  protected string ExtractPrefix(string tag, string text)
  {
    // If the formatted tag marker is absent, IndexOf yields -1 and Substring throws
    // ArgumentOutOfRangeException.
    return text.Substring(0, text.IndexOf(string.Format(StringTable5.Lookup(-843775330), (object) tag)));
  }

  private static bool IsGroupTag(string tag)
  {
    // Only these five exact, case-sensitive tag names count.
    return tag == StringTable5.Lookup(-843775316) || tag == StringTable5.Lookup(-843789094) || tag == StringTable5.Lookup(-843775428) || tag == StringTable5.Lookup(-843775283) || tag == StringTable5.Lookup(-845002977);
  }
}
