/*
 * Mutable value type bundling an Image, a Compression2 format and GDI+ EncoderParameters behind
 * get/set pairs. Because it is a struct, calling a setter on a copy leaves the original unchanged.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;

internal struct ImageSaveOptions2
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Image image;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Compression2 format;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EncoderParameters encoderParameters;

		public Image GetImage()
		{
			return image;
		}

		public void SetImage(Image e)
		{
			image = e;
		}

		public Compression2 GetFormat()
		{
			return format;
		}

		public void SetFormat(Compression2 e)
		{
			format = e;
		}

		public EncoderParameters GetEncoderParameters()
		{
			return encoderParameters;
		}

		public void SetEncoderParameters(EncoderParameters e)
		{
			encoderParameters = e;
		}
	}
