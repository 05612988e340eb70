/*
 * Does elliptic-curve point arithmetic with chord-and-tangent formulas. Each operation has a
 * branch for each coordinate layout the curve reports: case 0 works on bare x and y, cases 1, 2
 * and 4 also carry z values, and case 4 caches an extra slot value in zs[1]. Multiply adds two
 * points, Negate doubles, Subtract returns twice this plus another point, Invert triples, Power
 * doubles repeatedly, and Reduce replaces y. Results are new GateCircuit objects on the same curve
 * or one of the inputs. Square, Cube, Quartic and Octic multiply by 2, 3, 4 and 8 through repeated
 * addition.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class GateCircuit : EcPointBase
{
    /// <summary>
    /// x and y must both be null or both be set; a mixed pair throws ArgumentException.
    /// </summary>
    internal GateCircuit(Curve curve, FieldElement2 x, FieldElement2 y)
        : base(curve, x, y)
    {
        if ((x == null) != (y == null))
        {
            throw new ArgumentException(StringTable.xjd(-301831828));
        }
    }

    internal GateCircuit(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
        : base(curve, x, y, zs)
    {
    }

    /// <summary>
    /// Builds a point with no curve from accy() and accz().
    /// </summary>
    protected override IPoint CreateEmpty()
    {
        return new GateCircuit(null, accy(), accz());
    }

    /// <summary>
    /// When index is 1 and accx() is 4, the slot comes from GetSlot, which computes and caches it
    /// if needed, instead of from the base.
    /// </summary>
    public override FieldElement2 GetTerm(int index)
    {
        if (index == 1 && 4 == accx())
        {
            return GetSlot();
        }
        return base.GetTerm(index);
    }

    /// <summary>
    /// Adds other to this point. The identity checks come first, and equal references go to Negate,
    /// which doubles, because the chord formulas divide by x2 − x1, and that is zero for equal
    /// points.
    /// </summary>
    public override IPoint Multiply(IPoint other)
    {
        if (acdi())
        {
            return other;
        }
        if (other.acdi())
        {
            return this;
        }
        if (this == other)
        {
            return Negate();
        }
        Curve curve = accw();
        int coord = curve.GetCoordinateSystem();
        FieldElement2 x1 = acdc();
        FieldElement2 y1 = acdd();
        FieldElement2 x2 = other.acdc();
        FieldElement2 y2 = other.acdd();
        switch (coord)
        {
            case 0:
                {
                    // Affine sum: gamma = (y2 − y1)/(x2 − x1), x3 = gamma² − x1 − x2 and y3 =
                    // gamma(x1 − x3) − y1.
                    FieldElement2 dx = x2.Subtract(x1);
                    FieldElement2 dy = y2.Subtract(y1);
                    // Equal x means either the same point (equal y, so the result is the double)
                    // or opposite points, whose sum is the curve's infinity.
                    if (dx.IsZero())
                    {
                        if (dy.IsZero())
                        {
                            return Negate();
                        }
                        return accw().GetInfinity();
                    }
                    FieldElement2 gamma = dy.Divide(dx);
                    FieldElement2 x3 = gamma.Square().Subtract(x1).Subtract(x2);
                    FieldElement2 y3 = gamma.Multiply(x1.Subtract(x3)).Subtract(y1);
                    return new GateCircuit(accw(), x3, y3);
                }
            case 1:
                {
                    // Each point is scaled by the other's z: u = y2·z1 − y1·z2 and v = x2·z1 −
                    // x1·z2 take the places of dy and dx. The IsOne checks skip multiplications by
                    // one.
                    FieldElement2 z1 = acde()[0];
                    FieldElement2 z2 = other.acde()[0];
                    bool z1IsOne = z1.IsOne();
                    bool z2IsOne = z2.IsOne();
                    FieldElement2 u1 = z1IsOne ? y2 : y2.Multiply(z1);
                    FieldElement2 u2 = z2IsOne ? y1 : y1.Multiply(z2);
                    FieldElement2 u = u1.Subtract(u2);
                    FieldElement2 v1 = z1IsOne ? x2 : x2.Multiply(z1);
                    FieldElement2 v2 = z2IsOne ? x1 : x1.Multiply(z2);
                    FieldElement2 v = v1.Subtract(v2);
                    if (v.IsZero())
                    {
                        if (u.IsZero())
                        {
                            return Negate();
                        }
                        return curve.GetInfinity();
                    }
                    // w = z1·z2. The result has x3 = v·a with a = u²·w − v³ − 2·v²·v2, and z3 =
                    // v³·w.
                    FieldElement2 w = z1IsOne ? z2 : (z2IsOne ? z1 : z1.Multiply(z2));
                    FieldElement2 vSquared = v.Square();
                    FieldElement2 vCubed = vSquared.Multiply(v);
                    FieldElement2 vSquaredV2 = vSquared.Multiply(v2);
                    FieldElement2 a = u.Square().Multiply(w).Subtract(vCubed).Subtract(Square(vSquaredV2));
                    FieldElement2 x3 = v.Multiply(a);
                    FieldElement2 y3 = vSquaredV2.Subtract(a).MultiplyMinusProduct(u, u2, vCubed);
                    FieldElement2 z3 = vCubed.Multiply(w);
                    return new GateCircuit(curve, x3, y3, new FieldElement2[1]
                    {
                        z3
                    });
                }
            case 2:
            case 4:
                {
                    // Cases 2 and 4 share formulas in which x is scaled by z² and y by z³ (u1 =
                    // x1·z2², s1 = y1·z2³, and the same for the other point). Case 4 then adds a
                    // slot value.
                    FieldElement2 z1 = acde()[0];
                    FieldElement2 z2 = other.acde()[0];
                    bool z1IsOne = z1.IsOne();
                    FieldElement2 x3;
                    FieldElement2 y3;
                    FieldElement2 z3;
                    FieldElement2 z3Squared = null;
                    // When both points share one z that is not one, the differences are taken
                    // directly without scaling, and z3 becomes dx·z1.
                    if (!z1IsOne && z1.EqualsElement(z2))
                    {
                        FieldElement2 dx = x1.Subtract(x2);
                        FieldElement2 dy = y1.Subtract(y2);
                        if (dx.IsZero())
                        {
                            if (dy.IsZero())
                            {
                                return Negate();
                            }
                            return curve.GetInfinity();
                        }
                        FieldElement2 dxSquared = dx.Square();
                        FieldElement2 w1 = x1.Multiply(dxSquared);
                        FieldElement2 w2 = x2.Multiply(dxSquared);
                        FieldElement2 a1 = w1.Subtract(w2).Multiply(y1);
                        x3 = dy.Square().Subtract(w1).Subtract(w2);
                        y3 = w1.Subtract(x3).Multiply(dy).Subtract(a1);
                        z3 = dx;
                        if (z1IsOne)
                        {
                            z3Squared = dxSquared;
                        }
                        else
                        {
                            z3 = z3.Multiply(z1);
                        }
                    }
                    else
                    {
                        FieldElement2 u2;
                        FieldElement2 s2;
                        if (z1IsOne)
                        {
                            u2 = x2;
                            s2 = y2;
                        }
                        else
                        {
                            FieldElement2 z1Squared = z1.Square();
                            u2 = z1Squared.Multiply(x2);
                            s2 = z1Squared.Multiply(z1).Multiply(y2);
                        }
                        bool z2IsOne = z2.IsOne();
                        FieldElement2 u1;
                        FieldElement2 s1;
                        if (z2IsOne)
                        {
                            u1 = x1;
                            s1 = y1;
                        }
                        else
                        {
                            FieldElement2 z2Squared = z2.Square();
                            u1 = z2Squared.Multiply(x1);
                            s1 = z2Squared.Multiply(z2).Multiply(y1);
                        }
                        // h and r are the scaled x and y differences. h and r both zero means
                        // equal points, so the result is the double; h zero alone means opposite
                        // points, so the result is infinity.
                        FieldElement2 h = u1.Subtract(u2);
                        FieldElement2 r = s1.Subtract(s2);
                        if (h.IsZero())
                        {
                            if (r.IsZero())
                            {
                                return Negate();
                            }
                            return curve.GetInfinity();
                        }
                        FieldElement2 hSquared = h.Square();
                        FieldElement2 g = hSquared.Multiply(h);
                        FieldElement2 v = hSquared.Multiply(u1);
                        x3 = r.Square().Add(g).Subtract(Square(v));
                        y3 = v.Subtract(x3).MultiplyMinusProduct(r, g, s1);
                        // z3 = h·z1·z2, with factors of one skipped. If neither factor was
                        // multiplied in, h² is kept as z3² for the slot.
                        z3 = h;
                        if (!z1IsOne)
                        {
                            z3 = z3.Multiply(z1);
                        }
                        if (!z2IsOne)
                        {
                            z3 = z3.Multiply(z2);
                        }
                        if (ReferenceEquals(z3, h))
                        {
                            z3Squared = hSquared;
                        }
                    }
                    FieldElement2[] zs;
                    // Only case 4 stores a second value, computed from z3 and, when known, its
                    // square.
                    if (coord == 4)
                    {
                        FieldElement2 w3 = ComputeSlot(z3, z3Squared);
                        zs = new FieldElement2[2]
                        {
                            z3,
                            w3
                        };
                    }
                    else
                    {
                        zs = new FieldElement2[1]
                        {
                            z3
                        };
                    }
                    return new GateCircuit(curve, x3, y3, zs);
                }
            // Layouts other than 0, 1, 2 and 4 throw InvalidOperationException.
            default:
                throw new InvalidOperationException(StringTable.xjd(-301851326));
        }
    }

    /// <summary>
    /// Doubles this point. Infinity doubles to itself, and a point with y zero has a vertical
    /// tangent, so its double is infinity.
    /// </summary>
    public override IPoint Negate()
    {
        if (acdi())
        {
            return this;
        }
        Curve curve = accw();
        FieldElement2 y1 = acdd();
        if (y1.IsZero())
        {
            return curve.GetInfinity();
        }
        int coord = curve.GetCoordinateSystem();
        FieldElement2 x1 = acdc();
        switch (coord)
        {
            case 0:
                {
                    // Tangent doubling: gamma = (3x² + A)/(2y) with A = curve.GetGenerator(), then
                    // x3 = gamma² − 2x and y3 = gamma(x − x3) − y.
                    FieldElement2 x1Squared = x1.Square();
                    FieldElement2 gamma = Cube(x1Squared).Add(accw().GetGenerator()).Divide(Square(y1));
                    FieldElement2 x3 = gamma.Square().Subtract(Square(x1));
                    FieldElement2 y3 = gamma.Multiply(x1.Subtract(x3)).Subtract(y1);
                    return new GateCircuit(accw(), x3, y3);
                }
            case 1:
                {
                    FieldElement2 z1 = acde()[0];
                    bool z1IsOne = z1.IsOne();
                    // w = A·z² + 3x²; the product is skipped when A is zero or z is one.
                    FieldElement2 w = curve.GetGenerator();
                    if (!w.IsZero() && !z1IsOne)
                    {
                        w = w.Multiply(z1.Square());
                    }
                    w = w.Add(Cube(x1.Square()));
                    FieldElement2 s = z1IsOne ? y1 : y1.Multiply(z1);
                    FieldElement2 t = z1IsOne ? y1.Square() : s.Multiply(y1);
                    // With s = y·z and t = s·y: b = x·t, h = w² − 8b, x3 = 2h·s, y3 = (4b − h)·w −
                    // 8t² and z3 = 8s³.
                    FieldElement2 b = x1.Multiply(t);
                    FieldElement2 fourB = Quartic(b);
                    FieldElement2 h = w.Square().Subtract(Square(fourB));
                    FieldElement2 twoS = Square(s);
                    FieldElement2 x3 = h.Multiply(twoS);
                    FieldElement2 twoT = Square(t);
                    FieldElement2 y3 = fourB.Subtract(h).Multiply(w).Subtract(Square(twoT.Square()));
                    // When z is one, s = y and t = y², so 2·(2t) equals (2s)² = 4y², which saves a
                    // squaring.
                    FieldElement2 fourSSquared = z1IsOne ? Square(twoT) : twoS.Square();
                    FieldElement2 z3 = Square(fourSSquared).Multiply(s);
                    return new GateCircuit(curve, x3, y3, new FieldElement2[1]
                    {
                        z3
                    });
                }
            case 2:
                {
                    FieldElement2 z1 = acde()[0];
                    bool z1IsOne = z1.IsOne();
                    // y1Squared = y² and t = y⁴. The result uses s = 4x·y², x3 = m² − 2s, y3 = (s
                    // − x3)·m − 8t and z3 = 2y·z.
                    FieldElement2 y1Squared = y1.Square();
                    FieldElement2 t = y1Squared.Square();
                    FieldElement2 a = curve.GetGenerator();
                    FieldElement2 aNegated = a.Invert();
                    FieldElement2 m;
                    FieldElement2 s;
                    // When the negated coefficient equals BigInteger.cjke, m takes the factored
                    // form 3(x + z²)(x − z²). Otherwise m = 3x² plus the coefficient times z⁴.
                    if (aNegated.ToBigInteger().Equals(BigInteger.cjke))
                    {
                        FieldElement2 z1Squared = z1IsOne ? z1 : z1.Square();
                        m = Cube(x1.Add(z1Squared).Multiply(x1.Subtract(z1Squared)));
                        s = Quartic(y1Squared.Multiply(x1));
                    }
                    else
                    {
                        FieldElement2 x1Squared = x1.Square();
                        m = Cube(x1Squared);
                        if (z1IsOne)
                        {
                            m = m.Add(a);
                        }
                        else if (!a.IsZero())
                        {
                            FieldElement2 z1Pow4 = (z1IsOne ? z1 : z1.Square()).Square();
                            // The product uses whichever of the coefficient and its negation has
                            // the smaller Degree, and subtracts when the negation is chosen.
                            if (aNegated.Degree() < a.Degree())
                            {
                                m = m.Subtract(z1Pow4.Multiply(aNegated));
                            }
                            else
                            {
                                m = m.Add(z1Pow4.Multiply(a));
                            }
                        }
                        s = Quartic(x1.Multiply(y1Squared));
                    }
                    FieldElement2 x3 = m.Square().Subtract(Square(s));
                    FieldElement2 y3 = s.Subtract(x3).Multiply(m).Subtract(Octic(t));
                    FieldElement2 z3 = Square(y1);
                    if (!z1IsOne)
                    {
                        z3 = z3.Multiply(z1);
                    }
                    return new GateCircuit(curve, x3, y3, new FieldElement2[1]
                    {
                        z3
                    });
                }
            case 4:
                // Case 4 doubles through Finalize and asks it for the new slot, because a stored
                // case-4 point carries one.
                return Finalize(true);
            default:
                throw new InvalidOperationException(StringTable.xjd(-301851326));
        }
    }

    /// <summary>
    /// Returns twice this point plus other. Equal references become a triple through Invert. An
    /// infinite this gives other, and an infinite other gives the double of this.
    /// </summary>
    public override IPoint Subtract(IPoint other)
    {
        if (this == other)
        {
            return Invert();
        }
        if (acdi())
        {
            return other;
        }
        if (other.acdi())
        {
            return Negate();
        }
        FieldElement2 y1 = acdd();
        // With y zero the double of this is infinity, so the result is simply other.
        if (y1.IsZero())
        {
            return other;
        }
        int coord = accw().GetCoordinateSystem();
        switch (coord)
        {
            case 0:
                {
                    FieldElement2 x1 = acdc();
                    FieldElement2 x2 = other.acdc();
                    FieldElement2 y2 = other.acdd();
                    // Case 0 computes 2P + Q without first forming 2P. dx and dy are the
                    // differences from this point to other, and d = dx²·(2x1 + x2) − dy².
                    FieldElement2 dx = x2.Subtract(x1);
                    FieldElement2 dy = y2.Subtract(y1);
                    // Equal x with equal y means other is this point, so the result is the triple.
                    // Equal x alone means other is the opposite point, and 2P − P = P, so this is
                    // returned.
                    if (dx.IsZero())
                    {
                        if (dy.IsZero())
                        {
                            return Invert();
                        }
                        return this;
                    }
                    FieldElement2 x = dx.Square();
                    FieldElement2 y = dy.Square();
                    FieldElement2 d = x.Multiply(Square(x1).Add(x2)).Subtract(y);
                    // When d is zero the result is infinity.
                    if (d.IsZero())
                    {
                        return accw().GetInfinity();
                    }
                    // The value Sqrt returns for d·dx is used as dInverse and scales both l1 and
                    // l2, from which x4 and y4 follow.
                    FieldElement2 dInverse = d.Multiply(dx).Sqrt();
                    FieldElement2 l1 = d.Multiply(dInverse).Multiply(dy);
                    FieldElement2 l2 = Square(y1).Multiply(x).Multiply(dx).Multiply(dInverse).Subtract(l1);
                    FieldElement2 x4 = l2.Subtract(l1).Multiply(l1.Add(l2)).Add(x2);
                    FieldElement2 y4 = x1.Subtract(x4).Multiply(l2).Subtract(y1);
                    return new GateCircuit(accw(), x4, y4);
                }
            case 4:
                // Case 4 doubles with Finalize(false). The slot is not needed because Multiply
                // computes its own slot for the sum.
                return Finalize(false).Multiply(other);
            default:
                // Other layouts double with Negate and then add other.
                return Negate().Multiply(other);
        }
    }

    /// <summary>
    /// Returns three times this point. Infinity stays infinity, and with y zero the double is
    /// infinity, so the triple is the point itself.
    /// </summary>
    public override IPoint Invert()
    {
        if (acdi())
        {
            return this;
        }
        FieldElement2 y1 = acdd();
        if (y1.IsZero())
        {
            return this;
        }
        int coord = accw().GetCoordinateSystem();
        switch (coord)
        {
            case 0:
                {
                    FieldElement2 x1 = acdc();
                    // Case 0 mirrors Subtract with other equal to this: twoY1 = 2y, x = 4y², z =
                    // 3x² + A and d = 12x·y² − z². When d is zero the result is infinity.
                    FieldElement2 twoY1 = Square(y1);
                    FieldElement2 x = twoY1.Square();
                    FieldElement2 z = Cube(x1.Square()).Add(accw().GetGenerator());
                    FieldElement2 y = z.Square();
                    FieldElement2 d = Cube(x1).Multiply(x).Subtract(y);
                    if (d.IsZero())
                    {
                        return accw().GetInfinity();
                    }
                    FieldElement2 dInverse = d.Multiply(twoY1).Sqrt();
                    FieldElement2 l1 = d.Multiply(dInverse).Multiply(z);
                    FieldElement2 l2 = x.Square().Multiply(dInverse).Subtract(l1);
                    FieldElement2 x4 = l2.Subtract(l1).Multiply(l1.Add(l2)).Add(x1);
                    FieldElement2 y4 = x1.Subtract(x4).Multiply(l2).Subtract(y1);
                    return new GateCircuit(accw(), x4, y4);
                }
            case 4:
                // As in Subtract, Finalize(false) skips the slot because Multiply builds its own.
                return Finalize(false).Multiply(this);
            default:
                return Negate().Multiply(this);
        }
    }

    /// <summary>
    /// Returns the point doubled e times, so e = 3 gives eight times the point. A negative e
    /// throws. e = 0 or an infinite point returns this, and e = 1 is a single Negate.
    /// </summary>
    public override IPoint Power(int e)
    {
        if (e < 0)
        {
            throw new ArgumentException(StringTable.xjd(-301986183), StringTable.xjd(-301830431));
        }
        if (e == 0 || acdi())
        {
            return this;
        }
        if (e == 1)
        {
            return Negate();
        }
        Curve curve = accw();
        FieldElement2 y1 = acdd();
        if (y1.IsZero())
        {
            return curve.GetInfinity();
        }
        int coord = curve.GetCoordinateSystem();
        FieldElement2 w1 = curve.GetGenerator();
        FieldElement2 x1 = acdc();
        // A point without z values gets a z built from BigInteger.cjkc through curve.CreatePoint.
        FieldElement2 z1 = acde().Length < 1 ? curve.CreatePoint(BigInteger.cjkc) : acde()[0];
        // Before the loop the values are brought into the z², z³ scaling with a slot w1. Case 1
        // turns x into x·z and y into y·z² and computes w1 from z, case 2 computes w1, and case 4
        // reads its cached slot. When z is one, w1 stays at GetGenerator.
        if (!z1.IsOne())
        {
            switch (coord)
            {
                case 1:
                    {
                        FieldElement2 z1Squared = z1.Square();
                        x1 = x1.Multiply(z1);
                        y1 = y1.Multiply(z1Squared);
                        w1 = ComputeSlot(z1, z1Squared);
                        break;
                    }
                case 2:
                    w1 = ComputeSlot(z1, null);
                    break;
                case 4:
                    w1 = GetSlot();
                    break;
            }
        }
        // Each pass doubles: m = 3x² + w, s = 4x·y², x' = m² − 2s, y' = m(s − x') − 8y⁴, w' =
        // 16y⁴·w and z' = 2y·z. A y of zero on any pass means the point has reached infinity.
        for (int i = 0; i < e; i++)
        {
            if (y1.IsZero())
            {
                return curve.GetInfinity();
            }
            FieldElement2 x1Squared = x1.Square();
            FieldElement2 m = Cube(x1Squared);
            FieldElement2 twoY1 = Square(y1);
            FieldElement2 t = twoY1.Multiply(y1);
            FieldElement2 s = Square(x1.Multiply(t));
            FieldElement2 tSquared = t.Square();
            FieldElement2 eightT = Square(tSquared);
            if (!w1.IsZero())
            {
                m = m.Add(w1);
                w1 = Square(eightT.Multiply(w1));
            }
            x1 = m.Square().Subtract(Square(s));
            y1 = m.Multiply(s.Subtract(x1)).Subtract(eightT);
            z1 = z1.IsOne() ? twoY1 : twoY1.Multiply(z1);
        }
        switch (coord)
        {
            // Converts the result back to the curve's layout. Case 0 multiplies x by zInverse² and
            // y by zInverse³, where zInverse is what z1.Sqrt() returns.
            case 0:
                {
                    FieldElement2 zInverse = z1.Sqrt();
                    FieldElement2 zInverse2 = zInverse.Square();
                    FieldElement2 zInverse3 = zInverse2.Multiply(zInverse);
                    return new GateCircuit(curve, x1.Multiply(zInverse2), y1.Multiply(zInverse3));
                }
            case 1:
                // Case 1 maps back with x·z and z³.
                x1 = x1.Multiply(z1);
                z1 = z1.Multiply(z1.Square());
                return new GateCircuit(curve, x1, y1, new FieldElement2[1]
                {
                    z1
                });
            case 2:
                return new GateCircuit(curve, x1, y1, new FieldElement2[1]
                {
                    z1
                });
            case 4:
                return new GateCircuit(curve, x1, y1, new FieldElement2[2]
                {
                    z1,
                    w1
                });
            default:
                throw new InvalidOperationException(StringTable.xjd(-301851326));
        }
    }

    /// <summary>
    /// Returns c + c, which is 2c. Cube gives 3c, Quartic 4c and Octic 8c, and the formulas above
    /// use them as those multiples.
    /// </summary>
    protected FieldElement2 Square(FieldElement2 c)
    {
        return c.Add(c);
    }

    protected FieldElement2 Cube(FieldElement2 c)
    {
        return Square(c).Add(c);
    }

    protected FieldElement2 Quartic(FieldElement2 c)
    {
        return Square(Square(c));
    }

    protected FieldElement2 Octic(FieldElement2 c)
    {
        return Quartic(Square(c));
    }

    protected FieldElement2 SquareOfSumMinus(FieldElement2 a, FieldElement2 b, FieldElement2 c, FieldElement2 d)
    {
        return a.Add(b).Square().Subtract(c).Subtract(d);
    }

    /// <summary>
    /// Builds a point with the same x and with y.Invert() in place of y. z values are passed along
    /// only for layouts other than case 0, because case-0 points have none.
    /// </summary>
    public override IPoint Reduce()
    {
        if (acdi())
        {
            return this;
        }
        Curve curve = accw();
        int num = curve.GetCoordinateSystem();
        if (num != 0)
        {
            return new GateCircuit(curve, acdc(), acdd().Invert(), acde());
        }
        return new GateCircuit(curve, acdc(), acdd().Invert());
    }

    /// <summary>
    /// Computes the case-4 slot from z. It is A itself when A is zero or z is one; otherwise it is
    /// z⁴ times A, taken through whichever of A and its negation has the smaller Degree. Passing a
    /// known z² saves one squaring.
    /// </summary>
    protected FieldElement2 ComputeSlot(FieldElement2 z, FieldElement2 zSquared)
    {
        FieldElement2 a = accw().GetGenerator();
        if (a.IsZero() || z.IsOne())
        {
            return a;
        }
        if (zSquared == null)
        {
            zSquared = z.Square();
        }
        FieldElement2 w = zSquared.Square();
        FieldElement2 aNegated = a.Invert();
        if (aNegated.Degree() < a.Degree())
        {
            w = w.Multiply(aNegated).Invert();
        }
        else
        {
            w = w.Multiply(a);
        }
        return w;
    }

    /// <summary>
    /// Fills zs[1] on first use and stores it in place, so later reads reuse it.
    /// </summary>
    protected FieldElement2 GetSlot()
    {
        FieldElement2[] zs = acde();
        FieldElement2 w = zs[1];
        if (w == null)
        {
            zs[1] = (w = ComputeSlot(zs[0], null));
        }
        return w;
    }

    /// <summary>
    /// Doubles with the case-4 formulas, using the cached slot. When calculateSlot is false the new
    /// slot is left null, and GetSlot fills it later if it is read.
    /// </summary>
    protected GateCircuit Finalize(bool calculateSlot)
    {
        FieldElement2 x1 = acdc();
        FieldElement2 y1 = acdd();
        FieldElement2 z1 = acde()[0];
        FieldElement2 w1 = GetSlot();
        FieldElement2 x1Squared = x1.Square();
        FieldElement2 m = Cube(x1Squared).Add(w1);
        FieldElement2 twoY1 = Square(y1);
        FieldElement2 t = twoY1.Multiply(y1);
        FieldElement2 s = Square(x1.Multiply(t));
        FieldElement2 x3 = m.Square().Subtract(Square(s));
        FieldElement2 tSquared = t.Square();
        FieldElement2 eightT = Square(tSquared);
        FieldElement2 y3 = m.Multiply(s.Subtract(x3)).Subtract(eightT);
        FieldElement2 w3 = calculateSlot ? Square(eightT.Multiply(w1)) : null;
        FieldElement2 z3 = z1.IsOne() ? twoY1 : twoY1.Multiply(z1);
        return new GateCircuit(accw(), x3, y3, new FieldElement2[2]
        {
            z3,
            w3
        });
    }
}
