/*
 * Converts property values between generic metadata arrays and XMP arrays, choosing by the XMP
 * value type the property descriptor reports. Reading exposes integers as long arrays, reals and
 * rationals as double arrays and text as string arrays. Writing back accepts the matching array
 * kind and rebuilds an XmpArray of the descriptor's array type.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;
using System;
using System.Linq;

internal sealed class XmpValueInterpreter : ValueInterpreter
{
    public override MetadataPropertyType InterpretedValueType
    {
        get
        {
            if (GetDescriptor().GetValueType() == typeof(XmpInteger))
                return MetadataPropertyType.LongArray;
            else if (GetDescriptor().GetValueType() == typeof(XmpReal) || GetDescriptor().GetValueType() == typeof(XmpRational))
                return MetadataPropertyType.DoubleArray;
            else if (GetDescriptor().GetValueType() == typeof(XmpText))
                return MetadataPropertyType.StringArray;
            else
                return MetadataPropertyType.Empty;
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if the descriptor is of any other type.
    /// </summary>
    private PropertyDescriptorFactory GetDescriptor() { return (PropertyDescriptorFactory)GetPropertyDescriptor(); }

    internal override PropertyValue UninterpretValue(PropertyValue v)
    {
        // Integer properties accept both integer and long arrays, although reading reports only
        // longs.
        if (GetDescriptor().GetValueType() == typeof(XmpInteger) && v.Type == MetadataPropertyType.IntegerArray)
            return XmpArray.From(v.ToArray<int>(), GetDescriptor().GetArrayType());
        else if (GetDescriptor().GetValueType() == typeof(XmpInteger) && v.Type == MetadataPropertyType.LongArray)
            return XmpArray.FromLongs(v.ToArray<long>(), GetDescriptor().GetArrayType());
        else if (GetDescriptor().GetValueType() == typeof(XmpReal) && v.Type == MetadataPropertyType.DoubleArray)
            return XmpArray.From(v.ToArray<double>(), GetDescriptor().GetArrayType());
        else if (GetDescriptor().GetValueType() == typeof(XmpText) && v.Type == MetadataPropertyType.StringArray)
            return XmpArray.From(v.ToArray<string>(), GetDescriptor().GetArrayType());
        else if (GetDescriptor().GetValueType() == typeof(XmpRational) && v.Type == MetadataPropertyType.DoubleArray)
        {
            // Each double is turned into a numerator and denominator with NumberMath.ToFraction to
            // rebuild the rational elements.
            var doubleValues = v.ToArray<double>();
            var rationalValues = new XmpRational[doubleValues.Length];

            for (int i = 0; i < doubleValues.Length; i++)
            {
                NumberMath.Fraction fracture = NumberMath.ToFraction(doubleValues[i]);
                rationalValues[i] = new XmpRational(fracture.GetNumerator(), fracture.GetDenominator());
            }

            var xmpArray = GetDescriptor().GetArrayType();
            var xmpRational = rationalValues;

            return new XmpArray(xmpArray, xmpRational);
        }
        // Any other pairing of value type and input array type yields null rather than an
        // exception.
        return null;
    }
}
