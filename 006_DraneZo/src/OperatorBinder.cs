/*
 * Binds a value of at most two tokens to named CSS values through the base binder. A static table
 * maps three names to the values eztg, ezrn and faih, with eztg as the default. A single token
 * binds without further checks, while two tokens must form a faih pairing. More than two tokens
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class OperatorBinder : OperatorBase
{
  private static readonly LookupTable<CssValue> namedValues;

  [SpecialName]
  public override string Symbol()
  {
    return StringTable.amnu(-293524611);
  }

  [SpecialName]
  public override ColumnKind Precedence()
  {
    return (ColumnKind) 136;
  }

  static OperatorBinder()
  {
    // The table is filled once in the static constructor, and every instance returns the same
    // shared table.
    LookupTable<CssValue> table = new LookupTable<CssValue>();
    table.gcwl(StringTable.amnu(-293479774), TypeRegistry.CssNamedValues.eztg);
    table.gcwl(StringTable.amnu(-293252167), TypeRegistry.CssNamedValues.ezrn);
    table.gcwl(StringTable.amnu(-293513437), TypeRegistry.CssNamedValues.faih);
    OperatorBinder.namedValues = table;
  }

  public override CssValue DefaultType() => TypeRegistry.CssNamedValues.eztg;

  public override LookupTable<CssValue> __n58ca3c3a56e736bbed4b438c() => OperatorBinder.namedValues;

  [SpecialName]
  public override bool IsVariadic() => false;

  public override CssValue __n907ef83bcc58820b11d2add3(IAttributeValue value, BindingContext context)
  {
    IList<IAttributeValue> items = TokenHelper.cvim(value);
    // More than two tokens is rejected before any binding is attempted, using the value's short
    // code in the error.
    if (CollectionCounter.gdlx<IAttributeValue>(items) > 2)
      throw ErrorFactory.dnta(value.GetShortValue());
    // Each token is bound by the base implementation through BindBase, because a lambda cannot
    // call base directly.
    CssValue[] array = ((IEnumerable<IAttributeValue>) items).Select<IAttributeValue, CssValue>((Func<IAttributeValue, CssValue>) (item => this.BindBase(item, context))).ToArray<CssValue>();
    if (array.Length == 2)
    {
      // Two values are accepted only when one is faih and the other is eztg or ezrn; for example,
      // faih with ezrn yields a ResultValue, while eztg with ezrn reaches the throw below.
      if (((IEnumerable<CssValue>) array).Any<CssValue>((Func<CssValue, bool>) (entry => entry == (CssValue) TypeRegistry.CssNamedValues.faih)))
      {
        // When both tokens are faih, no other value exists, FirstOrDefault returns null and the
        // pair is rejected.
        CssValue other = ((IEnumerable<CssValue>) array).FirstOrDefault<CssValue>(OperatorBinder.PredicateCache.FallbackPredicate ?? (OperatorBinder.PredicateCache.FallbackPredicate = new Func<CssValue, bool>(OperatorBinder.PredicateCache.Instance.IsNotFallback)));
        if (other != (CssValue) null && (other == (CssValue) TypeRegistry.CssNamedValues.eztg || other == (CssValue) TypeRegistry.CssNamedValues.ezrn))
          return (CssValue) new ResultValue(array);
      }
      throw ErrorFactory.dnta(value.GetShortValue());
    }
    // Zero or one bound value is wrapped as is.
    return (CssValue) new ResultValue(array);
  }

  [DebuggerHidden]
  private CssValue BindBase(IAttributeValue value, BindingContext context) => base.__n907ef83bcc58820b11d2add3(value, context);

  [Serializable]
  private sealed class PredicateCache
  {
    public static Func<CssValue, bool> MatchPredicate;
    public static Func<CssValue, bool> FallbackPredicate;
    /// <summary>
    /// The predicate delegate is created once from this instance and cached in FallbackPredicate on
    /// first use.
    /// </summary>
    public static readonly OperatorBinder.PredicateCache Instance = new OperatorBinder.PredicateCache();

    internal bool IsNotFallback(CssValue value) => value != (CssValue) TypeRegistry.CssNamedValues.faih;
  }
}
