namespace GalnoRas.Metadata.Xmp
{
    using System;
    using Types;

    /// <summary>
    /// Represents a base XMP value.
    /// </summary>
    /// <version>1.0.0.0</version>
    public abstract class XmpValueBase
    {
        #region Methods

        /// <summary>
        /// Gets the value of current instance.
        /// </summary>
        /// <returns>The value of current instance.</returns>
        /// <version>1.0.0.0</version>
        internal object GetValue()
        {
            // Known basic types are unwrapped to their CLR value, and an XmpArray to its string
            // array. Any other instance is returned as itself, which callers rely on to detect
            // complex types.
            var forReturn = this;
            if (forReturn is XmpTypeBase)
            {
                if (forReturn is Types.Basic.XmpText)
                {
                    return ((Types.Basic.XmpText)forReturn).Value;
                }
                if (forReturn is Types.Basic.XmpInteger)
                {
                    return ((Types.Basic.XmpInteger)forReturn).Value;
                }
                if (forReturn is Types.Basic.XmpDate)
                {
                    return ((Types.Basic.XmpDate)forReturn).Value;
                }
                if (forReturn is Types.Basic.XmpBoolean)
                {
                    return ((Types.Basic.XmpBoolean)forReturn).Value;
                }
                if (forReturn is Types.Derived.XmpGuid)
                {
                    return ((Types.Derived.XmpGuid)forReturn).Value;
                }
            }
            // This check sits outside the XmpTypeBase branch, so arrays unwrap whether or not they
            // derive from it.
            if (forReturn is XmpArray)
            {
                return ((XmpArray)forReturn).Values;
            }
            return forReturn;
        }

        /// <summary>
        /// Returns string value of current instance.
        /// </summary>
        /// <returns>The string value of current instance. If current instance is empty, return value is null.</returns>
        /// <version>1.0.0.0</version>
        public override string ToString()
        {
            var value = GetValue();
            // A complex type comes back as the instance itself from GetValue, so its XMP
            // representation is used instead of a plain ToString.
            if (value is Types.Complex.XmpComplexType)
            {
                var antipa = (Types.Complex.XmpComplexType)value;
                return antipa.GetXmpRepresentation();
            }
            return value != null ? value.ToString() : null;
        }

        /// <summary>
        /// Converts this instance to array of strings if current instance is <see cref="XmpArray" />.
        /// </summary>
        /// <returns>An array of strings, or null if current instance is not <see cref="XmpArray" />.</returns>
        /// <version>1.0.0.0</version>
        public string[] ToStringArray()
        {
            return (this is XmpArray) ? ((XmpArray)this).Values : null;
        }

        /// <summary>
        /// Converts this instance to <see cref="Nullable{Int32}" /> if possible.
        /// </summary>
        /// <returns>An <see cref="Int32" /> value, or null if current value is not integer.</returns>
        /// <version>1.0.0.0</version>
        public int? ToInt()
        {
            // These conversions test the instance's own class with "is", so subclasses also
            // convert. Any other type gives null rather than throwing.
            return (this is Types.Basic.XmpInteger) ? (int?)((Types.Basic.XmpInteger)this).Value : null;
        }

        /// <summary>
        /// Converts this instance to nullable boolean if possible.
        /// </summary>
        /// <returns>A boolean value, or null if current value is not boolean.</returns>
        /// <version>1.0.0.0</version>
        public bool? ToBool()
        {
            return (this is Types.Basic.XmpBoolean) ? (bool?)((Types.Basic.XmpBoolean)this).Value : null;
        }

        /// <summary>
        /// Converts this instance to <see cref="Nullable{DateTime}" />.
        /// </summary>
        /// <returns>An System.DateTime value, or null if current value is not XMP data.</returns>
        /// <version>1.0.0.0</version>
        public DateTime? ToDateTime()
        {
            return (this is Types.Basic.XmpDate) ? (DateTime?)((Types.Basic.XmpDate)this).Value : null;
        }

        /// <summary>
        /// Converts this instance to <see cref="Nullable{GUID}" />.
        /// </summary>
        /// <returns>A System.Guid value, or null if current value is not XMP data.</returns>
        /// <version>1.0.0.0</version>
        public Guid? ToGuid()
        {
            return (this is Types.Derived.XmpGuid) ? (Guid?)((Types.Derived.XmpGuid)this).Value : null;
        }

        #endregion
    }
}
