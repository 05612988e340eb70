/*
 * Stores a drawing line's style as one packed 32-bit integer plus an integer weight, and exposes
 * each part as an enum-typed public property. Every setter maps its enum to a small code, clears
 * that field's bits in styleBits, ORs the new code in, and then calls MarkSet so IsSet can later
 * report which properties were assigned. Getters mask or shift the same bits and map the code
 * back, falling back to the zero-code value for any code they don't list. Weight is converted
 * through cvg.acdi to and from rawWeight, and the dsh object is created only on the first
 * GetFormat call.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
namespace Aspose.Cells.Drawing
{
    public class LineStyle
    {
        /// <summary>
        /// Packed fields from low to high bits: compound type 0-3, dash 4-7, cap 8-11, join 12-15,
        /// begin arrow type 16-19, begin width 20-21, begin length 22-23, end arrow type 24-27, end
        /// width 28-29, end length 30-31; GetFillMode and SetFillMode use bits 0-1.
        /// </summary>
        private int styleBits;
        /// <summary>
        /// Created lazily by GetFormat and never touched by CopyFrom.
        /// </summary>
        internal dsh format;
        /// <summary>
        /// Integer form of Weight; GetRawWeight and SetRawWeight use it as is, and conversion
        /// happens only in the Weight property.
        /// </summary>
        private int rawWeight;
        /// <summary>
        /// One bit per dio value, set by MarkSet and read by IsSet; nothing here clears a single
        /// bit, though CopyFrom replaces the whole value.
        /// </summary>
        internal int setFlags;
        /// <summary>
        /// All fields start at zero, so a new style reads as Single, Solid, Flat, Miter, no
        /// arrowheads of medium size, fill None, and IsSet is false for every property.
        /// </summary>
        internal LineStyle()
        {
        }
        public MsoLineStyle CompoundType
        {
            get
            {
                // Only the low four bits are read; codes 5 to 15 fall to the default Single. For
                // example, styleBits 544 (DashDot 32 plus Round cap 512) gives 544 & 15 = 0, so
                // Single.
                switch (this.styleBits & 15)
                {
                    case 0:
                        return MsoLineStyle.Single;
                    case 1:
                        return MsoLineStyle.ThickBetweenThin;
                    case 2:
                        return MsoLineStyle.ThinThick;
                    case 3:
                        return MsoLineStyle.ThickThin;
                    case 4:
                        return MsoLineStyle.ThinThin;
                    default:
                        return MsoLineStyle.Single;
                }
            }
            set
            {
                // An enum value not listed below leaves bits at 0, which resets the field to
                // Single, and MarkSet still records the property as set.
                int bits = 0;
                MsoLineStyle style = value;
                switch (style)
                {
                    case MsoLineStyle.Single:
                        bits = 0;
                        break;
                    case MsoLineStyle.ThickBetweenThin:
                        bits = 1;
                        break;
                    case MsoLineStyle.ThinThick:
                        bits = 2;
                        break;
                    case MsoLineStyle.ThickThin:
                        bits = 3;
                        break;
                    case MsoLineStyle.ThinThin:
                        bits = 4;
                        break;
                }
                // -16 is ~15; the four compound bits must be cleared before the OR, or an old code
                // would merge with the new one, e.g. 3 | 4 would leave 7.
                this.styleBits &= -16;
                this.styleBits |= bits;
                this.MarkSet(dio.CompoundType);
            }
        }
        public MsoLineDashStyle DashType
        {
            get
            {
                // Dash codes stay in place in bits 4-7, so they are compared as multiples of 16;
                // 128 and above in that nibble fall to Solid.
                int bits = this.styleBits & 240;
                switch (bits)
                {
                    case 0:
                        return MsoLineDashStyle.Solid;
                    case 16:
                        return MsoLineDashStyle.Dash;
                    case 32:
                        return MsoLineDashStyle.DashDot;
                    case 48:
                        return MsoLineDashStyle.DashDotDot;
                    case 64:
                        return MsoLineDashStyle.DashLongDash;
                    case 80:
                        return MsoLineDashStyle.DashLongDashDot;
                    case 96:
                        return MsoLineDashStyle.RoundDot;
                    case 112:
                        return MsoLineDashStyle.SquareDot;
                    default:
                        return MsoLineDashStyle.Solid;
                }
            }
            set
            {
                int bits = 0;
                MsoLineDashStyle style = value;
                switch (style)
                {
                    case MsoLineDashStyle.Solid:
                        bits = 0;
                        break;
                    case MsoLineDashStyle.Dash:
                        bits = 16;
                        break;
                    case MsoLineDashStyle.DashDot:
                        bits = 32;
                        break;
                    case MsoLineDashStyle.DashDotDot:
                        bits = 48;
                        break;
                    case MsoLineDashStyle.DashLongDash:
                        bits = 64;
                        break;
                    case MsoLineDashStyle.DashLongDashDot:
                        bits = 80;
                        break;
                    case MsoLineDashStyle.RoundDot:
                        bits = 96;
                        break;
                    case MsoLineDashStyle.SquareDot:
                        bits = 112;
                        break;
                }
                // -241 is ~240, clearing only bits 4-7 so every other packed field survives the
                // update.
                this.styleBits &= -241;
                this.styleBits |= bits;
                this.MarkSet(dio.DashType);
            }
        }
        public LineCapType CapType
        {
            get
            {
                // Cap codes 0-3 sit in bits 8-11 and are matched as multiples of 256; 1024 and up
                // in that nibble read as Flat.
                switch (this.styleBits & 3840)
                {
                    case 0:
                        return LineCapType.Flat;
                    case 256:
                        return LineCapType.None;
                    case 512:
                        return LineCapType.Round;
                    case 768:
                        return LineCapType.Square;
                    default:
                        return LineCapType.Flat;
                }
            }
            set
            {
                int bits = 0;
                LineCapType style = value;
                switch (style)
                {
                    case LineCapType.Flat:
                        bits = 0;
                        break;
                    case LineCapType.None:
                        bits = 256;
                        break;
                    case LineCapType.Round:
                        bits = 512;
                        break;
                    case LineCapType.Square:
                        bits = 768;
                        break;
                }
                // -3841 is ~3840, clearing bits 8-11 before the cap code is ORed in.
                this.styleBits &= -3841;
                this.styleBits |= bits;
                this.MarkSet(dio.CapType);
            }
        }
        public LineJoinType JoinType
        {
            get
            {
                // Join codes in bits 12-15 are 0, 1, 2 and 4, not 0 to 3: 16384 is 4 << 12, so
                // 12288 (code 3) reads as Miter like any other unlisted code.
                switch (this.styleBits & 61440)
                {
                    case 0:
                        return LineJoinType.Miter;
                    case 4096:
                        return LineJoinType.None;
                    case 8192:
                        return LineJoinType.Bevel;
                    case 16384:
                        return LineJoinType.Round;
                    default:
                        return LineJoinType.Miter;
                }
            }
            set
            {
                int bits = 0;
                LineJoinType style = value;
                switch (style)
                {
                    case LineJoinType.Miter:
                        bits = 0;
                        break;
                    case LineJoinType.None:
                        bits = 4096;
                        break;
                    case LineJoinType.Bevel:
                        bits = 8192;
                        break;
                    case LineJoinType.Round:
                        bits = 16384;
                        break;
                }
                // -61441 is ~61440, clearing bits 12-15 only.
                this.styleBits &= -61441;
                this.styleBits |= bits;
                this.MarkSet(dio.JoinType);
            }
        }
        public MsoArrowheadStyle BeginArrowType
        {
            get
            {
                // The shift moves bits 16-19 down to a 0-15 code before masking; 6 and above read
                // as None.
                switch (this.styleBits >> 16 & 15)
                {
                    case 0:
                        return MsoArrowheadStyle.None;
                    case 1:
                        return MsoArrowheadStyle.Arrow;
                    case 2:
                        return MsoArrowheadStyle.ArrowDiamond;
                    case 3:
                        return MsoArrowheadStyle.ArrowOpen;
                    case 4:
                        return MsoArrowheadStyle.ArrowOval;
                    case 5:
                        return MsoArrowheadStyle.ArrowStealth;
                    default:
                        return MsoArrowheadStyle.None;
                }
            }
            set
            {
                int bits = 0;
                MsoArrowheadStyle style = value;
                switch (style)
                {
                    case MsoArrowheadStyle.None:
                        bits = 0;
                        break;
                    case MsoArrowheadStyle.Arrow:
                        bits = 1;
                        break;
                    case MsoArrowheadStyle.ArrowDiamond:
                        bits = 2;
                        break;
                    case MsoArrowheadStyle.ArrowOpen:
                        bits = 3;
                        break;
                    case MsoArrowheadStyle.ArrowOval:
                        bits = 4;
                        break;
                    case MsoArrowheadStyle.ArrowStealth:
                        bits = 5;
                        break;
                }
                // -983041 is ~0xF0000, clearing bits 16-19; the code is then shifted up, e.g.
                // ArrowOval's 4 becomes 4 << 16 = 262144.
                this.styleBits &= -983041;
                this.styleBits |= bits << 16;
                this.MarkSet(dio.BeginArrowType);
            }
        }
        public MsoArrowheadWidth BeginArrowWidth
        {
            get
            {
                // Width uses only bits 20-21; no setter here writes code 3, which reads as Medium.
                switch (this.styleBits >> 20 & 3)
                {
                    case 0:
                        return MsoArrowheadWidth.Medium;
                    case 1:
                        return MsoArrowheadWidth.Narrow;
                    case 2:
                        return MsoArrowheadWidth.Wide;
                    default:
                        return MsoArrowheadWidth.Medium;
                }
            }
            set
            {
                int bits = 0;
                MsoArrowheadWidth style = value;
                switch (style)
                {
                    case MsoArrowheadWidth.Medium:
                        bits = 0;
                        break;
                    case MsoArrowheadWidth.Narrow:
                        bits = 1;
                        break;
                    case MsoArrowheadWidth.Wide:
                        bits = 2;
                        break;
                }
                // -3145729 is ~0x300000, clearing bits 20-21 before the width code is shifted in.
                this.styleBits &= -3145729;
                this.styleBits |= bits << 20;
                this.MarkSet(dio.BeginArrowWidth);
            }
        }
        public MsoArrowheadLength BeginArrowLength
        {
            get
            {
                // Bits 22-23; Short is code 1 and Long code 2, so Medium, code 0, is what an
                // untouched style reports.
                switch (this.styleBits >> 22 & 3)
                {
                    case 0:
                        return MsoArrowheadLength.Medium;
                    case 1:
                        return MsoArrowheadLength.Short;
                    case 2:
                        return MsoArrowheadLength.Long;
                    default:
                        return MsoArrowheadLength.Medium;
                }
            }
            set
            {
                int bits = 0;
                MsoArrowheadLength style = value;
                switch (style)
                {
                    case MsoArrowheadLength.Medium:
                        bits = 0;
                        break;
                    case MsoArrowheadLength.Short:
                        bits = 1;
                        break;
                    case MsoArrowheadLength.Long:
                        bits = 2;
                        break;
                }
                // -12582913 is ~0xC00000, clearing bits 22-23.
                this.styleBits &= -12582913;
                this.styleBits |= bits << 22;
                this.MarkSet(dio.BeginArrowLength);
            }
        }
        public MsoArrowheadStyle EndArrowType
        {
            get
            {
                // Same code table as BeginArrowType, read from bits 24-27.
                switch (this.styleBits >> 24 & 15)
                {
                    case 0:
                        return MsoArrowheadStyle.None;
                    case 1:
                        return MsoArrowheadStyle.Arrow;
                    case 2:
                        return MsoArrowheadStyle.ArrowDiamond;
                    case 3:
                        return MsoArrowheadStyle.ArrowOpen;
                    case 4:
                        return MsoArrowheadStyle.ArrowOval;
                    case 5:
                        return MsoArrowheadStyle.ArrowStealth;
                    default:
                        return MsoArrowheadStyle.None;
                }
            }
            set
            {
                int bits = 0;
                MsoArrowheadStyle style = value;
                switch (style)
                {
                    case MsoArrowheadStyle.None:
                        bits = 0;
                        break;
                    case MsoArrowheadStyle.Arrow:
                        bits = 1;
                        break;
                    case MsoArrowheadStyle.ArrowDiamond:
                        bits = 2;
                        break;
                    case MsoArrowheadStyle.ArrowOpen:
                        bits = 3;
                        break;
                    case MsoArrowheadStyle.ArrowOval:
                        bits = 4;
                        break;
                    case MsoArrowheadStyle.ArrowStealth:
                        bits = 5;
                        break;
                }
                // -251658241 is ~0xF000000, clearing bits 24-27 before the end arrow code is
                // shifted in.
                this.styleBits &= -251658241;
                this.styleBits |= bits << 24;
                this.MarkSet(dio.EndArrowType);
            }
        }
        public MsoArrowheadWidth EndArrowWidth
        {
            get
            {
                // Same table as BeginArrowWidth, read from bits 28-29.
                switch (this.styleBits >> 28 & 3)
                {
                    case 0:
                        return MsoArrowheadWidth.Medium;
                    case 1:
                        return MsoArrowheadWidth.Narrow;
                    case 2:
                        return MsoArrowheadWidth.Wide;
                    default:
                        return MsoArrowheadWidth.Medium;
                }
            }
            set
            {
                int bits = 0;
                MsoArrowheadWidth style = value;
                switch (style)
                {
                    case MsoArrowheadWidth.Medium:
                        bits = 0;
                        break;
                    case MsoArrowheadWidth.Narrow:
                        bits = 1;
                        break;
                    case MsoArrowheadWidth.Wide:
                        bits = 2;
                        break;
                }
                // -805306369 is ~0x30000000, clearing bits 28-29.
                this.styleBits &= -805306369;
                this.styleBits |= bits << 28;
                this.MarkSet(dio.EndArrowWidth);
            }
        }
        public MsoArrowheadLength EndArrowLength
        {
            get
            {
                // Bit 31 is the int sign bit, so styleBits can be negative and >> copies the sign;
                // the & 3 drops the copies. Long is stored as 2 << 30 = -2147483648, which shifts
                // to -2, and -2 & 3 = 2 gives Long.
                switch (this.styleBits >> 30 & 3)
                {
                    case 0:
                        return MsoArrowheadLength.Medium;
                    case 1:
                        return MsoArrowheadLength.Short;
                    case 2:
                        return MsoArrowheadLength.Long;
                    default:
                        return MsoArrowheadLength.Medium;
                }
            }
            set
            {
                int bits = 0;
                MsoArrowheadLength style = value;
                switch (style)
                {
                    case MsoArrowheadLength.Medium:
                        bits = 0;
                        break;
                    case MsoArrowheadLength.Short:
                        bits = 1;
                        break;
                    case MsoArrowheadLength.Long:
                        bits = 2;
                        break;
                }
                // 1073741823 is 0x3FFFFFFF, a positive mask that clears bits 30-31; shifting 2
                // into bit 31 just below is allowed because C# shifts never raise overflow, even
                // in a checked context.
                this.styleBits &= 1073741823;
                this.styleBits |= bits << 30;
                this.MarkSet(dio.EndArrowLength);
            }
        }
        internal bky GetFillMode()
        {
            // Only bits 0-1 are read: code 1 means Solid, and 0, 2 or 3 all mean None.
            int bits = this.styleBits & 3;
            bky result;
            if (bits != 1)
            {
                result = bky.None;
            }
            else
            {
                result = bky.Solid;
            }
            return result;
        }
        internal void SetFillMode(bky mode)
        {
            // Any mode other than Solid, None included, stores code 0.
            int bits = 0;
            bky current = mode;
            if (current == bky.Solid)
            {
                bits = 1;
            }
            // -4 is ~3, clearing bits 0-1 only before the fill code is ORed in.
            this.styleBits &= -4;
            this.styleBits |= bits;
            this.MarkSet(dio.FillMode);
        }
        public double Weight
        {
            get
            {
                // Reads through GetRawWeight, so a weight stored with SetRawWeight appears here
                // after conversion by cvg.acdi.
                return cvg.acdi(this.GetRawWeight());
            }
            set
            {
                // Using SetRawWeight instead of assigning the field also marks dio.Weight as set.
                this.SetRawWeight(cvg.acdi(value));
            }
        }
        internal dsh GetFormat()
        {
            // The first call creates the dsh and later calls return that same instance, so all
            // callers share one object.
            if (this.format == null)
            {
                this.format = new dsh();
            }
            return this.format;
        }
        internal void CopyFrom(LineStyle source)
        {
            // Only the three value fields are copied and format keeps this instance's own object
            // or null; setFlags is replaced, not merged, so IsSet afterwards matches the source.
            this.rawWeight = source.rawWeight;
            this.styleBits = source.styleBits;
            this.setFlags = source.setFlags;
        }
        internal int GetRawWeight()
        {
            return this.rawWeight;
        }
        internal void SetRawWeight(int weight)
        {
            // Stores the value with no range check and records dio.Weight as set.
            this.rawWeight = weight;
            this.MarkSet(dio.Weight);
        }
        internal void MarkSet(dio property)
        {
            // Each dio value selects its own bit. C# masks an int shift count to its low five
            // bits, so flags stay distinct only for values 0 to 31; 32 would reuse bit 0.
            this.setFlags |= 1 << (int)property;
        }
        internal bool IsSet(dio property)
        {
            bool result;
            // Moves the chosen bit down to position 0 and tests it. Because setFlags is only ORed
            // into, a property still counts as set after being assigned its default value.
            if ((this.setFlags >> (int)property & 1) != 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
