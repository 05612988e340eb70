/*
 * Computes a string result from functionName and a style value read from doc. One fixed name
 * copies the root document's value, names ending in a fixed suffix scale the value by a
 * percentage, and numeric names look up an integer property. Any other name keeps the default
 * string.
 */
using System;

internal sealed class FactoryProduct133 : ResourceBase
{
  public FactoryProduct133(string functionName, ActionBase3 doc)
  {
    this.functionName = functionName;
    this.doc = doc;
    this.defaultResult = StringTable5.Lookup(-844740210);
  }

  public override void Apply(ActionBase3 visitor)
  {
  }

  public override void Evaluate()
  {
    transformResult = defaultResult;
    String singleArg = DocumentLoader2.GetStyleValue(this.doc, StringTable5.Lookup(-844675400));
    if (functionName.Equals(StringTable5.Lookup(-844740205)))
    {
      transformResult = DocumentLoader2.GetStyleValue(this.doc.RootDoc, StringTable5.Lookup(-844675400));
    }
    else if (functionName.EndsWith(StringTable5.Lookup(-844751658)))
    {
      // Removing the suffix must leave an integer. For example, a value of 125 at 50 gives
      // Math.Round(62.5), which is 62 because Math.Round rounds halves to even.
      int percent = Convert.ToInt32(functionName.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
      if (StreamCopier.IsDecimal(singleArg) && DocumentLoader2.IsNumericValue(singleArg))
      {
        transformResult = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(singleArg) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
      }
      return;
    }
    else if (DocumentLoader2.IsNumericValue(functionName))
    {
      transformResult = Convert.ToString(Formatter.GetIntProperty(StringTable5.Lookup(-844675400), functionName));
    }
  }
}
