/*
 * Describes one XMP property and converts a generic PropertyValue into the matching XMP value. The
 * three static factories fix the XMP type. CreateValue derives the metadata property type from
 * that XMP type, while CreateArray and CreateLangAlt mark the property as a value array and record
 * the array kind and element type. ToMetadataProperty then branches on the stored XMP type to
 * build an array, a language alternative or a simple value. It returns null when the input is
 * null, a null value, or cannot be converted. The private constructor means descriptors exist only
 * through these factories.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;
using GalnoRas.Metadata.Tagging;
using System;
using System.Linq;

sealed class PropertyDescriptorFactory : PropertyDescriptor
{
   /// <summary>
   /// Element type of array values; only CreateArray and CreateLangAlt set it, so it stays null for
   /// simple properties.
   /// </summary>
   private Type valueType;

   private XmpArrayType arrayType;

   /// <summary>
   /// XMP class of this property's values; ToMetadataProperty uses it to pick the conversion
   /// branch.
   /// </summary>
   private Type xmpType;

   /// <summary>
   /// Only the XMP type is stored here; the factories set the array kind and element type
   /// afterwards.
   /// </summary>
   private PropertyDescriptorFactory(string name, Type type, MetadataPropertyType propertyType,
         PropertyAccessLevels accessLevels, ValueInterpreter interpreter, params PropertyTag[] tags)
         : base(name, propertyType, accessLevels, interpreter, tags) => this.SetXmpType(type);

   internal Type GetValueType() => valueType;

   void SetValueType(Type value) => this.valueType = value;

   internal XmpArrayType GetArrayType() => arrayType;

   void SetArrayType(XmpArrayType value) => this.arrayType = value;

   Type GetXmpType() => xmpType;

   void SetXmpType(Type value) => this.xmpType = value;

   internal static PropertyDescriptorFactory CreateValue(string name, Type type, PropertyAccessLevels accessLevels, PropertyTag[] tags)
   {
      // No interpreter is attached, and GetPropertyType throws for an unsupported XMP type, so a
      // bad type fails at creation rather than at conversion.
      PropertyDescriptorFactory descriptor = new PropertyDescriptorFactory(name, type, GetPropertyType(type), accessLevels, null, tags);
      return descriptor;
   }

   internal static PropertyDescriptorFactory CreateArray(string name, Type elementType, XmpArrayType arrayType, PropertyAccessLevels accessLevels,
         PropertyTag[] tags)
   {
      // The property type is always PropertyValueArray whatever the element type; the
      // XmpValueInterpreter given here is what CreateArrayValue tries first.
      PropertyDescriptorFactory descriptor = new PropertyDescriptorFactory(name, typeof(XmpArray),
            MetadataPropertyType.PropertyValueArray, accessLevels,
            new XmpValueInterpreter(), tags);
      descriptor.SetArrayType(arrayType);
      descriptor.SetValueType(elementType);
      return descriptor;
   }

   internal static PropertyDescriptorFactory CreateLangAlt(string name, PropertyAccessLevels accessLevels,
         PropertyTag[] tags)
   {
      // A language alternative is an Alternative array of XmpText, with no interpreter.
      PropertyDescriptorFactory descriptor = new PropertyDescriptorFactory(name, typeof(XmpLangAlt),
            MetadataPropertyType.PropertyValueArray, accessLevels, null, tags);
      descriptor.SetArrayType(XmpArrayType.Alternative);
      descriptor.SetValueType(typeof(XmpText));
      return descriptor;
   }

   internal MetadataProperty ToMetadataProperty(PropertyValue value)
   {
      if (value != null && !value.IsNullValue())
      {
         XmpValueBase xmpValue;
         if (GetXmpType() == typeof(XmpArray))
         {
            xmpValue = CreateArrayValue(value);
         }
         else if (GetXmpType() == typeof(XmpLangAlt))
         {
            xmpValue = CreateLangAltValue(value);
         }
         else
         {
            xmpValue = CreateSimpleValue(value);
         }

         // A null result from a builder means no conversion fits, so the property is dropped by
         // returning null instead of throwing.
         if (xmpValue != null)
         {
            return new MetadataProperty(Name, (PropertyValue)xmpValue);
         }
      }

      return null;
   }

   internal override bool IsCompatibleValue(PropertyValue value)
   {
      // Array properties accept any value at this stage; whether it really converts is only known
      // when ToMetadataProperty returns non-null.
      if (Type == MetadataPropertyType.PropertyValueArray || base
            .IsCompatibleValue(value))
      {
         return true;
      }

      // Integer and Long are interchangeable in both directions, e.g. an Integer descriptor
      // accepts a Long value; all other type mismatches are rejected.
      return Type == MetadataPropertyType.Integer
               && value.Type == MetadataPropertyType.Long
            || Type == MetadataPropertyType.Long && value.Type == MetadataPropertyType.Integer;
   }

   /// <summary>
   /// XmpReal and XmpRational both map to Double. Containers and complex types, including their
   /// subclasses, map to Metadata. Any other type throws.
   /// </summary>
   private static MetadataPropertyType GetPropertyType(Type type)
   {
      if (type == typeof(XmpBoolean))
      {
         return MetadataPropertyType.Boolean;
      }

      if (type == typeof(XmpDate))
      {
         return MetadataPropertyType.DateTime;
      }

      if (type == typeof(XmpInteger))
      {
         return MetadataPropertyType.Integer;
      }

      if (type == typeof(XmpReal))
      {
         return MetadataPropertyType.Double;
      }

      if (type == typeof(XmpText))
      {
         return MetadataPropertyType.String;
      }

      if (type == typeof(XmpGuid))
      {
         return MetadataPropertyType.Guid;
      }

      if (type == typeof(XmpRational))
      {
         return MetadataPropertyType.Double;
      }

      if (typeof(XmpMetadataContainer).IsAssignableFrom(type)
            || typeof(XmpComplexTypeValue).IsAssignableFrom(type))
      {
         return MetadataPropertyType.Metadata;
      }

      throw new InvalidOperationException(StringTable.GetTagName(-510155034));
   }

   private XmpValueBase CreateArrayValue(PropertyValue value)
   {
      // Only descriptors built by CreateArray carry this interpreter; for others the cast yields
      // null and the fallback below is used.
      XmpValueInterpreter interpreter = Interpreter as XmpValueInterpreter;
      if (interpreter != null)
      {
         PropertyValue sourceValue = interpreter.ToSourceValue(value);
         if (sourceValue != null)
         {
            return (XmpValueBase)sourceValue;
         }
      }

      // Fallback: a single DateTime becomes a one-element array of the recorded array kind; any
      // other value yields null.
      if (this.GetValueType() == typeof(XmpDate)
            && value.Type == MetadataPropertyType.DateTime)
      {
         return XmpArray.From(new[]
         {
               value.ToStruct<DateTime>(DateTime.MinValue)
         }, GetArrayType());
      }

      return null;
   }

   private XmpValueBase CreateLangAltValue(PropertyValue value)
   {
      if (value.Type == MetadataPropertyType.String)
      {
         return new XmpLangAlt(value.ToClass<string>());
      }

      // A string array converts only when it holds exactly one entry; empty arrays or arrays with
      // several entries fall through to null.
      if (value.Type == MetadataPropertyType.StringArray)
      {
         string[] values = value.ToArray<string>();
         if (values.Length == 1)
         {
            return new XmpLangAlt(values[0]);
         }
      }

      return null;
   }

   private XmpValueBase CreateSimpleValue(PropertyValue value)
   {
      // Each branch needs both the descriptor's XMP type and the incoming value type to match; the
      // only cross-type case is a Long value feeding XmpInteger.
      if (GetXmpType() == typeof(XmpText)
            && value.Type == MetadataPropertyType.String)
      {
         return new XmpText(value.ToClass<string>());
      }

      if (GetXmpType() == typeof(XmpBoolean)
            && value.Type == MetadataPropertyType.Boolean)
      {
         return new XmpBoolean(value.ToStruct<bool>(false));
      }

      if (GetXmpType() == typeof(XmpDate)
            && value.Type == MetadataPropertyType.DateTime)
      {
         return new XmpDate(value.ToStruct<DateTime>(DateTime.MinValue));
      }

      if (GetXmpType() == typeof(XmpInteger)
            && value.Type == MetadataPropertyType.Integer)
      {
         return new XmpInteger(value.ToStruct<int>(0));
      }

      if (GetXmpType() == typeof(XmpInteger)
            && value.Type == MetadataPropertyType.Long)
      {
         return new XmpInteger(value.ToStruct<long>(0L));
      }

      if (GetXmpType() == typeof(XmpGuid)
            && value.Type == MetadataPropertyType.Guid)
      {
         return new XmpGuid(value.ToStruct<Guid>(Guid.Empty));
      }

      if (GetXmpType() == typeof(XmpReal)
            && value.Type == MetadataPropertyType.Double)
      {
         return new XmpReal(value.ToStruct<double>(0.0));
      }

      // The double is turned into a numerator and denominator by NumberMath.ToFraction before the
      // rational is built.
      if (GetXmpType() == typeof(XmpRational)
            && value.Type == MetadataPropertyType.Double)
      {
         NumberMath.Fraction fraction = NumberMath.ToFraction(value.ToStruct<double>(0.0));
         return new XmpRational(fraction.GetNumerator(), fraction.GetDenominator());
      }

      // Any other pairing, such as an XmpBoolean descriptor given a String, yields null.
      return null;
   }
}
