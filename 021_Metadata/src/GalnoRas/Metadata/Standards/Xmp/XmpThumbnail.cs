using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp.Registry;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents a thumbnail image definition.
    /// </summary>
    public sealed partial class XmpThumbnail : XmpComplexType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XmpThumbnail"/> class.
		/// </summary>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		public XmpThumbnail(int width, int height)
			: this()
		{
			// Negative sizes throw, and zero passes. The int is widened to double so the same
			// double-based guard used by the setters applies.
			ArgumentGuard.ThrowIfLessThan(width, 0d, nameof(width));
			ArgumentGuard.ThrowIfLessThan(height, 0d, nameof(height));

			Width = width;
			Height = height;
		}

		/// <summary>
		/// Gets or sets the image width in pixels.
		/// </summary>
		public int? Width
		{
			get { return GetIntValue(ThumbnailProps.Width); }
			set
			{
				// The value is widened to double? so the constructor's guard can check it. A
				// negative width throws before anything is stored.
				double? width = value;
				ArgumentGuard.ThrowIfLessThan(width, 0d, nameof(value));

				SetValue(ThumbnailProps.Width, value);
			}
		}

		/// <summary>
		/// Gets or sets the image height in pixels.
		/// </summary>
		public int? Height
		{
			get { return GetIntValue(ThumbnailProps.Height); }
			set
			{
				// Same rule as Width: a negative height throws, and zero is accepted.
				double? height = value;
				ArgumentGuard.ThrowIfLessThan(height, 0d, nameof(value));

				SetValue(ThumbnailProps.Height, value);
			}
		}

		/// <summary>
		/// Gets or sets the thumbnail image data in base64 encoded string.
		/// </summary>
		public string ImageBase64
		{
			get { return GetValue2(ThumbnailProps.Image); }
			set { base.SetText(ThumbnailProps.Image, value); }
		}

		/// <summary>
		/// Gets the image data.
		/// </summary>
		public byte[] ImageData
		{
			get
			{
				var data = ImageBase64;

				// Null or empty data gives null, not an empty array. Text that is not valid base64
				// makes Convert.FromBase64String throw a FormatException.
				return !string.IsNullOrEmpty(data) ? Convert.FromBase64String(data) : null;
			}
		}
		/// <summary>
		/// Gets or sets the image media type.
		/// </summary>
		public string Format
		{
			get { return GetValue2(ThumbnailProps.Format); }
			set { base.SetText(ThumbnailProps.Format, value); }
		}

		/// <summary>
		/// Width and Height text goes through SetIntegerOrText. All other fields fall through to
		/// the base handling unchanged.
		/// </summary>
		internal override void SetText(string name, string value)
		{
			switch (name)
			{
				case ThumbnailProps.Width:
				case ThumbnailProps.Height:
					SetIntegerOrText(name, value);
					break;

				default:
					base.SetText(name, value);
					break;
			}
		}
		/// <summary>
		/// All four fields belong to the XmpGImg schema.
		/// </summary>
		internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
		{
			return new[]
			{
				StructPropertyDescriptor.Create(ThumbnailProps.Width, XmpSchema.XmpGImg),
				StructPropertyDescriptor.Create(ThumbnailProps.Height, XmpSchema.XmpGImg),
				StructPropertyDescriptor.Create(ThumbnailProps.Image, XmpSchema.XmpGImg),
				StructPropertyDescriptor.Create(ThumbnailProps.Format, XmpSchema.XmpGImg)
			};
		}
    }
}
