/*
 * Gathers several internal helpers that share little state. Two handlers move values between an
 * execution context and a state table or result slot, and a pass-through operation forwards one
 * context value to another. A static lookup maps character classes to names and numbers, and a
 * loader hands every call to an invoker keyed by a per-method string. A stream copier rewinds and
 * copies bytes, and a stream wrapper pushes writes through a native encoder or configures a native
 * decoder, flushing and finishing on disposal. A rule provider reports the first unrecognized
 * manifest tag for display and print rules, and an abstract node keeps construction-time metadata
 * while building its descriptor anew on each request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

[global::System.Serializable]
internal sealed class FrameStateReader : SavedStateBase
{
    public override string GetName()
    {
        return StringTable.alfo(-1309917071);
    }
    /// <summary>
    /// Fills the current state table from the context. Each pass takes one target and then one
    /// operand, so the context must supply them in that alternating order.
    /// </summary>
    public override bool ReadState(ExecutionContext context)
    {
        // The table is picked by index gjwv from gjwu.ahzg. Its bpja length sets how many entries
        // are read, so bpjb, bpjc, bpjd and bpje must be at least that long. A zero length reads
        // nothing and still returns true.
        StateTable oprStruct = SavedStateBase.gjwu.ahzg[SavedStateBase.gjwv];
        // j counts up while the slot i-1-j counts down, so the first pair read lands in the last
        // slot. With a length of 3, the pairs go to slots 2, 1 and 0 in that order.
        for (
        int i = oprStruct.bpja.Length, j = 0; j < i; j++)
        {
            IFilterTarget target = context.__n560b710aac11bf3c91f0873a();
            // A literal supplies its value directly. Any other target is cast to Operand and
            // converted by gjwx, so a target that is neither a literal nor an Operand throws
            // InvalidCastException.
            if (target is ValueLiteral)
            {
                oprStruct.bpje[i - 1 - j] = ((ValueLiteral)target).__n302a289e8379c57f6ec58a5c();
            }
            else
            {
                oprStruct.bpje[i - 1 - j] = SavedStateBase.gjwx((Operand)target);
            }
            Operand operand = context.__n94adb5929b792361dcdb3e84();
            int ans = operand.__nde89ffb1c6beb2a411aaff30();
            // A count above 1 calls ahzk(true) for every such operand. Nothing here resets it.
            if (ans > 1)
            {
                SavedStateBase.gjwu.ahzk(true);
            }
            // ahzf is set only when the count is above 1 and the operand's value differs from the
            // fixed comparison string. Once set, it stays true for the rest of the loop.
            if (ans > 1 && !operand.__n302a289e8379c57f6ec58a5c().Equals(StringTable.alfo(-1309985287)))
            {
                SavedStateBase.gjwu.ahzf = true;
            }
            // The converted operand fills two parallel slots (bpja and bpjb). bpjc is always 1 and
            // bpjd keeps the raw count.
            int b = SavedStateBase.gjwx(operand);
            oprStruct.bpja[i - 1 - j] = b;
            oprStruct.bpjb[i - 1 - j] = b;
            oprStruct.bpjc[i - 1 - j] = 1;
            oprStruct.bpjd[i - 1 - j] = ans;
        }
        return true;
    }
}
[global::System.Serializable]
internal sealed class DefaultValueFiller : ResultHandlerBase
{
    public override string GetName()
    {
        return StringTable.alfo(-1309916961);
    }
    /// <summary>
    /// Installs a DefaultResult only when the context has no result yet, so repeated calls leave an
    /// existing result untouched. Always returns true.
    /// </summary>
    public override bool FillDefault(ExecutionContext context)
    {
        if (context.__n99ec5e7d7b6b4709048ef87d().__n507d8bbdafab2b01c9832aa7() == null)
        {
            IFilterTarget.bmkv(context, new DefaultResult());
        }
        return true;
    }
}
[global::System.Serializable]
internal sealed class OperationPipe : OperationBase
{
    public override string GetName()
    {
        return StringTable.alfo(-1309979417);
    }
    public override bool Execute(ExecutionContext context)
    {
        // Takes the value from one context accessor and hands it to another. A value that is not
        // an IFilterTarget makes the cast throw InvalidCastException.
        context.__n513e182ad07b3085e93bbfb9(
        (IFilterTarget)context.__n5e3e80f3cab0bccefd038af6().__nb22a78231e3734394f4e5935());
        return true;
    }
}
/// <summary>
/// Three parallel static arrays, each indexed by the integer value of a CharacterClass. A value at
/// or past an array's length throws IndexOutOfRangeException.
/// </summary>
internal sealed class CharacterClassTables
{
    private static string[] classNames;
    private static int[] classValues;
    private static int[] classOffsets;
    public static string GetClassName(Aspose.Pcl.Font.CharacterClass characterClass)
    {
        return classNames[(int)characterClass];
    }
    public static int GetClassValue(Aspose.Pcl.Font.CharacterClass characterClass)
    {
        return classValues[(int)characterClass];
    }
    /// <summary>
    /// With useOffsets true, this returns the same entry as GetClassOffset. With false, it returns
    /// the same entry as the one-argument GetClassValue.
    /// </summary>
    public static int GetClassValue(Aspose.Pcl.Font.CharacterClass characterClass, bool useOffsets)
    {
        if (useOffsets)
        {
            return classOffsets[(int)characterClass];
        }
        return classValues[(int)characterClass];
    }
    public static int GetClassOffset(Aspose.Pcl.Font.CharacterClass characterClass)
    {
        return classOffsets[(int)characterClass];
    }
}
/// <summary>
/// Every member except the instance accessors works the same way. It gets an invoker and a stream
/// from EmbeddedResources and passes a fixed key string naming the routine to run, plus the
/// arguments in an object array. Void members use adcc, while value-returning members use adgd and
/// cast the returned object.
/// </summary>
internal sealed class ResourceLoader
{
    private bool initialized;
    internal static bool IsCacheEnabled;
    internal static readonly Dictionary<string, ResourceHandler> Providers;
    internal string[] Aliases;
    internal string Location;
    internal DateTime LoadedAt;
    internal DateTime ExpiresAt;
    internal ConfigSettings Settings;
    private static ResourceLoader instance;
    internal static ResourceList<string> PendingPaths;
    internal static ResourceList<string> FailedPaths;
    internal static readonly ResourceEntry[] Entries;
    /// <summary>
    /// Runs once, when the type is first initialized, and passes no arguments to the invoked
    /// routine.
    /// </summary>
    static ResourceLoader()
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        // The key is passed through unchanged. Each member has its own key, so copying a key from
        // another member would run that member's routine instead.
        string cp = ":=Rb@e^W1k";
        invoker.adcc(stream_, cp, null);
    }
    internal void Initialize(string path, Assembly assembly, bool throwOnError)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "1=Xe$e^W1g";
        // Instance members put this first in the argument array so the invoked routine can reach
        // the instance fields.
        invoker.adcc(stream_, cp, new object[] { this, path, assembly, throwOnError });
    }
    internal void Initialize(string path, Assembly assembly)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        // Has its own key, so this overload runs its own routine rather than forwarding to the
        // three-argument overload with a default flag.
        string cp = "PLS(0e^W1T";
        invoker.adcc(stream_, cp, new object[] { this, path, assembly });
    }
    internal static void InitializeStatic()
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "5h+92e^W1g";
        invoker.adcc(stream_, cp, null);
    }
    private static Stream OpenResource(string path, Assembly assembly)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "T%2<<e^W4+";
        object __ret = invoker.adgd(stream_, cp, new object[] { path, assembly }
        );
        // The cast throws InvalidCastException if the invoked routine returns something other than
        // a Stream.
        return (Stream)__ret;
    }
    internal void Initialize(Stream source)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "kg7f,e^W4F";
        invoker.adcc(stream_, cp, new object[] { this, source });
    }
    internal static ConfigSettings LoadSettings()
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "mEj>1e^W3X";
        object __ret = invoker.adgd(stream_, cp, null
        );
        return (ConfigSettings)__ret;
    }
    internal static ConfigSettings LoadDefaults()
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "da6Ike^W3T";
        object __ret = invoker.adgd(stream_, cp, null
        );
        return (ConfigSettings)__ret;
    }
    internal bool ValidateStream(Stream source)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "?-q'Ke^W3c";
        object __ret = invoker.adgd(stream_, cp, new object[] { this, source }
        );
        // Unboxing a null result to bool throws NullReferenceException, and this applies to every
        // bool-returning member here.
        return (bool)__ret;
    }
    internal static string ResolvePath(string path)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "-d^>je^W3Q";
        object __ret = invoker.adgd(stream_, cp, new object[] { path }
        );
        return (string)__ret;
    }
    internal static bool AreEqual(string first, string second)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "pX%C;e^W3M";
        object __ret = invoker.adgd(stream_, cp, new object[] { first, second }
        );
        return (bool)__ret;
    }
    /// <summary>
    /// Same comparison shape as the two-string overload, plus the document, under a different key.
    /// </summary>
    internal static bool AreEqual(string first, string second, XmlDocumentWrapper document)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "DU?k\\e^W2U";
        object __ret = invoker.adgd(stream_, cp, new object[] { first, second, document }
        );
        return (bool)__ret;
    }
    /// <summary>
    /// Compares two byte arrays plus a name, again through its own key.
    /// </summary>
    internal static bool AreEqual(byte[] ms1, byte[] ms2, string name)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "iR$'%e^W29";
        object __ret = invoker.adgd(stream_, cp, new object[] { ms1, ms2, name }
        );
        return (bool)__ret;
    }
    private static Stream OpenResource(string path, Assembly assembly, bool throwOnError)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "WmK5Ce^W2n";
        object __ret = invoker.adgd(stream_, cp, new object[] { path, assembly, throwOnError }
        );
        return (Stream)__ret;
    }
    private static string GetResourceName(string path, Assembly assembly)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "o?bt7e^W2j";
        object __ret = invoker.adgd(stream_, cp, new object[] { path, assembly }
        );
        return (string)__ret;
    }
    private static string GetAssemblyName(Assembly assembly)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "0$r(qe^W2j";
        object __ret = invoker.adgd(stream_, cp, new object[] { assembly }
        );
        return (string)__ret;
    }
    private static Stream OpenManifestStream(Assembly assembly, string name)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = ">0taHe^W3\"";
        object __ret = invoker.adgd(stream_, cp, new object[] { assembly, name }
        );
        return (Stream)__ret;
    }
    private static Stream OpenStream(string path)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "o[)(8e^W2u";
        object __ret = invoker.adgd(stream_, cp, new object[] { path }
        );
        return (Stream)__ret;
    }
    internal static ResourceList<string> LoadList(string path, XmlDocumentWrapper document)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "kKq]+e^W2`";
        object __ret = invoker.adgd(stream_, cp, new object[] { path, document }
        );
        return (ResourceList<string>)__ret;
    }
    private static XmlNodeList SelectNodes(string path)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "X3f>De^W1b";
        object __ret = invoker.adgd(stream_, cp, new object[] { path }
        );
        return (XmlNodeList)__ret;
    }
    internal static XmlDocumentWrapper LoadDocument(string path)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = "<m]=De^W1a";
        object __ret = invoker.adgd(stream_, cp, new object[] { path }
        );
        return (XmlDocumentWrapper)__ret;
    }
    private static bool CheckPath(string path)
    {
        ResourceInvoker invoker = EmbeddedResources.dqeo();
        Stream stream_ = EmbeddedResources.dqem();
        string cp = ",gb#ge^W1_";
        object __ret = invoker.adgd(stream_, cp, new object[] { path }
        );
        return (bool)__ret;
    }
    /// <summary>
    /// Returns whatever was last stored, or null if nothing was stored. Nothing here synchronizes
    /// GetInstance with SetInstance.
    /// </summary>
    internal static ResourceLoader GetInstance()
    {
        return instance;
    }
    internal static void SetInstance(ResourceLoader loader)
    {
        instance = loader;
    }
    /// <summary>
    /// Immutable key/value pair. Both fields are readonly and set only by the constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly string Key;
        internal readonly string Value;
        internal ResourceEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
internal sealed class ByteStreamTranscoder
{
    /// <summary>
    /// Copies the input stream to the output stream from the start of each. Both streams must
    /// support seeking, or Seek throws.
    /// </summary>
    public void Transcode(Stream ms_0, Stream ms_1)
    {
        ms_0.Seek(0L, SeekOrigin.Begin);
        ms_1.Seek(0L, SeekOrigin.Begin);
        Environment.OSVersion.ToString();
        ByteSource byteSource = new ByteSource(ms_0);
        // -1 is the end-of-input marker returned by the byte source. It is both the stop condition
        // and the value that is never written.
        int a = -1;
        // Called once on the byte source before the first read.
        byteSource.Plffatqj2e9M5();
        int i;
        do
        {
            i = byteSource.HiOYZU3iybkhul76ybqsyUIj5M1t();
            if (i != a)
            {
                // The cast keeps the low 8 bits of each value read. For example, 0x41 is written
                // as the single byte 0x41.
                ms_1.WriteByte((byte)i);
            }
        }
        while (i != a);
    }
}
internal sealed partial class NativeCompressionStream : Stream
{
    private Stream baseStream;
    private CompressionMode mode;
    private bool leaveStreamOpen;
    private bool disposed;
    /// <summary>
    /// Allocated only in decompress mode, with 65520 bytes. In compress mode it stays null.
    /// </summary>
    private byte[] buffer;
    private int bufferOffset;
    private int bufferCount;
    private NativeCompression.hya encoder;
    private NativeCompression.hue decoder;
    /// <summary>
    /// Unmanaged copy of the last ProvideInput array. It is freed when replaced and again in
    /// Dispose.
    /// </summary>
    private IntPtr dictionary = IntPtr.Zero;
    private NativeCompression.hxr lastResult = NativeCompression.hxr.NeedsMoreInput;
    public unsafe NativeCompressionStream(Stream stream, CompressionMode compressionMode, bool leaveOpen)
    {
        if (stream == null)
        {
            throw new ArgumentNullException(StringTable.alfo(-1308766525));
        }
        // In System.IO.Compression, Decompress is 0 and Compress is 1. Any other value fails here,
        // which makes the switch's default branch unreachable after this check.
        if (CompressionMode.Compress != compressionMode && compressionMode != 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.alfo(-1308766472));
        }
        baseStream = stream;
        mode = compressionMode;
        leaveStreamOpen = leaveOpen;
        switch (mode)
        {
            default:
                return;
            // Decompress mode needs a readable stream. It creates the decoder, initializes it
            // through camm, allocates the buffer and returns before the write checks.
            case CompressionMode.Decompress:
                {
                    if (!baseStream.CanRead)
                    {
                        throw new ArgumentException(StringTable.alfo(-1308767818), StringTable.alfo(-1308766483));
                    }
                    decoder = NativeCompression.cajz();
                    NativeCompression.camm(ref decoder);
                    buffer = new byte[65520];
                    return;
                }
            case CompressionMode.Compress:
                break;
        }
        // Compress mode needs a writable stream. It then creates the encoder and sets quality 1 as
        // the starting level.
        if (!baseStream.CanWrite)
        {
            throw new ArgumentException(StringTable.alfo(-1308768173), StringTable.alfo(-1308766494));
        }
        encoder = NativeCompression.caqn(null, null, null);
        SetQuality(1);
    }
    public void SetQuality(int quality)
    {
        // The mode check comes before the disposal check. Calling this on a disposed decompressing
        // stream therefore reports InvalidOperationException, not ObjectDisposedException.
        if (mode != CompressionMode.Compress)
        {
            throw new InvalidOperationException(StringTable.alfo(-1308768145));
        }
        // Accepts 0 to 11 inclusive. For example, 11 passes and 12 throws, with a message built
        // from both bounds.
        if (quality < 0 || quality > 11)
        {
            string paramName_ = StringTable.alfo(-1308766569);
            string message_ = StringTable.alfo(-1308768253) + 0 + StringTable.alfo(-1309876787) + 11;
            throw new ArgumentOutOfRangeException(paramName_, message_);
        }
        EnsureNotDisposed();
        NativeCompression.caqs(ref encoder, NativeCompression.hys.Quality, (uint)quality);
    }
    /// <summary>
    /// Hands a copy of data to the encoder or decoder, depending on mode.
    /// </summary>
    public unsafe void ProvideInput(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(StringTable.alfo(-1308766580));
        }
        EnsureNotDisposed();
        // Frees the previous copy before allocating the new one, so only one unmanaged block is
        // held at a time.
        if (dictionary != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(dictionary);
        }
        // The copy stays allocated until the next call or Dispose, so the pointer given to native
        // code stays valid for that whole time.
        dictionary = Marshal.AllocHGlobal(data.Length);
        Marshal.Copy(data, 0, dictionary, data.Length);
        if (mode == CompressionMode.Compress)
        {
            NativeCompression.carw(ref encoder, (NativeCompression.hyy)data.Length, (byte*)(void*)dictionary);
        }
        else
        {
            NativeCompression.caka(ref decoder, (NativeCompression.hyy)data.Length, (byte*)(void*)dictionary);
        }
    }
    public void SetWindowSize(int windowBits)
    {
        if (mode != CompressionMode.Compress)
        {
            throw new InvalidOperationException(StringTable.alfo(-1308768063));
        }
        // Window bits must lie in 10 to 24 inclusive. For example, 9 or 25 throws, and the message
        // lists both limits.
        if (windowBits < 10 || windowBits > 24)
        {
            string paramName_ = StringTable.alfo(-1308766591);
            string message_ = StringTable.alfo(-1308768106) + 10 + StringTable.alfo(-1309876787) + 24;
            throw new ArgumentOutOfRangeException(paramName_, message_);
        }
        EnsureNotDisposed();
        NativeCompression.caqs(ref encoder, NativeCompression.hys.WindowSize, (uint)windowBits);
    }
    /// <summary>
    /// The first call finishes output, destroys the encoder or decoder, and frees the unmanaged
    /// copy. Later calls skip that block because disposed is already set.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!disposed)
        {
            // Must run before the encoder is destroyed and before the base stream is disposed,
            // because finishing still writes through both.
            FlushCore(true);
            if (mode == CompressionMode.Compress)
            {
                NativeCompression.caqq(ref encoder);
            }
            else
            {
                NativeCompression.camo(ref decoder);
            }
            if (dictionary != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(dictionary);
                dictionary = IntPtr.Zero;
            }
            disposed = true;
        }
        // The base stream is disposed only on an explicit dispose without leaveOpen. Setting it to
        // null makes EnsureNotDisposed throw afterwards.
        if (disposing && !leaveStreamOpen && baseStream != null)
        {
            baseStream.Dispose();
            baseStream = null;
        }
        base.Dispose(disposing);
    }
    public override void Flush()
    {
        EnsureNotDisposed();
        FlushCore(false);
    }
    /// <summary>
    /// Does nothing in decompress mode, and also when caru reports true for the encoder. Otherwise
    /// it pushes a Flush operation, or Finish when finish is true.
    /// </summary>
    private void FlushCore(bool finish)
    {
        if (mode != CompressionMode.Compress)
        {
            return;
        }
        if (NativeCompression.caru(ref encoder))
        {
            return;
        }
        NativeCompression.hwf operation = finish ? NativeCompression.hwf.Finish : NativeCompression.hwf.Flush;
        // Zero input bytes, so the call carries only the flush or finish operation to the encoder.
        byte[] empty = new byte[0];
        ajhq(empty, 0, 0, operation);
    }
    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
    /// <summary>
    /// Rejects a null array and negative offsets or counts. It then checks that count fits after
    /// offset.
    /// </summary>
    private void ValidateArguments(byte[] array, int offset, int count)
    {
        if (array == null)
        {
            throw new ArgumentNullException(StringTable.alfo(-1308766538));
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.alfo(-1308766549));
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.alfo(-1308766560));
        }
        // Subtracting instead of adding avoids int overflow. For example, length 10, offset 8 and
        // count 3 gives 2 < 3, which throws.
        if (array.Length - offset < count)
        {
            throw new ArgumentException(StringTable.alfo(-1308766392));
        }
    }
    public override void Write(byte[] array, int offset, int count)
    {
        if (mode != CompressionMode.Compress)
        {
            throw new InvalidOperationException(StringTable.alfo(-1308766302));
        }
        EnsureNotDisposed();
        ValidateArguments(array, offset, count);
        // Each accepted write goes straight to the encoder as a Process operation.
        ajhq(array, offset, count, NativeCompression.hwf.Process);
    }
    public override bool CanRead
    {
        get
        {
            if (baseStream != null)
            {
                // A mode other than 0 means Compress, so a compressing stream never reports
                // readable.
                if (mode != 0)
                {
                    return false;
                }
                return baseStream.CanRead;
            }
            return false;
        }
    }
    public override bool CanSeek => false;
    public override bool CanWrite
    {
        get
        {
            // Once Dispose has set the base stream to null, both CanRead and CanWrite report
            // false.
            if (baseStream != null)
            {
                if (mode != CompressionMode.Compress)
                {
                    return false;
                }
                return baseStream.CanWrite;
            }
            return false;
        }
    }
    public override long Length => throw new NotSupportedException();
    public override long Position
    {
        get
        {
            throw new NotSupportedException();
        }
        set
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Two checks. A null base stream covers disposal without leaveOpen. The disposed flag covers
    /// disposal with leaveOpen, where the base stream stays set.
    /// </summary>
    private void EnsureNotDisposed()
    {
        if (baseStream == null)
        {
            throw new ObjectDisposedException(null, StringTable.alfo(-1308766605));
        }
        if (disposed)
        {
            throw new ObjectDisposedException(null);
        }
    }
}
internal sealed class ManifestRuleProvider : RuleProviderBase
{
    private readonly ProjectHost2 host;
    /// <summary>
    /// Compared without regard to case. Any tag found here is accepted.
    /// </summary>
    private static readonly string[] knownTags;
    private static readonly string[] primaryTags;
    private static readonly List<string> ignoredTags;
    public ManifestRuleProvider(ProjectHost2 projectHost)
    {
        host = projectHost;
    }
    static ManifestRuleProvider()
    {
        string[] array = new string[]
        {
            StringTable.alfo(-1309754436), StringTable.alfo(-1309754447), StringTable.alfo(-1309754458), StringTable.alfo(-1309754789),
            StringTable.alfo(-1309754800), StringTable.alfo(-1309879640), StringTable.alfo(-1309754811), StringTable.alfo(-1309754758),
            StringTable.alfo(-1309708311), StringTable.alfo(-1309754780), StringTable.alfo(-1309754855), StringTable.alfo(-1309754866),
            StringTable.alfo(-1309754877), StringTable.alfo(-1309709033), StringTable.alfo(-1309754835), StringTable.alfo(-1309754846),
            StringTable.alfo(-1309754665), StringTable.alfo(-1309754676), StringTable.alfo(-1309754687), StringTable.alfo(-1309754634),
            StringTable.alfo(-1309754645), StringTable.alfo(-1309754656), StringTable.alfo(-1309754731), StringTable.alfo(-1309754742),
            StringTable.alfo(-1309754689), StringTable.alfo(-1309754700), StringTable.alfo(-1309901921), StringTable.alfo(-1309754711),
            StringTable.alfo(-1309755042), StringTable.alfo(-1309755053), StringTable.alfo(-1309755064), StringTable.alfo(-1309755011),
            StringTable.alfo(-1309709043), StringTable.alfo(-1309709054), StringTable.alfo(-1309709001), StringTable.alfo(-1309754898),
            StringTable.alfo(-1309754887), StringTable.alfo(-1309754909), StringTable.alfo(-1309755022), StringTable.alfo(-1309709012),
            StringTable.alfo(-1309709023), StringTable.alfo(-1309755033), StringTable.alfo(-1309708842), StringTable.alfo(-1309708853),
            StringTable.alfo(-1309708864), StringTable.alfo(-1309708811), StringTable.alfo(-1309708822), StringTable.alfo(-1309708897),
            StringTable.alfo(-1309755108), StringTable.alfo(-1309708908), StringTable.alfo(-1309915019), StringTable.alfo(-1309708919),
            StringTable.alfo(-1309755119), StringTable.alfo(-1309755130), StringTable.alfo(-1309708866), StringTable.alfo(-1309708877),
            StringTable.alfo(-1309708888), StringTable.alfo(-1309709219)
        };
        // Repeats the first eight entries of the known tag list.
        string[] array2 = new string[]
        {
            StringTable.alfo(-1309754436), StringTable.alfo(-1309754447), StringTable.alfo(-1309754458), StringTable.alfo(-1309754789),
            StringTable.alfo(-1309754800), StringTable.alfo(-1309879640), StringTable.alfo(-1309754811), StringTable.alfo(-1309754758)
        };
        // Tags skipped when checking. This check is an exact, case-sensitive match, unlike the
        // known-tag check.
        List<string> list = new List<string>();
        list.Add(StringTable.alfo(-1309709230));
        list.Add(StringTable.alfo(-1309709241));
        list.Add(StringTable.alfo(-1309709188));
        list.Add(StringTable.alfo(-1309709199));
        list.Add(StringTable.alfo(-1309709210));
        knownTags = array;
        primaryTags = array2;
        ignoredTags = list;
    }
    public ValidationIssue[] GetRules(RuleKind kind)
    {
        // Only Display and Print go through the tag check. Every other kind goes straight to the
        // rule factory.
        if (kind == RuleKind.Display || kind == RuleKind.Print)
        {
            return CollectUnknownTagIssues(kind);
        }
        return RuleFactory.cepk(host).GetRules(kind);
    }
    /// <summary>
    /// Returns one issue for the first tag that is neither known nor ignored. Only that tag is
    /// reported, and the issue replaces the factory rules rather than adding to them. When every
    /// tag passes, the factory rules are returned.
    /// </summary>
    private ValidationIssue[] CollectUnknownTagIssues(RuleKind kind)
    {
        List<string> list = new List<string>();
        // Gathers names from two sources: the keys of bgmu and the gojh value of each bgot entry.
        foreach (string key in host.__n1ba0a2650666936628f4edaf().bgmu.Keys)
        {
            list.Add(key);
        }
        foreach (DependencyEntry entry in host.__n1ba0a2650666936628f4edaf().bgot())
        {
            list.Add(entry.gojh());
        }
        for (int index = 0; index < list.Count; index++)
        {
            // Trimming first lets a tag such as " x " match a known "x" in either later check.
            list[index] = list[index].Trim();
        }
        foreach (string current in list)
        {
            if (!IsKnownTag(current) && !ignoredTags.Contains(current))
            {
                // The issue's third argument is true when IsUnrestricted returns false.
                return new ValidationIssue[1]
                {
                    new ValidationIssue(string.Format(StringTable.alfo(-1309709285), host.__n14c1967e7747451288505b79(), current), StringTable.alfo(-1309709106), !IsUnrestricted(host))
                };
            }
        }
        return RuleFactory.cepk(host).GetRules(kind);
    }
    private static bool IsKnownTag(string tag)
    {
        foreach (string text in knownTags)
        {
            // Passing true to string.Compare makes the match case-insensitive, so "Tag" and "TAG"
            // count as the same. The scan is linear over all known tags.
            if (string.Compare(text, tag, true) == 0)
            {
                return true;
            }
        }
        return false;
    }
    private static bool IsUnrestricted(ProjectHost2 projectHost)
    {
        // Returns true when there is no info or its flags are 0. Otherwise it returns false as
        // soon as any of the four elro checks, for 1, 2, 8 and 9, holds.
        AssemblyInfo info = projectHost.__n1ba0a2650666936628f4edaf().bgoh();
        if (info == null)
        {
            return true;
        }
        uint flags = info.fccv();
        if (flags == 0)
        {
            return true;
        }
        bool flag = FlagsHelper.elro(flags, 1) || FlagsHelper.elro(flags, 2) || FlagsHelper.elro(flags, 8) || FlagsHelper.elro(flags, 9);
        return !flag;
    }
}
/// <summary>
/// Kinds, meta and completeness are set once by the constructor through private setters and never
/// change afterwards.
/// </summary>
internal abstract class ScopedDescriptorNode : NodeBase, IContentModel
{
    private MemberKinds memberKinds;
    private ContentMeta meta;
    private bool complete;
    protected abstract ContentMeta BuildDescriptor();
    protected ScopedDescriptorNode(ContentElement element, MemberKinds kinds, ContentMeta contentMeta, bool isComplete)
        : base(element)
    {
        SetKinds(kinds);
        SetMeta(contentMeta);
        SetComplete(isComplete);
    }
    /// <summary>
    /// Returns the MemberKinds stored at construction.
    /// </summary>
    public MemberKinds GetSet()
    {
        return memberKinds;
    }
    private void SetKinds(MemberKinds kinds)
    {
        memberKinds = kinds;
    }
    /// <summary>
    /// Returns the stored meta, not a freshly built descriptor. Use GetDescriptor for the built
    /// one.
    /// </summary>
    public ContentMeta GetMeta()
    {
        return meta;
    }
    private void SetMeta(ContentMeta contentMeta)
    {
        meta = contentMeta;
    }
    public bool IsComplete()
    {
        return complete;
    }
    private void SetComplete(bool isComplete)
    {
        complete = isComplete;
    }
    /// <summary>
    /// Calls BuildDescriptor on every request with no caching, so the subclass decides whether
    /// repeated calls share a result.
    /// </summary>
    public ContentMeta GetDescriptor()
    {
        return BuildDescriptor();
    }
    /// <summary>
    /// Explicit interface member that returns the same freshly built descriptor as GetDescriptor.
    /// This relies on ContentMeta being assignable to ContentRef.
    /// </summary>
    ContentRef IContentModel.GetRef()
    {
        return BuildDescriptor();
    }
}
