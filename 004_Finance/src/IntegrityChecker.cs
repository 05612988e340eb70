/*
 * Computes a 64-bit key once from the executing assembly's public key token, its name and two
 * metadata tokens, and caches it in seedCache under a lock. The key is returned only when the
 * calling assembly and the code three stack frames up both belong to this assembly. A stored 0
 * means the key is not yet computed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
static partial class IntegrityChecker {
	
	
	private static SeedCache seedCache = new SeedCache();
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long ComputeAssemblyKey() {

        // Either failed check returns 0 without touching the cache.
        if( (System.Reflection.Assembly.GetCallingAssembly() != typeof(IntegrityChecker).Assembly) || !VerifyCaller()) 
        {
            return 0;
        }
        
		
		unchecked {
			lock( seedCache ) {
				long key = seedCache.egf();
				if( key == 0 ) {
					Assembly assembly = Assembly.GetExecutingAssembly();
					List<byte> list = new List<byte>();
					AssemblyName assemblyName;
					try {
						assemblyName = assembly.GetName();
					}
					catch( Exception ) {
						assemblyName = new AssemblyName(assembly.FullName);
					}
					byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
					// An empty token is treated like none, so only the name bytes and the metadata
					// tokens feed the hash.
					if (publicKeyToken != null && publicKeyToken.Length == 0) {
						publicKeyToken = null;
					}

					if( publicKeyToken != null ) {
						list.AddRange(publicKeyToken);
					}
					list.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
					int meta_h = GetMetadataToken(typeof(IntegrityChecker));
					int meta_l = ProbeBeta.egi();
					// The bytes of the two tokens are interleaved in a fixed order; changing the
					// order changes the key.
					list.Add(( byte ) meta_h);
					list.Add(( byte ) ( meta_l >> 8 ));
					list.Add(( byte ) ( meta_h >> 16 ));
					list.Add(( byte ) ( meta_l >> 24 ));
					list.Add(( byte ) ( meta_h >> 8 ));
					list.Add(( byte ) ( meta_l >> 16 ));
					list.Add(( byte ) ( meta_h >> 24 ));
					list.Add(( byte ) meta_l);
					int num = list.Count;
					ulong num2 = ( ulong ) 0;
					// Each byte is mixed in with add, shift and xor steps and then zeroed in the
					// list.
					for( int i = 0; i != num; i++ ) {
						num2 += list[i];
						num2 += num2 << 20;
						num2 ^= num2 >> 12;
						list[i] = (byte)0;
					}
					// Final shift and xor steps spread the bits before a fixed constant is XORed
					// in.
					num2 += num2 << 6;
					num2 ^= num2 >> 22;
					num2 += num2 << 30;
					key = ( long ) num2;
					
					
					key = ( long ) 2644642023916306375L ^ key;
					seedCache.egf(key);
				}
				return key;
			}
		}
	}


    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool VerifyCaller()
    {
        if (!IsCallerInAssembly())
            return false;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsCallerInAssembly()
    {
        var frameworkFunctionality = new System.Diagnostics.StackTrace();
        // With NoInlining on each method, frame 0 is this method, 1 is VerifyCaller and 2 is
        // ComputeAssemblyKey, so frame 3 is the code that asked for the key.
        var caller = frameworkFunctionality.GetFrame(3);
        var offset = caller != null ? caller.GetMethod() : null;
        var candidate = offset != null ? offset.DeclaringType : null;

         // A null frame or method, a RuntimeMethodHandle declaring type, or a type from another
         // assembly all fail.
         if (candidate == typeof(System.RuntimeMethodHandle))
            return false;

        if (candidate == null)
            return false;

        if (candidate.Assembly != typeof(IntegrityChecker).Assembly)
            return false;
        
        return true;
    }
	
	private static int GetMetadataToken(Type type) {
		return type.MetadataToken;
	}

    private sealed partial class SeedCache
    {
        private int egd;

        private int ege;

        internal SeedCache()
        {
            // Starts with a stored key of 0, which ComputeAssemblyKey reads as not yet computed.
            egf(0L);
        }
    }

	private sealed class KeyDeriver
	{
		public KeyDeriver()
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int DeriveKey() {
			int metaX = GetMetadataToken(typeof(KeyDeriver));
			int token = nz.egm(nz.egl(GetMetadataToken(typeof(ProbeEpsilon)), GetMetadataToken(typeof(ProbeBeta))), nz.egm(GetMetadataToken(typeof(ProbeGamma)) ^ 330520393, ProbeEpsilon.ego()));
			return nz.egk(metaX, token);
		}
	}

	private sealed class ProbeAlpha
	{
		public ProbeAlpha()
				{
		}
	}

	private sealed partial class ProbeBeta
	{
		public ProbeBeta()
				{
		}
	}

	private sealed class ProbeGamma
	{
		public ProbeGamma()
				{
		}
	}

	private sealed class ProbeDelta
	{
		public ProbeDelta()
				{
		}
	}

	private sealed partial class ProbeEpsilon
	{
		public ProbeEpsilon()
				{
		}
	}
}
