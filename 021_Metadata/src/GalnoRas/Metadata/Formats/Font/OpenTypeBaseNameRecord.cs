/*
 * Holds one OpenType name record as a platform, a name identifier and a string value, stored as
 * tagged package values that the constructor sets once and the public getters read back.
 */
using GalnoRas.Metadata.Common;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// The base of the OpenType names record.
    /// </summary>
    public abstract class OpenTypeBaseNameRecord : CustomPackage
    {
        internal OpenTypeBaseNameRecord(OpenTypePlatform platformIdentifier, OpenTypeName nameIdentifier, string value) : base(MetadataType.OpenType)
        {
            SetPlatform(platformIdentifier);
            SetNameId(nameIdentifier);
            SetValue(value);
        }

        /// <summary>
        /// Gets the name identifier (NameID).
        /// </summary>
        public OpenTypeName NameID => (OpenTypeName)(ushort)GetValue(StringTable.GetTagName(-510295405)).ToStruct(0);

        private void SetNameId(OpenTypeName nameIdentifier)
        {
            // The enum is narrowed to ushort and stored as int; NameID reverses this, so a stored
            // 4 reads back as the OpenTypeName with value 4, and a missing value reads as 0.
            SetValue(StringTable.GetTagName(-510295405), (object)(int)(ushort)nameIdentifier);
        }

        /// <summary>
        /// Gets the platform identifier (platformID).
        /// </summary>
        public OpenTypePlatform Platform => (OpenTypePlatform)(ushort)GetValue(StringTable.GetTagName(-510295394)).ToStruct(0);

        private void SetPlatform(OpenTypePlatform platformIdentifier)
        {
            SetValue(StringTable.GetTagName(-510295394), (object)(int)(ushort)platformIdentifier);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value => GetValue(StringTable.GetTagName(-510295437)).ToString();

        /// <summary>
        /// Overloads the inherited two-argument SetValue: the constructor's single-string call
        /// binds here, while the call in this body reaches the base.
        /// </summary>
        private void SetValue(string value)
        {
            SetValue(StringTable.GetTagName(-510295437), (object)value);
        }

        /// <summary>
        /// Descriptor names match the three public property names.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> EnumerateDescriptors()
        {
            yield return new PropertyDescriptor("NameID");
            yield return new PropertyDescriptor("Platform");
            yield return new PropertyDescriptor("Value");
        }
    }
}
