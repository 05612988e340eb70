/*
 * Implements addition, doubling and related operations for curve points held as x, y and a single
 * z coordinate. Each field value is stored in 12 32-bit words, and 24-word buffers take products.
 * Add and Double return early for the acdi() point or a zero y. Otherwise they compute x3, y3 and
 * z3 into fresh or reused scratch arrays and wrap them in a new CurvePoint5 on the same curve.
 * Because scratch arrays are reused from step to step, the order of the FieldArithmetic calls
 * matters.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class CurvePoint5 : EcPointBase
{
	internal CurvePoint5(Curve vSpace, FieldElement2 e0, FieldElement2 s0)
		: base(vSpace, e0, s0)
	{
	}

	internal CurvePoint5(Curve vSpace, FieldElement2 e0, FieldElement2 s0, FieldElement2[] others)
		: base(vSpace, e0, s0, others)
	{
	}

	protected override IPoint CreateBlank()
	{
		return new CurvePoint5(null, this.accy(), this.accz());
	}

	/// <summary>
	/// Returns other when this is the acdi() point and this when other is, so the arithmetic below
	/// only sees two ordinary points; reference-equal inputs go to Double.
	/// </summary>
	public override IPoint Add(IPoint other)
	{
		if (this.acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return this;
		}
		if (this == other)
		{
			return this.Double();
		}
		Curve vSpace = this.accw();
		FieldNumber x1 = (FieldNumber)this.acdc();
		FieldNumber y1 = (FieldNumber)this.acdd();
		FieldNumber x2 = (FieldNumber)other.acdc();
		FieldNumber y2 = (FieldNumber)other.acdd();
		FieldNumber z1 = (FieldNumber)this.acde()[0];
		FieldNumber z2 = (FieldNumber)other.acde()[0];
		uint[] wide = BinaryArrayEncoder.avrm(24);
		uint[] wide2 = BinaryArrayEncoder.avrm(24);
		uint[] wide3 = BinaryArrayEncoder.avrm(24);
		uint[] temp1 = BinaryArrayEncoder.avrm(12);
		uint[] temp2 = BinaryArrayEncoder.avrm(12);
		// When z1IsOne, u2 and s2 are the other point's own x and y arrays; otherwise they are
		// built from z1 in temp1 and wide3. The input coordinate arrays are only read here, never
		// written.
		bool z1IsOne = z1.max();
		uint[] u2;
		uint[] s2;
		if (z1IsOne)
		{
			u2 = x2.boxj;
			s2 = y2.boxj;
		}
		else
		{
			s2 = temp1;
			FieldArithmetic.adqm(z1.boxj, s2, wide);
			u2 = wide3;
			FieldArithmetic.adqj(s2, x2.boxj, u2, wide);
			FieldArithmetic.adqj(s2, z1.boxj, s2, wide);
			FieldArithmetic.adqj(s2, y2.boxj, s2, wide);
		}
		bool z2IsOne = z2.max();
		uint[] u1;
		uint[] s1;
		// The same step with the roles swapped: u1 and s1 come from this point's x and y, scaled
		// by z2 into wide2 and temp2 when z2 is not one.
		if (z2IsOne)
		{
			u1 = x1.boxj;
			s1 = y1.boxj;
		}
		else
		{
			s1 = temp2;
			FieldArithmetic.adqm(z2.boxj, s1, wide);
			u1 = wide2;
			FieldArithmetic.adqj(s1, x1.boxj, u1, wide);
			FieldArithmetic.adqj(s1, z2.boxj, s1, wide);
			FieldArithmetic.adqj(s1, y1.boxj, s1, wide);
		}
		uint[] h = BinaryArrayEncoder.avrm(12);
		FieldArithmetic.adqn(u1, u2, h);
		uint[] r = BinaryArrayEncoder.avrm(12);
		FieldArithmetic.adqn(s1, s2, r);
		// A zero h together with a zero r means both inputs describe the same point, so Double is
		// used; a zero h alone returns the curve's oqq() point, as Double does for a zero y.
		if (BinaryArrayEncoder.avrw(12, h))
		{
			if (BinaryArrayEncoder.avrw(12, r))
			{
				return this.Double();
			}
			return vSpace.oqq();
		}
		// temp1 can be reused for hSquared and vTerm because s2, which may live in it, was last
		// read when r was computed.
		uint[] hSquared = temp1;
		FieldArithmetic.adqm(h, hSquared, wide);
		uint[] gTerm = BinaryArrayEncoder.avrm(12);
		FieldArithmetic.adqj(hSquared, h, gTerm, wide);
		uint[] vTerm = temp1;
		FieldArithmetic.adqj(hSquared, u1, vTerm, wide);
		FieldArithmetic.adqm(gTerm, gTerm);
		// wide2 is overwritten only after u1, which may live in it, was consumed into vTerm;
		// likewise temp2, which may hold s1, becomes x3's buffer only after s1 is read here.
		ModularMath.arla(s1, gTerm, wide2);
		FieldArithmetic.adqj(BinaryArrayEncoder.avrn(12, vTerm, vTerm, gTerm), gTerm);
		FieldNumber x3 = new FieldNumber(temp2);
		FieldArithmetic.adqm(r, x3.boxj, wide);
		FieldArithmetic.adqn(x3.boxj, gTerm, x3.boxj);
		FieldNumber y3 = new FieldNumber(gTerm);
		FieldArithmetic.adqn(vTerm, x3.boxj, y3.boxj);
		// wide3, which may have held u2, is free by now and receives this product before it is
		// combined with wide2.
		ModularMath.arla(y3.boxj, r, wide3);
		FieldArithmetic.adqk(wide2, wide3, wide2);
		FieldArithmetic.adqn(wide2, y3.boxj);
		// z3 starts from h and takes in z1 and z2 only where they are not one, so two inputs with
		// unit z leave z3 equal to h.
		FieldNumber z3 = new FieldNumber(h);
		if (!z1IsOne)
		{
			FieldArithmetic.adqj(z3.boxj, z1.boxj, z3.boxj, wide);
		}
		if (!z2IsOne)
		{
			FieldArithmetic.adqj(z3.boxj, z2.boxj, z3.boxj, wide);
		}
		return new CurvePoint5(vSpace, x3, y3, new FieldElement2[]
		{
			z3
		});
	}

	public override IPoint Double()
	{
		if (this.acdi())
		{
			return this;
		}
		Curve vSpace = this.accw();
		FieldNumber y1 = (FieldNumber)this.acdd();
		// A zero y returns the curve's oqq() point before any arithmetic.
		if (y1.maw())
		{
			return vSpace.oqq();
		}
		FieldNumber x1 = (FieldNumber)this.acdc();
		FieldNumber z1 = (FieldNumber)this.acde()[0];
		uint[] wide = BinaryArrayEncoder.avrm(24);
		uint[] temp1 = BinaryArrayEncoder.avrm(12);
		uint[] temp2 = BinaryArrayEncoder.avrm(12);
		uint[] ySquared = BinaryArrayEncoder.avrm(12);
		FieldArithmetic.adqm(y1.boxj, ySquared, wide);
		uint[] yFourth = BinaryArrayEncoder.avrm(12);
		FieldArithmetic.adqm(ySquared, yFourth, wide);
		bool z1IsOne = z1.max();
		// z1Squared aliases z1's own array when z1 is one, skipping a squaring; it is only read
		// after that.
		uint[] z1Squared = z1.boxj;
		if (!z1IsOne)
		{
			z1Squared = temp2;
			FieldArithmetic.adqm(z1.boxj, z1Squared, wide);
		}
		FieldArithmetic.adqn(x1.boxj, z1Squared, temp1);
		uint[] m = temp2;
		FieldArithmetic.adqj(x1.boxj, z1Squared, m);
		FieldArithmetic.adqj(m, temp1, m, wide);
		FieldArithmetic.adqj(BinaryArrayEncoder.avrn(12, m, m, m), m);
		uint[] s = ySquared;
		FieldArithmetic.adqj(ySquared, x1.boxj, s, wide);
		FieldArithmetic.adqj(BinaryArrayEncoder.avrq(12, s, 2, 0U), s);
		FieldArithmetic.adqj(BinaryArrayEncoder.avrn(12, yFourth, 3, 0U, temp1), temp1);
		// x3 reuses yFourth's buffer after the previous line moved yFourth's contribution into
		// temp1; s is then subtracted from it twice.
		FieldNumber x3 = new FieldNumber(yFourth);
		FieldArithmetic.adqm(m, x3.boxj, wide);
		FieldArithmetic.adqn(x3.boxj, s, x3.boxj);
		FieldArithmetic.adqn(x3.boxj, s, x3.boxj);
		FieldNumber y3 = new FieldNumber(s);
		FieldArithmetic.adqn(s, x3.boxj, y3.boxj);
		FieldArithmetic.adqj(y3.boxj, m, y3.boxj, wide);
		FieldArithmetic.adqn(y3.boxj, temp1, y3.boxj);
		// z3 reuses m's buffer, which is possible only because m was last read when y3 was formed.
		FieldNumber z3 = new FieldNumber(m);
		FieldArithmetic.adqp(y1.boxj, z3.boxj);
		if (!z1IsOne)
		{
			FieldArithmetic.adqj(z3.boxj, z1.boxj, z3.boxj, wide);
		}
		return new CurvePoint5(vSpace, x3, y3, new FieldElement2[]
		{
			z3
		});
	}

	public override IPoint Subtract(IPoint shadow)
	{
		bool flag = this == shadow;
		IPoint result;
		if (flag)
		{
			result = this.Negate();
		}
		else
		{
			bool flag2 = this.acdi();
			if (flag2)
			{
				result = shadow;
			}
			else
			{
				bool flag3 = shadow.acdi();
				if (flag3)
				{
					result = this.Double();
				}
				else
				{
					bool flag4 = this.acdd().maw();
					if (flag4)
					{
						result = shadow;
					}
					else
					{
						result = this.Double().Add(shadow);
					}
				}
			}
		}
		return result;
	}

	public override IPoint Negate()
	{
		bool flag = this.acdi();
		IPoint result;
		if (flag)
		{
			result = this;
		}
		else
		{
			bool flag2 = this.acdd().maw();
			if (flag2)
			{
				result = this;
			}
			else
			{
				result = this.Double().Add(this);
			}
		}
		return result;
	}

	public override IPoint CopyValues()
	{
		bool flag = this.acdi();
		IPoint result;
		if (flag)
		{
			result = this;
		}
		else
		{
			result = new CurvePoint5(this.accw(), this.acdc(), this.acdd().mbf(), this.acde());
		}
		return result;
	}
}
