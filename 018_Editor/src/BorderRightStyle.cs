using System;
using System.IO;

    /// <summary>
    /// Represents the computed value of the 'border-right-style' property.
    /// </summary>
    /// <remarks>
    /// This is border right style
    /// </remarks>
    internal struct BorderRightStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderRightStyle>
    {
        public const string Name = "border-right-style";

        /// <summary>
        /// 0 to 9 are keyword indexes from BorderStyle2, and 10, 11 and 12 are the global keywords.
        /// Any other value makes GetText throw.
        /// </summary>
        private readonly byte index;

        #region Constructors

        /// <summary>
        /// Initializes a new instance from a valid value.
        /// </summary>
        private BorderRightStyle(byte value)
        {
            index = value;
        }

        #endregion

        #region Reserved (declared) values

        /// <summary>
        /// Default comes from the None keyword. IsDefault tests for index 0, which matches only if
        /// None has index 0.
        /// </summary>
        public static readonly BorderRightStyle Default = FromKeyword(BorderStyle2.None);
        public static readonly BorderRightStyle Inherit = new BorderRightStyle(10);
        public static readonly BorderRightStyle Initial = new BorderRightStyle(11);
        public static readonly BorderRightStyle Unset = new BorderRightStyle(12);

        #endregion

        #region IOptionalValue

        public string GetPropertyName()
        {
            return StringResolver.Resolve(-1069137823);
        }

        /// <summary>
        /// This type reports itself as not serializable, but Serialize still produces text.
        /// </summary>
        public bool IsSerializable()
        {
            return false;
        }

        public ValueKind Category()
        {
            return default(ValueKind);
        }

        public bool IsDefault
        {
            get { return index == default(byte); }
        }

        #endregion

        #region Computed value tests

        public bool IsNamedKeyword()
        {
            return index >= 10 && index <= 12;
        }

        public bool IsKeywordValue()
        {
            // A byte is never negative, so the lower bound check always holds.
            return index >= 0 && index < 10;
        }

        /// <summary>
        /// This throws for the global keywords, which have no BorderStyle2 equivalent.
        /// </summary>
        public BorderStyle2 ToEnumValue()
        {
            if (IsKeywordValue())
                return BorderStyle2.FromIndex(index);
            else
                throw new InvalidOperationException(StringResolver.Resolve(-1069121443));
        }

        #endregion

        #region Declared value members

        public string GetText()
        {
            if (index >= 0 && index < 10)
                return BorderStyle2.FromIndex(index).GetKeyword();
            if (index == 10)
                return StringResolver.Resolve(-1069031508);
            if (index == 11)
                return StringResolver.Resolve(-1069031580);
            if (index == 12)
                return StringResolver.Resolve(-1069031620);
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), index));
        }

        public string Serialize(ISerializationOptions options)
        {
            return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137823), GetText(), options);
        }

        public void SerializeTo(ISerializationOptions options, TextWriter writer)
        {
            MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137823), GetText(), options, writer);
        }

        #endregion

        #region Equality members

        public bool Equals(BorderRightStyle other)
        {
            return index == other.index;
        }

        bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
        {
            // This call resolves to Equals(object). It returns true only when the other value is a
            // boxed BorderRightStyle with the same index.
            return this.Equals(other);
        }

        /// <summary>Returns a value indicating whether this instance is equal to a specified value.</summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns><see langword="true"/> if <paramref name="obj"/> is a instance of <see cref="BorderRightStyle"/> and equals the value of this instance; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            return (obj is BorderRightStyle && Equals((BorderRightStyle)obj));
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A computed hash code.</returns>
        public override int GetHashCode()
        {
            return index.GetHashCode();
        }

        /// <summary>Determines whether two specified instances are equal.</summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns><see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, <see langword="false"/>.</returns>
        public static bool operator ==(BorderRightStyle left, BorderRightStyle right)
        {
            return left.index == right.index;
        }

        /// <summary>Determines whether two specified instances are not equal.</summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns><see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> are not equal; otherwise, <see langword="false"/>.</returns>
        public static bool operator !=(BorderRightStyle left, BorderRightStyle right)
        {
            return left.index != right.index;
        }

        #endregion

        #region Value from keyword

        public static BorderRightStyle FromKeyword(BorderStyle2 value)
        {
            return new BorderRightStyle(value.GetIndex());
        }

        #endregion
    }
