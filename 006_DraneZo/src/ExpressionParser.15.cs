/*
 * Parses a CSS value from a token. A type-35 token whose lowercased text equals the special name
 * returns that shared default directly. Otherwise every token from ExpressionParser3.expr becomes
 * one entry of a ValueList. Type-65 tokens go to the rkm parser, and type-41 function tokens with
 * one fixed name are built by CreateFunctionCall. Every other token goes to FunctionCallResolver.
 * CreateFunctionCall takes a first argument, a type-0 token, and then a value that it parses
 * recursively through Parse.
 */
using System.Linq;

#nullable disable
internal abstract class ExpressionParser : ErrorFactory
{
  private FunctionCallResolver functionResolver = new FunctionCallResolver();
  private rkm valueParser = new rkm();
  private static Registry2<CssValue> keywordValues = new Registry2<CssValue>();
  private static Registry2<CssValue> specialValues = new Registry2<CssValue>();

  /// <summary>
  /// The keyword table holds the two names accepted as the function's first argument; the special
  /// table registers the name that Parse short-circuits on.
  /// </summary>
  static ExpressionParser()
  {
    ExpressionParser.keywordValues.guzc(StringTable5.Lookup(-844992246), Registry6.Defaults.emyq);
    ExpressionParser.keywordValues.guzc(StringTable5.Lookup(-844992230), Registry6.Defaults.emyr);
    ExpressionParser.specialValues.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
  }

  protected ExpressionParser()
  {
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override bool IsVariable() => false;

  public override CssValue GetPrecedence() => (CssValue) Registry6.Defaults.emyp;

  public override CssValue Parse(Token4 a, ParseContext b)
  {
    if (a.__n8122039cc8f56f8135d1af73() == 35 && a.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant() == StringTable5.Lookup(-844747028))
      return (CssValue) Registry6.Defaults.emys;
    Token4[] array = ExpressionParser3.expr(a).ToArray<Token4>();
    ValueList valueList = new ValueList();
    for (int index = 0; index < array.Length; ++index)
    {
      if (array[index].__n8122039cc8f56f8135d1af73() == 65)
      {
        valueList.hbeh((xwp) (object) this.valueParser.__n3ee3548601e4c43f9ead2cf3(array[index], b));
      }
      else
      {
        if (index < array.Length && array[index].__n8122039cc8f56f8135d1af73() == 41 && array[index].__ndae026eeb352502a43f712a8().ToLowerInvariant() == StringTable5.Lookup(-844703226))
        {
          FunctionCall functionCall = this.CreateFunctionCall(array[index], b);
          if ((CssValue) functionCall != (CssValue) null)
          {
            valueList.hbeh(functionCall);
            continue;
          }
          // If the builder returns null, the token adds nothing to the list.
          continue;
        }
        valueList.hbeh(this.functionResolver.Resolve(array[index], b));
      }
    }
    return (CssValue) valueList;
  }

  private FunctionCall CreateFunctionCall(Token4 a, ParseContext b)
  {
    string key = a.__ndae026eeb352502a43f712a8().ToLowerInvariant();
    Token4 argument = a.__n555a2c6e52eea5bdba0cfc14();
    // The function needs a token after its first argument; if that token is missing, an error
    // naming the function is thrown.
    Token4 next = argument.__n9974b8eb284b77717ada0960() != null ? argument.__n9974b8eb284b77717ada0960() : throw ErrorFactory.dwyl(a.__ndae026eeb352502a43f712a8());
    // That following token must be of type 0, and the second operand is parsed from the token
    // after it.
    if (next.__n8122039cc8f56f8135d1af73() != (short) 0)
      throw ErrorFactory.dwyl(a.__ndae026eeb352502a43f712a8());
    CssValue first = (CssValue) null;
    if (argument.__n8122039cc8f56f8135d1af73() == (short) 13)
    {
      // A negative number is rejected; a number such as 0.5 becomes PercentageValue2(0.5, 1).
      if (argument.__n137516753794460db5f646f2() < 0)
        throw ParseErrors.fapd(argument.__n8122039cc8f56f8135d1af73());
      first = (CssValue) new PercentageValue2(argument.__n137516753794460db5f646f2(), 1);
    }
    else if (argument.__n8122039cc8f56f8135d1af73() == (short) 35)
    {
      string lower = argument.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant();
      // Keywords are looked up by lowercased text, and an unregistered keyword throws.
      first = ExpressionParser.keywordValues.guzd(lower);
      if (first == (CssValue) null)
        throw ParseErrors.fapd(argument.__n8122039cc8f56f8135d1af73());
    }
    else
      throw ParseErrors.fapd(argument.__n8122039cc8f56f8135d1af73());
    CssValue second = this.Parse(next.__n9974b8eb284b77717ada0960(), b);
    CssValue[] operands = new CssValue[2]{ first, second };
    // operands was just created, so it is never null here and a FunctionCall is always returned.
    return operands != null ? new FunctionCall(key, operands) : (FunctionCall) null;
  }
}
