using System;
using System.IO;

    /// <summary>
    /// Represents the computed value of the 'pointer-events' property.
    /// </summary>
    internal struct PointerEvents : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<PointerEvents>
    {
        public const string Name = "pointer-events";

        /// <summary>
        /// 0 to 9 are keywords, where 2 to 9 are the SVG-only ones, and 10 to 12 are the global
        /// keywords. The order must match the cases in GetText and TryFromKeyword.
        /// </summary>
        private readonly byte index;

        #region Constructors

        /// <summary>
        /// Initializes a new instance from a valid value.
        /// </summary>
        private PointerEvents(byte value)
        {
            index = value;
        }

        #endregion

        #region Reserved (declared) values

        public static readonly PointerEvents Auto = new PointerEvents(0);
        public static readonly PointerEvents None = new PointerEvents(1);
        public static readonly PointerEvents VisiblePainted = new PointerEvents(2);
        public static readonly PointerEvents VisibleFill = new PointerEvents(3);
        public static readonly PointerEvents VisibleStroke = new PointerEvents(4);
        public static readonly PointerEvents Visible = new PointerEvents(5);
        public static readonly PointerEvents Painted = new PointerEvents(6);
        public static readonly PointerEvents Fill = new PointerEvents(7);
        public static readonly PointerEvents Stroke = new PointerEvents(8);
        public static readonly PointerEvents All = new PointerEvents(9);

        public static readonly PointerEvents Inherit = new PointerEvents(10);
        public static readonly PointerEvents Initial = new PointerEvents(11);
        public static readonly PointerEvents Unset = new PointerEvents(12);

        #endregion

        #region IOptionalValue

        public string GetPropertyName()
        {
            return StringResolver.Resolve(-1069136864);
        }

        public bool IsSerializable()
        {
            return true;
        }

        public ValueKind Category()
        {
            return default(ValueKind);
        }

        public bool IsDefault
        {
            // A default-constructed instance has index 0, which equals Auto.
            get { return index == default(byte); }
        }

        #endregion

        #region Computed value tests

        /// <summary>
        /// The property has global keyword value.
        /// </summary>
        public bool IsNamedKeyword()
        {
            return index >= 10 && index <= 12;
        }

        public bool IsSvgKeyword()
        {
            return index >= 2 && index <= 9;
        }

        #endregion

        #region Declared value members

        public string GetText()
        {
            // Each index maps to its keyword text. Indexes above 12 cannot come from the shown
            // fields, and they throw.
            switch (index)
            {
                case 0: return StringResolver.Resolve(-1069072309);
                case 1: return StringResolver.Resolve(-1069024623);
                case 2: return StringResolver.Resolve(-1069110681);
                case 3: return StringResolver.Resolve(-1069110774);
                case 4: return StringResolver.Resolve(-1069110760);
                case 5: return StringResolver.Resolve(-1069105167);
                case 6: return StringResolver.Resolve(-1069110740);
                case 7: return StringResolver.Resolve(-1069110722);
                case 8: return StringResolver.Resolve(-1069109813);
                case 9: return StringResolver.Resolve(-1069109818);
                case 10: return StringResolver.Resolve(-1069031508);
                case 11: return StringResolver.Resolve(-1069031580);
                case 12: return StringResolver.Resolve(-1069031620);
                default: throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), index));
            }
        }

        public string Serialize(ISerializationOptions options)
        {
            return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136864), GetText(), options);
        }

        public void SerializeTo(ISerializationOptions options, TextWriter writer)
        {
            MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136864), GetText(), options, writer);
        }

        #endregion

        #region Equality members

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another value of the same type.
        /// </summary>
        /// <param name="other">A value to compare to this instance.</param>
        /// <returns><see langword="true" /> if this instance is equal to the <paramref name="other"/> value; otherwise, <see langword="false" />.</returns>
        public bool Equals(PointerEvents other)
        {
            return index == other.index;
        }

        bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
        {
            // This resolves to Equals(object), so only a boxed PointerEvents with the same index
            // is equal.
            return this.Equals(other);
        }

        /// <summary>Returns a value indicating whether this instance is equal to a specified value.</summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns><see langword="true"/> if <paramref name="obj"/> is a instance of <see cref="PointerEvents"/> and equals the value of this instance; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            if (ValueValidator2.IsNull(obj))
                return false;

            return (obj is PointerEvents && Equals((PointerEvents)obj));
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
        public static bool operator ==(PointerEvents left, PointerEvents right)
        {
            return left.Equals(right);
        }

        /// <summary>Determines whether two specified instances are not equal.</summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns><see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> are not equal; otherwise, <see langword="false"/>.</returns>
        public static bool operator !=(PointerEvents left, PointerEvents right)
        {
            return !left.Equals(right);
        }

        #endregion


        #region Declared value from keyword (extra methods)

        /// <summary>
        /// Matching is case-insensitive. The global keywords are not recognised here, so null means
        /// either a global keyword or unknown text.
        /// </summary>
        public static PointerEvents? TryFromKeyword(string value)
        {

            if (StringResolver.Resolve(-1069072309).Equals(value, StringComparison.OrdinalIgnoreCase))
                return Auto;
            if (StringResolver.Resolve(-1069024623).Equals(value, StringComparison.OrdinalIgnoreCase))
                return None;
            if (StringResolver.Resolve(-1069110681).Equals(value, StringComparison.OrdinalIgnoreCase))
                return VisiblePainted;
            if (StringResolver.Resolve(-1069110774).Equals(value, StringComparison.OrdinalIgnoreCase))
                return VisibleFill;
            if (StringResolver.Resolve(-1069110760).Equals(value, StringComparison.OrdinalIgnoreCase))
                return VisibleStroke;
            if (StringResolver.Resolve(-1069105167).Equals(value, StringComparison.OrdinalIgnoreCase))
                return Visible;
            if (StringResolver.Resolve(-1069110740).Equals(value, StringComparison.OrdinalIgnoreCase))
                return Painted;
            if (StringResolver.Resolve(-1069110722).Equals(value, StringComparison.OrdinalIgnoreCase))
                return Fill;
            if (StringResolver.Resolve(-1069109813).Equals(value, StringComparison.OrdinalIgnoreCase))
                return Stroke;
            if (StringResolver.Resolve(-1069109818).Equals(value, StringComparison.OrdinalIgnoreCase))
                return All;

            return null;
        }

        #endregion
    }
