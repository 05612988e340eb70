using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Exif
{
    /// <summary>
    /// Represents a base class for an Exif data dictionary.
    /// </summary>
    public abstract partial class ExifDictionaryBasePackage : CustomPackage
    {
        #region Constructors

        internal ExifDictionaryBasePackage(TiffTag[] tags) : base(MetadataType.Exif)
        {
            // A null or empty array leaves the package without tags.
            if (tags != null && tags.Length > 0)
            { 
                AddRange(tags);
            }
        }
        #endregion Constructors

        #region Member Variables

        /// <summary>
        /// Stays null until SetTagDictionary assigns one. Descriptors that AddTag creates before
        /// then receive the rule for a null dictionary.
        /// </summary>
        private DescriptorDictionary tagDictionary = null;
        #endregion Member Variables

        #region Member Properties

        internal virtual DescriptorDictionary GetTagDictionary()
        {
            return tagDictionary;
        }

        internal virtual void SetTagDictionary(DescriptorDictionary value)
        {
            // Passing the same dictionary instance again does nothing. A different reference,
            // including null, rewrites the access rule of every TiffTagDescriptor in the map.
            // Descriptors of other types are left alone.
            if (!ReferenceEquals(tagDictionary, value))
            {
                tagDictionary = value;
                foreach (PropertyDescriptor descriptor in GetDescriptorMap().Values)
                {
                    if (descriptor is TiffTagDescriptor tagDescriptor)
                    {
                        tagDescriptor.WriteAccessRule(tagDictionary);
                    }
                }
            }
        }
        #endregion Member Properties

        #region IDictionary<TiffTagID, TiffTag> Related.
        /// <summary>
        /// Gets value of Tiff Tag by tag ID.
        /// Returns null if tag is not exists.
        /// </summary>
        /// <param name="tagId"></param>
        /// <returns></returns>
        public TiffTag this[TiffTagID tagId] => (TiffTag)this[tagId.ToString()];

        /// <summary>
        /// Removes tag by ID.
        /// </summary>
        /// <param name="tagId"></param>
        /// <returns></returns>
        public bool Remove(TiffTagID tagId)
        {
            return TryRemoveValue(tagId.ToString());
        }

        /// <summary>
        /// Sets tag value.
        /// Adds a new tag if tag is not exists yet.
        /// </summary>
        /// <param name="tag"></param>
        public void Set(TiffTag tag)
        {
            // A null tag is rejected here, before AddTag reads its name.
            ArgumentGuard.ThrowIfNull(tag, "tag");
            AddTag(tag);
        }

        /// <summary>
        /// Clear all tags.
        /// </summary>
        public void Clear()
        {
            RemoveAllValues();
        }
        #endregion IDictionary<TiffTagID, TiffTag> Related

        #region Set/Get used by ExifPackage implementation
        /// <summary>
        /// Sets a sequence of tags values into package.
        /// </summary>
        /// <param name="tags"></param>
        internal void AddRange(IEnumerable<TiffTag> tags)
        {
            // Elements must not be null, because AddTag reads tiffTag.Name. When two tags share a
            // name, the later one wins.
            foreach (TiffTag tag in tags)
            {
                AddTag(tag);
            }
        }

        /// <summary>
        /// Gets interpreted value by tag name.
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        internal override MetadataProperty GetInterpretedProperty(string tagName, PropertyValue value)
        {
            // Returns null when the name has no descriptor, when the descriptor is not a
            // TiffTagDescriptor, or when it cannot build a tag from the value.
            if (GetDescriptorMap().ContainsKey(tagName))
            {
                if (GetDescriptorMap()[tagName] is TiffTagDescriptor descriptor)
                {
                    TiffTag tag = descriptor.CreateTag(value);

                    if (tag != null)
                    {
                        tag.Descriptor = descriptor;
                        return tag;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a string value using specified tag ID.
        /// </summary>
        /// <param name="tagId"></param>
        /// <returns>String value or null if tag is not exists.</returns>
        internal string GetArrayValue(TiffTagID tagId)
        {
            // Only a TiffAsciiTag is read. A tag of another type with the same ID gives null
            // rather than a converted string.
            var tiffTag = this[tagId] as TiffAsciiTag;
            if (tiffTag != null)
            {
                return tiffTag.TagValue;
            }

            return null;
        }

        /// <summary>
        /// Get value using specified tag ID.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tagId"></param>
        /// <returns>Tiff array value or null if tag is not exists.</returns>
        internal T[] GetArrayValue<T>(TiffTagID tagId)
        {
            // T must match the stored element type exactly. A Short tag read with T = int gives
            // null.
            var tiffTag = this[tagId] as TiffArrayTag<T>;
            if (tiffTag != null)
            {
                return tiffTag.TagValue;
            }

            return null;
        }

        /// <summary>
        /// Get a nullable value using specified tag ID.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tagId"></param>
        /// <returns>Nullable value or null if tag is not exists.</returns>
        internal T? GetNullableValue<T>(TiffTagID tagId) where T : struct
        {
            // Shares GetNullable with GetValue. Only the cast differs between value and reference
            // types.
            return (T?)GetNullable<T>(tagId);
        }

        /// <summary>
        /// Get a class value using specified tag ID.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tagId"></param>
        /// <returns>Value or null if tag is not exists.</returns>
        internal T GetValue<T>(TiffTagID tagId) where T : class
        {
            return (T)GetNullable<T>(tagId);
        }

        #endregion SET/GET Metadata properties

        #region Setters for each TagID
        #region Setters by TagType

        /// <summary>
        /// Sets a single numeric value of the specified tag type.
        /// Removes the tag if the value is null.
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="tagType"></param>
        /// <param name="value"></param>
        internal void AddNumericTag(TiffTagID tagId, TiffTagType tagType, long? value)
        {
            // Null means removal, so a property set to null clears its tag instead of storing an
            // empty one.
            if (value == null)
            {
                RemoveById(tagId);
                return;
            }

            TiffTag tiffTag;

            // The long is narrowed to the chosen type. In the default unchecked context
            // out-of-range values wrap: 300 as Byte becomes 44, and -1 as Short becomes 65535.
            switch (tagType)
            {
                case TiffTagType.Byte:
                    tiffTag = new TiffByteTag(tagId, new byte[] { (byte)value.Value });
                    break;
                case TiffTagType.Short:
                    tiffTag = new TiffShortTag(tagId, new ushort[] { (ushort)value.Value });
                    break;
                case TiffTagType.Long:
                    tiffTag = new TiffLongTag(tagId, new uint[] { (uint)value.Value });
                    break;
                case TiffTagType.SByte:
                    tiffTag = new TiffSByteTag(tagId, new sbyte[] { (sbyte)value.Value });
                    break;
                case TiffTagType.Undefined:
                    tiffTag = new TiffUndefinedTag(tagId, new byte[] { (byte)value.Value });
                    break;
                case TiffTagType.SShort:
                    tiffTag = new TiffSShortTag(tagId, new short[] { (short)value.Value });
                    break;
                case TiffTagType.SLong:
                    tiffTag = new TiffSLongTag(tagId, new int[] { (int)value.Value });
                    break;
                // Rational, Ascii, Float and Double are not single-value numeric types here. They
                // go through AddRational, AddString or AddArrayTag.
                default:
                    throw new ArgumentOutOfRangeException("tagType", tagType, null);
            }

            AddTag(tiffTag);
        }

        internal void AddRationalArray(TiffTagID tagId, TiffRational[] value)
        {
            AddArrayTag(tagId, TiffTagType.Rational, value);
        }

        internal void AddArrayTag<T>(TiffTagID tagId, TiffTagType tagType, T[] value)
        {
            if (value == null)
            {
                RemoveById(tagId);
                return;
            }

            TiffTag tiffTag;

            // The element type of the array must match tagType. Short needs ushort[], Long needs
            // uint[], and both Byte and Undefined take byte[].
            switch (tagType)
            {
                case TiffTagType.Byte:
                    tiffTag = new TiffByteTag(tagId, value as byte[]);
                    break;
                case TiffTagType.Short:
                    tiffTag = new TiffShortTag(tagId, value as ushort[]);
                    break;
                case TiffTagType.Long:
                    tiffTag = new TiffLongTag(tagId, value as uint[]);
                    break;
                case TiffTagType.Rational:
                    tiffTag = new TiffRationalTag(tagId, value as TiffRational[]);
                    break;
                case TiffTagType.SByte:
                    tiffTag = new TiffSByteTag(tagId, value as sbyte[]);
                    break;
                case TiffTagType.Undefined:
                    tiffTag = new TiffUndefinedTag(tagId, value as byte[]);
                    break;
                case TiffTagType.SShort:
                    tiffTag = new TiffSShortTag(tagId, value as short[]);
                    break;
                case TiffTagType.SLong:
                    tiffTag = new TiffSLongTag(tagId, value as int[]);
                    break;
                case TiffTagType.SRational:
                    tiffTag = new TiffSRationalTag(tagId, value as TiffSRational[]);
                    break;
                case TiffTagType.Float:
                    tiffTag = new TiffFloatTag(tagId, value as float[]);
                    break;
                case TiffTagType.Double:
                    tiffTag = new TiffDoubleTag(tagId, value as double[]);
                    break;
                // Ascii is not accepted here. Strings go through AddString.
                default:
                    throw new ArgumentOutOfRangeException("tagType", tagType, null);
            }

            AddTag(tiffTag);
        }

        /// <summary>
        /// Sets a value of TiffTagType.Rational
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="value"></param>
        internal void AddRational(TiffTagID tagId, TiffRational value)
        {
            if (value == null)
            {
                RemoveById(tagId);
                return;
            }

            var tiffTag = new TiffRationalTag(tagId, new TiffRational[] { value });
            AddTag(tiffTag);
        }

        /// <summary>
        /// Sets a value of TiffTagType.Ascii
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="value"></param>
        internal void AddString(TiffTagID tagId, string value)
        {
            if (value == null)
            {
                RemoveById(tagId);
                return;
            }

            var tiffTag = new TiffAsciiTag(tagId, value);
            AddTag(tiffTag);
        }
        #endregion Setters by TagType

        /// <summary>
        /// Removes a tag by ID.
        /// </summary>
        /// <param name="tagId"></param>
        /// <returns></returns>
        internal bool RemoveById(TiffTagID tagId)
        {
            return RemoveValue(tagId.ToString());
        }

        private void AddTag(TiffTag tiffTag)
        {
            // Assigning by name replaces any tag already stored under that name, so Set, AddRange
            // and every Add method overwrite rather than duplicate.
            Package[tiffTag.Name] = tiffTag;

            // A descriptor is created only for a name that has none yet. It gets full access, no
            // property tags, and the access rule of the current tag dictionary, which is the same
            // rule SetTagDictionary writes into existing descriptors.
            if (!GetDescriptorMap().ContainsKey(tiffTag.Name))
            {
                var descriptor = new TiffTagDescriptor(tiffTag.TagID, tiffTag.TagType, PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
                descriptor.WriteAccessRule(tagDictionary);

                GetDescriptorMap().Add(tiffTag.Name, descriptor);
            }

            // Every stored tag, new or replacing, is linked to the descriptor held in the map. Any
            // descriptor the caller set on the tag is overwritten.
            tiffTag.Descriptor = GetDescriptorMap()[tiffTag.Name];
            MarkPropertyChanged(tiffTag.Name);
        }
        #endregion Setters for each TagID
    }
}
