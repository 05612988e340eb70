/*
 * Adds and doubles curve points kept as X, Y and one Z coordinate, working on the uint[] words of
 * the field elements through FieldReducer and ArrayUtil2. Each call allocates its own scratch
 * arrays and returns a new point; several arrays hold more than one intermediate in turn, so the
 * order of steps matters. A Z of one lets Add and Double skip the multiplications by that Z.
 */
using System;

internal sealed class ProjectivePoint : EcPointBase
{
    internal ProjectivePoint(Curve c, FieldElement2 e, FieldElement2 g)
      : base(c, e, g)
    {
    }

    internal ProjectivePoint(Curve c, FieldElement2 e, FieldElement2 g, FieldElement2[] i)
      : base(c, e, g, i)
    {
    }

    protected override IPoint CloneShell() => (IPoint) new ProjectivePoint((Curve) null, this.GetRawX(), this.GetRawY());

    /// <summary>
    /// With U1 = X1·Z2², S1 = Y1·Z2³, U2 = X2·Z1², S2 = Y2·Z1³, H = U1 − U2 and R = S1 − S2, the
    /// result is X3 = R² − 2·U1·H² + H³, Y3 = R·(U1·H² − X3) − S1·H³ and Z3 = H·Z1·Z2.
    /// </summary>
    public override IPoint Add(IPoint c)
    {
      if (this.IsInfinity())
        return c;
      if (c.IsInfinity())
        return (IPoint) this;
      // A reference check only; an equal point held in another object is doubled through the H =
      // 0, R = 0 branch below.
      if (this == c)
        return this.Double();
      Curve curve = this.GetCurve();
      BinaryFieldElement2 x1 = (BinaryFieldElement2) this.GetX();
      BinaryFieldElement2 y1 = (BinaryFieldElement2) this.GetY();
      BinaryFieldElement2 x2 = (BinaryFieldElement2) c.GetX();
      BinaryFieldElement2 y2 = (BinaryFieldElement2) c.GetY();
      BinaryFieldElement2 z1 = (BinaryFieldElement2) this.GetZs()[0];
      BinaryFieldElement2 z2 = (BinaryFieldElement2) c.GetZs()[0];
      uint[] tt1 = ArrayUtil2.CreateExt();
      uint[] tt2 = ArrayUtil2.CreateExt();
      uint[] t3 = ArrayUtil2.Create();
      uint[] t4 = ArrayUtil2.Create();
      uint[] t5 = ArrayUtil2.Create();
      bool z1IsOne = z1.IsOne();
      uint[] u2;
      uint[] s2;
      if (z1IsOne)
      {
        u2 = x2.Values;
        s2 = y2.Values;
      }
      else
      {
        s2 = t4;
        FieldReducer.Square(z1.Values, s2, tt1);
        u2 = t3;
        FieldReducer.Multiply(s2, x2.Values, u2, tt1);
        FieldReducer.Multiply(s2, z1.Values, s2, tt1);
        FieldReducer.Multiply(s2, y2.Values, s2, tt1);
      }
      bool z2IsOne = z2.IsOne();
      uint[] u1;
      uint[] s1;
      if (z2IsOne)
      {
        u1 = x1.Values;
        s1 = y1.Values;
      }
      else
      {
        s1 = t5;
        FieldReducer.Square(z2.Values, s1, tt1);
        u1 = tt2;
        FieldReducer.Multiply(s1, x1.Values, u1, tt1);
        FieldReducer.Multiply(s1, z2.Values, s1, tt1);
        FieldReducer.Multiply(s1, y1.Values, s1, tt1);
      }
      uint[] h = ArrayUtil2.Create();
      FieldReducer.Subtract(u1, u2, h);
      uint[] r = t3;
      FieldReducer.Subtract(s1, s2, r);
      // Equal U means equal affine x: equal S as well means the same point, so it doubles,
      // otherwise the points are opposite and the sum is infinity.
      if (ArrayUtil2.IsZero(h))
        return ArrayUtil2.IsZero(r) ? this.Double() : curve.GetInfinity();
      uint[] hSquared = t4;
      FieldReducer.Square(h, hSquared, tt1);
      uint[] g = ArrayUtil2.Create();
      FieldReducer.Multiply(hSquared, h, g, tt1);
      uint[] v = t4;
      FieldReducer.Multiply(hSquared, u1, v, tt1);
      // G becomes −H³, and S1·G is kept unreduced in tt2 so R·(V − X3) can be added before one
      // final reduction.
      FieldReducer.Negate(g, g);
      ArrayUtil2.Mul(s1, g, tt2);
      // The sum 2V + G, that is 2·U1·H² − H³, goes into g with its carry folded back by Reduce32.
      FieldReducer.Reduce32(ArrayUtil2.AddBothTo(v, v, g), g);
      // x3 takes over t5, which held S1 when Z2 is not one; S1 was last read by the Mul above, so
      // this step cannot move earlier.
      BinaryFieldElement2 x3 = new BinaryFieldElement2(t5);
      FieldReducer.Square(r, x3.Values, tt1);
      FieldReducer.Subtract(x3.Values, g, x3.Values);
      BinaryFieldElement2 y3 = new BinaryFieldElement2(g);
      FieldReducer.Subtract(v, x3.Values, y3.Values);
      FieldReducer.MultiplyAddToExt(y3.Values, r, tt2);
      FieldReducer.Reduce(tt2, y3.Values);
      BinaryFieldElement2 z3 = new BinaryFieldElement2(h);
      if (!z1IsOne)
        FieldReducer.Multiply(z3.Values, z1.Values, z3.Values, tt1);
      if (!z2IsOne)
        FieldReducer.Multiply(z3.Values, z2.Values, z3.Values, tt1);
      FieldElement2[] zs = new FieldElement2[1]{ (FieldElement2) z3 };
      return (IPoint) new ProjectivePoint(curve, (FieldElement2) x3, (FieldElement2) y3, zs);
    }

