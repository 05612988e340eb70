/*
 * Checks how many entries the font reports in an array and passes or fails on that count. With
 * none, it reports a problem and fails. With exactly one, it passes. With more than one, it passes
 * only if the lookup with the Unknown encoding type finds something; otherwise it reports a
 * different message with the last flag set to true.
 */
using DraneZo;

internal class CMapHandlerBase : CheckBase
{
  protected override bool __n1905abba2464af9dfbcf72c1()
  {
    switch (this.eirr.__n0b73f6506d65c31e0cda82bf().flzr().cgwe().Length)
    {
      case 0:
        this.eirp.gsmq.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), this.eirq, this.eirp.gsmo.__nfdba9b1932336ea9e0d8addd().__n4c2daf9430f5dc9c029f6472(), this.eirp.gsmp, string.Format(StringTable5.Lookup(-844114094), (object) this.eirp.gsmo.__nfdba9b1932336ea9e0d8addd().__n6ed92864f2115dc21e99fd5d()), false);
        return false;
      case 1:
        return true;
      default:
        if (this.eirs(this.eirr, PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.Unknown) != null)
          return true;
        this.eirp.gsmq.__n1a331d261e5498f4ca6e59ab(StringTable5.Lookup(-844762103), this.eirq, this.eirp.gsmo.__nfdba9b1932336ea9e0d8addd().__n4c2daf9430f5dc9c029f6472(), this.eirp.gsmp, string.Format(StringTable5.Lookup(-844114144), (object) this.eirp.gsmo.__nfdba9b1932336ea9e0d8addd().__n6ed92864f2115dc21e99fd5d()), true);
        return false;
    }
  }
}
