/*
 * Holds a list of style values and copies each one on construction, then reduces them to one value
 * when evaluated. Combine resolves every value against the context. Lengths that all share one
 * primitive type collapse into a single length, and any other mix is returned as a list of the
 * resolved values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class CssDeclarationList : OperatorHolderBase
{
  private ReadOnlyItems values;

  public CssDeclarationList(params CssValue2[] values)
    : base(CssRuleKind.ValueList)
  {
    this.values = new ReadOnlyItems(values.Select<CssValue2, CssValue2>(CssValue2.Copy).ToArray<CssValue2>());
  }

  public override ReadOnlyItems Values
  {
    get
    {
      return this.values;
    }
  }

  public override string CSSText
  {
    get
    {
      using (StringWriter sw = new StringWriter())
      {
        StyleSerializer serializer = new StyleSerializer();
        sw.Write(StringDecoder2.GetString(1580384102));
        serializer.WriteDeclarations(sw, this.Values.Select<CssValue2, CssValue3>(value => value).ToList<CssValue3>());
        sw.Write(StringDecoder2.GetString(1580704161));
        return sw.GetStringBuilder().ToString();
      }
    }
    set => throw new NotSupportedException();
  }

  public override CssValue2 Combine(EvaluationContext context, EvaluationOptions options)
  {
    List<CssValue2> source = new List<CssValue2>();
    foreach (CssValue2 value in this.Values)
      source.Add(value.Resolve(context, options));
    // Example: resolved lengths 10 and 14 of one primitive type form one group, so the result is a
    // length of 14 in that type. Two types give two groups and fall through to the list. An empty
    // list passes All but yields no group, so it ends as an empty list.
    if (source.All<CssValue2>(value => value is LengthValue3))
    {
      List<IGrouping<ushort, LengthValue3>> list = source.Cast<LengthValue3>().GroupBy<LengthValue3, ushort>(length => length.GetPrimitiveType()).ToList<IGrouping<ushort, LengthValue3>>();
      if (list.Count == 1)
      {
        ushort key = list[0].Key;
        return new LengthValue3(source.Cast<LengthValue3>().Select<LengthValue3, float>(length => length.ComputeFontSize()).Max(), key);
      }
    }
    return new CssValueList3(source.ToArray());
  }
}
