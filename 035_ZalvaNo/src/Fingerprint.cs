/*
 * Derives a 64-bit value from the executing assembly's identity and from metadata tokens, and
 * caches it in encrypted form. ComputeFingerprint first rejects calls that come from another
 * assembly or that fail IsTrustedCaller. It then locks the shared TeaCipher, decrypts the cached
 * value, and recomputes only when that value is zero. The recomputation hashes the public key
 * token, the UTF-16 assembly name, the Fingerprint type token and a seed that the SeedPart classes
 * build through HashMixer. The result is stored back through TeaCipher.Encrypt.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class Fingerprint
{
    /// <summary>
    /// This one shared instance holds the cached value and is also the lock object. Its constructor
    /// stores Encrypt(0), so the first decrypt sees zero and triggers the computation.
    /// </summary>
    private static TeaCipher cipher = new TeaCipher();

    /// <summary>
    /// NoInlining keeps this method as its own stack frame, which the frame count in
    /// CheckCallerFrame relies on. A rejected caller gets 0, the same value that marks an
    /// uncomputed fingerprint.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeFingerprint()
    {
        if (Assembly.GetCallingAssembly() != typeof(Fingerprint).Assembly)
            return 0;
        if (!IsTrustedCaller())
            return 0;
        // The lock stops one thread from reading low and high while another is writing them in
        // Encrypt. It also lets only one thread compute the value.
        lock (cipher)
        {
            var fingerprint = cipher.Decrypt();
            // Zero means not yet computed. If the hash ever produced exactly zero, the value would
            // be recomputed on every call.
            if (fingerprint == 0)
            {
                var assembly = Assembly.GetExecutingAssembly();
                var data = new List<byte>();
                AssemblyName name;
                // If GetName throws, the name is rebuilt by parsing FullName, so a name and token
                // are still available.
                try
                {
                    name = assembly.GetName();
                }
                catch
                {
                    name = new AssemblyName(assembly.FullName);
                }
                var publicKeyToken = name.GetPublicKeyToken();
                // An empty token, as an assembly without a strong name has, is treated like null
                // and adds no bytes.
                if (publicKeyToken != null && publicKeyToken.Length == 0)
                {
                    publicKeyToken = null;
                }

                if (publicKeyToken != null)
                    data.AddRange(publicKeyToken);
                data.AddRange(Encoding.Unicode.GetBytes(name.Name));

                var typeToken = GetMetadataToken(typeof(Fingerprint));
                var seed = SeedPartB.ComputeSeed();
                // Bytes of the type token and the seed alternate: token byte 2, seed byte 0, token
                // byte 0, seed byte 1, token byte 1, seed byte 2, token byte 3, seed byte 3.
                // Changing this order changes the fingerprint.
                data.Add((byte)(typeToken >> 16));
                data.Add((byte)seed);
                data.Add((byte)typeToken);
                data.Add((byte)(seed >> 8));
                data.Add((byte)(typeToken >> 8));
                data.Add((byte)(seed >> 16));
                data.Add((byte)(typeToken >> 24));
                data.Add((byte)(seed >> 24));

                // Example for a single byte 1: hash becomes 1, then 1 + (1 << 20) = 1048577, then
                // 1048577 ^ 256 = 1048833. Each input byte is cleared once it has been mixed.
                ulong hash = 0;
                var count = data.Count;
                for (var i = 0; i != count; ++i)
                {
                    hash += data[i];
                    hash += hash << 20;
                    hash ^= hash >> 12;
                    data[i] = 0;
                }
                // Three final shift-and-mix steps spread the last bytes into the high bits before
                // the XOR with a fixed constant.
                hash += hash << 6;
                hash ^= hash >> 22;
                hash += hash << 30;

                fingerprint = unchecked((long) hash) ^ 2794656778826578332L;
                cipher.Encrypt(fingerprint);
            }
            return fingerprint;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsTrustedCaller()
    {
        if (!CheckCallerFrame()) return false;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckCallerFrame()
    {
        // Frame 0 is this method, frame 1 is IsTrustedCaller, frame 2 is the guarded method and
        // frame 3 is its caller. The result is false when that caller is missing, is declared
        // outside this assembly, or is RuntimeMethodHandle.
        var stackTrace = new System.Diagnostics.StackTrace();
        var frame = stackTrace.GetFrame(3);
        var method = frame == null ? null : frame.GetMethod();
        var declaringType = method == null ? null : method.DeclaringType;
        if (declaringType == typeof(System.RuntimeMethodHandle)) return false;
        if (declaringType == null) return false;
        if (declaringType.Assembly != typeof(Fingerprint).Assembly) return false;
        return true;
    }

    /// <summary>
    /// Metadata tokens are fixed for a compiled assembly, so every seed built from them is constant
    /// for that build.
    /// </summary>
    private static int GetMetadataToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class SeedPartA
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            return unchecked(HashMixer.CombineThird(HashMixer.CombineFirst(SeedPartC.ComputeSeed() ^ -~~-(-~-~~-527758445), GetMetadataToken(typeof(SeedPartD))), HashMixer.CombineSecond(GetMetadataToken(typeof(SeedPartB)) ^ GetMetadataToken(typeof(SeedPartE)), -~~-~-~-~-~1319968005)));
        }
    }

    /// <summary>
    /// The SeedPart methods call each other B→E→F→A→C→D, with F also calling C. D calls no other
    /// part, so the recursion ends there.
    /// </summary>
    private sealed class SeedPartB
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            return HashMixer.CombineThird(HashMixer.CombineSecond(GetMetadataToken(typeof(SeedPartC)), HashMixer.CombineThird(GetMetadataToken(typeof(SeedPartB)), GetMetadataToken(typeof(SeedPartF)))), SeedPartE.ComputeSeed());
        }
    }

    private sealed class SeedPartC
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            return HashMixer.CombineFirst(GetMetadataToken(typeof(SeedPartA)), GetMetadataToken(typeof(SeedPartD)) ^ HashMixer.CombineSecond(GetMetadataToken(typeof(SeedPartC)), HashMixer.CombineThird(GetMetadataToken(typeof(SeedPartE)), SeedPartD.ComputeSeed())));
        }
    }

    /// <summary>
    /// Subtraction and addition bind tighter than XOR, so CombineFirst is left ^ (right -
    /// constant), and CombineThird is left ^ ((right - constant) ^ (left - right)).
    /// </summary>
    private static class HashMixer
    {
        internal static int CombineFirst(int left, int right)
        {
            return left ^ right - unchecked(-~~-~-(-~-~~-1741366487));
        }

        internal static int CombineSecond(int left, int right)
        {
            var shifted = left - unchecked(-~-~-~-~~-~1330777712);
            return shifted ^ (right + unchecked(-~~-(-~-~~-1464261076)));
        }

        internal static int CombineThird(int left, int right)
        {
            var shifted = right - unchecked(-~~-(-~~-(-~~-544945245)));
            return left ^ (shifted ^ (left - right));
        }
    }

    /// <summary>
    /// Keeps a 64-bit value as two encrypted ints using XTEA-style rounds. There are 32 rounds, sum
    /// steps by delta, and the key word is picked by sum &amp; 3 or by (sum &gt;&gt; 11) &amp; 3.
    /// </summary>
    private sealed class TeaCipher
    {
        private int low;
        private int high;

        internal TeaCipher()
        {
            Encrypt(0L);
        }

        /// <summary>
        /// Runs the rounds backwards with subtraction, starting sum at a fixed value. A rejected
        /// caller gets a fixed nonzero constant instead of the stored value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly)
                return 2918384L;
            if (!IsTrustedCaller())
                return 2918384L;
            var key = new int[4];
            key[3] = unchecked(-~-~-~~-~-1416140724);
            key[1] = unchecked(-~~-~-~-~-1032687317);
            key[2] = unchecked(-~-~-~~-~-~1895043615);
            key[0] = unchecked(-~-~~-(-~~601049816));
            var v0 = low;
            var v1 = high;
            const int delta = ~unchecked(-~-(-~~-~1640531524));
            var sum = unchecked(-~~-(-~-~~957401313));
            for (var round = 0; round != 32; ++round)
            {
                // Because addition binds tighter than XOR, each step subtracts (shift mix of v0 +
                // v0) ^ (sum + key word).
                v1 -= ((v0 << 4) ^ (v0 >> 5)) + v0 ^ sum + key[(sum >> 11) & 3];
                sum -= delta;
                v0 -= ((v1 << 4) ^ (v1 >> 5)) + v1 ^ sum + key[sum & 3];
            }
            // Key words are cleared after use here and in Encrypt.
            for (var i = 0; i != 4; ++i)
            {
                key[i] = 0;
            }
            // The (uint) cast stops sign extension. With v0 = -1, a plain widening would set all
            // 64 bits and overwrite v1; the cast keeps 0xFFFFFFFF in the low half only.
            var result = (ulong)v1 << 32;
            result |= (uint)v0;
            return (long)result;
        }

        /// <summary>
        /// Splits value into a low half v0 and a high half v1 and stores the encrypted halves in
        /// low and high. A rejected caller leaves both fields unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long value)
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly)
                return;
            if (!IsTrustedCaller())
                return;
            var key = new int[4];
            key[1] = unchecked(-~-~-~~-~-1032687313);
            key[0] = ~unchecked(-(-~-~~-~-~601049813));
            key[2] = unchecked(-~-~~-(-~~1895043616));
            key[3] = unchecked(-~~-(-~-~~-1416140724));
            int v0, v1, sum;
            const int delta = ~unchecked(-~-(-~~-~1640531524));
            v0 = unchecked((int)value);
            v1 = unchecked((int)(value >> 32));
            sum = 0;
            for (var round = 0; round != 32; ++round)
            {
                v0 += ((v1 << 4) ^ (v1 >> 5)) + v1 ^ sum + key[(sum) & 3];
                sum += delta;
                v1 += ((v0 << 4) ^ (v0 >> 5)) + v0 ^ sum + key[(sum >> 11) & 3];
            }
            for (var i = 0; i != 4; ++i)
            {
                key[i] = 0;
            }
            low = v0;
            high = v1;
        }
    }

    private sealed class SeedPartD
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            // Uses only metadata tokens, so the SeedPart call chain ends here.
            return HashMixer.CombineThird(GetMetadataToken(typeof(SeedPartD)), HashMixer.CombineFirst(GetMetadataToken(typeof(SeedPartB)), HashMixer.CombineSecond(GetMetadataToken(typeof(SeedPartC)), HashMixer.CombineThird(GetMetadataToken(typeof(SeedPartA)), HashMixer.CombineFirst(GetMetadataToken(typeof(SeedPartF)), GetMetadataToken(typeof(SeedPartE)))))));
        }
    }

    private sealed class SeedPartE
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            return HashMixer.CombineFirst(GetMetadataToken(typeof(SeedPartE)), HashMixer.CombineThird(HashMixer.CombineSecond(GetMetadataToken(typeof(SeedPartF)), GetMetadataToken(typeof(SeedPartB))), HashMixer.CombineThird(GetMetadataToken(typeof(SeedPartA)) ^ ~unchecked(-~-(-~~-~1513400268)), SeedPartF.ComputeSeed())));
        }
    }

    private sealed class SeedPartF
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            return HashMixer.CombineSecond(HashMixer.CombineSecond(SeedPartA.ComputeSeed(), HashMixer.CombineFirst(GetMetadataToken(typeof(SeedPartF)), SeedPartC.ComputeSeed())), GetMetadataToken(typeof(SeedPartE)));
        }
    }
}
