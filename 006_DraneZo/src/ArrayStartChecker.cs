/*
 * Decides whether an element begins an array by reading its namespace text: it fails when the
 * measured token span exceeds 3, when the next character is not '[', or when the element's last
 * attribute resolves to a MarkerAttribute.
 */
using System;
using System.Linq;

internal sealed class ArrayStartChecker : RuleCheckerBase
{
  public override bool IsArrayStart(IDomElement2 element)
  {
    using (CharReader reader = element.GetNamespace().geoc(false))
    {
      TokenSource source = reader.genx();
      TokenBuffer buffer = aarp.gqpr(reader, new Func<char, bool>(pno.eavs));
      // Both tests must pass to continue; for example, a span measured at 4 rejects even when '['
      // follows.
      if (NodeMeasure.ajmh(source.czse(buffer)) > 3 || reader.geob() != '[')
        return false;
      AttributeItem last = System.Linq.Enumerable.LastOrDefault<AttributeItem>(element.__ncde89d1647daafeaa3098d97());
      if (last != null && last.biwy() is MarkerAttribute)
        return false;
    }
    return true;
  }

  private SeekResult MoveTo(CharReader reader, int position)
  {
    reader.__n40c2808be7a8d710a50968d3(position);
    return SeekResult.eogk;
  }
}
