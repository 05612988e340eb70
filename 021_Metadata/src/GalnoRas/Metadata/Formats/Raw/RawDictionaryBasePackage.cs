/*
 * Keeps raw tags in a name-keyed store and gives each tag name one descriptor that carries the
 * package's access checker. The constructor and the range methods take whole tag arrays, while the
 * typed Add methods wrap one long, array, rational or string value in the RawTag subclass chosen
 * by a RawTagType; a null value removes the tag instead. Every write goes through SetTag, which
 * stores the tag, creates a descriptor on the first use of its name and marks the property
 * changed. Reads, removals and the indexer look tags up by the decimal string of the numeric ID.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Formats.Raw.Tag;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents base class for raw "dictionary" metadata packages.
    /// </summary>
    public abstract partial class RawDictionaryBasePackage : CustomPackage
    {
        /// <summary>
        /// Checker given to every RawTagDescriptor, both those already in the map and any SetTag
        /// creates later.
        /// </summary>
        private DescriptorDictionary accessChecker;
        
        internal RawDictionaryBasePackage(RawTag[] tags) : base(MetadataType.Exif)
        {
            // A null or empty array leaves the package without tags rather than failing.
            if (tags == null || tags.Length <= 0)
                return;
            AddTagArray(tags);
        }

        internal void AddTagArray(RawTag[] tags)
        {
            AddTagRange((IEnumerable<RawTag>)tags);
        }
        
        internal virtual DescriptorDictionary AccessChecker
        {
            get => accessChecker;
            set
            {
                // Assigning the same instance again skips the walk over all descriptors.
                if (ReferenceEquals(accessChecker, value))
                    return;

                accessChecker = value;

                // Only RawTagDescriptor entries are updated; any other descriptor kind in the map
                // keeps its own settings.
                foreach (var property in GetDescriptorMap().Values)
                {
                    if (property is RawTagDescriptor descriptor)
                        descriptor.SetAccessChecker(accessChecker);
                }
            }
        }
        
        /// <summary>
        /// Raw tag with the specified tag ID.
        /// </summary>
        /// <value>
        /// The <see cref="RawTag"/>.
        /// </value>
        /// <param name="tagId">Raw tag ID.</param>
        public RawTag this[uint tagId] => (RawTag)this[tagId.ToString()];

        /// <summary>
        /// Removes the tag with a specified <paramref name="tagId" /> from the package.
        /// </summary>
        /// <param name="tagId">Raw tag ID.</param>
        /// <returns><value>True</value> if tag is removed; otherwise <value>false</value>.</returns>
        public bool Remove(uint tagId)
        {
            // The numeric ID is turned into its decimal string, so tag 1 is removed under the key
            // "1".
            return TryRemoveValue(tagId.ToString());
        }

        /// <summary>
        /// Adds a specified <see cref="RawTag"/> to the package.
        /// </summary>
        /// <param name="tag">Raw tag to add.</param>
        public void Set(RawTag tag)
        {
            // Null is rejected here, because SetTag reads tag.Name and would fail later with a
            // less clear error.
            ArgumentGuard.ThrowIfNull(tag, nameof(tag));
            SetTag(tag);
        }

        /// <summary>
        /// Removes all tags from the package.
        /// </summary>
        public void Clear()
        {
            RemoveAllValues();
        }

        internal void AddTagRange(IEnumerable<RawTag> tags)
        {
            // Tags are stored in sequence order; a later tag with the same name replaces an
            // earlier one.
            foreach (var tag in tags)
            {
                SetTag(tag);
            }
        }

        internal string GetArrayTagValue(uint tagId)
        {
            // Yields null if the tag is absent or is not an ASCII tag.
            var tag = this[tagId] as RawAsciiTag;

            return tag?.TagValue;
        }

        internal T[] GetArrayTagValue<T>(uint tagId)
        {
            // Yields null when the stored tag's element type differs from T, for example asking
            // for ushort from a byte tag.
            var tag = this[tagId] as RawArrayTag<T>;

            return tag?.TagValue;
        }

        internal T? GetStructTagValue<T>(uint tagId) where T : struct
        {
            return (T?)GetValue<T>(tagId);
        }

        internal T GetClassTagValue<T>(uint tagId) where T : class
        {
            return (T)GetValue<T>(tagId);
        }

        internal void AddTag(uint tagId, RawTagType type, long? value)
        {
            // A null value means delete, so callers clear a tag by passing null.
            if (value == null)
            {
                RemoveTagById(tagId);
                return;
            }

            RawTag tag;
            // The long is narrowed by an explicit cast; in C#'s default unchecked context a value
            // of 300 with Byte keeps the low 8 bits and stores 44. Rational and floating types are
            // not accepted here and reach the default branch.
            switch (type)
            {
                // Unsigned values
                case RawTagType.Byte:
                    tag = new RawByteTag(tagId, new[] { (byte)value.Value });
                    break;
                case RawTagType.Short:
                    tag = new RawShortTag(tagId, new[] { (ushort)value.Value });
                    break;
                case RawTagType.Long:
                    tag = new RawLongTag(tagId, new[] { (uint)value.Value });
                    break;
                // SByte
                case RawTagType.SByte:
                    tag = new RawSByteTag(tagId, new[] { (sbyte)value.Value });
                    break;
                case RawTagType.Undefined:
                    tag = new RawUndefinedTag(tagId, new[] { (byte)value.Value });
                    break;
                case RawTagType.SShort:
                    tag = new RawSShortTag(tagId, new[] { (short)value.Value });
                    break;
                case RawTagType.SLong:
                    tag = new RawSLongTag(tagId, new[] { (int)value.Value });
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            SetTag(tag);
        }

        internal void AddRationalArray(uint tagId, RawRational[] value)
        {
            AddArrayTag(tagId, RawTagType.Rational, value);
        }

        /// <summary>
        /// The array must already have the element type that matches type, since each branch
        /// converts it with an as cast; a mismatch, such as an int[] with Short, hands null to the
        /// tag constructor.
        /// </summary>
        internal void AddArrayTag<T>(uint tagId, RawTagType type, T[] value)
        {
            if (value == null)
            {
                RemoveTagById(tagId);
                return;
            }

            RawTag tag;
            switch (type)
            {
                // Unsigned values
                case RawTagType.Byte:
                    tag = new RawByteTag(tagId, value as byte[]);
                    break;
                case RawTagType.Short:
                    tag = new RawShortTag(tagId, value as ushort[]);
                    break;
                case RawTagType.Long:
                    tag = new RawLongTag(tagId, value as uint[]);
                    break;

                case RawTagType.Rational:
                    tag = new RawRationalTag(tagId, value as RawRational[]);
                    break;

                // SByte
                case RawTagType.SByte:
                    tag = new RawSByteTag(tagId, value as sbyte[]);
                    break;
                case RawTagType.Undefined:
                    tag = new RawUndefinedTag(tagId, value as byte[]);
                    break;
                case RawTagType.SShort:
                    tag = new RawSShortTag(tagId, value as short[]);
                    break;
                case RawTagType.SLong:
                    tag = new RawSLongTag(tagId, value as int[]);
                    break;

                case RawTagType.SRational:
                    tag = new RawSRationalTag(tagId, value as RawSRational[]);
                    break;

                case RawTagType.Float:
                    tag = new RawFloatTag(tagId, value as float[]);
                    break;
                case RawTagType.Double:
                    tag = new RawDoubleTag(tagId, value as double[]);
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            SetTag(tag);
        }

        internal void AddRational(uint tagId, RawRational value)
        {
            if (value == null)
            {
                RemoveTagById(tagId);
                return;
            }

            // A single rational is stored as a one-element rational tag, the same form
            // AddRationalArray produces.
            var tag = new RawRationalTag(tagId, new[] { value });
            SetTag(tag);
        }

        internal void AddAsciiTag(uint tagId, string value)
        {
            if (value == null)
            {
                RemoveTagById(tagId);
                return;
            }

            // An empty string is stored as a tag; only null removes it.
            var tag = new RawAsciiTag(tagId, value);
            SetTag(tag);
        }

        internal bool RemoveTagById(uint tagId)
        {
            return RemoveValue(tagId.ToString());
        }

        private void SetTag(RawTag tag)
        {
            // Writing by name replaces any tag already stored under that name.
            Tags[tag.Name] = tag;
            // The descriptor is made once per name and reused for later tags with that name, so it
            // survives replacement.
            if (!GetDescriptorMap().ContainsKey(tag.Name))
            {
                // New descriptors start with full access and no property tags; the access checker
                // applied next can narrow this.
                var propertyDescriptor = new RawTagDescriptor(tag.TagID, tag.TagType, PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
                propertyDescriptor.SetAccessChecker(accessChecker);
                GetDescriptorMap().Add(tag.Name, propertyDescriptor);
            }

            // Linking the tag to the shared descriptor gives it the access rules of its name.
            tag.Descriptor = GetDescriptorMap()[tag.Name];
            // Raised for both new and replaced tags so that change tracking sees every write.
            MarkPropertyChanged(tag.Name);
        }
    }
}
