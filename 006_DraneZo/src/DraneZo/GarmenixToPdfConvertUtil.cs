/*
 * Holds several unrelated internal types. DoubleNumber is a numeric value that reuses shared
 * instances for small non-negative integers and for special values. LevelSetting3 and
 * ColorPalette5 are a text setting and a lazily resolved indexed color table. ImageEncoder4
 * extracts one plane of an image and writes it behind a one-byte header, and BitEncoder packs bits
 * into a byte array. The two binders read their arguments from an EvalStack and push results back,
 * and TraceLog writes lines to a shared writer under a lock.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DraneZo
{
    /// <summary>
    /// Number value whose Create overloads return shared instances for 0 through 10239, for -1, and
    /// for infinities and NaN, so callers should compare with Equals rather than by reference.
    /// </summary>
    internal sealed class DoubleNumber : Value2, IEquatable<DoubleNumber>
    {
        /// <summary>
        /// The stored number. Every constructor widens its argument into this double; only the flag
        /// passed to the base differs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly double NumericValue;

        /// <summary>
        /// Runs once before first use and fills every shared instance, including the 10240-entry
        /// Cache.
        /// </summary>
        static DoubleNumber()
        {
            DoubleNumber.NegativeZeroBits = BitConverter.DoubleToInt64Bits(-0.0);
            DoubleNumber.NaN = new DoubleNumber(double.NaN);
            DoubleNumber.MinusOneDouble = new DoubleNumber(-1.0);
            DoubleNumber.PositiveInfinity = new DoubleNumber(double.PositiveInfinity);
            DoubleNumber.NegativeInfinity = new DoubleNumber(double.NegativeInfinity);
            DoubleNumber.MinusOne = new DoubleNumber(-1);
            DoubleNumber.NegativeZero = new DoubleNumber(-0.0);
            DoubleNumber.Zero = new DoubleNumber(0);
            DoubleNumber.One = new DoubleNumber(1);
            DoubleNumber.Two = new DoubleNumber(2);
            DoubleNumber.Three = new DoubleNumber(3);
            DoubleNumber.Pi = new DoubleNumber(3.141592653589793);
            DoubleNumber[] array = new DoubleNumber[10240];
            for (uint i = 0U; i < (uint)array.Length; i += 1U)
            {
                // Each slot is built through the uint constructor, so all cached values carry the
                // Integer flag, and Cache[n] holds n.
                array[(int)i] = new DoubleNumber(i);
            }
            DoubleNumber.Cache = array;
        }

        /// <summary>
        /// Takes the kind-based base constructor instead of an Integer or Real flag. MinusOneDouble
        /// and Pi are built here, so MinusOneDouble differs from MinusOne, which uses the int
        /// constructor.
        /// </summary>
        public DoubleNumber(double value) : base(JsValueKind.Number)
        {
            this.NumericValue = value;
        }

        public DoubleNumber(int value) : base(JsValueFlags.Integer)
        {
            this.NumericValue = value;
        }

        /// <summary>
        /// Values above int.MaxValue are flagged Real even though they are whole; for example,
        /// 3000000000U is stored as Real.
        /// </summary>
        public DoubleNumber(uint value) : base((value <= 2147483647U) ? JsValueFlags.Integer : JsValueFlags.Real)
        {
            this.NumericValue = value;
        }

        /// <summary>
        /// Being unsigned, this needs only the upper bound check against int.MaxValue.
        /// </summary>
        public DoubleNumber(ulong value) : base((value <= 2147483647UL) ? JsValueFlags.Integer : JsValueFlags.Real)
        {
            this.NumericValue = value;
        }

        /// <summary>
        /// Integer only when the value fits in 32-bit signed range, so 2147483648L is flagged Real.
        /// </summary>
        public DoubleNumber(long value) : base((value <= 2147483647L && value >= -2147483648L) ? JsValueFlags.Integer : JsValueFlags.Real)
        {
            this.NumericValue = value;
        }

        public override object __nbad25f458777881a9093bb20()
        {
            return this.NumericValue;
        }

        internal override bool ToBoolean()
        {
            // For Integer-flagged values the stored double is truncated to int before testing, so
            // it is false only when that int is 0.
            if (this.dhby == JsValueFlags.Integer)
            {
                return (int)this.NumericValue != 0;
            }
            // NaN and both zeros give false. Negative zero is false because -0.0 != 0.0 is false.
            return this.NumericValue != 0.0 && !double.IsNaN(this.NumericValue);
        }

        /// <summary>
        /// A null value throws at GetType.
        /// </summary>
        internal static DoubleNumber Create(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Int64:
                    return DoubleNumber.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    return DoubleNumber.Create(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
                // Every other type code, including Double and Decimal, goes through
                // Convert.ToInt32, which rounds fractional values and throws OverflowException
                // outside int range.
                default:
                    return DoubleNumber.Create(Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }
        }

        public static DoubleNumber Create(decimal value)
        {
            // The decimal-to-double cast can lose digits beyond double precision before the double
            // overload runs.
            return DoubleNumber.Create((double)value);
        }

        public static DoubleNumber Create(double value)
        {
            // The bounds are exclusive because 9.223372036854776E+18 equals 2^63, which does not
            // fit in a long. Negative zero is routed away so its sign survives instead of
            // collapsing to cached 0.
            if (NameFormatter2.fnlh(value) && value > -9.223372036854776E+18 && value < 9.223372036854776E+18 && !NumericLiteral.IsNegativeZero(value))
            {
                long num = (long)value;
                // Create(long) has no -1 case and would allocate, so -1.0 is mapped to the shared
                // MinusOne here. For example, 5.0 becomes 5L and returns Cache[5].
                if (num != -1L)
                {
                    return DoubleNumber.Create(num);
                }
                return DoubleNumber.MinusOne;
            }
            else
            {
                return DoubleNumber.CreateSpecial(value);
            }
        }

        /// <summary>
        /// Kept out of line so the common integer path in Create stays small. Finite values get a
        /// fresh instance, while infinities and NaN fail both range comparisons and fall through to
        /// the shared singletons below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DoubleNumber CreateSpecial(double value)
        {
            if (value <= double.MaxValue && value >= double.MinValue)
            {
                return new DoubleNumber(value);
            }
            if (double.IsNegativeInfinity(value))
            {
                return DoubleNumber.NegativeInfinity;
            }
            if (double.IsPositiveInfinity(value))
            {
                return DoubleNumber.PositiveInfinity;
            }
            if (double.IsNaN(value))
            {
                return DoubleNumber.NaN;
            }
            return new DoubleNumber(value);
        }

        /// <summary>
        /// No range check is needed because 255 is below the cache length.
        /// </summary>
        public static DoubleNumber Create(byte value)
        {
            return DoubleNumber.Cache[(int)value];
        }

        internal static DoubleNumber Create(sbyte value)
        {
            DoubleNumber[] array = DoubleNumber.Cache;
            // Negative values become large when cast to uint, so one comparison rejects both
            // negatives and values of 10240 and above.
            if ((uint)value < (uint)array.Length)
            {
                return array[(int)value];
            }
            return new DoubleNumber((int)value);
        }

        /// <summary>
        /// The uint cast rejects negatives and large values in one comparison, as in the sbyte
        /// overload. Apart from -1, which returns the shared MinusOne, negatives get a new
        /// instance.
        /// </summary>
        public static DoubleNumber Create(int value)
        {
            DoubleNumber[] array = DoubleNumber.Cache;
            if ((uint)value < (uint)array.Length)
            {
                return array[value];
            }
            if (value == -1)
            {
                return DoubleNumber.MinusOne;
            }
            return new DoubleNumber(value);
        }

        internal static DoubleNumber Create(uint value)
        {
            DoubleNumber[] array = DoubleNumber.Cache;
            if (value < array.Length)
            {
                return array[(int)value];
            }
            return new DoubleNumber(value);
        }

        internal static DoubleNumber Create(ulong value)
        {
            if (value < (ulong)((long)DoubleNumber.Cache.Length))
            {
                return DoubleNumber.Cache[value];
            }
            return new DoubleNumber(value);
        }

        public static DoubleNumber Create(long value)
        {
            // Casting to ulong sends negatives far past the cache length, so a negative such as
            // -1L allocates a new instance here.
            if ((ulong)value < (ulong)((long)DoubleNumber.Cache.Length))
            {
                return DoubleNumber.Cache[value];
            }
            return new DoubleNumber(value);
        }

        /// <summary>
        /// Reuses an existing DoubleNumber as is. Any other value is converted with fnjz and passed
        /// to the double overload.
        /// </summary>
        public static DoubleNumber Create(Value2 value)
        {
            DoubleNumber number = value as DoubleNumber;
            if (number == null)
            {
                return DoubleNumber.Create(NameFormatter2.fnjz(value));
            }
            return number;
        }

        public override string ToString()
        {
            return NameFormatter2.fnla(this.NumericValue);
        }

        internal bool IsNaN()
        {
            return double.IsNaN(this.NumericValue);
        }

        /// <summary>
        /// True for either signed zero, because it combines the negative-zero test in IsWhole with
        /// the positive-zero test in IsFinite.
        /// </summary>
        internal bool IsSpecial()
        {
            return this.IsWhole() || this.IsFinite();
        }

        /// <summary>
        /// True only when the value is negative zero.
        /// </summary>
        internal bool IsWhole()
        {
            return NumericLiteral.IsNegativeZero(this.NumericValue);
        }

        /// <summary>
        /// True only when the value is positive zero.
        /// </summary>
        internal bool IsFinite()
        {
            return NumericLiteral.IsPositiveZero(this.NumericValue);
        }

        internal bool IsPositiveInfinity()
        {
            return double.IsPositiveInfinity(this.NumericValue);
        }

        internal bool IsNegativeInfinity()
        {
            return double.IsNegativeInfinity(this.NumericValue);
        }

        /// <summary>
        /// A DoubleNumber operand is compared through Equals. When gmnl accepts the operand, the
        /// comparison is a BigInteger one, and only when fnlh accepts this value. All other
        /// operands go to the base comparison.
        /// </summary>
        protected internal override bool __ncd6fff3eebe8147780a8a8b3(Value2 other)
        {
            DoubleNumber number = other as DoubleNumber;
            if (number != null)
            {
                return this.Equals(number);
            }
            if (BigIntegerHelper.gmnl(other))
            {
                return NameFormatter2.fnlh(this.NumericValue) && new BigInteger(this.NumericValue) == BigIntegerHelper.gmnz(other);
            }
            return base.__ncd6fff3eebe8147780a8a8b3(other);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DoubleNumber);
        }

        public override bool Equals(Value2 other)
        {
            return this.Equals(other as DoubleNumber);
        }

        public bool Equals(DoubleNumber other)
        {
            if (other == null)
            {
                return false;
            }
            // NaN is tested before reference equality, so a NaN instance, including the shared
            // NaN, never equals itself.
            if (double.IsNaN(this.NumericValue) || double.IsNaN(other.NumericValue))
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Uses ==, so 0.0 and -0.0 count as equal even though IsWhole and IsFinite tell them
            // apart.
            return this.NumericValue == other.NumericValue;
        }

        public override int GetHashCode()
        {
            return this.NumericValue.GetHashCode();
        }

        /// <summary>
        /// The raw bit pattern of -0.0, whose sign bit makes it differ from that of +0.0.
        /// </summary>
        internal static readonly long NegativeZeroBits;

        private static readonly DoubleNumber[] Cache;

        internal static readonly DoubleNumber NaN;

        internal static readonly DoubleNumber MinusOneDouble;

        internal static readonly DoubleNumber PositiveInfinity;

        internal static readonly DoubleNumber NegativeInfinity;

        /// <summary>
        /// Built from int, so it carries the Integer flag. Create returns it for -1 and -1.0.
        /// </summary>
        internal static readonly DoubleNumber MinusOne;

        internal static readonly DoubleNumber NegativeZero;

        /// <summary>
        /// Zero through Three are separate instances from Cache[0] to Cache[3]. They are equal by
        /// value but not by reference.
        /// </summary>
        internal static readonly DoubleNumber Zero;

        internal static readonly DoubleNumber One;

        internal static readonly DoubleNumber Two;

        internal static readonly DoubleNumber Three;

        internal static readonly DoubleNumber Pi;
    }

    /// <summary>
    /// Setting that keeps one numeric level, defaulting to 1, and turns italic on for any nonzero
    /// level.
    /// </summary>
    internal sealed class LevelSetting3 : ValueBase3
    {
        public LevelSetting3()
        {
        }

        [SpecialName]
        public override string GetTitle()
        {
            return StringTable5.Lookup(-845016649);
        }

        public int GetLevel()
        {
            return this.Level;
        }

        public void SetLevel(int level)
        {
            this.Level = level;
        }

        /// <summary>
        /// Reads only the character at index 2 as a single digit; for example, a three-character
        /// text ending in '3' gives Level 3. A non-digit there makes int.Parse throw
        /// FormatException. Shorter text leaves Level and the parsed flag unchanged, and the result
        /// is always 0.
        /// </summary>
        public override int ParseLevel(string text)
        {
            if (text.Length > 2)
            {
                this.Level = int.Parse(text[2].ToString());
                this.bmmr = true;
            }
            return 0;
        }

        public override void SaveState(RenderContext2 context)
        {
            // Because Level defaults to 1, italic is switched on even if ParseLevel never ran.
            context.__nb905b5d755922750d24dffae().SetItalic((this.Level != 0) ? true : false);
        }

        public override string ToString()
        {
            // Until ParseLevel has read a level, a fixed string is returned instead of title,
            // level and suffix.
            if (!this.bmmr)
            {
                return StringTable5.Lookup(-844203549);
            }
            return StringTable5.Lookup(-845016649) + this.Level.ToString() + StringTable5.Lookup(-844749501);
        }

        internal int Level = 1;
    }

    /// <summary>
    /// Indexed color table with slots 0 to 255. Each slot is either given up front or computed on
    /// first request from a Source procedure and then kept in colors.
    /// </summary>
    internal sealed class ColorPalette5 : ColorDescriptor
    {
        internal ColorPalette5(ColorSpace2 colorSpace, int highValue, Color[] colors) : base(colorSpace)
        {
            this.highValue = highValue;
            this.colors = new Color?[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                this.colors[i] = new Color?(colors[i]);
            }
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later resolutions write into it.
        /// CreateInstance relies on this to share cached colors.
        /// </summary>
        public ColorPalette5(ColorSpace2 colorSpace, int highValue, Color?[] colors) : base(colorSpace)
        {
            this.highValue = highValue;
            this.colors = colors;
        }

        /// <summary>
        /// Leaves colors null; ResolveColor allocates it the first time an index is asked for.
        /// </summary>
        internal ColorPalette5(ColorSpace2 colorSpace, int highValue, ValueList3 source, int bitDepth) : base(colorSpace, source, bitDepth)
        {
            this.highValue = highValue;
        }

        public Color GetColor(int index)
        {
            // Does not resolve anything. An unfilled slot throws InvalidOperationException from
            // Nullable.Value, and a null or shorter array throws as well.
            return this.colors[index].Value;
        }

        public float[] GetColorComponents(int index, EvalStack stack)
        {
            // Only 0 through 255 are accepted. A cached slot is returned directly, and anything
            // else goes through ResolveColor, which fills the slot.
            if (index >= 0 && index <= 255)
            {
                if (this.colors != null)
                {
                    if (index < this.colors.Length)
                    {
                        if (this.colors[index] != null)
                        {
                            return ColorConvert.ToNormalizedRgb(this.colors[index].Value);
                        }
                    }
                }
                return ColorConvert.ToNormalizedRgb(this.ResolveColor(index, stack));
            }
            throw new ArgumentException(StringTable5.Lookup(-845025882));
        }

        private Color ResolveColor(int index, EvalStack stack)
        {
            if (this.Source == null)
            {
                throw new Exception(StringTable5.Lookup(-845025720));
            }
            if (this.colors == null || this.colors.Length < 256)
            {
                // Allocated lazily, or grown from a shorter palette, with one slot per possible index.
                Array.Resize(ref this.colors, 256);
            }
            // The procedure is built once from Source. Each item is copied, through CreateLayout
            // when the item is a layout builder, and an EndMarker is appended after the last one.
            if (this.procedure == null)
            {
                this.procedure = new ValueList3(this.Source.Size() + 1, stack.IsBusy());
                this.procedure.Disable();
                for (int i = 0; i < this.Source.Size(); i++)
                {
                    DocumentItem item = this.Source.GetItem(i);
                    DocumentItem copy = null;
                    ILayoutBuilder2 builder = item as ILayoutBuilder2;
                    if (builder != null)
                    {
                        copy = builder.CreateLayout(false);
                    }
                    else
                    {
                        copy = item.Copy();
                    }
                    this.procedure.Set(i, copy);
                }
                this.procedure.Set(this.Source.Size(), new EndMarker());
            }
            // Created on first use with one input and BitDepth outputs. It is not carried over by
            // CreateInstance, so each copy builds its own.
            if (this.akrd == null)
            {
                this.akrd = new BlockSolver(1, this.BitDepth);
            }
            float[] array = new float[3];
            // The three-element array is read as red, green and blue after this block, whichever
            // branch runs. The stack is used only when cand returns false.
            if (!this.akrd.cand(new float[]
            {
                (float)index
            }, array))
            {
                stack.Push(new DoubleValue((double)index));
                stack.ExecuteOperation(this.procedure);
                float[] components = new float[this.BitDepth];
                // BitDepth values are read back, with the first read going to the final component,
                // matching the order in which the procedure leaves its results.
                for (int j = this.BitDepth - 1; j > -1; j--)
                {
                    float num = stack.PeekAsDoubleValue().__n45e1e132ab7d4f0057d922af();
                    components[j] = num;
                }
                array = ColorConvert.ConvertToRgb(components, this.GetColorSpace().ToString());
            }
            Color color = ColorConvert.FromRgbFloats(array[0], array[1], array[2]);
            // Caches the result so the next request for this index returns it without touching the
            // stack.
            this.colors[index] = new Color?(color);
            return color;
        }

        /// <summary>
        /// The copy shares the colors array and the built procedure. Once either copy calls
        /// Array.Resize, it gets its own array and the copies stop sharing.
        /// </summary>
        public override object CreateInstance()
        {
            return new ColorPalette5(this.ColorSpace, this.highValue, this.colors)
            {
                Source = this.Source,
                BitDepth = this.BitDepth,
                procedure = this.procedure
            };
        }

        private int highValue;

        private Color?[] colors;

        private ValueList3 procedure;
    }

    /// <summary>
    /// Record helper whose template, offset and size are static, so every instance sees the same
    /// values.
    /// </summary>
    [Serializable]
    internal class BinaryRecord6 : FontEmbedder
    {
        /// <summary>
        /// Total stream length chooses the width. A length of 1 or less reads one byte, and an
        /// empty stream throws EndOfStreamException. Anything longer reads a little-endian UInt16,
        /// so bytes 0x10 0x02 give 528.
        /// </summary>
        protected static int ReadRecordSize(TextSegment6 segment)
        {
            BinaryReader binaryReader = new BinaryReader(segment.__n7459589e0b68beeb1227b0ca());
            if (binaryReader.BaseStream.Length <= 1L)
            {
                return binaryReader.ReadByte();
            }
            return (int)binaryReader.ReadUInt16();
        }

        /// <summary>
        /// Fills metadata from the shared static Template, so it must be set before this runs.
        /// </summary>
        protected void ProcessRecord(ConfigSection section)
        {
            this.FillMetadata(section, BinaryRecord6.Template);
        }

        internal static NamedTargetGroup Template;

        internal static int BaseOffset;

        internal static int RecordSize;
    }

    /// <summary>
    /// Provider that exposes no tables and a single child node over one store, created in the
    /// constructor.
    /// </summary>
    internal sealed class NodeHost : IBlockProvider
    {
        public NodeHost()
        {
            this.store = new aya();
        }

        internal aya GetStore()
        {
            return this.store;
        }

        public QualifiedName2[] GetTables()
        {
            return new QualifiedName2[0];
        }

        /// <summary>
        /// Each call builds a new array, but every ChildNode wraps the same store instance.
        /// </summary>
        public ChildNode[] GetGlyphs()
        {
            return new ChildNode[]
            {
                new ChildNode(StringTable5.Lookup(-844730159), this.store)
            };
        }

        private aya store;
    }

    /// <summary>
    /// Takes plane 3 of a jzp image and writes it, compressed or raw, after a one-byte header,
    /// using settings read from dol.
    /// </summary>
    internal sealed class ImageEncoder4
    {
        public ImageEncoder4(dol options, jzp image)
        {
            this.options = options;
            this.image = image;
        }

        /// <summary>
        /// When disabled, no work is done and the outputs are 0 and null.
        /// </summary>
        public void Encode(bool enabled, out long length, out byte[] data)
        {
            if (!enabled)
            {
                length = 0L;
                data = null;
                return;
            }
            long num = 0L;
            int quality = this.options.bdbx;
            uwm mode;
            // bdbo values 0 and 1 pick their own mode, and any other value, negative ones
            // included, picks the third. The mode is later written as the filter field of the
            // header.
            switch (this.options.bdbo)
            {
                case 0:
                    mode = uwm.Compression;
                    break;
                case 1:
                    mode = uwm.ImageDescription;
                    break;
                default:
                    mode = uwm.Artist;
                    break;
            }
            this.EncodeAlpha((int)mode, quality, this.image, out data, out num);
            // The length is cut to its low 32 bits, read as unsigned, and widened back to long.
            length = (long)((ulong)((uint)num));
        }

        private void CompressPlane(byte[] plane, int filter, bool lossy, int quality, out byte[] data, out long length)
        {
            gnv output = new gnv();
            this.WritePlane(plane, filter, lossy, quality, output);
            length = output.btoj();
            data = output.btoh();
        }

        /// <summary>
        /// Copies rowLength bytes per row while the two offsets advance by separate strides, which
        /// drops row padding. For example, source stride 12 with row length 10 reads at 0, 12 and
        /// 24 and writes at 0, 10 and 20.
        /// </summary>
        private void CopyRows(IBinaryBuffer source, int sourceStride, byte[] target, int targetStride, int rowLength, int rowCount)
        {
            int sourceOffset = 0;
            int targetOffset = 0;
            while (rowCount-- > 0)
            {
                BufferArray.evqj(source, (long)sourceOffset, target, (long)targetOffset, (long)rowLength);
                sourceOffset += sourceStride;
                targetOffset += targetStride;
            }
        }

        /// <summary>
        /// Row and column counts come from the image, not from the arguments. Each byte is moved
        /// into the high half of a 16-bit slot, so 0xFF becomes 0xFF00.
        /// </summary>
        private void CopyRowsShifted(IBinaryBuffer source, int sourceStride, IIndexable target, int targetStride)
        {
            int sourceOffset = 0;
            int targetOffset = 0;
            for (int i = 0; i < this.image.clxo(); i++)
            {
                for (int j = 0; j < this.image.clxm(); j++)
                {
                    target[targetOffset + j] = source[sourceOffset + j] << 8;
                }
                sourceOffset += sourceStride;
                targetOffset += targetStride;
            }
        }

        /// <summary>
        /// bdbp outside 0 to 100 returns 0 and null before anything is copied. Any value below 100
        /// marks the plane lossy.
        /// </summary>
        private void EncodeAlpha(int mode, int quality, jzp source, out byte[] data, out long length)
        {
            long size = source.clxm() * source.clxo();
            bool lossy = this.options.bdbp < 100;
            length = 0L;
            data = null;
            if (this.options.bdbp < 0 || this.options.bdbp > 100)
            {
                return;
            }
            byte[] plane = new byte[size];
            // Copies plane 3 using its own row stride into a packed buffer of clxm() bytes per row
            // over clxo() rows.
            this.CopyRows(source.clxq()[3], source.clxs()[3], plane, source.clxm(), source.clxm(), source.clxo());
            this.CompressPlane(plane, mode, lossy, quality, out data, out length);
        }

        private void WritePlane(byte[] plane, int filter, bool lossy, int quality, gnv output)
        {
            if (this.options.bdbn)
            {
                int size = this.image.clxm() * this.image.clxo();
                using (BitWriter2 writer = new BitWriter2(size))
                {
                    this.CompressLossless(new ByteBuffer4(plane), quality, writer);
                    writer.FlushBytes();
                    int length = writer.GetLength();
                    // A result equal in size to the plane still counts as compressed.
                    bool compressed = length <= size;
                    // Header byte layout: bit 0 is the compression flag, the filter starts at bit
                    // 2, and 16 marks lossy. Compressed with filter 0 and lossy gives 0x11.
                    // When compression comes out larger than the plane, the flag is off and the
                    // plane itself is written.
                    byte header = (byte)(Convert.ToByte(compressed) | (filter << 2));
                    if (lossy)
                    {
                        header |= 16;
                    }
                    output.btof(new byte[]
                    {
                        header
                    });
                    if (compressed)
                    {
                        output.btof(writer.GetByteBuffer(), 0, length);
                    }
                    else
                    {
                        output.btof(plane);
                    }
                }
            }
            else
            {
                // In this branch bdbn is false, so bit 0 is always clear and the plane follows
                // uncompressed. For example, filter 1 with lossy gives 0x14.
                byte header = (byte)(Convert.ToByte(this.options.bdbn) | (filter << 2));
                if (lossy)
                {
                    header |= 16;
                }
                output.btof(new byte[]
                {
                    header
                });
                output.btof(plane);
            }
        }

        /// <summary>
        /// Loads the plane into a kgj bitmap sized from the image and encodes it with snm using
        /// fresh settings. Both are disposed when done.
        /// </summary>
        private void CompressLossless(IBinaryBuffer source, int quality, BitWriter2 writer)
        {
            using (kgj bitmap = new kgj())
            {
                bitmap.cnke(this.image.clxm(), this.image.clxo());
                this.CopyRowsShifted(source, bitmap.cnjo(), bitmap.cnjm(), bitmap.cnjo());
                dol settings = new dol(0);
                settings.bdbw = true;
                settings.bdbx = quality;
                // Scales with quality, so quality 5 sets 40.
                settings.bdce = 8f * (float)quality;
                using (snm encoder = new snm(null, settings))
                {
                    encoder.ewxz(bitmap, writer);
                }
            }
        }

        private readonly jzp image;

        private dol options;
    }

    /// <summary>
    /// Packs bits into a byte array from the most significant bit down. To write a 1, call Shift
    /// and then EncodeBit; to write a 0, call only EncodeBit.
    /// </summary>
    internal sealed class BitEncoder
    {
        public BitEncoder(byte[] buffer)
        {
            this.buffer = buffer;
            this.Reset();
        }

        public void Shift()
        {
            // Adds the current mask, which sets that bit only if it is still clear. Calling it
            // twice for the same bit carries into the next one.
            this.current += (byte)this.mask;
        }

        /// <summary>
        /// Moves to the next lower bit. After the lowest bit, the byte is stored and the position
        /// advances, so a full byte lands after the eighth call. For example, bits 1, 0, 1 leave
        /// current at 160 and mask at 16.
        /// </summary>
        public void EncodeBit()
        {
            if (!this.IsLastBit())
            {
                this.mask >>= 1;
                return;
            }
            this.WriteCurrent();
            int position = this.GetPosition();
            this.SetPosition(position + 1);
        }

        /// <summary>
        /// Writes a partial byte only if at least one bit was consumed and the position is inside
        /// the buffer. Bits below the mask stay zero, and neither mask nor current is reset.
        /// </summary>
        public void Flush()
        {
            if (this.mask != 128 && this.position < this.buffer.Length)
            {
                this.WriteCurrent();
            }
        }

        private void Reset()
        {
            this.mask = 128;
            this.current = 0;
        }

        private void WriteCurrent()
        {
            this.buffer[this.GetPosition()] = (byte)this.current;
        }

        internal int GetPosition()
        {
            return this.position;
        }

        /// <summary>
        /// Commits any pending bits at the old position before starting a fresh byte at the new
        /// one.
        /// </summary>
        internal void SetPosition(int position)
        {
            this.Flush();
            this.Reset();
            this.position = position;
        }

        private bool IsLastBit()
        {
            return this.mask == 1;
        }

        private int mask;

        private int position;

        private int current;

        private byte[] buffer;
    }

    [Serializable]
    internal sealed class ParameterTypeBinder : RuleSetProvider
    {
        public ParameterTypeBinder()
        {
            if (this.initialized)
            {
                return;
            }
            this.InitializeParameterTypes();
            this.initialized = true;
        }

        public override string GetName()
        {
            return StringTable5.Lookup(-844949986);
        }

        private void InitializeParameterTypes()
        {
            this.coxn = new Type[]
            {
                typeof(DocumentItem)
            };
        }

        /// <summary>
        /// Pops one key and looks it up in the session state. If it is missing, only false is
        /// pushed; otherwise the section is pushed and then true, so the flag ends on top. It
        /// always returns true.
        /// </summary>
        public override bool ThrowNotSupported(EvalStack stack)
        {
            DocumentItem key = stack.PopItem();
            ConfigSection section = stack.GetSessionState().GetEntry(key);
            if (section == null)
            {
                stack.Push(false);
            }
            else
            {
                stack.Push(section);
                stack.Push(true);
            }
            return true;
        }

        private bool initialized;
    }

    [Serializable]
    internal sealed class RangeBinder : FontEmbedder
    {
        public RangeBinder()
        {
            if (this.initialized)
            {
                return;
            }
            this.InitializeParameterTypes();
            this.initialized = true;
        }

        private void InitializeParameterTypes()
        {
            // The expected arguments in push order: two integers, then a ConfigSection.
            this.coxn = new Type[]
            {
                typeof(IntegerValue),
                typeof(IntegerValue),
                typeof(ConfigSection)
            };
        }

        public override string GetName()
        {
            return StringTable5.Lookup(-844233685);
        }

        /// <summary>
        /// Reads the arguments in reverse push order: the binding, then last, then first. When last
        /// is below first, an error is reported and the loop below runs zero times. Otherwise every
        /// integer key from first to last inclusive is removed from the named node; for example, 3
        /// and 5 remove 3, 4 and 5. A missing node removes nothing.
        /// </summary>
        public override bool ThrowUnsupported(EvalStack stack)
        {
            ConfigSection binding = stack.PeekAsBinding();
            int last = stack.PeekAsIntValue().AsInt32();
            int first = stack.PeekAsIntValue().AsInt32();
            if (last < first)
            {
                DocumentItem.ReportError(stack, new DisplayNameProvider());
            }
            ConfigSection section = binding.GetNode(StringTable5.Lookup(-845036422));
            if (section != null)
            {
                for (int i = first; i < last + 1; i++)
                {
                    IntegerValue value = new IntegerValue(i);
                    section.RemoveEntry(value);
                }
            }
            return true;
        }

        private bool initialized;
    }

    /// <summary>
    /// Shared, thread-safe line logger. Writes are skipped while the output is null.
    /// </summary>
    internal sealed class TraceLog
    {
        /// <summary>
        /// Reads without the lock, so it may return a writer that a concurrent SetOutput is
        /// replacing.
        /// </summary>
        public static TextWriter GetOutput()
        {
            return TraceLog.output;
        }

        /// <summary>
        /// Passing null turns logging off for every later Write.
        /// </summary>
        public static void SetOutput(TextWriter writer)
        {
            lock (TraceLog.syncRoot)
            {
                TraceLog.output = writer;
            }
        }

        public static void Write(string message, object source)
        {
            TraceLog.Write(message, source, Thread.CurrentThread.ManagedThreadId);
        }

        public static void Write(string message, object source, int threadId)
        {
            // A quick check without the lock. The check is repeated under the lock because
            // SetOutput can clear the writer in between.
            if (TraceLog.output == null)
            {
                return;
            }
            while (true)
            {
                try
                {
                    lock (TraceLog.syncRoot)
                    {
                        if (TraceLog.output == null)
                        {
                            return;
                        }
                        // Each line combines the source's type name, the thread id and the
                        // message, and is flushed at once. A null source throws
                        // NullReferenceException.
                        TraceLog.output.WriteLine(string.Format(StringTable5.Lookup(-844418803), source.GetType().Name, threadId, message));
                        TraceLog.output.Flush();
                    }
                    // Leaves the retry loop only after a successful write or the null return
                    // inside the lock. If the thread is interrupted while waiting for the lock,
                    // the exception is swallowed and the write is tried again.
                    break;
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }

        private static TextWriter output;

        /// <summary>
        /// The single lock that orders all writes and output changes.
        /// </summary>
        private static object syncRoot = new object();
    }
}
