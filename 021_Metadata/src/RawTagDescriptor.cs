/*
 * Describes one raw TIFF tag: its numeric ID, its raw storage type, and the property type derived
 * from that raw type. CreateTag goes the other way, building a typed RawTag from a property value
 * whose type matches the descriptor's. An optional access checker narrows the access level: when
 * it is set, IDs it does not contain are reported as read-only.
 */
using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Formats.Raw.Tag;
using GalnoRas.Metadata.Tagging;

/// <summary>
/// Represents property descriptor of TIFF tag.
/// </summary>
internal sealed class RawTagDescriptor : PropertyDescriptor
{
    private RawTagType type;
    private uint id;
    private DescriptorDictionary accessChecker;

    internal RawTagDescriptor(
        uint id,
        RawTagType type,
        PropertyAccessLevels accessLevel,
        ValueInterpreter interpreter,
        params PropertyTag[] tags)
        : base(id.ToString(), ToMetadataType(type), accessLevel, interpreter, tags)
    {
        // descriptor's tag id
        this.SetTagId(id);

        // initial format specific raw type
        this.SetTagType(type);
    }

    #region Public Members

    public RawTagType TagType()
    {
        return this.type;
    }

    private void SetTagType(RawTagType value)
    {
        this.type = value;
    }

    public uint TagId()
    {
        return this.id;
    }

    private void SetTagId(uint value)
    {
        this.id = value;
    }

    public override PropertyAccessLevels AccessLevel
    {
        get
        {
            // check if tag ID is known to the access checker
            if (this.AccessChecker() != null && !this.AccessChecker().Contains((ushort)this.TagId()))
            {
                // this tag ID is unknown, so it becomes read-only
                return PropertyAccessLevels.Read;
            }
            else
            {
                return base.AccessLevel;
            }
        }
    }

    #endregion
    #region Internal Members

    /// <summary>
    /// Gets the dictionary of tag IDs that keep the base access level.
    /// </summary>
    /// <remarks>
    /// When it is set, tags with an identifier missing from it are read-only.
    /// </remarks>
    internal DescriptorDictionary AccessChecker()
    {
        return this.accessChecker;
    }

    internal void SetAccessChecker(DescriptorDictionary value)
    {
        this.accessChecker = value;
    }

    internal RawTag CreateTag(PropertyValue value)
    {
        // Returns null for a null value or for a value whose property type differs from the
        // descriptor's. For example, a Short descriptor has IntegerArray, so a LongArray value
        // gives null. A raw type with no case below also gives null.
        if (value.IsNullValue() == false && this.Type == value.Type)
        {
            switch (this.TagType())
            {
                case RawTagType.Byte:
                    // Each cast of RawValue must match the property type from ToMetadataType.
                    // Short, SByte, SShort and SLong all expect int[].
                    return new RawByteTag(this.TagId(), (byte[])value.RawValue);

                case RawTagType.Ascii:
                    return new RawAsciiTag(this.TagId(), (string)value.RawValue);

                case RawTagType.Short:
                    return RawShortTag.Create(this.TagId(), (int[])value.RawValue);

                case RawTagType.Long:
                    return RawLongTag.Create(this.TagId(), (long[])value.RawValue);

                case RawTagType.Rational:
                    return RawRationalTag.Create(this.TagId(), (double[])value.RawValue);

                case RawTagType.SByte:
                    return RawSByteTag.Create(this.TagId(), (int[])value.RawValue);

                case RawTagType.Undefined:
                    return new RawUndefinedTag(this.TagId(), (byte[])value.RawValue);

                case RawTagType.SShort:
                    return RawSShortTag.Create(this.TagId(), (int[])value.RawValue);

                case RawTagType.SLong:
                    return new RawSLongTag(this.TagId(), (int[])value.RawValue);

                case RawTagType.SRational:
                    return RawSRationalTag.Create(this.TagId(), (double[])value.RawValue);

                case RawTagType.Float:
                    return RawFloatTag.Create(this.TagId(), (double[])value.RawValue);

                case RawTagType.Double:
                    return new RawDoubleTag(this.TagId(), (double[])value.RawValue);
            }
        }

        return null;
    }

    /// <summary>
    /// Several raw types share one property type. Short, SByte, SShort and SLong map to
    /// IntegerArray. Rational, SRational, Float and Double map to DoubleArray. Byte and Undefined
    /// map to ByteArray. Because of this the raw type cannot be recovered from the property type,
    /// which is why TagType keeps it.
    /// </summary>
    internal static MetadataPropertyType ToMetadataType(RawTagType type)
    {
        switch (type)
        {
            case RawTagType.Byte:
                return MetadataPropertyType.ByteArray;

            case RawTagType.Ascii:
                return MetadataPropertyType.String;

            case RawTagType.Short:
                return MetadataPropertyType.IntegerArray;

            case RawTagType.Long:
                return MetadataPropertyType.LongArray;

            case RawTagType.Rational:
                return MetadataPropertyType.DoubleArray;

            case RawTagType.SByte:
                return MetadataPropertyType.IntegerArray;

            case RawTagType.Undefined:
                // The undefined type is equivalent to the type used in the Microsoft .NET Framework for Byte arrays
                return MetadataPropertyType.ByteArray;

            case RawTagType.SShort:
                return MetadataPropertyType.IntegerArray;

            case RawTagType.SLong:
                return MetadataPropertyType.IntegerArray;

            case RawTagType.SRational:
                return MetadataPropertyType.DoubleArray;

            case RawTagType.Float:
                return MetadataPropertyType.DoubleArray;

            case RawTagType.Double:
                return MetadataPropertyType.DoubleArray;
        }

        // Any raw type not listed ends here, which also makes the constructor throw.
        throw new InvalidOperationException(StringTable.GetTagName(-510298335));
    }

    #endregion
}
