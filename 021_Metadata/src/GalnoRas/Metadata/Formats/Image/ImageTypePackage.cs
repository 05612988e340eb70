using System.Collections.Generic;
using System.Drawing;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents image file type with type specific properties.
	/// </summary>
	public partial class ImageTypePackage : FileTypePackage
	{
		/// <summary>
		/// Byte order is always stored. Width and height are stored only when positive, so a zero
		/// or negative dimension stays unset and reads as 0.
		/// </summary>
		internal ImageTypePackage(FileFormat fileFormat, string mediaType, string extension, Size size, ByteOrder byteOrder) : base(fileFormat, mediaType, extension)
		{

			SetByteOrder(byteOrder);
			// set size
			if (size.Width > 0)
            {
                SetWidth(size.Width);
            }
			if (size.Height > 0)
			{
                SetHeight(size.Height);
            }
        }

		/// <summary>
		/// Gets file width.
		/// </summary>
		public int Width
		{
			get { return GetValue("Width").ToStruct<int>(0); }
		}

		private void SetWidth(int width)
		{
			SetValue("Width", (object)width);
		}

		/// <summary>
		/// Gets file height.
		/// </summary>
		public int Height
		{
			get { return GetValue("Height").ToStruct<int>(0); }
		}

		private void SetHeight(int height)
		{
			SetValue("Height", (object)height);
		}

		/// <summary>
		/// Gets file metadata byte order.
		/// </summary>
		public ByteOrder ByteOrder
		{
			// Stored as an int, so an unset value reads as 0 cast to ByteOrder.
			get { return (ByteOrder)GetValue("ByteOrder").ToStruct<int>(0); }
        }

		private void SetByteOrder(ByteOrder byteOrder)
		{
			SetValue("ByteOrder", (object)(int)byteOrder);
		}

        /// <summary>
        /// Adds nothing to the inherited properties.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> EnumerateProperties()
		{
			foreach (var prop in base.EnumerateProperties())
				yield return prop;
		}
	}
}
