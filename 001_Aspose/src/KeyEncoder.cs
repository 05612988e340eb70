/*
 * Turns four kinds of FlagOperand into bytes and back: PrimeGroupParameters, NamedReference,
 * DhPublicKey and Decryptor2. Each encoding starts with an ASCII type string followed by fields
 * specific to that kind. Deserialize reads the type string first and then the fields in the order
 * Serialize wrote them. Decoding fails on an unknown type string or on bytes left over after the
 * fields.
 */
using System;
using Org.BouncyCastle.Math;

internal static class KeyEncoder
{
    /// <summary>
    /// These four type strings are the tags written first by Serialize and compared by ReadKey, so
    /// changing one makes earlier output unreadable.
    /// </summary>
    private static readonly string PrimeKeyType = StringTable.xjd(-301857784);

    private static readonly string NamedKeyTypePrefix = StringTable.xjd(-301857590);

    private static readonly string RawKeyType = StringTable.xjd(-301856804);

    private static readonly string DhKeyType = StringTable.xjd(-301857346);

    public static FlagOperand Deserialize(byte[] data)
    {
        return ReadKey(new ObfuscatedBinaryReader(data));
    }

    public static byte[] Serialize(FlagOperand key)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301857368));
        }

        // Any key whose flag is set is rejected before its type is examined.
        if (key.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301857371), StringTable.xjd(-301857394));
        }

        if (key is PrimeGroupParameters primeGroup)
        {
            PaddedBufferWriter writer = new PaddedBufferWriter();
            writer.WriteAsciiString(PrimeKeyType);
            writer.WriteBigInteger(primeGroup.GetModulus());
            writer.WriteBigInteger(primeGroup.GetPrime());
            return writer.ToByteArray();
        }

        if (key is NamedReference namedKey)
        {
            // The curve name comes from the object identifier, and a key with no identifier or no
            // registered name cannot be written.
            string curveName = null;
            ObjectIdentifier oid = namedKey.bhkz();
            if (oid != null)
            {
                curveName = FontFamilyRegistry.zbp(oid);
            }

            if (curveName == null)
            {
                throw new ArgumentException(StringTable.xjd(-301857285));
            }

            PaddedBufferWriter namedWriter = new PaddedBufferWriter();
            // The tag combines the prefix, a separator and the curve name, and the name is then
            // written again on its own; ReadKey matches only the prefix and uses the separate
            // copy.
            namedWriter.WriteAsciiString(NamedKeyTypePrefix + StringTable.xjd(-301857341) + curveName);
            namedWriter.WriteAsciiString(curveName);
            namedWriter.WriteLengthPrefixedBytes(namedKey.GetReference().accu(false));
            return namedWriter.ToByteArray();
        }

        if (key is DhPublicKey dhKey)
        {
            DsaParameters2 parameters = dhKey.aalj();
            PaddedBufferWriter dhWriter = new PaddedBufferWriter();
            dhWriter.WriteAsciiString(DhKeyType);
            // Three parameter values are followed by the key value, and ReadKey reads them back in
            // the same order.
            dhWriter.WriteBigInteger(parameters.busa());
            dhWriter.WriteBigInteger(parameters.busb());
            dhWriter.WriteBigInteger(parameters.busc());
            dhWriter.WriteBigInteger(dhKey.GetValue());
            return dhWriter.ToByteArray();
        }

        if (key is Decryptor2 rawKey)
        {
            PaddedBufferWriter rawWriter = new PaddedBufferWriter();
            rawWriter.WriteAsciiString(RawKeyType);
            rawWriter.WriteLengthPrefixedBytes(rawKey.bzmk());
            return rawWriter.ToByteArray();
        }

        // Every other key type ends here with an exception that names the type.
        throw new ArgumentException(StringTable.xjd(-301856830) + StringHelpers.GetTypeName(key) + StringTable.xjd(-301857474));
    }

    private static FlagOperand ReadKey(ObfuscatedBinaryReader reader)
    {
        FlagOperand result = null;
        string keyType = reader.ReadAsciiString();
        if (PrimeKeyType.Equals(keyType))
        {
            BigInteger modulus = reader.ReadPositiveBigInteger();
            BigInteger prime = reader.ReadPositiveBigInteger();
            // The modulus is written before the prime, but the constructor takes the prime first,
            // so the read order and the argument order differ on purpose.
            result = new PrimeGroupParameters(prehashed: false, prime, modulus);
        }
        else if (DhKeyType.Equals(keyType))
        {
            BigInteger first = reader.ReadPositiveBigInteger();
            BigInteger second = reader.ReadPositiveBigInteger();
            BigInteger third = reader.ReadPositiveBigInteger();
            // The fourth integer is read here, after the three parameters, because argument
            // expressions are evaluated left to right before the parameters object is built.
            result = new DhPublicKey(reader.ReadPositiveBigInteger(), new DsaParameters2(first, second, third));
        }
        else if (keyType.StartsWith(NamedKeyTypePrefix))
        {
            string text = reader.ReadAsciiString();
            ObjectIdentifier oid = FontFamilyRegistry.zbo(text);
            // A name with no registered identifier or no domain becomes null, and that null leads
            // to the exception below.
            DomainParameters6 domain = ((oid != null) ? FontFamilyRegistry.GetFaceOf(oid) : null);
            if (domain == null)
            {
                throw new InvalidOperationException(StringTable.xjd(-301857503) + keyType + StringTable.xjd(-301857535) + text);
            }

            byte[] encoding = reader.ReadByteArray();
            result = new NamedReference(domain.GetAlgorithm().lfd(encoding), new KeyParameters2(oid, domain));
        }
        else if (RawKeyType.Equals(keyType))
        {
            result = new Decryptor2(reader.ReadByteArray());
        }

        // An unrecognised type string leaves the result null.
        if (result == null)
        {
            throw new ArgumentException(StringTable.xjd(-301857712));
        }

        // Trailing bytes make the whole input invalid, even when the key itself decoded.
        if (reader.HasMoreData())
        {
            throw new ArgumentException(StringTable.xjd(-301856946));
        }

        return result;
    }
}
