/*
 * Collects internal types for native key calls, binary records, a signing or verifying key
 * exchange, a header reader, a shape renderer, ASN.1 style wrappers, a formula transform selector
 * and a record layer. The record layer keeps read and write cipher state, sequence counters and
 * one reusable read buffer. A cipher is first staged as pending, then switched in for reading,
 * writing or both. Records are checked for type and length before they are decrypted and handed to
 * the handler. The signer takes its settings and key bytes in Configure, then message bytes, then
 * signs or verifies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
internal static class NativeCrypt
{
        /// <summary>
        /// Releases a handle opened by the other ncrypt imports; a zero result means success, which
        /// is how both safe handles below report release.
        /// </summary>
        [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
        public static extern uint FreeObject(IntPtr handle);

        /// <summary>
        /// Maps to NCryptEncrypt: the input and output arrays are passed with their sizes, and the
        /// byte count is returned through result.
        /// </summary>
        [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
        public static extern uint Encrypt(KeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int result, int flags);

        /// <summary>
        /// Imports a key blob through an open provider; the blob type is passed as a Unicode string
        /// and the new key comes back as a KeyHandle that frees itself.
        /// </summary>
        [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
        public static extern uint ImportKey(ProviderHandle provider, IntPtr zero, string blobType, IntPtr zero2, out KeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] keyBlob, int keyBlobSize, uint flags);

        /// <summary>
        /// Opens a storage provider by name and returns it as a ProviderHandle, so the native
        /// handle is freed when the safe handle is released.
        /// </summary>
        [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
        public static extern uint OpenStorageProvider(out ProviderHandle provider, string providerName, uint flags);

        /// <summary>
        /// Turns a non-zero native status into an InvalidOperationException whose message is the
        /// status as a decimal number; zero returns quietly.
        /// </summary>
        public static void CheckStatus(uint status)
        {
                if (status != 0)
                {
                        uint code = status;
                        throw new InvalidOperationException(code.ToString());
                }
        }

        /// <summary>
        /// Owns a native provider handle and frees it through FreeObject when the safe handle is
        /// released.
        /// </summary>
        [SecurityCritical]
        public sealed class ProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
                public ProviderHandle()
                    : base(true)
                {
                }

                /// <summary>
                /// Only zero counts as invalid here, so a handle value of minus one is treated as
                /// live and gets released.
                /// </summary>
                public override bool IsInvalid
                {
                        get
                        {
                                return base.handle == IntPtr.Zero;
                        }
                }

                /// <summary>
                /// Reports a successful release only when FreeObject returns zero.
                /// </summary>
                protected override bool ReleaseHandle()
                {
                        return FreeObject(base.handle) == 0u;
                }
        }

        /// <summary>
        /// Owns a native key handle; it follows the same rules as ProviderHandle, with only zero
        /// invalid and release through FreeObject.
        /// </summary>
        [SecurityCritical]
        public sealed class KeyHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
                public KeyHandle()
                    : base(true)
                {
                }

                public override bool IsInvalid
                {
                        get
                        {
                                return base.handle == IntPtr.Zero;
                        }
                }

                protected override bool ReleaseHandle()
                {
                        return FreeObject(base.handle) == 0u;
                }
        }

        /// <summary>
        /// Groups six numeric fields in declared order; the debugger attributes only hide them from
        /// debugger views.
        /// </summary>
        public struct CipherModeInfo
        {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public uint DataSize;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public int ChainMode;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public int TagLength;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public int Reserved1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public int Reserved2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                public int Reserved3;
        }
}
/// <summary>
/// Record with type code 35 and a fixed four-byte payload.
/// </summary>
internal sealed class SlicerCacheRecord : RecordBase
{
        internal SlicerCacheRecord()
        {
                this.syh = 35;
                // The payload starts with the bytes 3 and 15; the last two bytes stay zero from
                // array creation.
                this.syg = new byte[4];
                this.syg[0] = 3;
                this.syg[1] = 15;
        }
}
/// <summary>
/// Signs or verifies a message: a prefix digest is built from the key, a context and encoded
/// algorithm parameters, message bytes are buffered in a stream, and both are joined when Buffer or
/// TryWrite runs.
/// </summary>
internal sealed class KeyExchange2 : IBinaryChannel
{
        private readonly AlgorithmId2 algorithm;

        private readonly byte[] encodedParameters;

        private readonly IByteStream stream;

        /// <summary>
        /// When true, signing passes no random source to the parameter set, so signing does not
        /// draw on the caller's randomness.
        /// </summary>
        private readonly bool deterministic;

        /// <summary>
        /// Context bytes taken from the parameters in Configure; null becomes an empty array so its
        /// length can be hashed.
        /// </summary>
        private byte[] context;

        private EncodingTables2 privateKey;

        private SignatureBlock publicKey;

        private CryptoParameterSet parameterSet;

        /// <summary>
        /// Prefix digest filled once per Configure; CreateDigest builds the per-message digest from
        /// it, and nothing else writes to it after Configure.
        /// </summary>
        private readonly SizedDigest digest = CryptoParameterSet.NewHash();

        /// <summary>
        /// Rejects a null algorithm or one without a secondary key, because both the encoded
        /// parameters and the message stream are taken from that secondary key.
        /// </summary>
        public KeyExchange2(AlgorithmId2 algorithm, bool deterministic)
        {
                if (algorithm == null)
                {
                        throw new ArgumentNullException(aze.xjd(-301855019));
                }
                if (algorithm.GetSecondaryKey() == null)
                {
                        throw new ArgumentException(aze.xjd(-301855038), aze.xjd(-301855198));
                }
                this.algorithm = algorithm;
                this.encodedParameters = algorithm.GetSecondaryKey().ToBytesOf(aze.xjd(-301979465));
                this.stream = BinaryHelper.kyy(algorithm.GetSecondaryKey());
                this.deterministic = deterministic;
        }

        [SpecialName]
        public string Label()
        {
                return this.algorithm.GetName();
        }

        /// <summary>
        /// Must run before Position, Buffer or TryWrite, because it sets the parameter set they
        /// use. It resets the prefix digest and fills it in a fixed order: key bytes, the byte 1,
        /// context length, context, encoded parameters. It then flushes the message stream so that
        /// data written earlier is not part of the next message.
        /// </summary>
        public void Configure(bool forSigning, CipherParameters parameters)
        {
                // Splits the context off the parameters; the 0 and 255 given here match the single
                // byte used below for the context length.
                parameters = KeyConverter2.akhe(parameters, 0, 255, out this.context);
                this.context = this.context ?? Array.Empty<byte>();
                RandomSource3 random;
                RandomSource3 signerRandom;
                if (forSigning)
                {
                        parameters = KeyConverter2.akhe(parameters, out random);
                        this.privateKey = (EncodingTables2)(object)parameters;
                        this.publicKey = null;
                        // A random source is wrapped only for non-deterministic signing;
                        // verification never gets one.
                        signerRandom = (this.deterministic ? null : QueryFactory.Create(random));
                        this.parameterSet = this.CreateParameterSet(this.privateKey.agem(), signerRandom);
                }
                else
                {
                        this.privateKey = null;
                        this.publicKey = (SignatureBlock)(object)parameters;
                        this.parameterSet = this.CreateParameterSet(this.publicKey.agem(), null);
                }
                // Clears any earlier state, so calling Configure again starts a fresh prefix
                // instead of extending the old one.
                this.digest.Flush();
                // Signing hashes the private key's ThirdTable, while verification hashes the bytes
                // from the public key's xfv.
                byte[] keyBytes = (this.privateKey != null) ? this.privateKey.ThirdTable : this.publicKey.xfv();
                this.parameterSet.Absorb(this.digest, keyBytes);
                this.digest.WriteByte(1);
                // The length is cast to one byte, so it is exact only for contexts of up to 255
                // bytes.
                this.digest.WriteByte((byte)this.context.Length);
                this.digest.WriteBytes(this.context, 0, this.context.Length);
                this.digest.WriteBytes(this.encodedParameters, 0, this.encodedParameters.Length);
                this.Flush();
        }

        public void WriteByte(byte value)
        {
                this.stream.WriteByte(value);
        }

        public void WriteBytes(byte[] buffer, int offset, int count)
        {
                this.stream.WriteBytes(buffer, offset, count);
        }

        /// <summary>
        /// Reports aqcc from the parameter set, which is also the size Buffer gives the output
        /// array, so Configure must have run.
        /// </summary>
        public int Position()
        {
                return this.parameterSet.aqcc();
        }

        /// <summary>
        /// Produces the signature: it needs a private key, so it throws unless Configure ran with
        /// forSigning true.
        /// </summary>
        public byte[] Buffer()
        {
                if (this.privateKey == null)
                {
                        throw new InvalidOperationException(aze.xjd(-301855201));
                }
                SizedDigest messageDigest = this.CreateDigest();
                byte[] bytes = new byte[this.parameterSet.aqcc()];
                // The output array is sized by aqcc and filled by ProcessChunk from the combined
                // digest and the private key tables.
                this.parameterSet.ProcessChunk(messageDigest, bytes, bytes.Length, this.privateKey.FirstTable, this.privateKey.SecondTable, this.privateKey.SixthTable, this.privateKey.bixx, this.privateKey.bixy);
                return bytes;
        }

        /// <summary>
        /// Checks a signature against the combined digest with the public key's r and s values; it
        /// throws unless Configure ran for verification.
        /// </summary>
        public bool TryWrite(byte[] signature)
        {
                if (this.publicKey == null)
                {
                        throw new InvalidOperationException(aze.xjd(-301855137));
                }
                SizedDigest messageDigest = this.CreateDigest();
                return this.parameterSet.VerifyChunk(messageDigest, signature, signature.Length, this.publicKey.rValue, this.publicKey.sValue);
        }

        public void Flush()
        {
                this.stream.Flush();
        }

        /// <summary>
        /// Builds a new SizedDigest from the prefix digest and appends the bytes taken from the
        /// message stream by kyx, giving the digest that signing and verifying both use.
        /// </summary>
        private SizedDigest CreateDigest()
        {
                SizedDigest copy = new SizedDigest(this.digest);
                byte[] bytes = BinaryHelper.kyx(this.stream);
                copy.WriteBytes(bytes, 0, bytes.Length);
                return copy;
        }

        /// <summary>
        /// The key's kind must equal the kind of the algorithm given to the constructor; otherwise
        /// an ArgumentException is thrown before any parameter set is made.
        /// </summary>
        private CryptoParameterSet CreateParameterSet(AlgorithmId2 keyAlgorithm, RandomSource3 random)
        {
                KeyVariant variant = keyAlgorithm.GetKind();
                if (variant != this.algorithm.GetKind())
                {
                        throw new ArgumentException(aze.xjd(-301807354), aze.xjd(-301854816));
                }
                return variant.Create(random);
        }
}
/// <summary>
/// Fixed header read field by field; only the entry count is exposed.
/// </summary>
internal sealed class PacketHeader
{
        private ushort signature;

        private ushort version;

        private ushort flags;

        private uint size;

        private ushort entryCount;

        private uint offset;

        private ushort reserved;

        internal PacketHeader()
        {
        }

        /// <summary>
        /// Reads 18 bytes in order: three 16-bit values, a 32-bit size, the 16-bit entry count, a
        /// 32-bit offset and a final 16-bit value, using BinaryReader's little-endian order.
        /// </summary>
        internal void ReadHeader(BinaryReader reader)
        {
                this.signature = reader.ReadUInt16();
                this.version = reader.ReadUInt16();
                this.flags = reader.ReadUInt16();
                this.size = reader.ReadUInt32();
                this.entryCount = reader.ReadUInt16();
                this.offset = reader.ReadUInt32();
                this.reserved = reader.ReadUInt16();
        }

        internal int GetEntryCount()
        {
                return (int)this.entryCount;
        }
}
/// <summary>
/// Draws a custom shape from a fixed geometry table; the constructor may mirror the canvas and
/// Render fills and strokes one generated path.
/// </summary>
internal sealed class TriangleShape5 : ShapeBase
{
        internal TriangleShape5(RenderContext context, float x, float y, ShapeOptions2 options)
            : base(context, x, y, options)
        {
                int num = base.RenderContext2.xau;
                // Only the value 4 gets here; the first test adds nothing because num == 4 already
                // excludes 1.
                if (num != 1 && num == 4)
                {
                        float elements = 0f - 1f;
                        float elements2 = 0f;
                        float elements3 = 0f;
                        float elements4 = 1f;
                        RectangleF rectangleF = base.RenderContext2.GetBounds();
                        // Matrix (-1, 0, 0, 1, width, 0) maps x to width - x, so the drawing is
                        // mirrored horizontally within the bounds; for a width of 100, x = 0 lands
                        // at 100 and x = 30 at 70.
                        Matrix moveleft = new Matrix(elements, elements2, elements3, elements4, rectangleF.Width, 0f);
                        // The canvas is restored before the mirror is multiplied in, so the flip
                        // is applied to the restored transform and not on top of later state.
                        base.GraphicsCanvas.Restore();
                        base.GraphicsCanvas.MultiplyTransform(moveleft);
                }
        }

        internal override void Render()
        {
                // The shape's one adjustable dimension comes from the frame's first buyr value,
                // and a zero there becomes 1. With no frame, or an empty list, the default is
                // 8333.
                long ratio;
                if (base.RenderContext2.GetFrame() != null)
                {
                        if (base.RenderContext2.GetFrame().buyr.Count > 0)
                        {
                                ratio = Convert.ToInt64(base.RenderContext2.GetFrame().buyr[0]);
                                if (ratio == 0L)
                                {
                                        ratio = 1L;
                                }
                        }
                        else
                        {
                                ratio = 8333L;
                        }
                }
                else
                {
                        ratio = 8333L;
                }
                // Builds the geometry from fixed tables: one dimension carrying the ratio, twelve
                // guide entries, three path helpers, one gradient point, two path definitions and
                // two bound pairs.
                ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[1]
                {
                    new Dimension(aze.xjd(-301429018), ratio)
                }, new ColorStop[12]
                {
                    new ColorStop(aze.xjd(-300964257), (BorderStyle)0, 50000L, -27273042329603L, -27273042329604L, false),
                    new ColorStop(aze.xjd(-301288514), (BorderStyle)11, 0L, 27273042316901L, -27273042329612L, false),
                    new ColorStop(aze.xjd(-301288712), (BorderStyle)0, -27273042329604L, -27273042329613L, 100000L, false),
                    new ColorStop(aze.xjd(-301288713), (BorderStyle)1, -27273042329611L, 0L, -27273042329614L, false),
                    new ColorStop(aze.xjd(-300965867), (BorderStyle)7, -27273042329602L, 2700000L, 0L, false),
                    new ColorStop(aze.xjd(-300965885), (BorderStyle)13, -27273042329614L, 2700000L, 0L, false),
                    new ColorStop(aze.xjd(-300962444), (BorderStyle)1, -27273042329608L, -27273042329616L, 0L, false),
                    new ColorStop(aze.xjd(-301411484), (BorderStyle)1, -27273042329614L, 0L, -27273042329617L, false),
                    new ColorStop(aze.xjd(-300962461), (BorderStyle)1, -27273042329611L, -27273042329617L, -27273042329614L, false),
                    new ColorStop(aze.xjd(-300962492), (BorderStyle)0, -27273042329601L, 1L, 4L, true),
                    new ColorStop(aze.xjd(-300965064), (BorderStyle)0, -27273042329601L, 3L, 4L, true),
                    new ColorStop(aze.xjd(-300962482), (BorderStyle)0, -27273042329601L, 1L, 2L, true)
                }, new ShapePath3[3]
                {
                    new ShapePath3(-27273042329608L, -27273042329609L, -27273042329621L),
                    new ShapePath3(-27273042329608L, -27273042329611L, -27273042329622L),
                    new ShapePath3(-27273042329610L, -27273042329607L, -27273042329623L)
                }, new GradientPoint[1]
                {
                    new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316901L, 0L, -27273042329612L, -27273042329610L, -27273042329614L)
                }, new PathDefinition[2]
                {
                    new PathDefinition(new FormulaOperator[5]
                    {
                        (FormulaOperator)1,
                        (FormulaOperator)3,
                        (FormulaOperator)2,
                        (FormulaOperator)3,
                        (FormulaOperator)0
                    }, new long[12]
                    {
                        -27273042329608L,
                        -27273042329609L,
                        -27273042329602L,
                        -27273042329614L,
                        -27273042329622L,
                        -27273042329621L,
                        -27273042329610L,
                        -27273042329615L,
                        -27273042329602L,
                        -27273042329614L,
                        0L,
                        -27273042329621L
                    }, 0L, 0L, (ArcDirection)1, false, false),
                    new PathDefinition(new FormulaOperator[4]
                    {
                        (FormulaOperator)1,
                        (FormulaOperator)3,
                        (FormulaOperator)2,
                        (FormulaOperator)3
                    }, new long[12]
                    {
                        -27273042329608L,
                        -27273042329609L,
                        -27273042329602L,
                        -27273042329614L,
                        -27273042329622L,
                        -27273042329621L,
                        -27273042329610L,
                        -27273042329615L,
                        -27273042329602L,
                        -27273042329614L,
                        0L,
                        -27273042329621L
                    }, 0L, 0L, (ArcDirection)0, true, true)
                }, new BoundPair(-27273042329608L, -27273042329619L), new BoundPair(-27273042329618L, -27273042329620L));
                geometry.SetKind(CustomKind.Custom);
                float left = base.bucl;
                float top = base.bucm;
                float width = base.RenderContext2.GetRectangle().Width;
                float height = base.RenderContext2.GetRectangle().Height;
                RectangleF bounds = new RectangleF(left, top, width, height);
                // Saves the graphics state so the anti-aliasing setting and the drawing that
                // follows can be undone by RestoreState at the end.
                GraphicsState state = base.GraphicsCanvas.Save();
                base.GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
                LinePen pen = ShapeGeometry.CreatePen(base.RenderContext2.GetRightHandle());
                GraphicsPath[] paths = geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                if (paths.Length == 0)
                {
                        return;
                }
                // Fill and stroke both use the second generated path; the fill brush is built from
                // that path's shape.
                Brush brush = ShapeGeometry.CreateFillBrush(base.RenderContext2.GetLeftHandle(), paths[1]);
                // Filling is skipped when the fill settings report aqmb, and stroking is skipped
                // when the line settings report bera.
                if (!base.RenderContext2.GetLeftHandle().aqmb())
                {
                        base.GraphicsCanvas.FillPath(brush, paths[1]);
                }
                if (!base.RenderContext2.GetRightHandle().bera())
                {
                        base.GraphicsCanvas.DrawPath(pen, paths[1]);
                }
                base.lef();
                base.GraphicsCanvas.RestoreState(state);
        }

        /// <summary>
        /// Returns a triangle that points right: top-left corner, middle of the right edge,
        /// bottom-left corner. For bounds (10, 20, 100, 40) the points are (10, 20), (110, 40) and
        /// (10, 60).
        /// </summary>
        internal static PointF[] GetTrianglePoints(RectangleF bounds)
        {
                float x = bounds.X;
                float y = bounds.Y;
                float right = bounds.X + bounds.Width;
                float y2 = bounds.Y + bounds.Height;
                float middleY = y + bounds.Height / 2f;
                return new PointF[3]
                {
                    new PointF(x, y),
                    new PointF(right, middleY),
                    new PointF(x, y2)
                };
        }
}
/// <summary>
/// Holds a list of items as a DER sequence; Open returns that sequence as built.
/// </summary>
internal sealed class FilterGroup : WritableContent
{
        private readonly Asn1Collection items;
        public FilterGroup(params knt[] values)
        {
                // The array is used as WritableContent[] directly; this form does not check for
                // null.
                WritableContent[] elements = values;
                this.items = DerSequence.FromArray(elements);
        }
        public FilterGroup(IEnumerable<knt> values)
        {
                if (values == null)
                {
                        throw new ArgumentNullException(aze.xjd(-301958090));
                }
                // The enumerable is gathered into an Asn1Vector before the sequence is made; a
                // null input throws first.
                this.items = DerSequence.FromReadOnlyItems(Asn1Vector.aguv((IEnumerable<WritableContent>)values));
        }
        public FilterGroup(IReadOnlyCollection<knt> values)
        {
                if (values == null)
                {
                        throw new ArgumentNullException(aze.xjd(-301958109));
                }
                this.items = DerSequence.FromCollection((IReadOnlyCollection<WritableContent>)values);
        }

        /// <summary>
        /// Null gives null, an existing FilterGroup is returned as it is, and any other value is
        /// read as an Asn1Collection and wrapped.
        /// </summary>
        public static FilterGroup FromObject(object value)
        {
                if (value == null)
                {
                        return null;
                }

                FilterGroup group = value as FilterGroup;
                if (group != null)
                {
                        return group;
                }

                return new FilterGroup(Asn1Collection.FromObject(value));
        }
        /// <summary>
        /// Reads the collection from a source with the given explicit flag.
        /// </summary>
        public static FilterGroup FromSource(CellRangeExpression source, bool explicitly)
        {
                return new FilterGroup(Asn1Collection.FromStream(source, explicitly));
        }
        /// <summary>
        /// Same as FromSource, but reads through Asn1Collection.FromStreamOptional.
        /// </summary>
        public static FilterGroup FromSourceStrict(CellRangeExpression source, bool explicitly)
        {
                return new FilterGroup(Asn1Collection.FromStreamOptional(source, explicitly));
        }
        public override BinaryObject Open()
        {
                return this.items;
        }
}
/// <summary>
/// Wraps one integer and turns it into a KeyUsageExtension when opened.
/// </summary>
internal sealed class IndexFilter : WritableContent
{
        private readonly int value;
        public IndexFilter(int value)
        {
                this.value = value;
        }

        /// <summary>
        /// Builds a new KeyUsageExtension on each call from the stored value.
        /// </summary>
        public override BinaryObject Open()
        {
                return new KeyUsageExtension(this.value);
        }
}
/// <summary>
/// Typed list of DataLabelEntry items that can only be read by index or appended to.
/// </summary>
internal sealed class ItemCollection10 : Aspose.Cells.CollectionBase<DataLabelEntry>
{
        public ItemCollection10()
        {
        }

        /// <summary>
        /// IndexerName makes the indexer appear as cjpo rather than Item to other languages; the
        /// indexer is read-only and an out-of-range index throws from the inner list.
        /// </summary>
        [IndexerName("cjpo")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DataLabelEntry this[int index]
        {
                get
                {
                        return base.InnerList[index];
                }
        }

        public void AddItem(DataLabelEntry item)
        {
                base.InnerList.Add(item);
        }
}
/// <summary>
/// Record with type code 388 whose payload is a slice of an int array, stored four bytes per value.
/// </summary>
internal sealed class IntBufferBlock : RecordBase
{
        internal IntBufferBlock(int[] values)
        {
                this.syh = 388;
                // values[0] and values[2] set the slice, and the data starts at index 4. For
                // values[0] = 1 and values[2] = 3 the payload is 8 bytes holding values[5] and
                // values[6]. If values[2] is less than values[0], the negative size makes the
                // array creation throw.
                int num = (values[2] - values[0]) * 4;
                this.syg = new byte[num];
                int num2 = values[0];
                int num3 = 0;
                for (int i = 4 + num2; i < 4 + values[2]; i++)
                {
                        // BitConverter writes each int in the machine's byte order.
                        Array.Copy(BitConverter.GetBytes(values[i]), 0, this.syg, num3, 4);
                        num3 += 4;
                }
        }
}
/// <summary>
/// Chooses a transform from a name or an object identifier and passes GetCipher and Create on to
/// it.
/// </summary>
internal sealed class FormulaParser6 : FormulaContext2
{
        /// <summary>
        /// The chosen transform; every constructor sets it once, and every public method delegates
        /// to it.
        /// </summary>
        private readonly FormulaContext2 inner;
        /// <summary>
        /// Overloads that take a DataSource cast the result of its xmf to CipherParameters and then
        /// continue like the CipherParameters overloads.
        /// </summary>
        public FormulaParser6(string name, DataSource source)
            : this(name, (CipherParameters)source.xmf())
        {
        }
        /// <summary>
        /// Name-based form: eub.aubm picks the transform from the name.
        /// </summary>
        public FormulaParser6(string name, CipherParameters parameters)
        {
            this.inner = eub.aubm(name, parameters);
        }
        public FormulaParser6(ObjectIdentifier oid, DataSource source)
            : this(oid, (WritableContent)null, (CipherParameters)source.xmf())
        {
        }
        public FormulaParser6(ObjectIdentifier oid, CipherParameters parameters)
            : this(oid, (WritableContent)null, parameters)
        {
        }
        public FormulaParser6(FunctionWrapper function, DataSource source)
            : this(function.GetExpression(), function.GetParent(), (CipherParameters)source.xmf())
        {
        }
        public FormulaParser6(ObjectIdentifier oid, WritableContent content, DataSource source)
            : this(oid, content, (CipherParameters)source.xmf())
        {
        }
        public FormulaParser6(FunctionWrapper function, CipherParameters parameters)
            : this(function.GetExpression(), function.GetParent(), parameters)
        {
        }
        /// <summary>
        /// Only two identifiers are accepted; any other, null included, ends in an
        /// ArgumentException.
        /// </summary>
        public FormulaParser6(ObjectIdentifier oid, WritableContent content, CipherParameters parameters)
        {
                // For ChartKey008 the content is read as an AlgorithmPairSet, whose first and
                // second expressions configure an EncryptingTransform.
                if (ChartRecordKeys.ChartKey008.IsSameAs(oid))
                {
                        AlgorithmPairSet pair = AlgorithmPairSet.FromObject(content);
                        FunctionWrapper second = pair.GetSecond();
                        // When the second entry's expression is ChartKey009, its parent is wrapped
                        // and used in its place, so the transform gets the inner expression.
                        if (ChartRecordKeys.ChartKey009.IsSameAs(second.GetExpression()))
                        {
                                second = FunctionWrapper.Wrap((object)second.GetParent());
                        }
                        this.inner = new EncryptingTransform(true, parameters, pair.GetFirst().GetExpression(), second.GetExpression());
                        return;
                }
                if (ChartRecordKeys.ChartKey002.IsSameAs(oid))
                {
                        // ChartKey002 needs no content, only the parameters.
                        this.inner = new SecureTransformer(true, parameters);
                        return;
                }
                // The message ends with the identifier's text, or with nothing when oid is null.
                string message = aze.xjd(-301801551);
                object obj = oid;
                throw new ArgumentException(message + ((obj != null) ? obj.ToString() : null));
        }
        [SpecialName]
        public object GetCipher()
        {
                return this.inner.GetCipher();
        }

        public IByteReader Create(byte[] key)
        {
                return this.inner.Create(key);
        }
}
/// <summary>
/// Sequence of one required and two optional parts; Open writes them in the order primary,
/// secondary, tertiary.
/// </summary>
internal sealed class ThreePartFilter : WritableContent
{
        private readonly AttributeWrapper primary;
        private readonly Asn1Integer secondary;
        private readonly ExtensionA tertiary;
        public ThreePartFilter(AttributeWrapper primary)
            : this(primary, (Asn1Integer)null, (ExtensionA)null)
        {
        }
        public ThreePartFilter(AttributeWrapper primary, Asn1Integer secondary, ExtensionA tertiary)
        {
                // Only the primary part is required; the other two may stay null, as the
                // one-argument constructor leaves them.
                this.primary = primary ?? throw new ArgumentNullException(aze.xjd(-301976089));
                this.secondary = secondary;
                this.tertiary = tertiary;
        }

        /// <summary>
        /// Null gives null, an existing ThreePartFilter is returned as it is, and any other value
        /// is read as an Asn1Collection.
        /// </summary>
        public static ThreePartFilter FromObject(object value)
        {
                if (value == null)
                {
                        return null;
                }

                ThreePartFilter filter = value as ThreePartFilter;
                if (filter != null)
                {
                        return filter;
                }

                return new ThreePartFilter(Asn1Collection.FromObject(value));
        }
        public static ThreePartFilter FromSource(CellRangeExpression source, bool explicitly)
        {
                return new ThreePartFilter(Asn1Collection.FromStream(source, explicitly));
        }
        public static ThreePartFilter FromSourceStrict(CellRangeExpression source, bool explicitly)
        {
                return new ThreePartFilter(Asn1Collection.FromStreamOptional(source, explicitly));
        }
        public AttributeWrapper GetPrimary()
        {
                return this.primary;
        }
        public Asn1Integer GetSecondary()
        {
                return this.secondary;
        }
        public ExtensionA GetTertiary()
        {
                return this.tertiary;
        }

        public override BinaryObject Open()
        {
                Asn1Vector vector = new Asn1Vector(3);
                vector.aguv(this.primary);
                // The optional parts go in through agux, after the primary part has been added
                // with aguv.
                vector.agux(this.secondary, this.tertiary);
                return new DerSequence(vector);
        }
}
internal sealed partial class RecordLayer
{
        /// <summary>
        /// Receives each decrypted record through bnxx, and its bnyr answer decides whether records
        /// of type 23 are accepted while the read cipher's ttj is false.
        /// </summary>
        private readonly StreamUtil2 handler;
        private readonly Stream input;
        private readonly Stream output;
        /// <summary>
        /// Holds the five-byte header and then the whole record during ReadRecord, and is cleared
        /// again after each record.
        /// </summary>
        private readonly ReadBuffer readBuffer = new ReadBuffer();
        private readonly SequenceCounter readSequence = new SequenceCounter();
        private readonly SequenceCounter writeSequence = new SequenceCounter();
        /// <summary>
        /// Cipher staged for use; ActivateReadCipher and ActivateWriteCipher copy it in, and
        /// ClearPendingCipher drops it once both sides use it.
        /// </summary>
        private tormenex pendingCipher;
        private tormenex readCipher = aji.ttg;
        /// <summary>
        /// Read cipher waiting to be switched in by CheckContentType at the first incoming record
        /// of type 23.
        /// </summary>
        private tormenex deferredReadCipher;
        private tormenex writeCipher = aji.ttg;
        /// <summary>
        /// Version stamped into outgoing headers; while it is null, WriteRecord writes nothing.
        /// </summary>
        private CellFill writeVersion;
        /// <summary>
        /// Largest plaintext per record (16384); it bounds outgoing writes and decrypted records.
        /// </summary>
        private int fragmentSize = 16384;
        private bool changeCipherAllowed;
        /// <summary>
        /// Largest accepted record body, derived from the read cipher and fragmentSize; it starts
        /// equal to fragmentSize.
        /// </summary>
        private int ciphertextLimit = 16384;
        internal RecordLayer(StreamUtil2 handler, Stream input, Stream output)
        {
                this.handler = handler;
                this.input = input;
                this.output = output;
        }
        internal int GetFragmentSize()
        {
                return this.fragmentSize;
        }
        /// <summary>
        /// The ciphertext limit is recomputed from the current read cipher so that incoming length
        /// checks follow the new fragment size.
        /// </summary>
        internal void SetFragmentSize(int size)
        {
                this.fragmentSize = size;
                this.ciphertextLimit = this.readCipher.tth(this.fragmentSize);
        }
        internal void SetProtocolVersion(CellFill version)
        {
                this.writeVersion = version;
        }
        internal void SetChangeCipherAllowed(bool allowed)
        {
                this.changeCipherAllowed = allowed;
        }
        internal void SetPendingCipher(tormenex cipher)
        {
                this.pendingCipher = cipher;
        }
        /// <summary>
        /// Same as an immediate read switch, but fails with an explicit message when nothing is
        /// staged.
        /// </summary>
        internal void ActivateReadCipherNow()
        {
                if (this.pendingCipher == null)
                {
                        throw new ShortCodeException(10, aze.xjd(-301646389));
                }
                this.ActivateReadCipher(false);
        }
        /// <summary>
        /// With deferred true the cipher is only stored, and CheckContentType switches it in later.
        /// Otherwise it takes effect now, with a new ciphertext limit and aydn called on the read
        /// counter. Both paths fail while an earlier deferred cipher is still waiting.
        /// </summary>
        internal void ActivateReadCipher(bool deferred)
        {
                if (this.pendingCipher == null)
                {
                        throw new ShortCodeException(80);
                }
                if (this.deferredReadCipher != null)
                {
                        throw new ShortCodeException(80);
                }
                if (deferred)
                {
                        this.deferredReadCipher = this.pendingCipher;
                        return;
                }
                this.readCipher = this.pendingCipher;
                this.ciphertextLimit = this.readCipher.tth(this.fragmentSize);
                this.readSequence.aydn();
        }
        internal void ActivateWriteCipher()
        {
                if (this.pendingCipher == null)
                {
                        throw new ShortCodeException(80);
                }
                this.writeCipher = this.pendingCipher;
                this.writeSequence.aydn();
        }
        /// <summary>
        /// Allowed only after the pending cipher is in use for both reading and writing; otherwise
        /// a ShortCodeException with code 40 is thrown.
        /// </summary>
        internal void ClearPendingCipher()
        {
                if (this.readCipher != this.pendingCipher || this.writeCipher != this.pendingCipher)
                {
                        throw new ShortCodeException(40);
                }
                this.pendingCipher = null;
        }
        /// <summary>
        /// True once aydm on the write counter reaches 1048576.
        /// </summary>
        internal bool IsWriteSequenceExhausted()
        {
                return this.writeSequence.aydm() >= 1048576;
        }
        /// <summary>
        /// Calls the current cipher and then aydn on the matching counter; ResetWriteSequence does
        /// the same for the write side.
        /// </summary>
        internal void ResetReadSequence()
        {
                this.readCipher.tth();
                this.readSequence.aydn();
        }
        internal void ResetWriteSequence()
        {
                this.writeCipher.tti();
                this.writeSequence.aydn();
        }

        /// <summary>
        /// Works out sizes from a five-byte header: the full record is 5 plus the body length at
        /// offset 3. Plaintext size is computed only for type 23 records while the handler's bnyr
        /// is true, and is 0 otherwise. CheckContentType may switch in a deferred read cipher, so
        /// calling this changes state.
        /// </summary>
        internal dxu GetRecordSizes(byte[] header)
        {
            int plaintextLength;
            short contentType = this.CheckContentType(header, 0);
            int length = BinaryHelper3.bhlx(header, 3);
            CheckLength(length, this.ciphertextLimit, 22);
            int recordSize = 5 + length;
            int plaintextLimit = 0;
            if (23 == contentType && this.handler.bnyr())
            {
                tormenex cipher = this.readCipher;
                hsc obj = cipher as hsc;
                if (obj != null)
                {
                    plaintextLength = obj.wae(length);
                }
                else
                {
                    plaintextLength = cipher.tti(length);
                }
                // The cipher's estimate is clamped to 0 through fragmentSize; with fragmentSize
                // 16384, an estimate of 84 stays 84 and -5 becomes 0.
                plaintextLimit = Math.Max(0, Math.Min(this.fragmentSize, plaintextLength));
            }
            return new dxu(recordSize, plaintextLimit);
        }
        /// <summary>
        /// Plaintext for one outgoing record is clamped to 0 through fragmentSize, for example
        /// 20000 becomes 16384; the first value is that chunk's full encrypted size with header.
        /// </summary>
        internal dxu GetWriteSizes(int length)
        {
                int num = Math.Max(0, Math.Min(this.fragmentSize, length));
                return new dxu(this.GetEncryptedLength(num), num);
        }
        /// <summary>
        /// Five header bytes plus the write cipher's output size for the given plaintext length.
        /// </summary>
        internal int GetEncryptedLength(int length)
        {
                return 5 + this.writeCipher.tth(length, this.fragmentSize);
        }
        /// <summary>
        /// Handles one whole record that is already in memory, and returns false when the buffer
        /// does not hold exactly one record.
        /// </summary>
        internal bool ProcessRecord(byte[] buffer, int offset, int count)
        {
                if (count < 5)
                {
                        return false;
                }
                int length = BinaryHelper3.bhlx(buffer, offset + 3);
                // The count must equal header plus body: a body length of 300 needs exactly 305
                // bytes.
                if (count != 5 + length)
                {
                        return false;
                }
                short contentType = this.CheckContentType(buffer, offset);
                CellFill version = BinaryHelper3.bhmc(buffer, offset + 1);
                CheckLength(length, this.ciphertextLimit, 22);
                // While change-cipher records are allowed, type 20 is only checked for shape and
                // is not decrypted or passed to the handler.
                if (this.changeCipherAllowed && 20 == contentType)
                {
                        this.ValidateChangeCipherSpec(buffer, offset + 5, length);
                        return true;
                }
                ByteRecord record = this.DecryptRecord(contentType, version, buffer, offset + 5, length);
                this.handler.bnxx(record.Flags, record.Data, record.Offset, record.Length);
                return true;
        }
        /// <summary>
        /// Reads one record from the input stream: header first, then the body whose size the
        /// header gives, after the type and length checks. Returns false when aydi finds no header.
        /// </summary>
        internal bool ReadRecord()
        {
                if (!this.readBuffer.aydi(this.input))
                {
                        return false;
                }
                short contentType = this.CheckContentType(this.readBuffer.data, 0);
                CellFill version = BinaryHelper3.bhmc(this.readBuffer.data, 1);
                int length = BinaryHelper3.bhlx(this.readBuffer.data, 3);
                CheckLength(length, this.ciphertextLimit, 22);
                // The body is read only after the length passed its check, so an oversized length
                // never causes the read.
                this.readBuffer.aydj(this.input, length);
                ByteRecord record;
                try
                {
                    if (this.changeCipherAllowed && 20 == contentType)
                    {
                        this.ValidateChangeCipherSpec(this.readBuffer.data, 5, length);
                        return true;
                    }
                    record = this.DecryptRecord(contentType, version, this.readBuffer.data, 5, length);
                }
                finally
                {
                    // Clears the buffer whether the record was decrypted, was a change-cipher
                    // record or caused an exception.
                    this.readBuffer.aydi();
                }
                this.handler.bnxx(record.Flags, record.Data, record.Offset, record.Length);
                return true;
        }
        /// <summary>
        /// Decrypts using the next read sequence number, then checks the result: no longer than
        /// fragmentSize, and empty only when its flags are 23.
        /// </summary>
        internal ByteRecord DecryptRecord(short contentType, CellFill version, byte[] buffer, int offset, int length)
        {
                long sequenceNumber = this.readSequence.aydn(10);
                ByteRecord record = this.readCipher.tth(sequenceNumber, contentType, version, buffer, offset, length);
                CheckLength(record.Length, this.fragmentSize, 22);
                if (record.Length < 1 && record.Flags != 23)
                {
                        throw new ShortCodeException(47);
                }
                return record;
        }
        /// <summary>
        /// Encrypts and sends one record using the next write sequence number. Plaintext must fit
        /// fragmentSize and may be empty only for type 23. The header is written into the five
        /// bytes the cipher leaves in front of its output.
        /// </summary>
        internal void WriteRecord(short contentType, byte[] buffer, int offset, int length)
        {
            if (this.writeVersion != null)
            {
                CheckLength(length, this.fragmentSize, 80);
                if (length < 1 && contentType != 23)
                {
                    throw new ShortCodeException(80);
                }
                long sequenceNumber = this.writeSequence.aydn(80);
                CellFill version = this.writeVersion;
                ByteSegment segment = this.writeCipher.tth(sequenceNumber, contentType, version, 5, buffer, offset, length);
                // akms is the segment length including the header, so the body length leaves out
                // the five header bytes.
                int bodyLength = segment.akms - 5;
                BinaryHelper3.bhlv(bodyLength);
                // Header layout: type at the segment offset, version at offset 1, body length at
                // offset 3; the whole segment is then written and flushed.
                BinaryHelper3.bhlu(segment.Flags, segment.Data, segment.Offset);
                BinaryHelper3.bhlu(version, segment.Data, segment.Offset + 1);
                BinaryHelper3.bhlv(bodyLength, segment.Data, segment.Offset + 3);
                this.output.Write(segment.Data, segment.Offset, segment.akms);
                this.output.Flush();
            }
        }
        /// <summary>
        /// Disposes both streams even when the first throws an IOException, then rethrows the first
        /// captured IOException with its original stack trace; other exception types stop the
        /// method at once.
        /// </summary>
        internal void Close()
        {
            this.readBuffer.aydi();
            System.Runtime.ExceptionServices.ExceptionDispatchInfo exceptionDispatchInfo = null;
            try
            {
                this.input.Dispose();
            }
            catch (System.IO.IOException exception)
            {
                exceptionDispatchInfo = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception);
            }
            try
            {
                this.output.Dispose();
            }
            catch (System.IO.IOException exception2)
            {
                if (exceptionDispatchInfo == null)
                {
                    exceptionDispatchInfo = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception2);
                }
            }
            if (exceptionDispatchInfo != null)
            {
                exceptionDispatchInfo.Throw();
            }
        }
        /// <summary>
        /// A change-cipher record must be exactly one byte holding the value 1.
        /// </summary>
        private void ValidateChangeCipherSpec(byte[] buffer, int offset, int length)
        {
                if (1 != length || 1 != buffer[offset])
                {
                        throw new ShortCodeException(10, aze.xjd(-301646541) + ErrorCodeNames.DescribeError(20));
                }
        }
        /// <summary>
        /// Reads the record type and enforces which types the current state allows, throwing code
        /// 10 otherwise. A waiting deferred cipher is switched in when a type 23 record arrives. If
        /// the read cipher's ttj is true, only type 23, and type 20 while allowed, pass. Otherwise
        /// types 20 to 22 pass, and type 23 passes only while the handler's bnyr is true.
        /// </summary>
        private short CheckContentType(byte[] buffer, int offset)
        {
                short num = BinaryHelper3.bhlz(buffer, offset);
                if (this.deferredReadCipher != null && num == 23)
                {
                        this.readCipher = this.deferredReadCipher;
                        this.deferredReadCipher = null;
                        this.ciphertextLimit = this.readCipher.tth(this.fragmentSize);
                        this.readSequence.aydn();
                }
                else if (this.readCipher.ttj())
                {
                        if (23 != num && (!this.changeCipherAllowed || 20 != num))
                        {
                                throw new ShortCodeException(10, aze.xjd(-301646558) + ErrorCodeNames.DescribeError(num));
                        }
                }
                else if ((uint)(num - 20) > 2u)
                {
                        // The unsigned subtraction above puts values below 20 out of range too: 19
                        // - 20 becomes a very large unsigned number, so only 20, 21 and 22 skip
                        // this block.
                        if (num == 23)
                        {
                                if (!this.handler.bnyr())
                                {
                                        throw new ShortCodeException(10, aze.xjd(-301646564) + ErrorCodeNames.DescribeError(23));
                                }
                        }
                        else
                        {
                                throw new ShortCodeException(10, aze.xjd(-301646585) + ErrorCodeNames.DescribeError(num));
                        }
                }
                return num;
        }
        /// <summary>
        /// A length equal to the limit is allowed; only a larger one throws, using the given code.
        /// </summary>
        private static void CheckLength(int length, int limit, short alertCode)
        {
                if (length > limit)
                {
                        throw new ShortCodeException(alertCode);
                }
        }
        private sealed partial class ReadBuffer
        {
                /// <summary>
                /// Starts as the five-byte header array.
                /// </summary>
                internal volatile byte[] data;

                internal volatile int length;

                private readonly byte[] header = new byte[5];

                internal ReadBuffer()
                {
                        this.data = this.header;
                        this.length = 0;
                }
        }

        private sealed partial class SequenceCounter
        {
                /// <summary>
                /// Counter value and a flag that the counter's methods use.
                /// </summary>
                private long value;

                private bool exhausted;
        }
}
