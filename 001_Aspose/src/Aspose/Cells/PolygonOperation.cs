/*
 * Point arithmetic for a curve over a prime field in Jacobian coordinates, with X, Y and a single
 * Z held as Vertices over uint arrays. Union adds two points, Invert doubles one, Subtract gives
 * twice this point plus the other, Simplify gives three times this point, and Reduce changes only
 * Y. Each result is a new point, an operand or the curve's infinity.
 */
namespace Aspose.Cells
{
    internal sealed class PolygonOperation : EcPointBase
    {
        // Methods
        internal PolygonOperation(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
        {
        }

        internal PolygonOperation(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
        {
        }

        protected override IPoint CreateEmptyCopy()
        {
            // The copy keeps only the affine X and Y and has no curve.
            return new PolygonOperation(null, this.GetAffineX(), this.GetAffineY());
        }

        public override IPoint Union(IPoint other)
        {
            if (this.IsInfinity())
            {
                return other;
            }
            if (other.IsInfinity())
            {
                return this;
            }
            // The same object goes straight to doubling; equal points held in different objects
            // are caught later, when both h and r are zero.
            if (ReferenceEquals(this, other))
            {
                return this.Invert();
            }

            Curve curve = this.GetCurve();
            Vertices x1 = (Vertices)this.GetRawX();
            Vertices y1 = (Vertices)this.GetRawY();
            Vertices x2 = (Vertices)other.GetRawX();
            Vertices y2 = (Vertices)other.GetRawY();
            Vertices z1 = (Vertices)this.GetRawZ()[0];
            Vertices z2 = (Vertices)other.GetRawZ()[0];
            // Scratch buffers are reused across stages: temp2 holds u2 then r, temp3 holds s2 then
            // h² then v, temp4 holds s1 then x3, and extended holds u1 then a wide product. Each
            // value must therefore be read before its buffer is written again.
            uint[] extended = Bits.CreateExt();
            uint[] temp2 = Bits.Create();
            uint[] temp3 = Bits.Create();
            uint[] temp4 = Bits.Create();
            uint[] u1;
            uint[] u2;
            uint[] s1;
            uint[] s2;
            bool z1IsOne = z1.IsOne();
            // When Z1 is one, the other point's X and Y are used directly; otherwise they are
            // scaled by Z1² and Z1³ so both points share a denominator.
            if (z1IsOne)
            {
                u2 = x2.Data;
                s2 = y2.Data;
            }
            else
            {
                s2 = temp3;
                PrimeFieldMath.SquareAndReduce(z1.Data, s2);
                u2 = temp2;
                PrimeFieldMath.MulMod(s2, x2.Data, u2);
                PrimeFieldMath.MulMod(s2, z1.Data, s2);
                PrimeFieldMath.MulMod(s2, y2.Data, s2);
            }
            bool z2IsOne = z2.IsOne();
            if (z2IsOne)
            {
                u1 = x1.Data;
                s1 = y1.Data;
            }
            else
            {
                s1 = temp4;
                PrimeFieldMath.SquareAndReduce(z2.Data, s1);
                u1 = extended;
                PrimeFieldMath.MulMod(s1, x1.Data, u1);
                PrimeFieldMath.MulMod(s1, z2.Data, s1);
                PrimeFieldMath.MulMod(s1, y1.Data, s1);
            }
            uint[] h = Bits.Create();
            PrimeFieldMath.SubtractRaw(u1, u2, h);
            uint[] r = temp2;
            PrimeFieldMath.SubtractRaw(s1, s2, r);
            // Equal scaled X with equal scaled Y means the same point, which is doubled; equal X
            // with different Y means opposite points, whose sum is infinity.
            if (Bits.IsZero(h))
            {
                if (Bits.IsZero(r))
                {
                    return this.Invert();
                }
                return curve.GetInfinity();
            }
            uint[] hSquared = temp3;
            PrimeFieldMath.SquareAndReduce(h, hSquared);
            uint[] g = Bits.Create();
            PrimeFieldMath.MulMod(hSquared, h, g);
            uint[] v = temp3;
            PrimeFieldMath.MulMod(hSquared, u1, v);
            PrimeFieldMath.NegateReduced(g, g);
            // The wide buffer keeps s1·(−h³) until the multiply-add below folds it into y3.
            Bits.Multiply(s1, g, extended);
            PrimeFieldMath.SetSmall(Bits.Add(v, v, g), g);
            Vertices x3 = new Vertices(temp4);
            PrimeFieldMath.SquareAndReduce(r, x3.Data);
            PrimeFieldMath.SubtractRaw(x3.Data, g, x3.Data);
            Vertices y3 = new Vertices(g);
            PrimeFieldMath.SubtractRaw(v, x3.Data, y3.Data);
            PrimeFieldMath.AddModAlt(y3.Data, r, extended);
            PrimeFieldMath.Reduce(extended, y3.Data);
            Vertices z3 = new Vertices(h);
            // Z3 = h·Z1·Z2, skipping the multiply for each Z that is one.
            if (!z1IsOne)
            {
                PrimeFieldMath.MulMod(z3.Data, z1.Data, z3.Data);
            }
            if (!z2IsOne)
            {
                PrimeFieldMath.MulMod(z3.Data, z2.Data, z3.Data);
            }
            FieldElement2[] zs = new FieldElement2[] { z3 };
            return new PolygonOperation(curve, x3, y3, zs);
        }

        public override IPoint Invert()
        {
            if (this.IsInfinity())
            {
                return this;
            }
            Curve curve = this.GetCurve();
            Vertices y1 = (Vertices)this.GetRawY();
            // A point with Y zero doubles to infinity.
            if (y1.IsZero())
            {
                return curve.GetInfinity();
            }
            Vertices x1 = (Vertices)this.GetRawX();
            Vertices z1 = (Vertices)this.GetRawZ()[0];
            uint[] ySquared = Bits.Create();
            PrimeFieldMath.SquareAndReduce(y1.Data, ySquared);
            uint[] t = Bits.Create();
            PrimeFieldMath.SquareAndReduce(ySquared, t);
            // Doubling forms M = 3·X², S = 4·X·Y² and T8 = 8·Y⁴, the last two by left shifts of 2
            // and 3 bits. It then gives X3 = M² − 2S, Y3 = M·(S − X3) − T8 and Z3 = 2·Y·Z1.
            uint[] m = Bits.Create();
            PrimeFieldMath.SquareAndReduce(x1.Data, m);
            PrimeFieldMath.SetSmall(Bits.Add(m, m, m), m);
            uint[] s = ySquared;
            PrimeFieldMath.MulMod(ySquared, x1.Data, s);
            PrimeFieldMath.SetSmall(BinaryArrayEncoder.ShiftUpBits(7, s, 2, 0u), s);
            uint[] t8 = Bits.Create();
            PrimeFieldMath.SetSmall(BinaryArrayEncoder.ShiftUpBitsTo(7, t, 3, 0u, t8), t8);
            Vertices x3 = new Vertices(t);
            PrimeFieldMath.SquareAndReduce(m, x3.Data);
            PrimeFieldMath.SubtractRaw(x3.Data, s, x3.Data);
            PrimeFieldMath.SubtractRaw(x3.Data, s, x3.Data);
            Vertices y3 = new Vertices(s);
            PrimeFieldMath.SubtractRaw(s, x3.Data, y3.Data);
            PrimeFieldMath.MulMod(y3.Data, m, y3.Data);
            PrimeFieldMath.SubtractRaw(y3.Data, t8, y3.Data);
            Vertices z3 = new Vertices(m);
            PrimeFieldMath.SetSmall(BinaryArrayEncoder.ShiftUpBitsTo(7, y1.Data, 1, 0u, z3.Data), z3.Data);
            if (!z1.IsOne())
            {
                PrimeFieldMath.MulMod(z3.Data, z1.Data, z3.Data);
            }
            return new PolygonOperation(curve, x3, y3, new FieldElement2[] { z3 });
        }

        /// <summary>
        /// Returns twice this point plus other, with shortcuts. The same object gives Simplify, and
        /// an infinite operand gives the other operand or the doubled point. A zero Y here makes
        /// the double infinity, so other is returned.
        /// </summary>
        public override IPoint Subtract(IPoint other)
        {
            if (ReferenceEquals(this, other))
            {
                return this.Simplify();
            }
            if (this.IsInfinity())
            {
                return other;
            }
            if (other.IsInfinity())
            {
                return this.Invert();
            }
            FieldElement2 y = this.GetRawY();
            if (y.IsZero())
            {
                return other;
            }
            return this.Invert().Union(other);
        }

        /// <summary>
        /// Three times this point, as its double plus itself; when Y is zero the double is
        /// infinity, so the point itself is the answer.
        /// </summary>
        public override IPoint Simplify()
        {
            if (this.IsInfinity() || this.GetRawY().IsZero())
            {
                return this;
            }
            return this.Invert().Union(this);
        }

        /// <summary>
        /// Keeps X and Z and replaces Y with the result of its Invert; infinity is returned
        /// unchanged.
        /// </summary>
        public override IPoint Reduce()
        {
            if (this.IsInfinity())
            {
                return this;
            }
            return new PolygonOperation(this.GetCurve(), this.GetRawX(), this.GetRawY().Invert(), this.GetRawZ());
        }
    }
}
