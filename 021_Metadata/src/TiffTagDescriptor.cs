/*
 * Describes one TIFF tag as a metadata property. The constructor takes the property name from the
 * tag ID and its value type from the TIFF field type. CreateTag turns a property value back into
 * the matching TiffTag subclass. An optional access rule, set after construction through
 * WriteAccessRule, makes the access level read-only for tags whose ID the rule does not contain.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Tagging;
using System;

internal sealed class TiffTagDescriptor : PropertyDescriptor
{
    private TiffTagType tagType;
    private TiffTagID tagId;
    private DescriptorDictionary accessRule;
    #region  Constructors 
    /// <summary>
    /// MapToMetadataType is evaluated before the base constructor runs, so an unsupported tag type
    /// makes construction throw instead of yielding a descriptor.
    /// </summary>
    internal TiffTagDescriptor(TiffTagID tagId, TiffTagType tagType, PropertyAccessLevels accessLevel, ValueInterpreter interpreter, PropertyTag[] tags) : base(tagId.ToString(), MapToMetadataType(tagType), accessLevel, interpreter, tags)
    {
        SetTagId(tagId);
        SetTagType(tagType);
    }
    #endregion
    #region  Properties 
    public TiffTagType ReadTagType()
    {
        return tagType;
    }

    private void SetTagType(TiffTagType value)
    {
        tagType = value;
    }

    public TiffTagID ReadTagId()
    {
        return tagId;
    }

    private void SetTagId(TiffTagID value)
    {
        tagId = value;
    }

    /// <summary>
    /// With no rule, the base access level applies unchanged. With a rule, only tag IDs listed in
    /// it keep their base level, and every other tag reports Read. For example, a rule that holds
    /// just one ID leaves that tag at its base level and makes all other descriptors sharing the
    /// rule read-only.
    /// </summary>
    public override PropertyAccessLevels AccessLevel
    {
        get
        {
            if (ReadAccessRule() == null)
            {
                return base.AccessLevel;
            }
            DescriptorDictionary rule = ReadAccessRule();
            // The tag ID is cast to ushort, so the rule is looked up by the numeric tag ID.
            if (rule.Contains((ushort)ReadTagId()))
            {
                return base.AccessLevel;
            }
            return PropertyAccessLevels.Read;
        }
    }

    internal DescriptorDictionary ReadAccessRule()
    {
        return accessRule;
    }

    internal void WriteAccessRule(DescriptorDictionary value)
    {
        accessRule = value;
    }
    #endregion
    #region  Methods 
    /// <summary>
    /// Returns null when the value is null, when its property type differs from this descriptor's
    /// Type, or when the tag type has no case below. Otherwise RawValue is cast to the array or
    /// string matching the type MapToMetadataType assigned, e.g. Short expects int[], Long expects
    /// long[] and Ascii expects string.
    /// </summary>
    internal TiffTag CreateTag(PropertyValue value)
    {
        if (!value.IsNullValue() && Type == value.Type)
        {
            switch (ReadTagType())
            {
                default:
                    break;
                case TiffTagType.Byte:
                    return new TiffByteTag(ReadTagId(), (byte[])value.RawValue);
                case TiffTagType.Ascii:
                    return new TiffAsciiTag(ReadTagId(), (string)value.RawValue);
                case TiffTagType.Short:
                    return TiffShortTag.CreateFromInts(ReadTagId(), (int[])value.RawValue);
                case TiffTagType.Long:
                    return TiffLongTag.Create(ReadTagId(), (long[])value.RawValue);
                case TiffTagType.Rational:
                    return TiffRationalTag.Create(ReadTagId(), (double[])value.RawValue);
                case TiffTagType.SByte:
                    return TiffSByteTag.Create(ReadTagId(), (int[])value.RawValue);
                case TiffTagType.Undefined:
                    return new TiffUndefinedTag(ReadTagId(), (byte[])value.RawValue);
                case TiffTagType.SShort:
                    return TiffSShortTag.CreateFromInts(ReadTagId(), (int[])value.RawValue);
                case TiffTagType.SLong:
                    return new TiffSLongTag(ReadTagId(), (int[])value.RawValue);
                case TiffTagType.SRational:
                    return TiffSRationalTag.CreateFromDoubles(ReadTagId(), (double[])value.RawValue);
                case TiffTagType.Float:
                    return TiffFloatTag.Create(ReadTagId(), (double[])value.RawValue);
                case TiffTagType.Double:
                    return new TiffDoubleTag(ReadTagId(), (double[])value.RawValue);
            }
        }
        return null;
    }

    /// <summary>
    /// Several TIFF types share one property type. Short, SByte, SShort and SLong all become
    /// IntegerArray. Rational, SRational, Float and Double all become DoubleArray. Byte and
    /// Undefined both become ByteArray.
    /// </summary>
    internal static MetadataPropertyType MapToMetadataType(TiffTagType tagType)
    {
        switch (tagType)
        {
            case TiffTagType.Byte:
                return MetadataPropertyType.ByteArray;
            case TiffTagType.Ascii:
                return MetadataPropertyType.String;
            case TiffTagType.Short:
                return MetadataPropertyType.IntegerArray;
            case TiffTagType.Long:
                return MetadataPropertyType.LongArray;
            case TiffTagType.Rational:
                return MetadataPropertyType.DoubleArray;
            case TiffTagType.SByte:
                return MetadataPropertyType.IntegerArray;
            case TiffTagType.Undefined:
                return MetadataPropertyType.ByteArray;
            case TiffTagType.SShort:
                return MetadataPropertyType.IntegerArray;
            case TiffTagType.SLong:
                return MetadataPropertyType.IntegerArray;
            case TiffTagType.SRational:
                return MetadataPropertyType.DoubleArray;
            case TiffTagType.Float:
                return MetadataPropertyType.DoubleArray;
            case TiffTagType.Double:
                return MetadataPropertyType.DoubleArray;
            default:
                // Any tag type without a case above ends here with an exception.
                throw new InvalidOperationException(StringTable.GetTagName(-510298335));
        }
    }
    #endregion
}
