/*
 * Resolves a value string to a result. The result starts as a fixed default. If the value matches
 * one keyword, the result is read from the action's style. If the value is numeric, the result is
 * replaced by a formatted conversion, and that last step wins.
 */
using System;

internal sealed class FactoryProduct78 : ResourceBase
{
  public FactoryProduct78(string value, ActionBase3 action)
  {
    this.ancq = value;
    this.anco = action;
    this.ancp = StringTable5.Lookup(-844736497);
    this.anct = false;
    this.ancv = false;
  }

  public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 action)
  {
  }

  public override void __n4ca8cf9009f605ed4059d796()
  {
    this.ancr = this.ancp;
    if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
      this.ancr = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844727005));
    if (!DocumentLoader2.IsNumericValue(this.ancq))
      return;
    this.ancr = Convert.ToString(Formatter.cung(StringTable5.Lookup(-844727005), this.ancq));
  }
}
