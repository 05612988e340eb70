/*
 * Expands a box shorthand of one to four parsed tokens into four separate per-side entries. The
 * method that returns four keys and the parse method use the same four looked-up strings, in the
 * same order, as the names of the sides. Parsing pads the token list to four in the usual
 * shorthand way and then puts each slot into its own one-element list. For example, two tokens [a,
 * b] become [a, b, a, b], and three tokens [a, b, c] become [a, b, c, b].
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class BoxSidesShorthand : ArgumentListBase
{
  [SpecialName]
  public override string __ncc880231e2eebff4d0912a89() => StringTable5.Lookup(-844736768);

  [SpecialName]
  public override ValueKind3 __ncc92ce85e0b7c97c5a6e518f()
  {
    return ValueKind3.BoxSides;
  }

  [SpecialName]
  public override bool __ne68fa57396fc198ffe4b046d() => false;

  public override List<string> __n9293ff38a1d8717a85b851ab()
  {
    return new List<string>()
    {
      StringTable5.Lookup(-844736566),
      StringTable5.Lookup(-844736707),
      StringTable5.Lookup(-844736749),
      StringTable5.Lookup(-844736721)
    };
  }

  protected override Dictionary<string, IList<Token4>> __n2bbb7a8c417fb7427fda5e42(ParseContext context, Token4 token)
  {
    IList<Token4> list = (IList<Token4>) ExpressionParser3.expr(token);
    // The padding copies earlier slots to the end, so one token fills all four sides and two
    // tokens repeat as pairs. A list of four tokens is left unchanged.
    switch (list.Count)
    {
      case 1:
        list.Add(list[0]);
        list.Add(list[0]);
        list.Add(list[0]);
        break;
      case 2:
        list.Add(list[0]);
        list.Add(list[1]);
        break;
      case 3:
        list.Add(list[1]);
        break;
    }
    // After padding, five or more tokens are an error, and the exception is built from the fifth
    // token.
    if (list.Count > 4)
      throw ErrorFactory.dwyk(list[4]);
    return new Dictionary<string, IList<Token4>>()
    {
      {
        StringTable5.Lookup(-844736566),
        (IList<Token4>) new List<Token4>() { list[0] }
      },
      {
        StringTable5.Lookup(-844736707),
        (IList<Token4>) new List<Token4>() { list[1] }
      },
      {
        StringTable5.Lookup(-844736749),
        (IList<Token4>) new List<Token4>() { list[2] }
      },
      {
        StringTable5.Lookup(-844736721),
        (IList<Token4>) new List<Token4>() { list[3] }
      }
    };
  }
}
