/*
 * RSA public key holding a modulus and exponent, encoded as a DER sequence of two integers with
 * the modulus first. Instances come from the constructor or from ASN.1 collection input through
 * the static factories.
 */
using System;

internal sealed partial class RsaPublicKey : WritableContent
{
   private readonly Org.BouncyCastle.Math.BigInteger modulus;

   private readonly Org.BouncyCastle.Math.BigInteger exponent;

   public RsaPublicKey(Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger exponent)
   {
      // Both values are required and each cjlm() must be above zero; otherwise an argument
      // exception is thrown.
      if (modulus == null)
      {
         throw new ArgumentNullException(StringTable.xjd(-301742076));
      }
      if (exponent == null)
      {
         throw new ArgumentNullException(StringTable.xjd(-301741967));
      }
      if (modulus.cjlm() <= 0)
      {
         throw new ArgumentException(StringTable.xjd(-301741970), StringTable.xjd(-301742008));
      }
      if (exponent.cjlm() <= 0)
      {
         throw new ArgumentException(StringTable.xjd(-301742011), StringTable.xjd(-301741665));
      }
      this.modulus = modulus;
      this.exponent = exponent;
   }

   /// <summary>
   /// Null gives null, an existing key is returned as is, and anything else is read as an ASN.1
   /// collection.
   /// </summary>
   public static RsaPublicKey FromObject(object obj)
   {
      if (obj == null)
      {
         return null;
      }
      if (obj as RsaPublicKey != null)
      {
         return (RsaPublicKey)obj;
      }
      return new RsaPublicKey(Asn1Collection.FromObject(obj));
   }

   public static RsaPublicKey GetInstance(CellRangeExpression source, bool isExplicit)
   {
      return new RsaPublicKey(Asn1Collection.FromStream(source, isExplicit));
   }

   /// <summary>
   /// Same as GetInstance but reads the collection with FromStreamOptional.
   /// </summary>
   public static RsaPublicKey GetInstanceStrict(CellRangeExpression source, bool isExplicit)
   {
      return new RsaPublicKey(Asn1Collection.FromStreamOptional(source, isExplicit));
   }

   public Org.BouncyCastle.Math.BigInteger GetModulus()
   {
      return modulus;
   }

   public Org.BouncyCastle.Math.BigInteger GetExponent()
   {
      return exponent;
   }

   public override BinaryObject Open()
   {
      return new DerSequence(new Asn1Integer(modulus), new Asn1Integer(exponent));
   }
}
