using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

internal static partial class AssemblyLoader
{
    /// <summary>
    /// Used only by the caller check below; kernel32 is Windows-only, so this binding resolves only
    /// on Windows.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "MoveFileEx")]
    private static extern Boolean MoveFileEx(String lpExistingFileName, String lpNewFileName, Int32 dwFlags);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static Boolean IsCallerTrusted()
    {
        if (!IsCallerFromSameAssembly())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// NoInlining keeps the stack depth fixed. Frame 3 is counted from this method, so inlining it
    /// or its caller would shift which frame is inspected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static Boolean IsCallerFromSameAssembly()
    {
        var frame = new StackTrace().GetFrame(3);

        var method = frame == null ? null : frame.GetMethod();
        
        var declaringType = method == null ? null : method.DeclaringType;
        
        // A frame with no method, no declaring type, or RuntimeMethodHandle as its declaring type
        // is rejected.
        if (declaringType == typeof(RuntimeMethodHandle))
        {
            return false;
        }

        if (declaringType == null)
        {
            return false;
        }

        var assembly = declaringType.Assembly;

        // Only a frame declared in this same assembly passes.
        if (assembly != typeof(AssemblyLoader).Assembly)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each call adds another handler, so registering twice subscribes twice.
    /// </summary>
    internal static void RegisterAssemblyResolver()
    {
        AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
    }

    internal static Assembly ResolveAssemblyByName(String name)
    {
        return FindAndLoadAssembly(name);
    }

    private static Assembly OnAssemblyResolve(Object sender, ResolveEventArgs args)
    {
        return FindAndLoadAssembly(args.Name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static Assembly FindAndLoadAssembly(String name)
    {
        Byte[] assemblyData;
        AssemblyLocator.AssemblyCandidate target;
        // Upper-casing with the invariant culture makes the later ordinal name, culture and token
        // comparisons case-insensitive.
        var desc = new AssemblyIdentity(name.ToUpperInvariant());
        target = null;
        var versionMismatch = false;

        // look for a matching embedded assembly
        if (!desc.HasPublicKeyToken || desc.PublicKeyToken != null)
        {
            // The scan is skipped when the request names a public key token that parsed to null.
            foreach (var candidate in AssemblyLocator.FindCandidates(null))
            {
                if (!candidate.GetRawName().StartsWith(StringTable.GetTagName(-510176340), StringComparison.Ordinal))
                {
                    continue;
                }
                // The first five characters of the raw name are dropped before it is parsed as an
                // identity.
                var info = new AssemblyIdentity(candidate.GetRawName().Substring(5));

                // simple name and culture must match
                if (info.Name != desc.Name || info.Culture != desc.Culture)
                {
                    continue;
                }

                // if a token was requested, it must match
                if (desc.HasPublicKeyToken && info.PublicKeyToken != desc.PublicKeyToken)
                {
                    continue;
                }

                // if specific version requested, it must match
                if (desc.HasVersion && info.Version != desc.Version)
                {
                    // This records that a name, culture and token match exists in another version.
                    // The packed-name lookup below is then skipped, so no other version is loaded
                    // that way.
                    versionMismatch = true;
                    continue;
                }

                // all matched
                target = candidate;
                break;
            }
        }

        if (target == null && !versionMismatch)
        {
            // The fallback key is the packed identity, UTF-8 encoded and then Base64 encoded. Only
            // the first candidate is used.
            var packed = desc.ToPackedString(false);
            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(packed));

            // look for a candidate by its packed name
            foreach (var candidate in AssemblyLocator.FindCandidates(base64))
            {
                target = candidate;
                break;
            }
        }

        if (target == null)
        {
            return null;
        }

        Assembly assembly;

        // see if we already resolved a matching assembly
        lock (AssemblyCache.Assemblies)
        {
            // The whole load runs inside the lock, so concurrent requests for one AssemblyId load
            // it once and Add never meets a duplicate key.
            if (!AssemblyCache.Assemblies.TryGetValue(target.AssemblyId, out assembly))
            {
                // see if embedded
                assemblyData = AssemblyLocator.ReadAssemblyData(target);
                // Missing data returns null without caching, so a later request tries again.
                if (assemblyData == null) return null;

                // load the assembly
                var loadFromFile = target.RequiresFileLoad;
                if (!loadFromFile)
                {
                    // Loading from bytes comes first. A FileLoadException or
                    // BadImageFormatException falls back to a file on disk.
                    try { assembly = Assembly.Load(assemblyData); }
                    catch (FileLoadException) { loadFromFile = true; }
                    catch (BadImageFormatException) { loadFromFile = true; }
                }
                if (loadFromFile)
                {
                    // fallback: save to disk, load it in from there
                    try
                    {
                        var tempPath = AssemblyLocator.ExtractToFile(target, true, assemblyData);
                        assembly = Assembly.LoadFrom(tempPath);
                    }
                    catch { }
                }

                // invoke the assembly's initializer
                if (target.HasInitializer)
                {
                    // Initializer exceptions are swallowed so that the resolved assembly is still
                    // cached and returned.
                    try { InvokeAssemblyInitializer(assembly); }
                    catch { }
                }

                // cache the resolved assembly
                AssemblyCache.Assemblies.Add(target.AssemblyId, assembly);
            }
        }

        return assembly;
    }

    private static void InvokeAssemblyInitializer(Assembly assembly)
    {
        if (assembly == null) return;

        // Does nothing unless the type named by this table entry can be resolved.
        if (Type.GetType(StringTable.GetTagName(-510266824)) == null) return;

        var name = assembly.FullName;
        var comma = name.IndexOf(',');
        // Only the simple name, the text before the first comma of FullName, is hashed.
        if (comma != -1) name = name.Substring(0, comma).Trim();

        var type = assembly.GetType(BuildHashedName(name));
        if (type != null)
        {
            var method = type.GetMethod(StringTable.GetTagName(-510176328), BindingFlags.Static | BindingFlags.NonPublic);
            if (method != null) method.Invoke(type, null);
        }
    }

    /// <summary>
    /// Jenkins one-at-a-time hash over the UTF-16LE bytes. Overflow wraps under unchecked, so any
    /// string yields a value.
    /// </summary>
    private static Int32 ComputeJenkinsHash(String s)
    {
        unchecked
        {
            var hash = 0u;
            foreach (var b in Encoding.Unicode.GetBytes(s))
            {
                hash += b;
                hash += hash << 10;
                hash ^= hash >> 6;
            }
            hash += hash << 3;
            hash ^= hash >> 11;
            hash += hash << 15;
            return (Int32)hash;
        }
    }

    private static String BuildHashedName(String s)
    {
        var prefix = StringTable.GetTagName(-510176384);
        var hash = ComputeJenkinsHash(s);
        // A negative hash keeps its digits with '-' replaced by '_', so -123 becomes prefix +
        // "_123".
        return prefix + hash.ToString(CultureInfo.InvariantCulture).Replace('-', '_');
    }

    /// <summary>
    /// Byte 0 is bits 0-7, byte 1 bits 24-31, byte 2 bits 8-15 and byte 3 bits 16-23. Bytes 01 02
    /// 03 04 give 0x02040301.
    /// </summary>
    private static Int32 ReadInt32Packed(Byte[] B, Int32 I)
    {
        return
            B[I + 0] |
            B[I + 1] << 24 |
            B[I + 2] << 8 |
            B[I + 3] << 16;
    }

    /// <summary>
    /// Byte 0 is bits 24-31, byte 1 bits 0-7, byte 2 bits 8-15 and byte 3 bits 16-23. Bytes 01 02
    /// 03 04 give 0x01040302.
    /// </summary>
    private static Int32 ReadInt32Mixed(Byte[] B, Int32 I)
    {
        return
            B[I + 0] << 24 |
            B[I + 1] << 0 |
            B[I + 2] << 8 |
            B[I + 3] << 16;
    }

    /// <summary>
    /// The layout is an 8-byte header holding a magic value and the inflated size, followed by raw
    /// deflate data.
    /// </summary>
    private static Byte[] DecompressPayload(Byte[] data)
    {
        var magic = ReadInt32Packed(data, 0);
        if (magic != -1686991929)
        {
            throw new Exception();
        }

        var size = ReadInt32Mixed(data, 4);

        Stream stream = new MemoryStream(data, false);
        stream.Position = 8;
        stream = new DeflateStream(stream, CompressionMode.Decompress);

        var reader = new BinaryReader(stream);
        data = reader.ReadBytes(size);

        reader.Close();

        var returnedSize = data.Length;
        // ReadBytes returns fewer bytes when the stream ends early, so a short payload fails here.
        // A negative size fails in ReadBytes itself.
        if (returnedSize != size)
        {
            throw new Exception();
        }

        return data;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static Byte[] DecryptPayload(Byte[] d)
    {
        var k = Convert.FromBase64String(StringTable.GetTagName(-510176362));
        PayloadLoader.XorWithKey(k);
        var rc4 = new ArcFourState(k);
        int count = d.Length;
        Byte keyByte = 0, xl = 0x79;
        Byte[] mask = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        for (var i = 0; i != count; ++i)
        {
            // One keystream byte covers 32 consecutive payload bytes. Bytes 0-31 use the first
            // keystream byte, and bytes 32-63 use the second.
            if (keyByte == 0) xl = rc4.NextByte();
            ++keyByte;
            if (keyByte == 32)
            {
                keyByte = 0;
            }
            d[i] ^= (Byte)(xl ^ mask[i >> 2 & 3] ^ mask[keyByte & 3]);
        }
        return d;
    }

    internal static partial class CompilerHelpers
    {
        internal sealed partial class CompilerSession : IDisposable
        {
            private CompilerParameters primaryParameters;
            private CompilerParameters secondaryParameters;
            private List<String> referencedAssemblies;
            private String sourcePath;
            private String[] sourceFiles;
            private Boolean isCompiled;
            internal CompilerSession(CompilerParameters m)
            {
                primaryParameters = m;
            }
        }
	}
    private partial struct AssemblyIdentity
    {
        public Version Version;
        public Boolean HasVersion;
        public String Name;
        public String Culture;
        public Boolean HasCulture;
        public String PublicKeyToken;
        public Boolean HasPublicKeyToken;

        /// <summary>
        /// Parses comma-separated parts, trimmed and matched by prefix case-insensitively. Any
        /// unrecognised part becomes Name, so the last one wins. A malformed version throws.
        /// </summary>
        public AssemblyIdentity(String packed)
        {
            this = default(AssemblyIdentity);
            Version = new Version();
            Name = String.Empty;
            
            var comma = packed.Split(new [] { ',' });
            
            foreach (var p in comma)
            {
                var entry = p.Trim();
                if (entry.StartsWith(StringTable.GetTagName(-510171704), StringComparison.OrdinalIgnoreCase))
                {
                    Version = new Version(entry.Substring(StringTable.GetTagName(-510171704).Length));
                    HasVersion = true;
                }
                else if (entry.StartsWith(StringTable.GetTagName(-510171687), StringComparison.OrdinalIgnoreCase))
                {
                    Culture = entry.Substring(StringTable.GetTagName(-510171687).Length);
                    if (Culture.Equals(StringTable.GetTagName(-510171734), StringComparison.OrdinalIgnoreCase)) Culture = null;
                    // HasCulture stays true even when Culture was set to null.
                    HasCulture = true;
                }
                else if (entry.StartsWith(StringTable.GetTagName(-510171724), StringComparison.OrdinalIgnoreCase))
                {
                    PublicKeyToken = entry.Substring(StringTable.GetTagName(-510171724).Length);
                    if (PublicKeyToken.Equals(StringTable.GetTagName(-510153459), StringComparison.OrdinalIgnoreCase)) PublicKeyToken = null;
                    HasPublicKeyToken = true;
                }
                else
                {
                    Name = entry;
                }
            }
        }
    }

    private static class AssemblyCache
    {
        /// <summary>
        /// Keyed ordinally by AssemblyId. Lock on this dictionary before reading or writing it.
        /// </summary>
        internal static readonly Dictionary<String, Assembly> Assemblies = new Dictionary<String, Assembly>(StringComparer.Ordinal);
    }

    private static partial class AssemblyLocator
    {
        internal struct FileLocatorHandle
        {
            private readonly String filePath;
            private FileStream fileStream;

            public FileLocatorHandle(String m)
            {
                this = default(FileLocatorHandle);
                filePath = m;
            }
        }

        internal sealed partial class AssemblyCandidate
        {
            public String SimpleName;
            private String rawName;
            public String DirectoryName;
            public String AssemblyId;
            public Boolean IsNative;
            public Boolean IsResource;
            public Boolean RequiresFileLoad;
            public Boolean HasInitializer;
            public Boolean IsSatellite;
            public Boolean IsFrameworkAssembly;
            public String Location;
            private String localPath;
        }
    }

    private sealed partial class ArcFourState
    {
        private Int32 keyIndex;
        private Int32 swapIndex;
        private Byte[] stateTable = new Byte[256];

        /// <summary>
        /// Standard RC4 key schedule. An empty key throws DivideByZeroException at the modulo.
        /// </summary>
        public ArcFourState(Byte[] key)
        {
            var keyLength = key.Length;
            keyIndex = 0;
            while (keyIndex < 256)
            {
                stateTable[keyIndex] = (Byte)keyIndex;
                ++keyIndex;
            }
            swapIndex = keyIndex = 0;
            while (keyIndex < 256)
            {
                swapIndex = (swapIndex + key[keyIndex % keyLength] + stateTable[keyIndex]) & 255;
                Swap(keyIndex, swapIndex);
                ++keyIndex;
            }
        }
    }
}
