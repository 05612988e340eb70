/*
 * Codec for a two-keyword value. The static constructor fills one shared registry with two
 * looked-up keywords mapped to Registry6 defaults. The default value returned is the same one the
 * first keyword maps to.
 */
using System.Runtime.CompilerServices;

internal sealed class TwoStateKeywordCodec : CodecBase
{
  private static Registry2<CssValue> keywords;

  [SpecialName]
  public override string __ncc880231e2eebff4d0912a89() => StringTable5.Lookup(-844951816);

  [SpecialName]
  public override ValueKind3 __ncc92ce85e0b7c97c5a6e518f()
  {
    return ValueKind3.TwoStateKeyword;
  }

  [SpecialName]
  public override bool __ne68fa57396fc198ffe4b046d() => false;

  public override CssValue __nf62dcd8575da2a128df251b6() => Registry6.Defaults.emyp;

  public override Registry2<CssValue> __n18e8d296dee17879d0c711fe() => TwoStateKeywordCodec.keywords;

  static TwoStateKeywordCodec()
  {
    TwoStateKeywordCodec.keywords = new Registry2<CssValue>();
    TwoStateKeywordCodec.keywords.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
    TwoStateKeywordCodec.keywords.guzc(StringTable5.Lookup(-844987301), Registry6.Defaults.enjr);
  }
}