    /// <summary>
    /// Y1 = 0 gives infinity. Otherwise M = 3·(X1 − Z1²)·(X1 + Z1²), S = 4·X1·Y1², X3 = M² − 2S, Y3
    /// = M·(S − X3) − 8·Y1⁴ and Z3 = 2·Y1·Z1.
    /// </summary>
    public override IPoint Double()
    {
      if (this.IsInfinity())
        return (IPoint) this;
      Curve curve = this.GetCurve();
      BinaryFieldElement2 y1 = (BinaryFieldElement2) this.GetY();
      if (y1.IsZero())
        return curve.GetInfinity();
      BinaryFieldElement2 x1 = (BinaryFieldElement2) this.GetX();
      BinaryFieldElement2 z1 = (BinaryFieldElement2) this.GetZs()[0];
      uint[] tt1 = ArrayUtil2.CreateExt();
      uint[] t1 = ArrayUtil2.Create();
      uint[] t2 = ArrayUtil2.Create();
      uint[] y1Squared = ArrayUtil2.Create();
      FieldReducer.Square(y1.Values, y1Squared, tt1);
      uint[] t = ArrayUtil2.Create();
      FieldReducer.Square(y1Squared, t, tt1);
      bool z1IsOne = z1.IsOne();
      uint[] z1Squared = z1.Values;
      if (!z1IsOne)
      {
        z1Squared = t2;
        FieldReducer.Square(z1.Values, z1Squared, tt1);
      }
      FieldReducer.Subtract(x1.Values, z1Squared, t1);
      uint[] m = t2;
      FieldReducer.Add(x1.Values, z1Squared, m);
      FieldReducer.Multiply(m, t1, m, tt1);
      // Adding m to itself twice gives 3M; Reduce32 folds the carry back in.
      FieldReducer.Reduce32(ArrayUtil2.AddBothTo(m, m, m), m);
      uint[] s = y1Squared;
      FieldReducer.Multiply(y1Squared, x1.Values, s, tt1);
      // Shifting the eight words up 2 bits makes 4·X1·Y1² in s, and up 3 bits makes 8·Y1⁴ in t1,
      // each with its carry reduced.
      FieldReducer.Reduce32(BinaryArrayEncoder.ShiftUpBits(8, s, 2, 0U), s);
      FieldReducer.Reduce32(BinaryArrayEncoder.ShiftUpBits(8, t, 3, 0U, t1), t1);
      BinaryFieldElement2 x3 = new BinaryFieldElement2(t);
      FieldReducer.Square(m, x3.Values, tt1);
      FieldReducer.Subtract(x3.Values, s, x3.Values);
      FieldReducer.Subtract(x3.Values, s, x3.Values);
      BinaryFieldElement2 y3 = new BinaryFieldElement2(s);
      FieldReducer.Subtract(s, x3.Values, y3.Values);
      FieldReducer.Multiply(y3.Values, m, y3.Values, tt1);
      FieldReducer.Subtract(y3.Values, t1, y3.Values);
      BinaryFieldElement2 z3 = new BinaryFieldElement2(m);
      FieldReducer.Twice(y1.Values, z3.Values);
      if (!z1IsOne)
        FieldReducer.Multiply(z3.Values, z1.Values, z3.Values, tt1);
      return (IPoint) new ProjectivePoint(curve, (FieldElement2) x3, (FieldElement2) y3, new FieldElement2[1]
      {
        (FieldElement2) z3
      });
    }

    public override IPoint Subtract(IPoint c)
    {
      if (this == c)
        return this.Negate();
      if (this.IsInfinity())
        return c;
      if (c.IsInfinity())
        return this.Double();
      return this.GetY().IsZero() ? c : this.Double().Add(c);
    }

    public override IPoint Negate()
    {
      return this.IsInfinity() || this.GetY().IsZero() ? (IPoint) this : this.Double().Add((IPoint) this);
    }

    public override IPoint Normalize() => this.IsInfinity() ? (IPoint) this : (IPoint) new ProjectivePoint(this.GetCurve(), this.GetX(), this.GetY().Negate(), this.GetZs());
}
