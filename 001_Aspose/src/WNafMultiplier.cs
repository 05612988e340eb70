/*
 * Multiplies a point on a binary curve by a positive scalar using a tau-adic windowed NAF of width
 * 4. MultiplyPositive reads the curve's a coefficient and reduces the scalar through TauNafHelper.
 * MultiplyFromDigits then walks the resulting digits, using precomputed multiples cached on the
 * curve under PrecompKey.
 */
using System;
using Org.BouncyCastle.Math;

#nullable disable
internal sealed class WNafMultiplier : ECMultiplierBase
{
  public WNafMultiplier()
  {
  }

  internal static readonly string PrecompKey = StringTable.Get(-301830172);

  protected override IPoint MultiplyPositive(IPoint point, BigInteger k)
  {
    EcPointBase2 p = (object) point as EcPointBase2;
    // Only EcPointBase2 points are accepted; any other point throws ArgumentException.
    if (p == null)
      throw new ArgumentException(StringTable.Get(-301830187));
    BinaryCurveBase curve = (BinaryCurveBase) (object) p.GetCurve();
    sbyte a = (sbyte) curve.GetA().ToBigInteger().ToInt32();
    sbyte mu = TauNafHelper.ComputeMu((int) a);
    SignaturePair rho = TauNafHelper.ReduceScalar(curve, k, a, mu, (sbyte) 10);
    return this.MultiplyWindowed(p, rho, a, mu);
  }

  private EcPointBase2 MultiplyWindowed(EcPointBase2 point, SignaturePair rho, sbyte a, sbyte mu)
  {
    // The alpha table depends only on whether a is 0.
    SignaturePair[] alpha = a == (sbyte) 0 ? TauNafHelper.AlphaTableZero : TauNafHelper.AlphaTableOne;
    BigInteger tw = TauNafHelper.ComputeTw(mu, 4);
    sbyte[] digits = TauNafHelper.ToTauAdicWNaf(mu, rho, 4, tw.ToInt32(), alpha);
    return MultiplyFromDigits(point, digits);
  }

  private static EcPointBase2 MultiplyFromDigits(EcPointBase2 point, sbyte[] digits)
  {
    BinaryCurveBase curve = (BinaryCurveBase) (object) point.GetCurve();
    sbyte a = (sbyte) curve.GetA().ToBigInteger().ToInt32();
    PrecompLookup lookup = new PrecompLookup(point, a);
    // The positive multiples come from the curve's precompute cache. The negatives are their
    // inverses and are rebuilt on every call.
    EcPointBase2[] positives = ((EntryArrayHolder) (object) curve.Precompute((IPoint) point, PrecompKey, (IPrecompCallback) lookup)).GetEntries();
    EcPointBase2[] negatives = new EcPointBase2[positives.Length];
    for (int index = 0; index < positives.Length; index++)
      negatives[index] = (EcPointBase2) (object) positives[index].Inverse();
    EcPointBase2 result = (EcPointBase2) (object) point.GetCurve().GetInfinity();
    int tauCount = 0;
    // Digits are read from the last index down to 0, and each step adds one to tauCount. A nonzero
    // digit first applies MultiplyByInt with the pending count, resets the count, then adds the
    // table point.
    for (int index = digits.Length - 1; index >= 0; --index)
    {
      ++tauCount;
      int digit = (int) digits[index];
      if (digit != 0)
      {
        result = result.MultiplyByInt(tauCount);
        tauCount = 0;
        // The index is the digit halved: 1, 3, 5 and 7 map to 0 through 3, and -3 picks
        // negatives[1].
        IPoint addend = digit > 0 ? positives[digit >> 1] : negatives[-digit >> 1];
        result = (EcPointBase2) (object) result.Add(addend);
      }
    }
    // Steps pending after the last nonzero digit are applied here, at the end.
    if (tauCount > 0)
      result = result.MultiplyByInt(tauCount);
    return result;
  }

  private sealed class PrecompLookup : IPrecompCallback
  {
    private readonly EcPointBase2 point;
    private readonly sbyte curveA;

    internal PrecompLookup(EcPointBase2 point, sbyte curveA)
    {
      this.point = point;
      this.curveA = curveA;
    }
  }
}
