/*
 * Checks and produces byte digests over object graphs. VerifyHash rejects a null expected digest
 * and reacts to null content by its mode argument. It then lazily builds a shared CipherEngine
 * from keyBytes and exponent, and compares CipherHelper.iao's output with the expected bytes.
 * ComputeChecksum passes each object in order through CipherHelper.iao, joins the bytes and hands
 * them with l to DataDigest.ddd.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using System.IO;

internal static class SignatureVerifier
{
    private static CipherEngine engine;

    private static bool initialized;
    private readonly static BitSegment exponent = BitSegment.fgz(65537ul);
    private readonly static byte[] keyBytes = GetKeyBytes();
    private readonly static object syncRoot = new object();

    /// <summary>
    /// Double-checked lock: the flag is read once without locking, then again inside syncRoot so
    /// only one caller builds the engine. initialized is set only after engine is assigned.
    /// </summary>
    private static void EnsureInitialized()
    {
        if (initialized)
        {
            return;
        }
        lock (syncRoot)
        {
            if (initialized)
            {
                return;
            }
            BitSegment modulus = new BitSegment(1, keyBytes);
            engine = new CipherEngine(true, new DualSourceConfig(false, modulus, exponent), false);
            initialized = true;
        }
    }

    private static byte[] GetKeyBytes()
    {
        return null;
    }

    public static bool VerifyHash(object a, byte[] b, ulong l, int x)
    {
        // A null expected digest returns false before x is looked at.
        if (b == null)
        {
            return false;
        }
        if (HasNullValue(a))
        {
            // x picks the reaction to null content: 0 returns false, 1 and 2 throw different
            // exceptions, any other value throws out-of-range.
            switch (x)
            {
                case 1:
                    throw new ArgumentNullException(StringTable.GetTagName(-510266934));
                case 2:
                    throw new NullReferenceException(StringTable.GetTagName(-510266934));
                case 0:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510266922));
            }
        }
        EnsureInitialized();
        byte[] c = CipherHelper.iao(a, l, engine, null);
        return BytesEqual(b, c);
    }

    private static bool BytesEqual(byte[] a, byte[] b)
    {
        // Compares lengths first, then stops at the first differing byte.
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }

    public static byte[] ComputeChecksum(object[] a, byte[] b, ulong l)
    {
        if (a == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510266961));
        }
        if (b == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510266956));
        }
        using (MemoryStream stream = new MemoryStream())
        {
            foreach (object o in a)
            {
                byte[] bytes = CipherHelper.iao(o);
                stream.Write(bytes, 0, bytes.Length);
            }
            byte[] data = stream.ToArray();
            DataDigest xor = new DataDigest(data, (long)l);
            return xor.ddd(b);
        }
    }

    /// <summary>
    /// Recurses through nested enumerables, treating strings as single values rather than character
    /// lists. An empty collection has no null, and { "a", { null } } gives true.
    /// </summary>
    internal static bool HasNullValue(object a)
    {
        if (a == null)
        {
            return true;
        }
        if (a is string)
        {
            return false;
        }
        if (a is IEnumerable b)
        {
            foreach (object o in b)
            {
                if (HasNullValue(o))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
