/*
 * Converts private keys to bytes and back in three layouts. RSA and EC keys go through
 * SignatureHelper to ASN.1 bytes. DSA keys become a DER sequence of six integers. CryptoKeyBlock
 * keys use a binary container that starts with KeyHeader. DeserializeKey uses the first byte to
 * choose between ASN.1 parsing and the binary reader. Any input that yields no key ends in an
 * ArgumentException.
 */
using System;
using System.Text;

using Org.BouncyCastle.Math;

internal static class KeySerializer
{
    /// <summary>
    /// Shared by the writer and the reader of the binary layout.
    /// </summary>
    private static readonly byte[] KeyHeader
        = Encoding.ASCII.GetBytes(StringTable.Get(-301856852));

    public static byte[] SerializeKey(FlagOperand key)
    {
        if (key == null)
            throw new ArgumentNullException(StringTable.Get(-301856874));

        if (key is RsaPrivateKeyParameters || key is EcDomain)
        {
            return SignatureHelper.Sign(key).ToAsn1Object().ToBytes();
        }
        else if (key is BigIntegerKey3)
        {
            BigIntegerKey3 dsaKey = (BigIntegerKey3)key;
            DsaParameters2 parameters = dsaKey.GetFormatKey();
            // Sequence: version 0, p, q, g, public value g^x mod p, and private x. With p = 23, g
            // = 5, x = 6 the public value is 15625 mod 23 = 8. On reading, index 4 is not used.
            Asn1Vector v = new Asn1Vector(6);
            v.Add(Asn1Integer.Zero);
            v.Add(new Asn1Integer(parameters.GetP()));
            v.Add(new Asn1Integer(parameters.GetQ()));
            v.Add(new Asn1Integer(parameters.GetG()));
            BigInteger publicValue = parameters.GetG().ModPow(dsaKey.GetValue(), parameters.GetP());
            v.Add(new Asn1Integer(publicValue));
            v.Add(new Asn1Integer(dsaKey.GetValue()));

            // Encoding failures are wrapped in InvalidOperationException.
            try
            {
                return new DerSequence(v).ToBytes();
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(StringTable.Get(-301856893), e);
            }
        }
        else if (key is CryptoKeyBlock)
        {
            CryptoKeyBlock privateKey = (CryptoKeyBlock)key;
            Decryptor2 publicKey = privateKey.GetPublicKey();
            // Outer layout: header, the same table string twice, an empty string, a key count of
            // 1, the encoded public key, then the private block.
            PaddedBufferWriter v = new PaddedBufferWriter();
            v.WriteBytes(KeyHeader);
            v.WriteAsciiString(StringTable.Get(-301365065));
            v.WriteAsciiString(StringTable.Get(-301365065));
            v.WriteAsciiString(string.Empty);
            v.WriteUInt32(1u);
            byte[] bytes = KeyEncoder.Serialize((FlagOperand)publicKey);
            v.WriteLengthPrefixedBytes(bytes);
            PaddedBufferWriter seq = new PaddedBufferWriter();
            // The same random value is written twice. DeserializeKey rejects a block where the two
            // differ.
            int checkValue = QueryFactory.Create().NextInt();
            seq.WriteUInt32((uint)checkValue);
            seq.WriteUInt32((uint)checkValue);
            seq.WriteAsciiString(StringTable.Get(-301856804));
            byte[] encKey = publicKey.GetEncoded();
            seq.WriteLengthPrefixedBytes(encKey);
            // The private key bytes come before the public encoding. The reader requires exactly
            // KeySize + EncodedSize bytes.
            seq.WriteLengthPrefixedBytes(ArrayCopier.Concatenate(privateKey.GetKeyCopy(), encKey));
            seq.WriteUtf8String(string.Empty);
            // The inner block is written aligned, matching ReadAligned8Bytes on the reading side.
            v.WriteLengthPrefixedBytes(seq.ToAlignedByteArray());
            return v.ToByteArray();
        }
        throw new ArgumentException(StringTable.Get(-301856830) + StringHelpers.GetTypeName(key) + StringTable.Get(-301856983));
    }

