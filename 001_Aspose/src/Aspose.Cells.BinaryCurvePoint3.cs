/*
 * Point arithmetic for a curve point stored as an x value, a second coordinate and a single z
 * value. Add, Twice, Subtract and Negate3 read these through acdc(), acdd() and acde()[0] and test
 * field elements with maw() and max(). None of them changes the current point: each returns a new
 * BinaryCurvePoint3, one of its operands, or curve.oqq() when the operands cancel. When a z value
 * reports max(), the multiplications by it are skipped, which is why most branches first compute
 * z1IsOne or z2IsOne. Add's branch for an operand whose x reports maw() normalizes this point
 * through acdh() and uses AffineYCoord.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryCurvePoint3 : EcPointBase2
{
  internal BinaryCurvePoint3(Curve curve, FieldElement2 x, FieldElement2 y)
    : base(curve, x, y)
  {
  }

  internal BinaryCurvePoint3(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    : base(curve, x, y, zs)
  {
  }

  /// <summary>
  /// The copy has no curve attached and is built from accy() and accz(), not from the coordinate
  /// accessors used elsewhere.
  /// </summary>
  protected override IPoint CloneEmpty() => (IPoint) new BinaryCurvePoint3((Curve) null, this.accy(), this.accz());

  public override FieldElement2 AffineYCoord()
  {
    FieldElement2 x = this.acdc();
    FieldElement2 l = this.acdd();
    // When acdi() holds or x reports maw(), the stored second coordinate is returned as is,
    // without being combined with x.
    if (this.acdi() || x.maw())
      return l;
    FieldElement2 y = l.maz(x).mbb(x);
    FieldElement2 z = this.acde()[0];
    // The mbe step with z is skipped when z reports max(), so points normalized to a z of one need
    // no extra field operation.
    if (!z.max())
      y = y.mbe(z);
    return y;
  }

  protected internal override bool HasDistinctCoordinates()
  {
    FieldElement2 x = this.acdc();
    // Coordinates count as distinct only when x does not report maw() and the may() results of the
    // two coordinates differ.
    return !x.maw() && this.acdd().may() != x.may();
  }

  public override IPoint Add(IPoint other)
  {
    if (this.acdi())
      return other;
    if (other.acdi())
      return (IPoint) this;
    Curve curve = this.accw();
    FieldElement2 x1 = this.acdc();
    FieldElement2 x2 = other.acdc();
    // A maw() x on this side is handled by swapping the operands, so the maw() branch below sees
    // it as the right-hand operand; if both x values report maw(), the result is curve.oqq().
    if (x1.maw())
      return !x2.maw() ? other.Add((IPoint) this) : curve.oqq();
    FieldElement2 l1 = this.acdd();
    FieldElement2 z1 = this.acde()[0];
    FieldElement2 l2 = other.acdd();
    FieldElement2 z2 = other.acde()[0];
    bool z1IsOne = z1.max();
    FieldElement2 u2 = x2;
    FieldElement2 s2 = l2;
    // Each side's x and second coordinate are multiplied by the other side's z so that both are
    // compared on the same scale; a z that reports max() skips its multiplication.
    if (!z1IsOne)
    {
      u2 = u2.mbb(z1);
      s2 = s2.mbb(z1);
    }
    bool z2IsOne = z2.max();
    FieldElement2 u1 = x1;
    FieldElement2 s1 = l1;
    if (!z2IsOne)
    {
      u1 = u1.mbb(z2);
      s1 = s1.mbb(z2);
    }
    FieldElement2 a = s1.maz(s2);
    FieldElement2 b = u1.maz(u2);
    // Equal scaled x values mean either the same point, when the second coordinates also match (so
    // it is doubled), or opposite points that cancel to curve.oqq().
    if (b.maw())
      return a.maw() ? this.Twice() : curve.oqq();
    FieldElement2 x3;
    FieldElement2 l3;
    FieldElement2 z3;
    if (x2.maw())
    {
      IPoint normalized = this.acdh();
      FieldElement2 x = normalized.acda();
      FieldElement2 y1 = normalized.AffineYCoord();
      FieldElement2 l = y1.maz(l2).mbe(x);
      x3 = l.mbg().maz(l).maz(x).maz(curve.siw());
      // A result x that reports maw() gets its second coordinate from curve.six().mbi() and no
      // explicit z array, the same shape used in Twice and Subtract.
      if (x3.maw())
        return (IPoint) new BinaryCurvePoint3(curve, x3, curve.six().mbi());
      l3 = l.mbb(x.maz(x3)).maz(x3).maz(y1).mbe(x3).maz(x3);
      // This branch yields a normalized result, so z3 is a fixed value built by lfd from
      // BigInteger.cjkc rather than a product of z values.
      z3 = curve.lfd(BigInteger.cjkc);
    }
    else
    {
      b = b.mbg();
      FieldElement2 au1 = a.mbb(u1);
      FieldElement2 au2 = a.mbb(u2);
      x3 = au1.mbb(au2);
      if (x3.maw())
        return (IPoint) new BinaryCurvePoint3(curve, x3, curve.six().mbi());
      FieldElement2 abz2 = a.mbb(b);
      if (!z2IsOne)
        abz2 = abz2.mbb(z2);
      l3 = au2.maz(b).mba(abz2, l1.maz(z1));
      z3 = abz2;
      if (!z1IsOne)
        z3 = z3.mbb(z1);
    }
    return (IPoint) new BinaryCurvePoint3(curve, x3, l3, new FieldElement2[1]
    {
      z3
    });
  }

  public override IPoint Twice()
  {
    if (this.acdi())
      return (IPoint) this;
    Curve curve = this.accw();
    FieldElement2 x1 = this.acdc();
    // Doubling a point whose x reports maw() gives curve.oqq().
    if (x1.maw())
      return curve.oqq();
    FieldElement2 l1 = this.acdd();
    FieldElement2 z1 = this.acde()[0];
    bool z1IsOne;
    // z1IsOne is set here and reused on the following lines to skip every multiplication by z1 and
    // by its square.
    FieldElement2 l1z1 = (z1IsOne = z1.max()) ? l1 : l1.mbb(z1);
    FieldElement2 z1Sq = z1IsOne ? z1 : z1.mbg();
    FieldElement2 a = curve.siw();
    FieldElement2 aZ1Sq = z1IsOne ? a : a.mbb(z1Sq);
    FieldElement2 t = l1.mbg().maz(l1z1).maz(aZ1Sq);
    // When t reports maw(), the result has x = t and a second coordinate from curve.six().mbi(),
    // with no z array.
    if (!t.maw())
    {
      FieldElement2 x3 = t.mbg();
      FieldElement2 z3 = z1IsOne ? t : t.mbb(z1Sq);
      FieldElement2 l3 = (z1IsOne ? x1 : x1.mbb(z1)).mba(t, l1z1).maz(x3).maz(z3);
      return (IPoint) new BinaryCurvePoint3(curve, x3, l3, new FieldElement2[1]
      {
        z3
      });
    }
    return (IPoint) new BinaryCurvePoint3(curve, t, curve.six().mbi());
  }

  public override IPoint Subtract(IPoint other)
  {
    if (this.acdi())
      return other;
    // Identity for other gives Twice(), and the general fallback is Twice().Add(other), so the
    // result is this point doubled plus other rather than a difference.
    if (other.acdi())
      return this.Twice();
    Curve curve = this.accw();
    FieldElement2 x1 = this.acdc();
    if (x1.maw())
      return other;
    FieldElement2 x2 = other.acdc();
    FieldElement2 z2 = other.acde()[0];
    // The direct formula below needs other's x not to report maw() and other's z to report max();
    // any other case falls back to doubling and then adding.
    if (x2.maw() || !z2.max())
      return this.Twice().Add(other);
    FieldElement2 l1 = this.acdd();
    FieldElement2 z1 = this.acde()[0];
    FieldElement2 l2 = other.acdd();
    FieldElement2 x1Sq = x1.mbg();
    FieldElement2 l1Sq = l1.mbg();
    FieldElement2 z1Sq = z1.mbg();
    FieldElement2 l1z1 = l1.mbb(z1);
    FieldElement2 t = curve.siw().mbb(z1Sq).maz(l1Sq).maz(l1z1);
    FieldElement2 l2PlusOne = l2.mbd();
    FieldElement2 a = curve.siw().maz(l2PlusOne).mbb(z1Sq).maz(l1Sq).mba(t, x1Sq, z1Sq);
    FieldElement2 x2z1Sq = x2.mbb(z1Sq);
    FieldElement2 b = x2z1Sq.maz(t).mbg();
    // A maw() b means the doubled point and other share x: a nonzero a makes them cancel to
    // curve.oqq(), while a maw() a means they coincide, so other is doubled.
    if (b.maw())
    {
      if (!a.maw())
        return curve.oqq();
      return other.Twice();
    }
    if (a.maw())
      return (IPoint) new BinaryCurvePoint3(curve, a, curve.six().mbi());
    FieldElement2 x3 = a.mbg().mbb(x2z1Sq);
    FieldElement2 z3 = a.mbb(b).mbb(z1Sq);
    FieldElement2 l3 = a.maz(b).mbg().mba(t, l2PlusOne, z3);
    return (IPoint) new BinaryCurvePoint3(curve, x3, l3, new FieldElement2[1]
    {
      z3
    });
  }

  public override IPoint Negate3()
  {
    // The identity and points whose x reports maw() are returned unchanged; any other point keeps
    // x and z and replaces its second coordinate with l.maz(z).
    if (this.acdi())
      return (IPoint) this;
    FieldElement2 x = this.acdc();
    if (x.maw())
      return (IPoint) this;
    FieldElement2 l = this.acdd();
    FieldElement2 z = this.acde()[0];
    return (IPoint) new BinaryCurvePoint3(this.accw(), x, l.maz(z), new FieldElement2[1]
    {
      z
    });
  }
}
