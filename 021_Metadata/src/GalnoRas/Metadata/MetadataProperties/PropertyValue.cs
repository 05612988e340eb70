using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.MetadataProperties
{
    /// <summary>
    /// Value holder for metadata properties. Stores value along with its type.
    /// </summary>
    public sealed class PropertyValue : IEquatable<PropertyValue>
    {
        /// <summary>
        /// Each constructor pairs the value with its type tag. The To* accessors check the stored
        /// value's runtime type and return null on a mismatch instead of converting.
        /// </summary>
        private readonly MetadataPropertyType _type;
        private readonly object _value;


        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public PropertyValue(int value)
        {
            _value = value;
            _type = MetadataPropertyType.Integer;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public PropertyValue(bool value)
        {
            _value = value;
            _type = MetadataPropertyType.Boolean;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public PropertyValue(double value)
        {
            _value = value;
            _type = MetadataPropertyType.Double;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public PropertyValue(string value)
        {
            _value = value;
            _type = MetadataPropertyType.String;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public PropertyValue(DateTime value)
        {
            _value = value;
            _type = MetadataPropertyType.DateTime;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public PropertyValue(TimeSpan value)
        {
            _value = value;
            _type = MetadataPropertyType.TimeSpan;
        }

        /// <summary>
        /// Gets the property type.
        /// </summary>
        /// <value>The type of the property.</value>
        public MetadataPropertyType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Converts value to <see cref="Int32"/>.
        /// </summary>
        /// <returns></returns>
        public int? ToInt()
        {
            // No conversion is done. A Double value of 3.0 yields null here, not 3.
            return _value is int ? (int?)_value : null;
        }

        /// <summary>
        /// Converts value to <see cref="Boolean"/>.
        /// </summary>
        /// <returns></returns>
        public bool? ToBool()
        {
            return _value is bool ? (bool?)_value : null;
        }

        /// <summary>
        /// Converts value to <see cref="Double"/>.
        /// </summary>
        /// <returns></returns>
        public double? ToDouble()
        {
            return _value is double ? (double?)_value : null;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns null only when a null string was stored. Non-string values use their own
            // ToString, so dates and doubles are formatted with the current culture.
            return _value != null ? _value.ToString() : null;
        }

        /// <summary>
        /// Converts value to <see cref="DateTime"/>.
        /// </summary>
        /// <returns></returns>
        public DateTime? ToDateTime()
        {
            return _value is DateTime ? (DateTime?)_value : null;
        }

        /// <summary>
        /// Converts value to <see cref="TimeSpan"/>.
        /// </summary>
        /// <returns></returns>
        public TimeSpan? ToTimeSpan()
        {
            return _value is TimeSpan ? (TimeSpan?)_value : null;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <param name="ignoreCase">If set to false case has a great affect on comparison.</param>
        /// <returns> 
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(PropertyValue other, bool ignoreCase)
        {
            if (other == null)
            {
                return false;
            }

            if (GetType() != other.GetType())
            {
                return false;
            }

            // Values with different type tags are never equal, so Integer 1 and Double 1.0 compare
            // unequal.
            if (_type != other._type)
            {
                return false;
            }

            switch (_type)
            {
                case MetadataPropertyType.Integer:
                    return ToInt() == other.ToInt();
                case MetadataPropertyType.Boolean:
                    return ToBool() == other.ToBool();
                case MetadataPropertyType.Double:
                    // Compared with ==, so two NaN values compare unequal.
                    return ToDouble() == other.ToDouble();
                case MetadataPropertyType.DateTime:
                    var d1 = ToDateTime();
                    var d2 = other.ToDateTime();
                    // Two missing dates count as equal, and a missing date never equals a present
                    // one.
                    if (d1 == null && d2 == null)
                    {
                        return true;
                    }

                    if (d1 == null || d2 == null)
                    {
                        return false;
                    }

                    return d1.Value.Equals(d2.Value);
                case MetadataPropertyType.TimeSpan:
                    var s1 = ToTimeSpan();
                    var s2 = other.ToTimeSpan();
                    // Same rule as for dates: both absent is equal, one absent is unequal,
                    // otherwise the spans are compared.
                    return s1.HasValue == s2.HasValue && (!s1.HasValue || s1.Value == s2.Value);
                case MetadataPropertyType.String:
                    // Two null strings compare equal. The ignoreCase flag only affects String
                    // values.
                    return string.Equals(this.ToString(), other.ToString(), ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                default:
                    // Any other type tag compares unequal.
                    return false;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// StringComparison is <c ref="StringComparison.OrdinalIgnoreCase"/>
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns> 
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(PropertyValue other)
        {
            // Both this overload and Equals(object) compare strings case-insensitively, so "Abc"
            // equals "ABC".
            return Equals(other, true);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// true if <paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyValue);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // A null value hashes as 0, so a PropertyValue holding a null string can still be
            // hashed.
            if (_type == MetadataPropertyType.String)
            {
                return ((int)_type * 397) ^ (_value != null ? StringComparer.OrdinalIgnoreCase.GetHashCode((string)_value) : 0);
            }

            return ((int)_type * 397) ^ (_value != null ? _value.GetHashCode() : 0);
        }

        /// <summary>
        /// Wraps a raw object in a PropertyValue. Returns null for null input and for any type not
        /// listed below, such as long or decimal.
        /// </summary>
        internal static PropertyValue Parse(object obj)
        {
            PropertyValue retVal = null;

            if (obj == null)
            {
                return null;
            }

            if (obj is PropertyValue)
            {
                // An existing PropertyValue is returned as the same instance.
                return obj as PropertyValue;
            }

            if (obj is string)
            {
                retVal = new PropertyValue((string) obj);
            }
            else if (obj is DateTime)
            {
                retVal = new PropertyValue((DateTime) obj);
            }
            else if (obj is TimeSpan)
            {
                // A TimeSpan becomes a DateTime offset from DateTime.MinValue, so the result's
                // type is DateTime. For example, 1.5 hours gives 0001-01-01 01:30. A negative span
                // throws, because it would fall before MinValue.
                var dt = DateTime.MinValue;
                var dt2 = dt.Add((TimeSpan) obj);
                retVal = new PropertyValue(dt2);
            }
            else if (obj is int)
            {
                retVal = new PropertyValue((int) obj);
            }
            else if (obj is bool)
            {
                retVal = new PropertyValue((bool) obj);
            }
            else if (obj is double)
            {
                retVal = new PropertyValue((double) obj);
            }
            else if (obj is float)
            {
                // A float is widened to double and keeps its binary error. For example, 0.1f
                // becomes about 0.10000000149.
                double d = Convert.ToDouble(obj);
                retVal = new PropertyValue(d);
            }

            return retVal;
        }
    }
}
