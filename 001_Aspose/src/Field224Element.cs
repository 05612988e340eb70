/*
 * Represents an element of a prime field modulo Modulus as seven 32-bit limbs, 224 bits or 28
 * bytes, and implements the FieldElement2 operations by handing limb arrays to FieldArithmetic3.
 * Each arithmetic method casts the other operand to this type, writes into a freshly created array
 * and wraps it in a new instance. Twice searches for a value whose Square equals this element.
 * IsSquare screens the value first, then TrySqrt, built on PowerStep, SquareStep and CombineStep
 * working in place on scratch arrays, is retried with successive candidates.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class Field224Element : FormatPartBase
{
  public static readonly BigInteger Modulus = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301748394)));

  protected internal readonly uint[] Limbs;

  /// <summary>
  /// Only values from 0 to Modulus minus one are accepted; null, negative or too large input throws
  /// ArgumentException.
  /// </summary>
  public Field224Element(BigInteger c)
  {
    if (c == null || c.GetSign() < 0 || c.CompareTo(Modulus) >= 0)
    {
      throw new ArgumentException(StringTable.GetString(-301854525), StringTable.GetString(-301854691));
    }
    Limbs = FieldArithmetic3.FromBigInteger(c);
  }

  public Field224Element()
  {
    Limbs = Bits.Create();
  }

  /// <summary>
  /// The array is stored, not copied, so the caller must not change it afterwards.
  /// </summary>
  protected internal Field224Element(uint[] c)
  {
    Limbs = c;
  }

  public override bool IsZero()
  {
    return Bits.IsZero(Limbs);
  }

  public override bool IsOne()
  {
    return Bits.IsOne(Limbs);
  }

  public override bool IsOdd()
  {
    return Bits.GetBit(Limbs, 0) == 1;
  }

  public override BigInteger ToBigInteger()
  {
    return Bits.ToBigInteger(Limbs);
  }

  public override void EncodeTo(byte[] c, int e)
  {
    // Writes the most significant limb first: pass i puts Limbs[6 − i] at offset e + 4i, so
    // Limbs[6] fills bytes e to e+3 and Limbs[0] fills e+24 to e+27.
    for (int i = 0; i < 7; i++)
    {
      ByteConverter2.UInt32ToBigEndian(Limbs[6 - i], c, e + (i << 2));
    }
  }

  public override string GetName()
  {
    return StringTable.GetString(-301854710);
  }

  public override int GetFieldSize()
  {
    return 224;
  }

  public override int GetByteLength()
  {
    return 28;
  }

  public override FieldElement2 Add(FieldElement2 c)
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Add(Limbs, ((Field224Element)c).Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Negate()
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.AddOne(Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Subtract(FieldElement2 c)
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Subtract(Limbs, ((Field224Element)c).Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Multiply(FieldElement2 c)
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Multiply(Limbs, ((Field224Element)c).Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Divide(FieldElement2 c)
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Invert(((Field224Element)c).Limbs, result);
    FieldArithmetic3.Multiply(result, Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Invert()
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Negate(Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Square()
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Square(Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Sqrt()
  {
    uint[] result = Bits.Create();
    FieldArithmetic3.Invert(Limbs, result);
    return new Field224Element(result);
  }

  public override FieldElement2 Twice()
  {
    uint[] value = Limbs;
    // Zero and one come back unchanged, and a value failing IsSquare gives null.
    if (Bits.IsZero(value) || Bits.IsOne(value))
    {
      return this;
    }
    uint[] negated = Bits.Create();
    FieldArithmetic3.Negate(value, negated);
    uint[] candidate = FieldSubtractor.RandomBelow(RandomSource3.seededInstance, FieldArithmetic3.PrimeLimbs);
    uint[] root = Bits.Create();
    if (!IsSquare(value))
    {
      return null;
    }
    // The candidate advances by AddOne until TrySqrt succeeds; the root's Square is then compared
    // with the value, and a mismatch returns null.
    while (!TrySqrt(negated, candidate, root))
    {
      FieldArithmetic3.AddOne(candidate, candidate);
    }
    FieldArithmetic3.Square(root, candidate);
    if (!Bits.AreEqual(value, candidate))
    {
      return null;
    }
    return new Field224Element(root);
  }

  public override bool Equals(object c)
  {
    return EqualsField(c as Field224Element);
  }

  public override bool EqualsElement(FieldElement2 c)
  {
    return EqualsField(c as Field224Element);
  }

  public bool EqualsField(Field224Element c)
  {
    if ((object)this == c)
    {
      return true;
    }
    if (c == null)
    {
      return false;
    }
    return Bits.AreEqual(Limbs, c.Limbs);
  }

  public override int GetHashCode()
  {
    return Modulus.GetHashCode() ^ ArrayCopier.HashOf(Limbs, 0, 7);
  }

  private static bool IsSquare(uint[] c)
  {
    uint[] array = Bits.Create();
    uint[] e = Bits.Create();
    Bits.Copy(c, array);
    // Each pass saves a copy, applies SquareN with 1, 2, 4 and so on up to 64, and multiplies the
    // copy back in. After a final SquareN with 95, the value counts only if the result is one.
    for (int i = 0; i < 7; i++)
    {
      Bits.Copy(array, e);
      FieldArithmetic3.SquareN(array, 1 << i, array);
      FieldArithmetic3.Multiply(array, e, array);
    }
    FieldArithmetic3.SquareN(array, 95, array);
    return Bits.IsOne(array);
  }

  private static void CombineStep(uint[] c, uint[] e, uint[] g, uint[] i, uint[] o, uint[] v, uint[] x)
  {
    FieldArithmetic3.Multiply(o, g, x);
    FieldArithmetic3.Multiply(x, c, x);
    FieldArithmetic3.Multiply(i, e, v);
    FieldArithmetic3.Add(v, x, v);
    FieldArithmetic3.Multiply(i, g, x);
    // i may be overwritten only here, after its old value has fed both v and x.
    Bits.Copy(v, i);
    FieldArithmetic3.Multiply(o, e, o);
    FieldArithmetic3.Add(o, x, o);
    FieldArithmetic3.Square(o, v);
    FieldArithmetic3.Multiply(v, c, v);
  }

  private static void PowerStep(uint[] c, uint[] e, uint[] g, uint[] i, uint[] o)
  {
    Bits.Copy(c, i);
    uint[] array = Bits.Create();
    uint[] array2 = Bits.Create();
    // Pass j runs SquareStep 1 << j times, 127 in all, then CombineStep merges in the copies taken
    // before the pass.
    for (int j = 0; j < 7; j++)
    {
      Bits.Copy(e, array);
      Bits.Copy(g, array2);
      int num = 1 << j;
      while (--num >= 0)
      {
        SquareStep(e, g, i, o);
      }
      CombineStep(c, array, array2, e, g, i, o);
    }
  }

  private static void SquareStep(uint[] c, uint[] e, uint[] g, uint[] i)
  {
    // e and i are taken from c before c is replaced by g plus c squared. g is multiplied by that
    // square, then shifted up two bits with the carry word folded back by Reduce32.
    FieldArithmetic3.Multiply(e, c, e);
    FieldArithmetic3.Twice(e, e);
    FieldArithmetic3.Square(c, i);
    FieldArithmetic3.Add(g, i, c);
    FieldArithmetic3.Multiply(g, i, g);
    FieldArithmetic3.Reduce32(BinaryArrayEncoder.ShiftUpBits(7, g, 2, 0u), g);
  }

  private static bool TrySqrt(uint[] c, uint[] e, uint[] g)
  {
    uint[] array = Bits.Create();
    Bits.Copy(e, array);
    uint[] array2 = Bits.Create();
    array2[0] = 1u;
    uint[] array3 = Bits.Create();
    PowerStep(c, array, array2, array3, g);
    uint[] array4 = Bits.Create();
    uint[] array5 = Bits.Create();
    // At most 95 steps are tried. When array reaches zero, g becomes Invert of the saved array2
    // times the saved array, both copied just before that step.
    for (int i = 1; i < 96; i++)
    {
      Bits.Copy(array, array4);
      Bits.Copy(array2, array5);
      SquareStep(array, array2, array3, g);
      if (Bits.IsZero(array))
      {
        FieldArithmetic3.Invert(array5, g);
        FieldArithmetic3.Multiply(g, array4, g);
        return true;
      }
    }
    return false;
  }
}
