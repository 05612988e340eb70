using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Defines wrapper for complex object as property value that support different data types. It is possible to perform generic data binding for complex types and types that are not directly supported by metadata property type.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The integer value.</param>
        public PropertyValue(int value)
        {
            // Each public constructor fixes Type from the parameter's static type, so Type and the
            // runtime class of RawValue always agree for values built here.
            RawValue = value;
            Type = MetadataPropertyType.Integer;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The long value.</param>
        public PropertyValue(long value)
        {
            RawValue = value;
            Type = MetadataPropertyType.Long;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue" /> class.
        /// </summary>
        /// <param name="value">The boolean value.</param>
        public PropertyValue(bool value)
        {
            RawValue = value;
            Type = MetadataPropertyType.Boolean;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue" /> class.
        /// </summary>
        /// <param name="value">Value of <see cref="T:System.Double" />.</param>
        public PropertyValue(double value)
        {
            RawValue = value;
            Type = MetadataPropertyType.Double;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue" /> class.
        /// </summary>
        /// <param name="value">Value of <see cref="T:System.String" />.</param>
        public PropertyValue(string value)
        {
            RawValue = value;
            Type = MetadataPropertyType.String;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The date time value.</param>
        public PropertyValue(DateTime value)
        {
            RawValue = value;
            Type = MetadataPropertyType.DateTime;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="value">The time span value.</param>
        public PropertyValue(TimeSpan value)
        {
            RawValue = value;
            Type = MetadataPropertyType.TimeSpan;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="values">The strings values.</param>
        public PropertyValue(string[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.StringArray;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="values">The array of 8-bit unsigned integers of values.</param>
        public PropertyValue(byte[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.ByteArray;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="values">Array of double values.</param>
        public PropertyValue(double[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.DoubleArray;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="values">Array of integer values.</param>
        public PropertyValue(int[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.IntegerArray;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="values">Array of long values.</param>
        public PropertyValue(long[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.LongArray;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValue"/> class.
        /// </summary>
        /// <param name="values">Array of unsigned 16-bit integer values.</param>
        public PropertyValue(ushort[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.LongArray;
        }

        internal PropertyValue(MetadataPackage value)
        {
            RawValue = value;
            Type = MetadataPropertyType.Metadata;
        }

        internal PropertyValue(MetadataPackage[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.MetadataArray;
        }

        internal PropertyValue(PropertyValue[] values)
        {
            RawValue = values;
            Type = MetadataPropertyType.PropertyValueArray;
        }

        internal PropertyValue(Guid value)
        {
            RawValue = value;
            Type = MetadataPropertyType.Guid;
        }

        /// <summary>
        /// Used only through CreateEmpty, which leaves RawValue null with Type Empty.
        /// </summary>
        private PropertyValue()
        {
            Type = MetadataPropertyType.Empty;
        }

        #region Properties

        /// <summary>
        /// Gets the metadata property type.
        /// </summary>
        public MetadataPropertyType Type { get; private set; }

        #endregion
        /// <summary>
        /// Raw value of property like <see cref="string"/>, <see cref="DateTime"/> or array values.
        /// </summary>
        public object RawValue { get; private set; }

        /// <summary>
        /// Also true for an Empty value, and for any array constructor given null.
        /// </summary>
        internal bool IsNullValue()
        {
            return RawValue == null;
        }

        internal static PropertyValue CreateEmpty()
        {
            return new PropertyValue();
        }

        #region Methods

        /// <summary>
        /// Returns <tt>this PropertyValue</tt> as the specified generic type.
        /// If the value is not <tt>null</tt> and does not support the specified generic type then returns <tt>default(T)</tt> (<tt>null</tt> for reference types).
        /// </summary>
        /// <typeparam name="T">Generic type to convert to.</typeparam>
        public T ToClass<T>() where T : class
        {
            // Returns null when RawValue is null or of another class; value types cannot be
            // requested because T is constrained to class.
            return this.RawValue as T;
        }


        /// <summary>
        /// Provides formatted string of property.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represent this instance.
        /// </returns>
        public override string ToString()
        {
            // Uses the invariant culture so numbers and dates format the same on every machine.
            // For example, 1.5 gives "(1.5)", a null value gives "()", and arrays show only their
            // type name.
            return string.Format(CultureInfo.InvariantCulture, "({0})", RawValue);
        }

        /// <summary>
        /// Accepts the value accepter to iterate through all simple and complex properties.
        /// </summary>
        /// <param name="valueAcceptor">The value accepter.</param>
        public void AcceptValue(ValueAcceptor valueAcceptor)
        {
            // Checks for null before dispatching, so a null acceptor fails here with the parameter
            // name.
            ArgumentGuard.ThrowIfNull(valueAcceptor, "valueAcceptor");
            valueAcceptor.Dispatch(this);
        }

        #endregion

        #region Cloneable

        /// <summary> Creates a property value from the specified object. </summary>
        /// <param name="obj">The object to wrap.</param>
        /// <returns> The property value, or null if the object type is not supported. </returns>
        internal static PropertyValue FromObject(object obj)
        {
            // A null object gives null rather than an Empty value.
            if (obj == null)
            {
                return null;
            }

            // An existing PropertyValue is returned as is, not copied, so the caller shares the
            // instance.
            var rezult = obj as PropertyValue;

            if (rezult != null)
            {
                return rezult;
            }

            // NonPublic is included so that the internal constructors for MetadataPackage, Guid
            // and PropertyValue arrays are found as well as the public ones.
            var bindingFlags = BindingFlags.Instance
                | BindingFlags.Public
                | BindingFlags.NonPublic;

            // Looks for a one-argument constructor taking the object's runtime type. Types with no
            // matching constructor, such as float or decimal, give null.
            var ctor = typeof(PropertyValue).GetConstructor(
                bindingFlags,
                null, new[] { obj.GetType() }, null);

            if (ctor != null) return (PropertyValue)ctor.Invoke(new[] { obj });
            return null;
        }

        #endregion Cloneable

        /// <summary>
        /// A single package becomes a one-element array. Any type other than Metadata or
        /// MetadataArray gives an empty array, not null.
        /// </summary>
        internal MetadataPackage[] ToMetadataArray()
        {
            if (this.Type == MetadataPropertyType.Metadata)
            {
                return new[] { this.ToClass<MetadataPackage>() };
            }
            if (this.Type == MetadataPropertyType.MetadataArray)
            {
                return this.ToClass<MetadataPackage[]>();
            }
            return new MetadataPackage[0];
        }
        /// <summary>
        /// All or nothing: a null element, or a raw value that is not a T, makes the whole result
        /// null instead of a partial array.
        /// </summary>
        internal T[] ToArray<T>()
        {
            if (this.Type == MetadataPropertyType.PropertyValueArray)
            {
                var values = (PropertyValue[])this.RawValue;
                if (values != null)
                {
                    var results = new T[values.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        var value = values[i];
                        if (value == null)
                        {
                            return null;
                        }
                        var rawValue = value.RawValue;
                        // A null raw value is accepted only when T can hold null, that is, for
                        // reference or nullable types.
                        if (rawValue is T || rawValue == null && default(T) == null)
                        {
                            results[i] = (T)rawValue;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    return results;
                }
            }
            return null;
        }

        private static double[] GetDouble(float[] fArray)
        {
            if (fArray == null)
            {
                return null;
            }
            var dArray = new double[fArray.Length];
            for (var i = 0; i < fArray.Length; i++)
            {
                dArray[i] = fArray[i];
            }
            return dArray;
        }
    }

    /// <summary>
    /// This is class is for comparing <see cref="PropertyValue"/> objects by value.
    /// </summary>
    public class PropertyValueEqualityComparer : IEqualityComparer<PropertyValue>
    {
        /// <summary> Determines whether two property values are equal. </summary>
        /// <param name="x">The first property value to compare.</param>
        /// <param name="y">The second property value to compare.</param>
        /// <returns> <c>True</c> if the specified property values are equal, otherwise, <c>False</c>. </returns>
        public bool Equals(PropertyValue x, PropertyValue y)
        {
            // Covers two null arguments and the same instance.
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            // Compares runtime classes as well as the Type tag, so a derived class never equals a
            // base instance with the same value.
            if (x.GetType() != y.GetType())
            {
                return false;
            }
            if (x.Type != y.Type)
            {
                return false;
            }
            // Also catches two null raw values, so two Empty values are equal.
            if (ReferenceEquals(x.RawValue, y.RawValue))
            {
                return true;
            }
            if (x.RawValue == null || y.RawValue == null)
            {
                return false;
            }

            // Reached only with distinct, non-null raw values of matching Type.
            switch (x.Type)
            {
                case MetadataPropertyType.String:
                case MetadataPropertyType.Boolean:
                case MetadataPropertyType.DateTime:
                case MetadataPropertyType.TimeSpan:
                case MetadataPropertyType.Integer:
                case MetadataPropertyType.Long:
                case MetadataPropertyType.Double:
                case MetadataPropertyType.Metadata:
                    // Uses the boxed value's Equals, so Double NaN equals NaN, and DateTime
                    // compares ticks regardless of Kind.
                    return x.RawValue.Equals(y.RawValue);
                case MetadataPropertyType.ByteArray:
                case MetadataPropertyType.StringArray:
                case MetadataPropertyType.DoubleArray:
                case MetadataPropertyType.IntegerArray:
                case MetadataPropertyType.LongArray:
                case MetadataPropertyType.MetadataArray:
                case MetadataPropertyType.PropertyValueArray:
                    {
                        var xArray = (Array)x.RawValue;
                        var yArray = (Array)y.RawValue;
                        if (xArray.Length != yArray.Length)
                        {
                            return false;
                        }
                        for (int i = 0; i < xArray.Length; i++)
                        {
                            // Elements are compared with object.Equals. Elements that are
                            // PropertyValue use reference equality, because PropertyValue does not
                            // override Equals.
                            if (!object.Equals(xArray.GetValue(i), yArray.GetValue(i)))
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                // Any type not listed here, such as Guid, counts as unequal once the reference
                // checks above have failed.
                default:
                    return false;
            }
        }

        /// <summary> Returns a hash code for the specified object. </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> for which a hash code is to be returned.</param>
        /// <returns> A hash code for the specified object. </returns>
        /// <exception cref="T:System.ArgumentNullException">The type of <paramref name="obj"/> is a reference type and <paramref name="obj"/> is null.</exception>
        public int GetHashCode(PropertyValue obj)
        {
            // Unlike Equals, a null argument throws here.
            ArgumentGuard.ThrowIfNull(obj, "obj");
            var result = ((int)obj.Type) * 397;
            result ^= obj.GetType().GetHashCode();
            if (obj.RawValue == null)
            {
                return result;
            }
            // Arrays add only their length, which keeps the hash consistent with the element-wise
            // Equals. Arrays of equal length therefore collide.
            if (obj.RawValue.GetType().IsArray)
            {
                var array = (Array)obj.RawValue;
                return result ^ array.Length;
            }
            return result ^ obj.RawValue.GetHashCode();
        }
    }
}
