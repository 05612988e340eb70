using GalnoRas.Editor.HtmlCss.Css.DataTypes;

namespace GalnoRas.Editor.HtmlCss.Resources.Images
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    

    /// <summary>
    /// Image width and height, each 1 to 65535 when built through the constructor; only
    /// default(Dimensions) and Empty hold zeros.
    /// </summary>
    [DebuggerDisplay("W:{Width}×H:{Height}")]
    public struct Dimensions : IEquatable<Dimensions>, ICloneable
    {
        private readonly UInt16 _width;
        private readonly UInt16 _height;

        private static readonly Dimensions _emptyDimensions;

        // Although this might _seem_ useless, static constructor is here to ensure that _emptyDimensions will be initialized before use.
        static Dimensions() { }

        public Dimensions(UInt16 width, UInt16 height)
        {
            if (width < 1) throw new ArgumentOutOfRangeException("width", "Width must be greater than \x20zero!");
            if (height < 1) throw new ArgumentOutOfRangeException("height", "Height must be greater than \x20zero!");

            this._width = width;
            this._height = height;
        }

        public UInt16 Width { get { return this._width; } }
        public UInt16 Height { get { return this._height; } }

        /// <summary>
        /// Gets a <see cref="Boolean">bool</see> value indicating whether dimensions instance is square,
        /// e.g. <code>IsSquare == (Width == Height)</code>.
        /// </summary>
        public bool IsSquare { get { return this._width == this._height; } }

        /// <summary>
        /// Gets actual area of dimensions instance: <code>Area = Width × Height</code>.
        /// </summary>
        public UInt32 Area { get { return (uint)this._width * (uint)this._height; } }

        /// <summary>
        /// Gets a <see cref="Boolean">bool</see> value indicating whether dimensions instance is empty,
        /// e.g. <code>IsEmpty == ((Width == 0) || (Height == 0))</code>.
        /// </summary>
        public bool IsEmpty { get { return this._width == 0 || this._height == 0; } }

        public Ratio AspectRatio
        {
            get
            {
                // Only Empty or default values reach here; they give Ratio.Single instead of
                // dividing by zero.
                if (this.IsEmpty) return Ratio.Single;

                return Ratio.Create(this._width, this._height);
            }
        }


        public Dimensions ProportionallyResizeForNewWidth(ushort targetWidth)
        {
            // Example: 200×100 resized to width 50 has scale 0.25 and gives 50×25. Empty
            // dimensions divide by zero, and a result that rounds to 0 makes the constructor
            // throw.
            double scale = (double)targetWidth / (double)this._width;
            double targetHeight = this._height * scale;

            // Convert.ToUInt16 rounds to even and throws OverflowException above 65535, so 100×1
            // at width 150 gives 150×2 but 2×1 resized to width 1 gives height 0 and throws.
            return new Dimensions(targetWidth, Convert.ToUInt16(targetHeight));
        }

        public Dimensions ProportionallyResizeForNewHeight(ushort targetHeight)
        {
            // Example: 200×100 resized to height 50 gives 100×50; the same rounding and overflow
            // rules as the width version apply.
            double scale = (double)targetHeight / (double)this._height;
            double targetWidth = this._width * scale;

            return new Dimensions(Convert.ToUInt16(targetWidth), targetHeight);
        }


        #region IEquatable<Dimensions> implementation

        /// <summary>
        /// Checks equality of the current object and another instance.
        /// </summary>
        /// <param name="other">The instance to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(Dimensions other)
        {
            return this._width == other._width && this._height == other._height;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((Dimensions)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Multiplying by 397 before XOR makes W×H and H×W hash differently, e.g. 2×3 and 3×2.
            unchecked { return (this._width.GetHashCode() * 397) ^ this._height.GetHashCode(); }
        }

        /// <summary>
        /// Implements equality operator.
        /// </summary>
        /// <param name="first">First instance to determine equality of.</param>
        /// <param name="second">Second instance to determine equality of.</param>
        /// <returns>
        /// <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(Dimensions first, Dimensions second)
        {
            return first.Equals(second);
        }

        /// <summary>
        /// Implements inequality operator.
        /// </summary>
        /// <param name="first">First instance to determine inequality of.</param>
        /// <param name="second">Second instance to determine inequality of.</param>
        /// <returns>
        /// <c>true</c> if the specified objects are not equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(Dimensions first, Dimensions second)
        {
            return !first.Equals(second);
        }

        #endregion

        public override string ToString()
        {
            // Each number is printed after a literal "$" sign, e.g. "$200×$100".
            return String.Format("${0}×${1}", this._width, this._height);
        }

        public Dimensions Clone()
        {
            // A struct copy keeps Empty and default values valid, since the constructor rejects zero sides.
            return this;
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Gets default empty dimensions object.
        /// </summary>
        public static Dimensions Empty { get { return _emptyDimensions; } }

        /// <summary>
        /// Converts instance of <see cref="Size">System.Drawing.Size</see> struct to
        /// instance of local <see cref="Dimensions">Dimensions</see> struct.
        /// </summary>
        /// <param name="size">The instance of <see cref="Size">System.Drawing.Size</see> struct to convert.</param>
        /// <returns>
        /// The instance of resulting <see cref="Dimensions">Dimensions</see> struct.
        /// </returns>
        public static Dimensions FromSize(Size size)
        {
            // Size.IsEmpty is true only when both sides are zero; a size like 0×5 or a negative
            // side goes to the constructor or the cast.
            if (size.IsEmpty) return Dimensions.Empty;

            // The casts wrap silently: a width of 70000 becomes 4464 and -1 becomes 65535; a
            // resulting zero side throws.
            return new Dimensions((ushort)size.Width, (ushort)size.Height);
        }
    }
}
