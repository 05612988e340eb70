using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of raw (2/4 bytes) image format.
    /// </summary>
    public partial class RawTypePackage : FileTypePackage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RawTypePackage"/> class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="fileExtension">The file extension.</param>
        /// <param name="mimeType">The MIME-type.</param>
        /// <param name="byteOrder">The byte order.</param>
        internal RawTypePackage(FileFormat fileFormat, string fileExtension,string mimeType, ByteOrder byteOrder)
            : base(fileFormat, fileExtension, mimeType)
        {
            // The byte order is kept as a property value rather than a field. That way it appears
            // in the property enumeration and is read back through GetValue.
            SetByteOrder(byteOrder);
        }

        /// <summary>
        /// Gets the byte order.
        /// </summary>
        /// <value>
        /// The byte order.
        /// </value>
        public ByteOrder ByteOrder
        {
            // Reads back the int that SetByteOrder stored and casts it to the enum.
            get { return (ByteOrder)GetValue(BYTEORDER).ToStruct<int>(0); }
        }

        private void SetByteOrder(ByteOrder byteOrder)
        {
            // Stored as an int so that it matches the Int32 descriptor published in
            // IteratePropertyDescriptors.
            SetValue(BYTEORDER, (object)(int)byteOrder);
        }

        /// <summary>
        /// Enumerates the valid properties of the object.
        /// Returns exactly the same properties as Properties property.
        /// </summary>
        /// <returns>An enumeration of all the properties which hold the valid values.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPropertiesInternal()
        {
            return IteratePropertyDescriptors();
        }

        private IEnumerable<PropertyDescriptor> IteratePropertyDescriptors()
        {
            // Yields the base properties first and the byte order last. The sequence is lazy, so
            // it is rebuilt on every enumeration.
            foreach (var p in base.GetPropertiesInternal())
            {
                yield return p;
            }

            yield return new PropertyDescriptor(this, BYTEORDER, PropertyType.Int32);
        }
    }
}