    public static FlagOperand DeserializeKey(byte[] key)
    {
        FlagOperand result = null;

        // 0x30 is the DER SEQUENCE tag. A null array throws NullReferenceException and an empty
        // one throws IndexOutOfRangeException.
        if (key[0] == 0x30)
        {
            Asn1Collection s = Asn1Collection.FromObject(key);

            // The element count chooses the type. Six all-integer elements with version 0 make
            // DSA, nine make RSA, and four with elements 2 and 3 as CellRangeExpression make EC.
            // Anything else leaves result null.
            if (s.Count == 6)
            {
                if (AllIntegers(s) && ((Asn1Integer)s[0]).GetValue().Equals(BigIntegerGenerator.Zero))
                {
                    result = new BigIntegerKey3(
                        ((Asn1Integer)s[5]).GetValue(),
                        new DsaParameters2(((Asn1Integer)s[1]).GetValue(), ((Asn1Integer)s[2]).GetValue(), ((Asn1Integer)s[3]).GetValue()));
                }
            }
            else if (s.Count == 9)
            {
                if (AllIntegers(s) && ((Asn1Integer)s[0]).GetValue().Equals(BigIntegerGenerator.Zero))
                {
                    RsaKeyStructure rsa = RsaKeyStructure.FromObject(s);

                    result = new RsaPrivateKeyParameters(
                        rsa.GetModulus(),
                        rsa.GetPublicExponent(),
                        rsa.GetPrivateExponent(),
                        rsa.GetPrime1(),
                        rsa.GetPrime2(),
                        rsa.GetExponent1(),
                        rsa.GetExponent2(),
                        rsa.GetCoefficient());
                }
            }
            else if (s.Count == 4 && s[3] is CellRangeExpression && s[2] is CellRangeExpression)
            {
                PublicKeyInfo keyInfo = PublicKeyInfo.FromObject(s);

                EcDomain2 domain = EcDomain2.FromObject(SourceAdapter2.FromObject(keyInfo.GetParameters()));
                result = new EcDomain(StringTable.Get(-301454110), keyInfo.GetKeyValue(), domain);
            }
        }
        else
        {
            ObfuscatedBinaryReader reader = new ObfuscatedBinaryReader(KeyHeader, key);
            string cipherName = reader.ReadAsciiString();
            // Only the first of the two strings written by SerializeKey is compared. The second
            // string and the empty string are skipped next.
            if (!StringTable.Get(-301365065).Equals(cipherName))
            {
                throw new InvalidOperationException(StringTable.Get(-301857013));
            }

            reader.SkipByteArray();
            reader.SkipByteArray();

            if (reader.ReadInt32() != 1)
            {
                throw new InvalidOperationException(StringTable.Get(-301856920));
            }

            KeyEncoder.Deserialize(reader.ReadByteArray());

            // The private block must be the last item. Trailing bytes are rejected.
            byte[] privateBlock = reader.ReadAligned8Bytes();
            if (reader.HasMoreData())
            {
                throw new InvalidOperationException(StringTable.Get(-301856946));
            }

            ObfuscatedBinaryReader data = new ObfuscatedBinaryReader(privateBlock);
            int check1 = data.ReadInt32();
            int check2 = data.ReadInt32();
            if (check1 != check2)
            {
                throw new InvalidOperationException(StringTable.Get(-301857630));
            }

            string keyType = data.ReadAsciiString();
            // An exact match takes the type SerializeKey writes. Two prefix matches cover the
            // curve-based and RSA families. An unknown type leaves result null.
            if (StringTable.Get(-301856804).Equals(keyType))
            {
                data.SkipByteArray();
                byte[] keyData = data.ReadByteArray();
                if (keyData.Length != CryptoKeyBlock.KeySize + Decryptor2.EncodedSize)
                {
                    throw new InvalidOperationException(StringTable.Get(-301857550));
                }
                result = new CryptoKeyBlock(keyData, 0);
            }
            else if (keyType.StartsWith(StringTable.Get(-301857590)))
            {
                // Unknown curve names and OIDs without parameters each raise
                // InvalidOperationException.
                ObjectIdentifier oid = FontFamilyRegistry.LookupOid(data.ReadAsciiString())
                    ?? throw new InvalidOperationException(StringTable.Get(-301857594) + keyType);

                DomainParameters6 curveParameters = FontFamilyRegistry.GetFaceOf(oid);
                if (curveParameters == null)
                {
                    throw new InvalidOperationException(StringTable.Get(-301857748) + oid);
                }

                data.SkipByteArray();
                result = new EcDomain(data.ReadPositiveBigInteger(), (EcDomain2)new KeyParameters2(oid, curveParameters));
            }
            else if (keyType.StartsWith(StringTable.Get(-301857784)))
            {
                // Fields come in the order modulus, public exponent, private exponent,
                // coefficient, p, q.
                BigInteger modulus = data.ReadPositiveBigInteger();
                BigInteger publicExponent = data.ReadPositiveBigInteger();
                BigInteger privateExponent = data.ReadPositiveBigInteger();
                BigInteger coefficient = data.ReadPositiveBigInteger();
                BigInteger p = data.ReadPositiveBigInteger();
                BigInteger q = data.ReadPositiveBigInteger();

                BigInteger pSub1 = p.Subtract(BigIntegerGenerator.One);
                BigInteger qSub1 = q.Subtract(BigIntegerGenerator.One);

                // The CRT exponents are derived, not read. With d = 27, p = 5 and q = 11: dP = 27
                // mod 4 = 3 and dQ = 27 mod 10 = 7.
                BigInteger dP = privateExponent.Mod(pSub1);
                BigInteger dQ = privateExponent.Mod(qSub1);

                result = new RsaPrivateKeyParameters(modulus, publicExponent, privateExponent, p, q, dP, dQ, coefficient);
            }

            // Every branch, including an unknown type, skips one final byte array, and then no
            // data may remain.
            data.SkipByteArray();

            if (data.HasMoreData())
            {
                throw new ArgumentException(StringTable.Get(-301857670));
            }
        }
        return result ?? throw new ArgumentException(StringTable.Get(-301857712));
    }

    private static bool AllIntegers(Asn1Collection s)
    {
        // An empty collection counts as all integers.
        for (int i = 0; i < s.Count; i++)
        {
            if (!(s[i] is Asn1Integer))
                return false;
        }
        return true;
    }
}
